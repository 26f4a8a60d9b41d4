/*
 * Routes calls that arrive from Java through JNI into the managed Stub implementation of
 * IMfiFelica. Each operation has a pair of static methods: a Get…Handler that lazily builds a
 * marshalling delegate and caches it in a static field, and an n_ method that the delegate wraps.
 * When Java invokes an operation, the n_ method finds the managed Stub object behind the Java this
 * reference and converts each argument handle into a string, array or wrapped interface object. It
 * then calls the matching member on that Stub and turns any returned object back into a local JNI
 * handle. The n_ methods keep no state of their own; the only state shared across calls is the set
 * of cached delegate fields, which only the handler getters write.
 */
using System;
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi
{
    public partial interface IMfiFelica
    {
        public abstract partial class Stub : global::Android.OS.Binder, global::Com.Torvaria.Mfc.Mfi.IMfiFelica
        {

            /// <summary>
            /// Receives the JNI environment, the Java this reference and one string reference, and
            /// returns a JNI handle for the result of GetLocalPartialCardInfoList. Every lookup
            /// uses DoNotTransfer, which leaves ownership of each incoming reference with the Java
            /// caller, so this method never deletes any of them.
            /// </summary>
            static IntPtr n_GetLocalPartialCardInfoList_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                // Resolves the managed Stub instance that backs the Java this reference. The !
                // only silences nullable analysis and does no run-time check, so if the lookup
                // yields null the call below throws a NullReferenceException.
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // A null Java string arrives as a null C# string, so the implementation must
                // accept null for p0.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                // ToLocalJniHandle creates a JNI local reference for the returned object, and JNI
                // releases it when this native frame returns to Java. A null result becomes a zero
                // handle, which Java sees as null.
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetLocalPartialCardInfoList(p0));
                return __ret;
            }

#pragma warning disable 0169
            /// <summary>
            /// Returns the marshalling delegate for
            /// n_GetLocalPartialCardInfoListForList_arrayLjava_lang_String_. The first call creates
            /// it and later calls return the same cached instance.
            /// </summary>
            static Delegate GetGetLocalPartialCardInfoListForList_arrayLjava_lang_String_Handler()
            {
                // The static field keeps the delegate reachable, so the garbage collector cannot
                // reclaim it while native code still holds a pointer to it. The null check takes
                // no lock, so two threads racing here may each build a delegate; the later write
                // replaces the earlier one, and both wrap the same method.
                if (cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_ is null)
                    cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_GetLocalPartialCardInfoListForList_arrayLjava_lang_String_);
                return cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_;
            }

            /// <summary>
            /// Unlike the single-string entry point, this one takes a Java String[] and keeps the
            /// managed and Java copies of that array in step around the call.
            /// </summary>
            static IntPtr n_GetLocalPartialCardInfoListForList_arrayLjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // GetArray builds a separate managed string array from the Java array's elements.
                // A null Java reference gives a null p0, which the implementation receives as is.
                string[]? p0 = (string[]?)JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(string));
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetLocalPartialCardInfoListForList(p0));
                // After the call, CopyArray writes the managed array back into the Java array, so
                // any element the implementation changed becomes visible to the Java caller. The
                // copy must come after the call, or the changes would be lost. It is skipped when
                // Java passed null, because there is no array to update.
                if (p0 != null)
                    JNIEnv.CopyArray(p0, native_p0);
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Same lazy build-and-cache pattern as the other handlers. The _JniMarshal_PPIL_L cast
            /// must match n_GetMfiTosData's parameters (two pointers, an int, then a reference) and
            /// its IntPtr return, or the code does not compile.
            /// </summary>
            static Delegate GetGetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_Handler()
            {
                if (cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ is null)
                    cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPIL_L) n_GetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_);
                return cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_;
            }

            /// <summary>
            /// The int arrives by value and needs no conversion; only the callback reference has to
            /// be wrapped before GetMfiTosData is called.
            /// </summary>
            static IntPtr n_GetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_(IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // Wraps the Java callback reference as a managed IMfiTosDataGetEventCallback. As
                // with __this, the ! does not guard against a null reference, so p1 can still be
                // null at run time.
                var p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback>(native_p1, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetMfiTosData(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Caches the delegate for n_GetNodeInformation_III under the _JniMarshal_PPIII_L
            /// shape: three ints after the environment and this.
            /// </summary>
            static Delegate GetGetNodeInformation_IIIHandler()
            {
                if (cb_getNodeInformation_III is null)
                    cb_getNodeInformation_III = JNINativeWrapper.CreateDelegate((_JniMarshal_PPIII_L) n_GetNodeInformation_III);
                return cb_getNodeInformation_III;
            }

            /// <summary>
            /// Forwards the three ints unchanged and returns the converted result directly, without
            /// the __ret temporary used elsewhere. The two forms behave the same.
            /// </summary>
            static IntPtr n_GetNodeInformation_III(IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.GetNodeInformation(p0, p1, p2));
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Mirrors GetGetNodeInformation_IIIHandler with its own cache field, so each of the
            /// two operations keeps a distinct delegate.
            /// </summary>
            static Delegate GetGetPrivacyNodeInformation_IIIHandler()
            {
                if (cb_getPrivacyNodeInformation_III is null)
                    cb_getPrivacyNodeInformation_III = JNINativeWrapper.CreateDelegate((_JniMarshal_PPIII_L) n_GetPrivacyNodeInformation_III);
                return cb_getPrivacyNodeInformation_III;
            }

            /// <summary>
            /// Identical in shape to n_GetNodeInformation_III and differs only in the member it
            /// calls. A change to one of these marshalling paths should be made to both to keep
            /// them consistent.
            /// </summary>
            static IntPtr n_GetPrivacyNodeInformation_III(IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.GetPrivacyNodeInformation(p0, p1, p2));
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Builds the delegate for the remained-cards entry point. It shares the
            /// _JniMarshal_PPL_L shape with the string-taking methods, because a callback and a
            /// string are both passed as one object reference.
            /// </summary>
            static Delegate GetGetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_Handler()
            {
                if (cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ is null)
                    cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_GetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_);
                return cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_;
            }

            /// <summary>
            /// The single argument is a callback object rather than a string, so it goes through
            /// GetObject instead of GetString.
            /// </summary>
            static IntPtr n_GetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // Exposes the Java callback as IRemainedCardsEventCallback. The Java object stays
                // owned by the caller because the lookup uses DoNotTransfer.
                var p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback>(native_p0, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetRemainedCards(p0));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Caches the delegate for the two-int system code list call.
            /// </summary>
            static Delegate GetGetSystemCodeList_IIHandler()
            {
                if (cb_getSystemCodeList_II is null)
                    cb_getSystemCodeList_II = JNINativeWrapper.CreateDelegate((_JniMarshal_PPII_L) n_GetSystemCodeList_II);
                return cb_getSystemCodeList_II;
            }

            /// <summary>
            /// Both ints pass straight through to GetSystemCodeList, and the result is converted in
            /// the same expression that returns it.
            /// </summary>
            static IntPtr n_GetSystemCodeList_II(IntPtr jnienv, IntPtr native__this, int p0, int p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.GetSystemCodeList(p0, p1));
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Takes no arguments beyond the environment and this, hence the _JniMarshal_PP_L
            /// delegate shape.
            /// </summary>
            static Delegate GetIdentifyServiceHandler()
            {
                if (cb_identifyService is null)
                    cb_identifyService = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_IdentifyService);
                return cb_identifyService;
            }

            /// <summary>
            /// Only the this reference needs resolving before IdentifyService runs; its result is
            /// returned as a local handle.
            /// </summary>
            static IntPtr n_IdentifyService(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.IdentifyService());
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Same argument-free PP_L shape as the IdentifyService handler, with a separate cache
            /// field.
            /// </summary>
            static Delegate GetInactivateFelicaHandler()
            {
                if (cb_inactivateFelica is null)
                    cb_inactivateFelica = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_InactivateFelica);
                return cb_inactivateFelica;
            }

            /// <summary>
            /// Calls InactivateFelica on the resolved Stub and hands its result back to Java as a
            /// local reference.
            /// </summary>
            static IntPtr n_InactivateFelica(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.InactivateFelica());
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Uses the _JniMarshal_PPLL_L shape, meaning two object references after the
            /// environment and this: a string and an initialization callback.
            /// </summary>
            static Delegate GetInitialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_Handler()
            {
                if (cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ is null)
                    cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L) n_Initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_);
                return cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_;
            }

            /// <summary>
            /// The arguments are converted in declaration order, the string first and then the
            /// callback, and both must be ready before Initialize is invoked.
            /// </summary>
            static IntPtr n_Initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // As with the other strings in this file, a null Java string reaches Initialize as
                // null.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                // Wraps the initialization callback reference as IInitializedEventCallback, with
                // DoNotTransfer so the Java caller keeps ownership.
                var p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback>(native_p1, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Initialize(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Argument-free handler for the chip status query, cached in its own field.
            /// </summary>
            static Delegate GetIsChipInitializedHandler()
            {
                if (cb_isChipInitialized is null)
                    cb_isChipInitialized = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_IsChipInitialized);
                return cb_isChipInitialized;
            }

            /// <summary>
            /// Whatever IsChipInitialized returns is passed through ToLocalJniHandle, so it must be
            /// a Java object handle rather than a primitive.
            /// </summary>
            static IntPtr n_IsChipInitialized(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.IsChipInitialized());
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Builds the delegate for the account check, which takes one string reference.
            /// </summary>
            static Delegate GetIsLoginedAccount_Ljava_lang_String_Handler()
            {
                if (cb_isLoginedAccount_Ljava_lang_String_ is null)
                    cb_isLoginedAccount_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_IsLoginedAccount_Ljava_lang_String_);
                return cb_isLoginedAccount_Ljava_lang_String_;
            }

            /// <summary>
            /// Converts one account string and returns the result of IsLoginedAccount as a local
            /// handle.
            /// </summary>
            static IntPtr n_IsLoginedAccount_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // p0 may be null when Java passes a null string.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.IsLoginedAccount(p0));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Two-reference PPLL_L shape, shared with Initialize and IssueCardV2; only the wrapped
            /// callback type differs between them.
            /// </summary>
            static Delegate GetIssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_Handler()
            {
                if (cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ is null)
                    cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L) n_IssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_);
                return cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_;
            }

            /// <summary>
            /// Converts the string and the card-issue callback, then forwards both to IssueCard.
            /// </summary>
            static IntPtr n_IssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // The string is converted before the callback, matching the order of IssueCard's
                // parameters.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                // The callback is exposed as ICardIssueEventCallback, the non-V2 interface, unlike
                // the one n_IssueCardV2 uses.
                var p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardIssueEventCallback>(native_p1, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.IssueCard(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Delegate cache for IssueCardV2, kept separate from the IssueCard cache even though
            /// both use the same marshal shape.
            /// </summary>
            static Delegate GetIssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler()
            {
                if (cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ is null)
                    cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L) n_IssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_);
                return cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
            }

            /// <summary>
            /// Same flow as n_IssueCard, but the callback is typed as ICardIssueV2EventCallback.
            /// </summary>
            static IntPtr n_IssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // A null string argument reaches IssueCardV2 unchanged as null.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                // Wrapping the reference as the V2 callback interface is the only difference from
                // the IssueCard path.
                var p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback>(native_p1, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.IssueCardV2(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Three references follow the environment and this, hence _JniMarshal_PPLLL_L: two
            /// strings and a V2 issue callback.
            /// </summary>
            static Delegate GetIssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler()
            {
                if (cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ is null)
                    cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_L) n_IssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_);
                return cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
            }

            /// <summary>
            /// Adds a second string ahead of the callback compared with n_IssueCardV2. The same
            /// callback interface type is reused.
            /// </summary>
            static IntPtr n_IssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // First string argument, passed to IssueCardWithOtp as p0.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                // Second string argument, converted independently, so either string can be null
                // without affecting the other.
                string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
                // The callback comes last, matching its position in the JNI parameter list.
                var p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback>(native_p2, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.IssueCardWithOtp(p0, p1, p2));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Same PPLLL_L shape as IssueCardWithOtp and SaveDelete: two strings and a callback.
            /// </summary>
            static Delegate GetLogin_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_Handler()
            {
                if (cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ is null)
                    cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_L) n_Login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_);
                return cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_;
            }

            /// <summary>
            /// Converts two strings and an ILoginEventCallback, then forwards them in order to
            /// Login.
            /// </summary>
            static IntPtr n_Login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // First string for Login; null when Java passes null.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                // Second string for Login; null when Java passes null.
                string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
                // Wraps the login callback reference as ILoginEventCallback.
                var p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ILoginEventCallback>(native_p2, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Login(p0, p1, p2));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// The Z in _JniMarshal_PPZL_L stands for a boolean first parameter, followed by one
            /// reference.
            /// </summary>
            static Delegate GetLogout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_Handler()
            {
                if (cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ is null)
                    cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPZL_L) n_Logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_);
                return cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_;
            }

            /// <summary>
            /// The JNI boolean arrives as a C# bool parameter, so p0 needs no conversion call
            /// before Logout.
            /// </summary>
            static IntPtr n_Logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_(IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // Only the logout callback has to be wrapped, as ILogoutEventCallback.
                var p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ILogoutEventCallback>(native_p1, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Logout(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// _JniMarshal_PPL_V marks a void return, which matches
            /// n_NotifyError_Ljava_lang_String_ handing nothing back to Java.
            /// </summary>
            static Delegate GetNotifyError_Ljava_lang_String_Handler()
            {
                if (cb_notifyError_Ljava_lang_String_ is null)
                    cb_notifyError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V) n_NotifyError_Ljava_lang_String_);
                return cb_notifyError_Ljava_lang_String_;
            }

            /// <summary>
            /// Returns nothing, so no local reference is created for Java.
            /// </summary>
            static void n_NotifyError_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // The error string may be null when Java passes null.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                // The call's outcome is not reported back to Java.
                __this.NotifyError(p0);
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Shares the PPL_V shape with the NotifyError handler: one reference in, nothing
            /// returned.
            /// </summary>
            static Delegate GetNotifyResult_arrayBHandler()
            {
                if (cb_notifyResult_arrayB is null)
                    cb_notifyResult_arrayB = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V) n_NotifyResult_arrayB);
                return cb_notifyResult_arrayB;
            }

            /// <summary>
            /// Marshals a Java byte[] into NotifyResult and then writes any changes back into the
            /// Java array.
            /// </summary>
            static void n_NotifyResult_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // GetArray produces a separate managed byte array; a null Java array gives null.
                byte[]? p0 = (byte[]?)JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(byte));
                __this.NotifyResult(p0);
                // Copies the managed bytes back into the Java array after NotifyResult returns, so
                // the caller sees in-place edits; skipped when the array is null.
                if (p0 != null)
                    JNIEnv.CopyArray(p0, native_p0);
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Argument-free PP_L handler for Open, with its own cache field.
            /// </summary>
            static Delegate GetOpenHandler()
            {
                if (cb_open is null)
                    cb_open = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_Open);
                return cb_open;
            }

            /// <summary>
            /// Resolves the Stub and returns Open's result as a local handle; there are no
            /// arguments to convert.
            /// </summary>
            static IntPtr n_Open(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.Open());
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// One-reference handler whose argument is a server-operation callback.
            /// </summary>
            static Delegate GetProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_Handler()
            {
                if (cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ is null)
                    cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_ProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_);
                return cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_;
            }

            /// <summary>
            /// Wraps the callback and forwards it to ProvisionServerOperation.
            /// </summary>
            static IntPtr n_ProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // Exposes the Java callback as IServerOperationEventCallback; the ! adds no null
                // check.
                var p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IServerOperationEventCallback>(native_p0, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.ProvisionServerOperation(p0));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// One-reference handler whose argument is a PushSegmentParcelableWrapper object rather
            /// than a callback.
            /// </summary>
            static Delegate GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler()
            {
                if (cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ is null)
                    cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_);
                return cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
            }

            /// <summary>
            /// Converts the parcelable wrapper reference and passes it to Push.
            /// </summary>
            static IntPtr n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // GetObject wraps the Java reference as PushSegmentParcelableWrapper, with
                // DoNotTransfer leaving ownership with Java.
                var p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper>(native_p0, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Push(p0));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// _JniMarshal_PPLII_L means one reference followed by two ints: a BlockList and two
            /// int values for Read.
            /// </summary>
            static Delegate GetRead_Lcom_torvaria_mfc_BlockList_IIHandler()
            {
                if (cb_read_Lcom_torvaria_mfc_BlockList_II is null)
                    cb_read_Lcom_torvaria_mfc_BlockList_II = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLII_L) n_Read_Lcom_torvaria_mfc_BlockList_II);
                return cb_read_Lcom_torvaria_mfc_BlockList_II;
            }

            /// <summary>
            /// The BlockList reference is wrapped, while p1 and p2 pass through unchanged.
            /// </summary>
            static IntPtr n_Read_Lcom_torvaria_mfc_BlockList_II(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // Wraps the BlockList reference so Read receives a managed object, not a raw
                // handle.
                var p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockList>(native_p0, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Read(p0, p1, p2));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Argument-free PP_L handler for Reset.
            /// </summary>
            static Delegate GetResetHandler()
            {
                if (cb_reset is null)
                    cb_reset = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_Reset);
                return cb_reset;
            }

            /// <summary>
            /// Calls Reset and returns its result as a local JNI handle.
            /// </summary>
            static IntPtr n_Reset(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.Reset());
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// PPLLL_L handler for the reissuable-delete operation: two strings and a delete
            /// callback.
            /// </summary>
            static Delegate GetSaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_Handler()
            {
                if (cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ is null)
                    cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_L) n_SaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_);
                return cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_;
            }

            /// <summary>
            /// Converts two strings and an ICardReissuableDeleteEventCallback, then calls
            /// SaveDelete with them in order.
            /// </summary>
            static IntPtr n_SaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                // First string for SaveDelete; null stays null.
                string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                // Second string for SaveDelete, converted separately from the first.
                string? p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
                // The callback is wrapped last, matching its position in SaveDelete's parameter
                // list.
                var p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback>(native_p2, JniHandleOwnership.DoNotTransfer)!;
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SaveDelete(p0, p1, p2));
                return __ret;
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// _JniMarshal_PPI_L: a single int after the environment and this.
            /// </summary>
            static Delegate GetSelect_IHandler()
            {
                if (cb_select_I is null)
                    cb_select_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L) n_Select_I);
                return cb_select_I;
            }

            /// <summary>
            /// The int goes straight to Select, and the result becomes a local handle.
            /// </summary>
            static IntPtr n_Select_I(IntPtr jnienv, IntPtr native__this, int p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.Select(p0));
            }
#pragma warning restore 0169

#pragma warning disable 0169
            /// <summary>
            /// Caches the delegate for n_SelectWithCid_ILjava_lang_String_ under the PPIL_L shape:
            /// an int followed by one reference.
            /// </summary>
            static Delegate GetSelectWithCid_ILjava_lang_String_Handler()
            {
                if (cb_selectWithCid_ILjava_lang_String_ is null)
                    cb_selectWithCid_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPIL_L) n_SelectWithCid_ILjava_lang_String_);
                return cb_selectWithCid_ILjava_lang_String_;
            }
#pragma warning restore 0169
        }

    }
}
