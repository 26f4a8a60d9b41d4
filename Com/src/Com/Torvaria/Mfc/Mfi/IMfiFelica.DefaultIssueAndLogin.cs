/*
 * Bridges managed code and a Java object in both directions for the initialize, login, logout,
 * card-issue, notify, open, provisioning and push operations, through the Default class nested in
 * the interface. Outgoing, each public virtual method turns its strings into JNI local references
 * and packs the arguments into a stack array. It then calls the Java method named by a
 * "name.signature" key through _members, wraps the returned reference as a managed result and
 * frees its own references in a finally block. Incoming, each Get...Handler connector lazily
 * builds and caches a delegate to a static n_ method. That method rebuilds managed arguments from
 * the raw handles, calls the virtual managed method so any override runs, and returns the result
 * as a new local reference.
 */
using Android.Runtime;
using Com.Torvaria.Mfc;
using Java.Interop;
using System;
using System.Text;
namespace Com.Torvaria.Mfc.Mfi
{
	public partial interface IMfiFelica : global::Android.OS.IInterface {

		#pragma warning disable CA1416
		public partial class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {

			/// <summary>
			/// The Register attribute ties this method to the Java method "initialize" with the
			/// given JNI signature; its third string names the connector the runtime looks up when
			/// routing Java-side calls into managed code.
			/// </summary>
			[global::Android.Runtime.Register ("initialize", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IInitializedEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetInitialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Initialize (string? linkageData, global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback? callback)
			{
				// The key is the Java name and the JNI signature joined by a dot, and
				// InvokeVirtualObjectMethod uses it to find the method. It must match the
				// signature in the Register attribute, or the lookup targets a different method or
				// none.
				const string __id = "initialize.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IInitializedEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// Creates a JNI local reference to a Java copy of the string; the finally block
				// deletes it, so it is released even when the Java call throws.
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					// stackalloc keeps the argument block in this frame with no heap allocation;
					// its length must equal the parameter count in the signature, here two.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_linkageData);
					// A null callback is sent as IntPtr.Zero, so Java receives null; any other
					// callback must derive from Java.Lang.Object, because the cast throws
					// InvalidCastException otherwise.
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// TransferLocalRef hands the returned local reference to the new wrapper,
					// which then owns it; the ! only silences the nullable warning and adds no
					// runtime check.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_linkageData);
					// KeepAlive keeps the managed callback reachable until the Java call has
					// returned, so its peer cannot be collected while Java still holds the raw
					// Handle read above.
					GC.KeepAlive (callback);
				}
			}
			
			/// <summary>
			/// Connector named in the Register attribute of IsChipInitialized; the delegate is
			/// built on the first request and stored in cb_isChipInitialized, so later requests
			/// reuse that instance.
			/// </summary>
			static Delegate GetIsChipInitializedHandler ()
			{
				if (cb_isChipInitialized == null)
					cb_isChipInitialized = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_IsChipInitialized);
				return cb_isChipInitialized;
			}
			
			/// <summary>
			/// Entry point for calls arriving from Java. DoNotTransfer leaves ownership of
			/// native__this with the caller, and calling __this.IsChipInitialized dispatches
			/// virtually, so a managed subclass override runs.
			/// </summary>
			static IntPtr n_IsChipInitialized (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// ToLocalJniHandle creates a fresh local reference to the result's Java peer,
				// which becomes the return value seen by the Java caller.
				return JNIEnv.ToLocalJniHandle (__this.IsChipInitialized ());
			}

			[global::Android.Runtime.Register ("isChipInitialized", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetIsChipInitializedHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean IsChipInitialized ()
			{
				const string __id = "isChipInitialized.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;";
				// The method takes no parameters, so a null argument pointer is passed instead of
				// a stack block.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			
			/// <summary>
			/// The delegate type must match the n_ method's shape: two pointers and one object
			/// handle in, one handle out.
			/// </summary>
			static Delegate GetIsLoginedAccount_Ljava_lang_String_Handler ()
			{
				if (cb_isLoginedAccount_Ljava_lang_String_ == null)
					cb_isLoginedAccount_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_IsLoginedAccount_Ljava_lang_String_);
				return cb_isLoginedAccount_Ljava_lang_String_;
			}
			
			static IntPtr n_IsLoginedAccount_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountName)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// GetString copies the Java string into a managed string; DoNotTransfer leaves the
				// caller's reference undeleted.
				string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.IsLoginedAccount (accountName));
				return __ret;
			}

