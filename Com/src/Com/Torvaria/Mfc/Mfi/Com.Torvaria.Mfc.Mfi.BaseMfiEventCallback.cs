/*
 * Exposes the Java interface com/torvaria/mfc/mfi/BaseMfiEventCallback, the common base of every
 * callback interface in this namespace. It holds one string constant, the integer TYPE_ error
 * codes and the single onError callback. Derived interfaces reach these constants through
 * inheritance, and each redeclares onError with its own invoker, so a Java call on a derived
 * callback goes through that derived invoker's handler. C# const values, here and in the derived
 * interfaces, are copied into each referencing assembly at compile time, so changing one means
 * rebuilding those assemblies.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/BaseMfiEventCallback", "", "Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallbackInvoker")]
	public interface IBaseMfiEventCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// This is the only string constant in these interfaces; every other constant is an int.
		/// </summary>
		[Register ("MSG_UNKNOWN_ERROR")]
		public const string MsgUnknownError = "Unknown error.";

		/// <summary>
		/// Every integer code in this interface is distinct, so a switch over them has no duplicate
		/// labels. The run from 200 to 251 is continuous except that 201, 220 and 222 are absent.
		/// </summary>
		[Register ("TYPE_ACCESS_FAILED")]
		public const int TypeAccessFailed = 228;

		[Register ("TYPE_AGREEMENT_NOT_ACCEPT")]
		public const int TypeAgreementNotAccept = 218;

		[Register ("TYPE_CANNOT_MEMORY_CLEAR_BY_NOT_INITIALIZE")]
		public const int TypeCannotMemoryClearByNotInitialize = 247;

		[Register ("TYPE_CARD_NOT_CACHED")]
		public const int TypeCardNotCached = 157;

		[Register ("TYPE_CARD_NOT_EXIST")]
		public const int TypeCardNotExist = 208;

		[Register ("TYPE_CARD_NOT_UNIQUE")]
		public const int TypeCardNotUnique = 214;

		[Register ("TYPE_EXIST_UNKNOWN_CARD")]
		public const int TypeExistUnknownCard = 212;

		[Register ("TYPE_EXPIRED_MFI")]
		public const int TypeExpiredMfi = 207;

		[Register ("TYPE_FELICA_NOT_AVAILABLE")]
		public const int TypeFelicaNotAvailable = 55;

		[Register ("TYPE_GET_DEVICE_IDENTIFICATION_DATA_ERROR")]
		public const int TypeGetDeviceIdentificationDataError = 238;

		[Register ("TYPE_HTTP_COMMUNICATION_ERROR")]
		public const int TypeHttpCommunicationError = 205;

		[Register ("TYPE_HTTP_ERROR")]
		public const int TypeHttpError = 203;

		[Register ("TYPE_IDM_NOT_EXIST")]
		public const int TypeIdmNotExist = 241;

		[Register ("TYPE_ILLEGAL_CARD_OPERATION")]
		public const int TypeIllegalCardOperation = 158;

		[Register ("TYPE_ILLEGAL_LINKAGE_DATA")]
		public const int TypeIllegalLinkageData = 209;

		[Register ("TYPE_INITIALIZED_ERROR")]
		public const int TypeInitializedError = 224;

		[Register ("TYPE_INITIALIZE_UNAVAILABLE")]
		public const int TypeInitializeUnavailable = 239;

		[Register ("TYPE_INSIDE_TRANSIT_GATE_ERROR")]
		public const int TypeInsideTransitGateError = 245;

		[Register ("TYPE_INSTANCE_NOT_VACANT")]
		public const int TypeInstanceNotVacant = 237;

		[Register ("TYPE_INSUFFICIENT_ALLOCATED_FREE_SPACE")]
		public const int TypeInsufficientAllocatedFreeSpace = 242;

		[Register ("TYPE_INSUFFICIENT_CHIP_SPACE")]
		public const int TypeInsufficientChipSpace = 227;

		[Register ("TYPE_INTERRUPTED_ERROR")]
		public const int TypeInterruptedError = 215;

		[Register ("TYPE_INVALID_CODE_ERROR")]
		public const int TypeInvalidCodeError = 221;

		[Register ("TYPE_INVALID_ISSUE_INFORMATION")]
		public const int TypeInvalidIssueInformation = 231;

		[Register ("TYPE_INVALID_KEY_VERSION")]
		public const int TypeInvalidKeyVersion = 230;

		[Register ("TYPE_INVALID_LINKAGE_DATA")]
		public const int TypeInvalidLinkageData = 210;

		[Register ("TYPE_INVALID_OTP")]
		public const int TypeInvalidOtp = 232;

		[Register ("TYPE_INVALID_REQUEST_TOKEN")]
		public const int TypeInvalidRequestToken = 226;

		/// <summary>
		/// Not every code lies in that run: this one and 8, 31, 55, 157, 158 and 171 fall below
		/// 200, so a check such as code &gt;= 200 misses them.
		/// </summary>
		[Register ("TYPE_INVALID_RESPONSE")]
		public const int TypeInvalidResponse = 6;

		[Register ("TYPE_ISSUE_LIMIT_EXCEEDED")]
		public const int TypeIssueLimitExceeded = 213;

		[Register ("TYPE_ISSUE_LIMIT_PER_ACCOUNT_EXCEEDED")]
		public const int TypeIssueLimitPerAccountExceeded = 234;

		[Register ("TYPE_ISSUE_LIMIT_PER_ACCOUNT_EXCEEDED_BY_MFI")]
		public const int TypeIssueLimitPerAccountExceededByMfi = 243;

		[Register ("TYPE_ISSUE_LIMIT_PER_DEVICE_EXCEEDED")]
		public const int TypeIssueLimitPerDeviceExceeded = 235;

		[Register ("TYPE_MFI_TOS_NOT_AGREED")]
		public const int TypeMfiTosNotAgreed = 246;

		[Register ("TYPE_NOT_IC_CHIP_FORMATTING")]
		public const int TypeNotIcChipFormatting = 31;

		[Register ("TYPE_NOT_REISSUABLE")]
		public const int TypeNotReissuable = 233;

		[Register ("TYPE_NOT_SUPPORTED_CARD_OPERATION_ERROR")]
		public const int TypeNotSupportedCardOperationError = 244;

		[Register ("TYPE_NOT_SUPPORTED_CHIP_ERROR")]
		public const int TypeNotSupportedChipError = 223;

		[Register ("TYPE_NOT_SUPPORTED_DEVICE_ERROR")]
		public const int TypeNotSupportedDeviceError = 240;

		[Register ("TYPE_NOT_SUPPORTED_SERVICEID_ERROR")]
		public const int TypeNotSupportedServiceidError = 171;

		[Register ("TYPE_OPEN_FAILED")]
		public const int TypeOpenFailed = 8;

		[Register ("TYPE_OPSRV_ACCOUNT_ERROR")]
		public const int TypeOpsrvAccountError = 216;

		[Register ("TYPE_OPSRV_REQUIRED_LIB_UNAVAILABLE")]
		public const int TypeOpsrvRequiredLibUnavailable = 219;

		[Register ("TYPE_OPSRV_RESULT_ERROR")]
		public const int TypeOpsrvResultError = 217;

		[Register ("TYPE_OTHER_SP_CARD_EXIST")]
		public const int TypeOtherSpCardExist = 236;

		/// <summary>
		/// The four PLAY_INTEGRITY codes are the highest values here, 248 through 251.
		/// </summary>
		[Register ("TYPE_PLAY_INTEGRITY_NONRECOVERABLE_FAILED")]
		public const int TypePlayIntegrityNonrecoverableFailed = 251;

		[Register ("TYPE_PLAY_INTEGRITY_RECOVERABLE_FAILED")]
		public const int TypePlayIntegrityRecoverableFailed = 250;

		[Register ("TYPE_PLAY_INTEGRITY_REQUEST_UPDATE_PLAYSERVICE")]
		public const int TypePlayIntegrityRequestUpdatePlayservice = 248;

		[Register ("TYPE_PLAY_INTEGRITY_REQUEST_UPDATE_PLAYSTORE")]
		public const int TypePlayIntegrityRequestUpdatePlaystore = 249;

		[Register ("TYPE_PROTOCOL_ERROR")]
		public const int TypeProtocolError = 202;

		[Register ("TYPE_READ_CONDITION_ERROR")]
		public const int TypeReadConditionError = 229;

		[Register ("TYPE_SERVER_CANNOT_RESPOND_ERROR")]
		public const int TypeServerCannotRespondError = 204;

		[Register ("TYPE_SERVER_GENERAL_ERROR")]
		public const int TypeServerGeneralError = 206;

		[Register ("TYPE_SE_ACCESS_ERROR")]
		public const int TypeSeAccessError = 225;

		[Register ("TYPE_UNACCEPTABLE_CARD_STATUS")]
		public const int TypeUnacceptableCardStatus = 211;

		/// <summary>
		/// Shares its Java field name with TYPE_UNKNOWN_ERROR in the listener interfaces of the
		/// parent namespace, but it is 200 here against 1 there. Likewise, TYPE_HTTP_ERROR is 203
		/// against 3, TYPE_INTERRUPTED_ERROR is 215 against 2, and TYPE_PROTOCOL_ERROR is 202
		/// against 4 in the FSC listener. Code that handles both kinds must read each constant from
		/// the right interface.
		/// </summary>
		[Register ("TYPE_UNKNOWN_ERROR")]
		public const int TypeUnknownError = 200;

		/// <summary>
		/// Signature (ILjava/lang/String;)V takes an int code and a possibly null string and
		/// returns nothing. Derived interfaces declare the same member again, which hides this one
		/// in C#; a class with one public OnError(int, string?) satisfies both declarations.
		/// </summary>
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

	}
}
