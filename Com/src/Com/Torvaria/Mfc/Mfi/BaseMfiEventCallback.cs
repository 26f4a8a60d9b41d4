/*
 * Exposes a fixed set of named integer result codes and one message string to C# callers, each
 * tied by a Register attribute to a same-named static field of a Java class in the
 * com.torvaria.mfc.mfi package. The type holds no state and declares no methods; it only groups
 * constants for comparison against int values that reach C# code. Every member and the class
 * itself carries an Obsolete attribute, so each reference produces a compiler warning that names
 * the matching member on IBaseMfiEventCallback instead. The internal constructor keeps the class
 * from being instantiated or subclassed outside this assembly, which leaves the constants as its
 * only usable surface.
 */
using Android.Runtime;
using Com.Torvaria.Mfc;
using Java.Interop;
using System;

namespace Com.Torvaria.Mfc.Mfi
{
    /// <summary>
    /// Register binds this managed type to the given Java class name for the Android runtime's type
    /// mapping, and DoNotGenerateAcw = true tells the Android build not to emit an Android Callable
    /// Wrapper for it. Deriving from Java.Lang.Object places it in the Java-peer hierarchy. Because
    /// the class is abstract and its only constructor is internal, code outside this assembly can
    /// neither create an instance nor derive from it, so callers can only reach its const members
    /// by type name.
    /// </summary>
    [Register("com/torvaria/mfc/mfi/BaseMfiEventCallback", DoNotGenerateAcw = true)]
    [Obsolete("Use the 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback' type. This class will be removed in a future release.")]
    public abstract class BaseMfiEventCallback : Java.Lang.Object
    {
        /// <summary>
        /// The only non-integer constant in the class, a literal message string registered against
        /// the Java field MSG_UNKNOWN_ERROR. As a C# const its text is copied into each calling
        /// assembly at compile time, so editing it here changes nothing for callers that were
        /// already built until they are recompiled. Reading it never goes through JNI, so it agrees
        /// with the Java field only as long as the two literals are kept identical.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.MsgUnknownError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("MSG_UNKNOWN_ERROR")]
        public const string MsgUnknownError = @"Unknown error.";

        /// <summary>
        /// Each int constant below follows one pattern: Obsolete redirects users to the interface
        /// member of the same name, Register records the Java field name in upper snake case, and
        /// the value is a compile-time literal. A caller compares an incoming int against these
        /// names, for example a value of 228 matches TypeAccessFailed. The 56 values are all
        /// distinct, so a switch statement can use every one of them as a case label without a
        /// duplicate-case error.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeAccessFailed'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_ACCESS_FAILED")]
        public const int TypeAccessFailed = 228;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeAgreementNotAccept'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_AGREEMENT_NOT_ACCEPT")]
        public const int TypeAgreementNotAccept = 218;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeCannotMemoryClearByNotInitialize'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_CANNOT_MEMORY_CLEAR_BY_NOT_INITIALIZE")]
        public const int TypeCannotMemoryClearByNotInitialize = 247;

        /// <summary>
        /// The values do not follow declaration order, which is alphabetical by name. Here 157 sits
        /// between 247 and 208, so code must never rely on position or on a numeric range to find a
        /// neighbouring constant. Any lookup keyed by value has to list each constant explicitly.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeCardNotCached'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_CARD_NOT_CACHED")]
        public const int TypeCardNotCached = 157;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeCardNotExist'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_CARD_NOT_EXIST")]
        public const int TypeCardNotExist = 208;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeCardNotUnique'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_CARD_NOT_UNIQUE")]
        public const int TypeCardNotUnique = 214;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeExistUnknownCard'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_EXIST_UNKNOWN_CARD")]
        public const int TypeExistUnknownCard = 212;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeExpiredMfi'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_EXPIRED_MFI")]
        public const int TypeExpiredMfi = 207;

        /// <summary>
        /// Sorted by value, the codes fall into two clusters. The small ones are 6, 8, 31, 55, 157,
        /// 158 and 171, and this 55 is one of them. Every remaining constant lies in the contiguous
        /// block from 200 to 251, except that 201, 220 and 222 are unused. A range test such as
        /// value &gt;= 200 therefore separates the clusters, but it does not prove that a value is
        /// one of the defined names.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeFelicaNotAvailable'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_FELICA_NOT_AVAILABLE")]
        public const int TypeFelicaNotAvailable = 55;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeGetDeviceIdentificationDataError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_GET_DEVICE_IDENTIFICATION_DATA_ERROR")]
        public const int TypeGetDeviceIdentificationDataError = 238;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeHttpCommunicationError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_HTTP_COMMUNICATION_ERROR")]
        public const int TypeHttpCommunicationError = 205;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeHttpError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_HTTP_ERROR")]
        public const int TypeHttpError = 203;

