/*
 * Bridges managed code and the Java class com/torvaria/mfc/mfi/IMfiFelica$Default for three
 * silent-start variants, start, stop, two card-upload calls and a block write. Each operation
 * comes as a pair of methods. The public virtual method packs its arguments into JNI values, calls
 * the Java method named by its JNI signature through the shared _members table, and wraps the
 * returned object reference. The static n_ method runs the other way: when Java calls a method
 * that a managed subclass overrides, it unwraps the raw handles and calls that managed method. The
 * Get…Handler method named in each Register attribute builds the delegate for the n_ method once
 * and caches it in a cb_ field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	public partial interface IMfiFelica : global::Android.OS.IInterface {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']"
		public partial class Default : global::Java.Lang.Object, IMfiFelica {
#pragma warning disable 0169
			/// <summary>
			/// Entry point Java uses for silentStartForMfiAdmin. Every argument arrives as a raw
			/// JNI handle or primitive, and the returned IntPtr becomes the Java return value.
			/// </summary>
			static IntPtr n_SilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, bool login, int code, IntPtr native__callback)
			{
				// DoNotTransfer leaves the incoming local reference owned by the JNI call frame,
				// so the wrapper must not delete it. GetObject finds or creates the managed peer
				// for the Java object.
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Turns the incoming java.lang.String handle into a .NET string. A null Java
				// string gives null.
				string? accountIssuer = Android.Runtime.JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
				string? accountName = Android.Runtime.JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
				// Looks up or wraps the callback's managed peer. A null handle gives null, and the
				// managed override then receives null.
				global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// Dispatches virtually, so a managed override runs. ToLocalJniHandle hands Java a
				// fresh local reference to the result's peer, which is zero when the result is
				// null.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStartForMfiAdmin (accountIssuer, accountName, login, code, callback));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The Register attribute names the Java method, its exact JNI signature and the
			/// connector method that supplies the n_ delegate. The signature has to match the
			/// parameter list below. For example, ZI means the boolean login followed by the int
			/// code.
			/// </summary>
			[Register ("silentStartForMfiAdmin", "(Ljava/lang/String;Ljava/lang/String;ZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SilentStartForMfiAdmin (string? accountIssuer, string? accountName, bool login, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback)
			{
				// __id is the method name joined to its JNI signature with a dot. _members uses it
				// to resolve the Java method ID and cache it.
				const string __id = "silentStartForMfiAdmin.(Ljava/lang/String;Ljava/lang/String;ZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// NewString creates a Java string as a local reference, or a zero handle for null.
				// The finally block deletes it so local references do not pile up across repeated
				// calls.
				IntPtr native_accountIssuer = JNIEnv.NewString (accountIssuer);
				IntPtr native_accountName = JNIEnv.NewString (accountName);
				try {
					// Slots hold the five Java arguments in signature order. If an argument is
					// placed in the wrong slot, Java reads it as a different parameter.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (native_accountIssuer);
					__args [1] = new JniArgumentValue (native_accountName);
					__args [2] = new JniArgumentValue (login);
					__args [3] = new JniArgumentValue (code);
					// Only the handle of the callback's Java peer is passed. A null callback
					// becomes a null Java reference.
					__args [4] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					// When the runtime type is exactly Default, Java.Interop calls the method
					// virtually. For a managed subclass it calls the Java implementation
					// non-virtually, so an override that calls base does not loop back into
					// itself.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// TransferLocalRef gives the returned local reference to the wrapper, which
					// releases it. A null Java result returns null.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// These deletes run even when the Java call throws. They release only the two
					// strings created above and never the returned object.
					JNIEnv.DeleteLocalRef (native_accountIssuer);
					JNIEnv.DeleteLocalRef (native_accountName);
					// The callback's managed wrapper is held live until the call ends. Otherwise
					// it could be collected while Java still uses the handle taken from it.
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for silentStartForMfiAdminV2, looked up by the name given in its Register
			/// attribute. The delegate is built on the first request and reused afterwards.
			/// </summary>
			static Delegate GetSilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
			{
				// CreateDelegate wraps the n_ method so that managed exceptions are handled before
				// they cross back into Java. The name _JniMarshal_PPLLZIIL_L lists the native
				// parameter kinds in order and ends with the return kind.
				if (cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
					cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZIIL_L) n_SilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
				return cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
			}

			/// <summary>
			/// Same path as the first variant, with an extra int, layoutType, placed between code
			/// and callback.
			/// </summary>
			static IntPtr n_SilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, bool login, int code, int layoutType, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? accountIssuer = Android.Runtime.JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
				string? accountName = Android.Runtime.JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// Passes layoutType through unchanged. Parameter order here must follow the Java
				// signature ZIIL: login, code, layoutType, callback.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStartForMfiAdminV2 (accountIssuer, accountName, login, code, layoutType, callback));
				return __ret;
			}
#pragma warning restore 0169

			[Register ("silentStartForMfiAdminV2", "(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SilentStartForMfiAdminV2 (string? accountIssuer, string? accountName, bool login, int code, int layoutType, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback)
			{
				const string __id = "silentStartForMfiAdminV2.(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_accountIssuer = JNIEnv.NewString (accountIssuer);
				IntPtr native_accountName = JNIEnv.NewString (accountName);
				try {
					// There are six slots because layoutType adds one to the five used by the
					// first variant.
					JniArgumentValue* __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (native_accountIssuer);
					__args [1] = new JniArgumentValue (native_accountName);
					__args [2] = new JniArgumentValue (login);
					__args [3] = new JniArgumentValue (code);
					// Slot 4 holds layoutType. The callback moves to slot 5.
					__args [4] = new JniArgumentValue (layoutType);
					__args [5] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_accountIssuer);
					JNIEnv.DeleteLocalRef (native_accountName);
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for silentStartForMfiAdminV3. Its marshal delegate PPLLZZIL_L has two
			/// booleans before the int, unlike V2's ZII.
			/// </summary>
			static Delegate GetSilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
			{
				if (cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
					cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZZIL_L) n_SilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
				return cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
			}

			/// <summary>
			/// The V3 entry point adds the boolean skipCheckChipInitialized directly after login
			/// and before code.
			/// </summary>
			static IntPtr n_SilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, bool login, bool skipCheckChipInitialized, int code, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? accountIssuer = Android.Runtime.JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
				string? accountName = Android.Runtime.JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// Arguments are forwarded in the V3 order: login, skipCheckChipInitialized, code,
				// callback.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStartForMfiAdminV3 (accountIssuer, accountName, login, skipCheckChipInitialized, code, callback));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The signature ZZI means two booleans precede code. The second boolean is
			/// skipCheckChipInitialized.
			/// </summary>
			[Register ("silentStartForMfiAdminV3", "(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SilentStartForMfiAdminV3 (string? accountIssuer, string? accountName, bool login, bool skipCheckChipInitialized, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback)
			{
				const string __id = "silentStartForMfiAdminV3.(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_accountIssuer = JNIEnv.NewString (accountIssuer);
				IntPtr native_accountName = JNIEnv.NewString (accountName);
				try {
					// Six slots, laid out as issuer, name, login, skipCheckChipInitialized, code,
					// callback.
					JniArgumentValue* __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (native_accountIssuer);
					__args [1] = new JniArgumentValue (native_accountName);
					__args [2] = new JniArgumentValue (login);
					// Slot 3 carries the second boolean. Here code sits at slot 4, while V2 put
					// layoutType there.
					__args [3] = new JniArgumentValue (skipCheckChipInitialized);
					__args [4] = new JniArgumentValue (code);
					__args [5] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_accountIssuer);
					JNIEnv.DeleteLocalRef (native_accountName);
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for start. All four of its Java parameters are object references, which
			/// gives the marshal delegate PPLLLL_L.
			/// </summary>
			static Delegate GetStart_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_Handler ()
			{
				if (cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ == null)
					cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_L) n_Start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_);
				return cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_;
			}

			/// <summary>
			/// Java calls this for start. The url is the only string argument, and the other three
			/// are unwrapped as peer objects.
			/// </summary>
			static IntPtr n_Start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ (IntPtr jnienv, IntPtr native__this, IntPtr native_url, IntPtr native_deviceList, IntPtr native_fscEventListener, IntPtr native_felica)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? url = Android.Runtime.JNIEnv.GetString (native_url, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.DeviceList? deviceList = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.DeviceList> (native_deviceList, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.IFSCEventListener? fscEventListener = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener> (native_fscEventListener, JniHandleOwnership.DoNotTransfer);
				// The felica argument is itself an IMfiFelica, wrapped from its handle the same
				// way as the other objects.
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica? felica = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (native_felica, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Start (url, deviceList, fscEventListener, felica));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Returns the FelicaResultInfo produced by the Java start method, or null if Java
			/// returns null.
			/// </summary>
			[Register ("start", "(Ljava/lang/String;Lcom/torvaria/mfc/DeviceList;Lcom/torvaria/mfc/IFSCEventListener;Lcom/torvaria/mfc/mfi/IMfiFelica;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetStart_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Start (string? url, global::Com.Torvaria.Mfc.DeviceList? deviceList, global::Com.Torvaria.Mfc.IFSCEventListener? fscEventListener, global::Com.Torvaria.Mfc.Mfi.IMfiFelica? felica)
			{
				const string __id = "start.(Ljava/lang/String;Lcom/torvaria/mfc/DeviceList;Lcom/torvaria/mfc/IFSCEventListener;Lcom/torvaria/mfc/mfi/IMfiFelica;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// Only url needs a new local reference. The other arguments already have Java
				// peers whose handles are passed directly.
				IntPtr native_url = JNIEnv.NewString (url);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (native_url);
					// deviceList is a class type, so its Handle is read directly. The two
					// interface arguments below are cast to Java.Lang.Object to reach theirs.
					__args [1] = new JniArgumentValue ((deviceList == null) ? IntPtr.Zero : deviceList.Handle);
					__args [2] = new JniArgumentValue ((fscEventListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fscEventListener).Handle);
					__args [3] = new JniArgumentValue ((felica == null) ? IntPtr.Zero : ((global::Java.Lang.Object) felica).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_url);
					// All three object arguments are kept alive until Java returns, because only
					// their raw handles were passed.
					GC.KeepAlive (deviceList);
					GC.KeepAlive (fscEventListener);
					GC.KeepAlive (felica);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for stop. PP_V means only the JNI environment and this handle come in, and
			/// nothing is returned.
			/// </summary>
			static Delegate GetStopHandler ()
			{
				if (cb_stop == null)
					cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
				return cb_stop;
			}

			/// <summary>
			/// A void entry point, so no return handle is produced. Any exception is handled by the
			/// delegate wrapper.
			/// </summary>
			static void n_Stop (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.Stop ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Stop has the signature ()V: it takes no arguments and returns nothing.
			/// </summary>
			[Register ("stop", "()V", "GetStopHandler")]
			public virtual unsafe void Stop ()
			{
				const string __id = "stop.()V";
				// With no parameters a null argument pointer is passed, and there are no local
				// references to release.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for uploadCardsToDelete, which takes one callback reference and returns an
			/// object.
			/// </summary>
			static Delegate GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler ()
			{
				if (cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ == null)
					cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_);
				return cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
			}

			/// <summary>
			/// Wraps the callback handle and returns a local reference to the managed result for
			/// Java.
			/// </summary>
			static IntPtr n_UploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UploadCardsToDelete (callback));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The only argument is the callback. Its result arrives as a FelicaResultInfo, and
			/// null passes through as null.
			/// </summary>
			[Register ("uploadCardsToDelete", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? UploadCardsToDelete (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callback)
			{
				const string __id = "uploadCardsToDelete.(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for uploadCardsToDisable. Its shape is the same as uploadCardsToDelete;
			/// only the Java method it binds differs.
			/// </summary>
			static Delegate GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler ()
			{
				if (cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ == null)
					cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_);
				return cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
			}

			/// <summary>
			/// Follows the same unwrap, call and return-handle steps as n_UploadCardsToDelete.
			/// </summary>
			static IntPtr n_UploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UploadCardsToDisable (callback));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Calls the Java uploadCardsToDisable and keeps the callback wrapper alive for the
			/// length of the call.
			/// </summary>
			[Register ("uploadCardsToDisable", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? UploadCardsToDisable (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callback)
			{
				const string __id = "uploadCardsToDisable.(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for write. PPLII_L describes one object reference and two ints returning
			/// an object.
			/// </summary>
			static Delegate GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler ()
			{
				if (cb_write_Lcom_torvaria_mfc_BlockDataList_II == null)
					cb_write_Lcom_torvaria_mfc_BlockDataList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_Write_Lcom_torvaria_mfc_BlockDataList_II);
				return cb_write_Lcom_torvaria_mfc_BlockDataList_II;
			}

			/// <summary>
			/// timeout and retry arrive as plain JNI ints and are forwarded to the managed Write
			/// without change.
			/// </summary>
			static IntPtr n_Write_Lcom_torvaria_mfc_BlockDataList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_blockDataList, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.BlockDataList? blockDataList = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockDataList> (native_blockDataList, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Write (blockDataList, timeout, retry));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// In the signature BlockDataList;II, timeout comes first and retry second.
			/// </summary>
			[Register ("write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Write (global::Com.Torvaria.Mfc.BlockDataList? blockDataList, int timeout, int retry)
			{
				const string __id = "write.(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					// Three slots: the block list handle, timeout and retry. None of them creates
					// a local reference that needs deleting.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((blockDataList == null) ? IntPtr.Zero : blockDataList.Handle);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Only blockDataList needs KeepAlive, because the two ints are copied into the
					// argument slots.
					GC.KeepAlive (blockDataList);
				}
			}

			/// <summary>
			/// Ties the Java class com/torvaria/mfc/mfi/IMfiFelica$Default to this managed type.
			/// Every __id lookup above resolves against this class and its method-ID cache.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/IMfiFelica$Default", typeof (Default));

			/// <summary>
			/// Mirrors the Java interface's DESCRIPTOR field as a managed constant, bound by the
			/// Register attribute on it.
			/// </summary>
			public static class InterfaceConsts {
				//
				// The following are fields from: com.torvaria.mfc.mfi.IMfiFelica
				//
				[Register ("DESCRIPTOR")]
				public const string Descriptor = "com.torvaria.mfc.mfi.IMfiFelica";
			}
		}
	}
}