			[global::Android.Runtime.Register ("isLoginedAccount", "(Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetIsLoginedAccount_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean IsLoginedAccount (string? accountName)
			{
				const string __id = "isLoginedAccount.(Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfoBoolean;";
				// Only a string crosses here and no callback, so the finally block only deletes
				// this one reference and needs no KeepAlive.
				IntPtr native_accountName = JNIEnv.NewString (accountName);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_accountName);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_accountName);
				}
			}
			
			/// <summary>
			/// Connector for issueCard, cached in its own field the same way; the delegate shape
			/// covers two object handles after the pointers.
			/// </summary>
			static Delegate GetIssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_Handler ()
			{
				if (cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ == null)
					cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_IssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_);
				return cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_;
			}
			
			static IntPtr n_IssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_linkageData, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? linkageData = JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
				// Wraps the incoming callback handle without taking ownership, so the reference
				// stays with the Java caller.
				global::Com.Torvaria.Mfc.Mfi.ICardIssueEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardIssueEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				// The managed IssueCard is called virtually and its result is returned to Java as
				// a new local reference.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.IssueCard (linkageData, callback));
				return __ret;
			}

			[global::Android.Runtime.Register ("issueCard", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo IssueCard (string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardIssueEventCallback? callback)
			{
				const string __id = "issueCard.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_linkageData);
					// Same null rule as Initialize: null becomes IntPtr.Zero, and a non-null
					// callback must be a Java.Lang.Object.
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_linkageData);
					// Keeps the callback alive until Java returns, because only its raw Handle was
					// stored in the argument block.
					GC.KeepAlive (callback);
				}
			}
			
			/// <summary>
			/// Same shape as the issueCard connector, differing only in the callback interface, so
			/// both use the same delegate type.
			/// </summary>
			static Delegate GetIssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler ()
			{
				if (cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ == null)
					cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_IssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_);
				return cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
			}
			
			static IntPtr n_IssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_linkageData, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? linkageData = JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
				// The callback is wrapped as the V2 callback interface, matching the Java
				// signature in the Register attribute.
				global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.IssueCardV2 (linkageData, callback));
				return __ret;
			}

			[global::Android.Runtime.Register ("issueCardV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo IssueCardV2 (string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback? callback)
			{
				// The key's signature names the V2 callback type; mixing it up with the issueCard
				// key would call the other Java method.
				const string __id = "issueCardV2.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_linkageData);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}
			
			/// <summary>
			/// This connector's delegate shape takes three object handles after the two pointers,
			/// to match linkageData, otp and callback.
			/// </summary>
			static Delegate GetIssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler ()
			{
				if (cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ == null)
					cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_IssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_);
				return cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
			}
			
			static IntPtr n_IssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_linkageData, IntPtr native_otp, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? linkageData = JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
				// The second string is read the same way as the first, each copied without taking
				// ownership of the Java reference.
				string? otp = JNIEnv.GetString (native_otp, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.IssueCardWithOtp (linkageData, otp, callback));
				return __ret;
			}

			[global::Android.Runtime.Register ("issueCardWithOtp", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo IssueCardWithOtp (string? linkageData, string? otp, global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback? callback)
			{
				const string __id = "issueCardWithOtp.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				// Two local references are created here; both are deleted in the finally block, so
				// neither is held after the call returns or throws.
				IntPtr native_otp = JNIEnv.NewString (otp);
				try {
					// Three slots, in the order of the JNI signature: linkageData, otp, callback.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_linkageData);
					__args [1] = new JniArgumentValue (native_otp);
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_linkageData);
					JNIEnv.DeleteLocalRef (native_otp);
					GC.KeepAlive (callback);
				}
			}
			
			/// <summary>
			/// Connector for login; its delegate shape matches issueCardWithOtp, with two strings
			/// and a callback.
			/// </summary>
			static Delegate GetLogin_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_Handler ()
			{
				if (cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ == null)
					cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_Login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_);
				return cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_;
			}
			
			static IntPtr n_Login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The issuer and the name are read in signature order, so swapping these lines
				// would swap the two values passed to Login.
				string? accountIssuer = JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
				string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ILoginEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ILoginEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Login (accountIssuer, accountName, callback));
				return __ret;
			}

			[global::Android.Runtime.Register ("login", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILoginEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetLogin_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Login (string? accountIssuer, string? accountName, global::Com.Torvaria.Mfc.Mfi.ILoginEventCallback? callback)
			{
				const string __id = "login.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILoginEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_accountIssuer = JNIEnv.NewString (accountIssuer);
				// Each string gets its own local reference, and each is freed by the matching
				// DeleteLocalRef in the finally block.
				IntPtr native_accountName = JNIEnv.NewString (accountName);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_accountIssuer);
					__args [1] = new JniArgumentValue (native_accountName);
					// The callback goes last, as in the signature, and follows the same null and
					// Java.Lang.Object rules as the other methods.
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_accountIssuer);
					JNIEnv.DeleteLocalRef (native_accountName);
					GC.KeepAlive (callback);
				}
			}
			
			/// <summary>
			/// The delegate shape places a boolean between the pointers and the callback handle,
			/// because logout takes a Java boolean first.
			/// </summary>
			static Delegate GetLogout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_Handler ()
			{
				if (cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ == null)
					cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_L) n_Logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_);
				return cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_;
			}
			
			/// <summary>
			/// The Java boolean arrives already as a managed bool, so unlike the string parameters
			/// it needs no conversion or ownership handling.
			/// </summary>
			static IntPtr n_Logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ (IntPtr jnienv, IntPtr native__this, bool autoMfiServerLogout, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.ILogoutEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ILogoutEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Logout (autoMfiServerLogout, callback));
				return __ret;
			}

			[global::Android.Runtime.Register ("logout", "(ZLcom/torvaria/mfc/mfi/ILogoutEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetLogout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Logout (bool autoMfiServerLogout, global::Com.Torvaria.Mfc.Mfi.ILogoutEventCallback? callback)
			{
				const string __id = "logout.(ZLcom/torvaria/mfc/mfi/ILogoutEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The bool is stored directly in the argument slot; it creates no reference,
					// so the finally block only has to keep the callback alive.
					__args [0] = new JniArgumentValue (autoMfiServerLogout);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (callback);
				}
			}
			
			/// <summary>
			/// Connector for a void Java method; its delegate shape takes one object handle and
			/// returns nothing.
			/// </summary>
			static Delegate GetNotifyError_Ljava_lang_String_Handler ()
			{
				if (cb_notifyError_Ljava_lang_String_ == null)
					cb_notifyError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_NotifyError_Ljava_lang_String_);
				return cb_notifyError_Ljava_lang_String_;
			}
			
			static void n_NotifyError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_msg)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? msg = JNIEnv.GetString (native_msg, JniHandleOwnership.DoNotTransfer);
				// Returns nothing to Java, so no result handle is created.
				__this.NotifyError (msg);
			}

			[global::Android.Runtime.Register ("notifyError", "(Ljava/lang/String;)V", "GetNotifyError_Ljava_lang_String_Handler")]
			public virtual unsafe void NotifyError (string? msg)
			{
				const string __id = "notifyError.(Ljava/lang/String;)V";
				// The message string becomes a local reference that is deleted in the finally
				// block once the void call completes.
				IntPtr native_msg = JNIEnv.NewString (msg);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_msg);
					// InvokeVirtualVoidMethod is used because the signature ends in V, so there is
					// no result to wrap.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_msg);
				}
			}
			
			/// <summary>
			/// Connector for notifyResult; it takes one array handle and returns void.
			/// </summary>
			static Delegate GetNotifyResult_arrayBHandler ()
			{
				if (cb_notifyResult_arrayB == null)
					cb_notifyResult_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_NotifyResult_arrayB);
				return cb_notifyResult_arrayB;
			}
			
			static void n_NotifyResult_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// GetArray copies the Java byte array into a new managed array, so the override
				// works on a copy rather than the Java memory.
				byte[]? result = (byte[]?) JNIEnv.GetArray (native_result, JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.NotifyResult (result);
				// After the override runs, its changes are copied back into the Java array: if it
				// sets result[0] to 1, the Java caller sees 1 after return. A null result skips
				// this, because nothing was copied.
				if (result != null)
					JNIEnv.CopyArray (result, native_result);
			}

			[global::Android.Runtime.Register ("notifyResult", "([B)V", "GetNotifyResult_arrayBHandler")]
			public virtual unsafe void NotifyResult (byte[]? result)
			{
				const string __id = "notifyResult.([B)V";
				// NewArray copies the managed bytes into a new Java array held by a local
				// reference.
				IntPtr native_result = JNIEnv.NewArray (result!);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_result);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Copies the Java array back into the managed one, so if Java sets element 0
					// to 5, result[0] is 5 after return; the local reference is then deleted. Both
					// steps run only for a non-null result.
					if (result != null) {
						JNIEnv.CopyArray (native_result, result);
						JNIEnv.DeleteLocalRef (native_result);
					}
					// Keeps the managed array reachable until the copy-back has finished.
					GC.KeepAlive (result);
				}
			}
			
			/// <summary>
			/// Connector for open, with the same no-argument, object-returning shape as
			/// isChipInitialized.
			/// </summary>
			static Delegate GetOpenHandler ()
			{
				if (cb_open == null)
					cb_open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Open);
				return cb_open;
			}
			
			/// <summary>
			/// As with the other entry points, native__this is wrapped without transfer and Open is
			/// called virtually.
			/// </summary>
			static IntPtr n_Open (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Open ());
			}

			[global::Android.Runtime.Register ("open", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetOpenHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Open ()
			{
				const string __id = "open.()Lcom/torvaria/mfc/FelicaResultInfo;";
				// No parameters, so a null argument pointer is passed; the returned reference is
				// owned by the new wrapper.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			
			/// <summary>
			/// Connector for provisionServerOperation; its only argument is the callback handle.
			/// </summary>
			static Delegate GetProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_Handler ()
			{
				if (cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ == null)
					cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_);
				return cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_;
			}
			
			static IntPtr n_ProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the callback handle without taking ownership before calling the managed
				// override.
				global::Com.Torvaria.Mfc.Mfi.IServerOperationEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IServerOperationEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ProvisionServerOperation (callback));
				return __ret;
			}

			[global::Android.Runtime.Register ("provisionServerOperation", "(Lcom/torvaria/mfc/mfi/IServerOperationEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo ProvisionServerOperation (global::Com.Torvaria.Mfc.Mfi.IServerOperationEventCallback? callback)
			{
				const string __id = "provisionServerOperation.(Lcom/torvaria/mfc/mfi/IServerOperationEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The single slot holds the callback Handle, or IntPtr.Zero for null; no
					// strings are created, so the finally block only keeps the callback alive.
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (callback);
				}
			}
			
			/// <summary>
			/// Connector for push, cached in its field on first use like the others; it takes one
			/// object handle and returns one.
			/// </summary>
			static Delegate GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler ()
			{
				if (cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ == null)
					cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_);
				return cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
			}
			
			static IntPtr n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pushSegmentParcelableWrapper)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The incoming wrapper argument is wrapped as a managed peer without taking
				// ownership of the caller's reference.
				global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper? pushSegmentParcelableWrapper = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper> (native_pushSegmentParcelableWrapper, JniHandleOwnership.DoNotTransfer)!;
				// Push is called virtually, and its result goes back to Java as a new local
				// reference.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Push (pushSegmentParcelableWrapper));
				return __ret;
			}

		}
	}
}