        /// <summary>
        /// Since these are C# const fields and not static readonly fields, changing a number such
        /// as this 241 only takes effect in assemblies that are recompiled against this one.
        /// Binaries that were already built keep the old literal and will silently disagree with
        /// the Java field registered as TYPE_IDM_NOT_EXIST.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeIdmNotExist'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_IDM_NOT_EXIST")]
        public const int TypeIdmNotExist = 241;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeIllegalCardOperation'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_ILLEGAL_CARD_OPERATION")]
        public const int TypeIllegalCardOperation = 158;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeIllegalLinkageData'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_ILLEGAL_LINKAGE_DATA")]
        public const int TypeIllegalLinkageData = 209;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInitializedError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INITIALIZED_ERROR")]
        public const int TypeInitializedError = 224;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInitializeUnavailable'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INITIALIZE_UNAVAILABLE")]
        public const int TypeInitializeUnavailable = 239;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInsideTransitGateError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INSIDE_TRANSIT_GATE_ERROR")]
        public const int TypeInsideTransitGateError = 245;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInstanceNotVacant'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INSTANCE_NOT_VACANT")]
        public const int TypeInstanceNotVacant = 237;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInsufficientAllocatedFreeSpace'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INSUFFICIENT_ALLOCATED_FREE_SPACE")]
        public const int TypeInsufficientAllocatedFreeSpace = 242;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInsufficientChipSpace'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INSUFFICIENT_CHIP_SPACE")]
        public const int TypeInsufficientChipSpace = 227;

        /// <summary>
        /// 215 lies inside the 200 to 251 block. Its neighbours 214 (TypeCardNotUnique) and 216
        /// (TypeOpsrvAccountError) are declared far apart in this class, so reading values in
        /// source order gives no sense of adjacency.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInterruptedError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INTERRUPTED_ERROR")]
        public const int TypeInterruptedError = 215;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInvalidCodeError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INVALID_CODE_ERROR")]
        public const int TypeInvalidCodeError = 221;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInvalidIssueInformation'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INVALID_ISSUE_INFORMATION")]
        public const int TypeInvalidIssueInformation = 231;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInvalidKeyVersion'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INVALID_KEY_VERSION")]
        public const int TypeInvalidKeyVersion = 230;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInvalidLinkageData'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INVALID_LINKAGE_DATA")]
        public const int TypeInvalidLinkageData = 210;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInvalidOtp'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INVALID_OTP")]
        public const int TypeInvalidOtp = 232;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInvalidRequestToken'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INVALID_REQUEST_TOKEN")]
        public const int TypeInvalidRequestToken = 226;

        /// <summary>
        /// 6 is the smallest value in the class. The next smallest are 8 (TypeOpenFailed) and 31
        /// (TypeNotIcChipFormatting). A caller that maps codes to messages must therefore handle
        /// values well below 200 as well as those inside the main block.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeInvalidResponse'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_INVALID_RESPONSE")]
        public const int TypeInvalidResponse = 6;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeIssueLimitExceeded'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_ISSUE_LIMIT_EXCEEDED")]
        public const int TypeIssueLimitExceeded = 213;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeIssueLimitPerAccountExceeded'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_ISSUE_LIMIT_PER_ACCOUNT_EXCEEDED")]
        public const int TypeIssueLimitPerAccountExceeded = 234;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeIssueLimitPerAccountExceededByMfi'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_ISSUE_LIMIT_PER_ACCOUNT_EXCEEDED_BY_MFI")]
        public const int TypeIssueLimitPerAccountExceededByMfi = 243;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeIssueLimitPerDeviceExceeded'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_ISSUE_LIMIT_PER_DEVICE_EXCEEDED")]
        public const int TypeIssueLimitPerDeviceExceeded = 235;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeMfiTosNotAgreed'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_MFI_TOS_NOT_AGREED")]
        public const int TypeMfiTosNotAgreed = 246;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeNotIcChipFormatting'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_NOT_IC_CHIP_FORMATTING")]
        public const int TypeNotIcChipFormatting = 31;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeNotReissuable'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_NOT_REISSUABLE")]
        public const int TypeNotReissuable = 233;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeNotSupportedCardOperationError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_NOT_SUPPORTED_CARD_OPERATION_ERROR")]
        public const int TypeNotSupportedCardOperationError = 244;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeNotSupportedChipError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_NOT_SUPPORTED_CHIP_ERROR")]
        public const int TypeNotSupportedChipError = 223;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeNotSupportedDeviceError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_NOT_SUPPORTED_DEVICE_ERROR")]
        public const int TypeNotSupportedDeviceError = 240;

        /// <summary>
        /// 171 is the largest of the small values. No constant here takes a value from 172 through
        /// 199, so an int in that gap never matches any name in this class.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeNotSupportedServiceidError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_NOT_SUPPORTED_SERVICEID_ERROR")]
        public const int TypeNotSupportedServiceidError = 171;

        /// <summary>
        /// 8 comes right after 6 among the small values, but 7 is not defined. Small codes are
        /// sparse in the same way as the larger ones, so code that walks from one constant to the
        /// next by adding one will hit undefined values.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeOpenFailed'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_OPEN_FAILED")]
        public const int TypeOpenFailed = 8;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeOpsrvAccountError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_OPSRV_ACCOUNT_ERROR")]
        public const int TypeOpsrvAccountError = 216;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeOpsrvRequiredLibUnavailable'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_OPSRV_REQUIRED_LIB_UNAVAILABLE")]
        public const int TypeOpsrvRequiredLibUnavailable = 219;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeOpsrvResultError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_OPSRV_RESULT_ERROR")]
        public const int TypeOpsrvResultError = 217;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeOtherSpCardExist'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_OTHER_SP_CARD_EXIST")]
        public const int TypeOtherSpCardExist = 236;

        /// <summary>
        /// The four constants registered with names beginning TYPE_PLAY_INTEGRITY use the
        /// consecutive values 248 through 251, the highest in the class. They are declared here in
        /// the order 251, 250, 248, 249 because declaration follows the alphabetical order of the
        /// names. Tests for the group should therefore compare each value, or use the range
        /// 248..251, and not rely on declaration order.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypePlayIntegrityNonrecoverableFailed'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_PLAY_INTEGRITY_NONRECOVERABLE_FAILED")]
        public const int TypePlayIntegrityNonrecoverableFailed = 251;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypePlayIntegrityRecoverableFailed'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_PLAY_INTEGRITY_RECOVERABLE_FAILED")]
        public const int TypePlayIntegrityRecoverableFailed = 250;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypePlayIntegrityRequestUpdatePlayservice'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_PLAY_INTEGRITY_REQUEST_UPDATE_PLAYSERVICE")]
        public const int TypePlayIntegrityRequestUpdatePlayservice = 248;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypePlayIntegrityRequestUpdatePlaystore'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_PLAY_INTEGRITY_REQUEST_UPDATE_PLAYSTORE")]
        public const int TypePlayIntegrityRequestUpdatePlaystore = 249;

        /// <summary>
        /// 202 pairs with 203 (TypeHttpError), 204 (TypeServerCannotRespondError), 205
        /// (TypeHttpCommunicationError) and 206 (TypeServerGeneralError). Together they make a
        /// consecutive run, yet they are scattered across the class because members are ordered by
        /// name.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeProtocolError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_PROTOCOL_ERROR")]
        public const int TypeProtocolError = 202;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeReadConditionError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_READ_CONDITION_ERROR")]
        public const int TypeReadConditionError = 229;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeServerCannotRespondError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_SERVER_CANNOT_RESPOND_ERROR")]
        public const int TypeServerCannotRespondError = 204;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeServerGeneralError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_SERVER_GENERAL_ERROR")]
        public const int TypeServerGeneralError = 206;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeSeAccessError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_SE_ACCESS_ERROR")]
        public const int TypeSeAccessError = 225;

        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeUnacceptableCardStatus'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_UNACCEPTABLE_CARD_STATUS")]
        public const int TypeUnacceptableCardStatus = 211;

        /// <summary>
        /// 200 opens the upper block and is the lowest value at or above 200. Its name pairs with
        /// the string MsgUnknownError declared at the top of the class. The two are separate
        /// constants, and nothing in this class ties one to the other.
        /// </summary>
        [Obsolete("Use 'Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback.TypeUnknownError'. This class will be removed in a future release.")]
        [global::Android.Runtime.Register("TYPE_UNKNOWN_ERROR")]
        public const int TypeUnknownError = 200;

        /// <summary>
        /// The empty internal constructor is the only constructor declared. Because it exists, the
        /// compiler adds no public parameterless constructor. Combined with abstract, this means no
        /// instance can be created outside this assembly, and none can be created with new
        /// anywhere.
        /// </summary>
        internal BaseMfiEventCallback()
        {
        }
    }
}
