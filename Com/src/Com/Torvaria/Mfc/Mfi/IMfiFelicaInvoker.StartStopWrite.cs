/*
 * Bridges calls in both directions between managed code and a Java object that implements
 * com.torvaria.mfc.mfi.IMfiFelica. For an outbound call, each public method first looks up a JNI
 * method ID against class_ref and caches it. It then packs its arguments into a stack-allocated
 * JValue array in signature order, calls into Java, and wraps the returned reference as a managed
 * object. For an inbound call, the Get...Handler connector named in the method's Register
 * attribute builds a delegate to a static n_ method on first use and caches it. The n_ method
 * unwraps the JNI handles, calls the managed IMfiFelica implementation, and returns its result to
 * Java as a new local reference. Any Java strings made for an outbound call are local references,
 * and they are deleted right after the Java call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	internal partial class IMfiFelicaInvoker : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='silentStartForMfiAdminV2' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='com.torvaria.mfc.mfi.ISilentStartForMfiAdminEventCallback']]"
		[global::Android.Runtime.Register ("silentStartForMfiAdminV2", "(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler")]
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SilentStartForMfiAdminV2 (string? p0, string? p1, bool p2, int p3, int p4, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? p5)
		{
			// The method ID is resolved from class_ref by exact name and signature only while the
			// cached field is still zero. This signature string, the one in the Register attribute
			// and the Java declaration must change together, or the lookup fails.
			if (id_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == IntPtr.Zero)
				id_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNIEnv.GetMethodID (class_ref, "silentStartForMfiAdminV2", "(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// Each string becomes a Java String local reference that must stay valid until
			// CallObjectMethod returns, so it is deleted only after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// There is one slot per parameter, in the order of the JNI signature. Slot 2 holds the
			// boolean and slots 3 and 4 hold the two ints, so reordering the entries would hand
			// Java values of the wrong types.
			JValue* __args = stackalloc JValue [6];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			__args [4] = new JValue (p4);
			// A null callback is sent as a zero handle, which Java receives as null. Otherwise the
			// handle already held by the callback's wrapper is passed.
			__args [5] = new JValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
			// CallObjectMethod dispatches on the Java object behind this wrapper. TransferLocalRef
			// hands the returned local reference to the FelicaResultInfo wrapper, which is why it
			// is not deleted here.
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo>  (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// This method owns only the two string references it created. The callback handle
			// stays with p5's wrapper and is not released here.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
#pragma warning disable 0169
		/// <summary>
		/// This is the connector named in SilentStartForMfiAdminV3's Register attribute. It returns
		/// the delegate for Java's silentStartForMfiAdminV3 native method, creating it on the first
		/// request and returning the cached static delegate after that.
		/// </summary>
		static Delegate GetSilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
		{
			if (cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
				cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZZIL_L) n_SilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
			return cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		}

		/// <summary>
		/// Runs when Java calls silentStartForMfiAdminV3 on the peer of a managed IMfiFelica
		/// implementation. p2 and p3 arrive as booleans and p4 as the int, matching the ZZI part of
		/// the signature.
		/// </summary>
		static IntPtr n_SilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, bool p3, int p4, IntPtr native_p5)
		{
			// DoNotTransfer is used because the JVM owns the incoming references for the duration
			// of this call. The null-forgiving operator relies on an instance call always having a
			// receiver.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// A zero native_p5 produces a null callback, which is passed on as null to the managed
			// implementation.
			global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? p5 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native_p5, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.SilentStartForMfiAdminV3 (p0, p1, p2, p3, p4, p5);
			// The result goes back to Java as a new local reference, and a null result gives a
			// zero handle.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='silentStartForMfiAdminV3' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean'] and parameter[5][@type='int'] and parameter[6][@type='com.torvaria.mfc.mfi.ISilentStartForMfiAdminEventCallback']]"
		[global::Android.Runtime.Register ("silentStartForMfiAdminV3", "(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler")]
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SilentStartForMfiAdminV3 (string? p0, string? p1, bool p2, bool p3, int p4, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? p5)
		{
			if (id_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == IntPtr.Zero)
				id_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNIEnv.GetMethodID (class_ref, "silentStartForMfiAdminV3", "(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [6];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			// p3 is a bool in this overload and is packed as a JNI boolean. For example, V3(a, b,
			// true, false, 5, cb) fills slots 2 to 4 with true, false and 5.
			__args [3] = new JValue (p3);
			__args [4] = new JValue (p4);
			__args [5] = new JValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo>  (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// Runs only after Java has returned, so both strings stay valid for the whole call.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
#pragma warning disable 0169
		/// <summary>
		/// This is the connector for start and follows the same create-once pattern. The cached
		/// delegate wraps n_Start, whose four arguments after the receiver are all object handles.
		/// </summary>
		static Delegate GetStart_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_Handler ()
		{
			if (cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ == null)
				cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_L) n_Start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_);
			return cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_;
		}

		/// <summary>
		/// Java-to-managed entry point for start. Every argument is an object reference that is
		/// unwrapped without taking ownership, and any zero handle becomes null.
		/// </summary>
		static IntPtr n_Start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.DeviceList? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.DeviceList> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.IFSCEventListener? p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener> (native_p2, JniHandleOwnership.DoNotTransfer);
			// p3 is itself an IMfiFelica and is wrapped like __this, except that it may be null.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica? p3 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (native_p3, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.Start (p0, p1, p2, p3);
			// The FelicaResultInfo from the managed Start is returned to Java as a new local
			// reference.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='start' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.torvaria.mfc.DeviceList'] and parameter[3][@type='com.torvaria.mfc.IFSCEventListener'] and parameter[4][@type='com.torvaria.mfc.mfi.IMfiFelica']]"
		[global::Android.Runtime.Register ("start", "(Ljava/lang/String;Lcom/torvaria/mfc/DeviceList;Lcom/torvaria/mfc/IFSCEventListener;Lcom/torvaria/mfc/mfi/IMfiFelica;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetStart_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_Handler")]
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Start (string? p0, global::Com.Torvaria.Mfc.DeviceList? p1, global::Com.Torvaria.Mfc.IFSCEventListener? p2, global::Com.Torvaria.Mfc.Mfi.IMfiFelica? p3)
		{
			if (id_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ == IntPtr.Zero)
				id_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ = JNIEnv.GetMethodID (class_ref, "start", "(Ljava/lang/String;Lcom/torvaria/mfc/DeviceList;Lcom/torvaria/mfc/IFSCEventListener;Lcom/torvaria/mfc/mfi/IMfiFelica;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// Only p0 needs a new local reference, because the three object arguments already have
			// handles held by their wrappers.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_p0);
			// For all three object slots, null becomes a zero handle; otherwise the wrapper's own
			// handle is used.
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo>  (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_, __args), JniHandleOwnership.TransferLocalRef);
			// Only the string reference is freed. The DeviceList, listener and IMfiFelica handles
			// remain owned by their wrappers.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for stop. The delegate wraps n_Stop, which receives only the environment and
		/// the receiver.
		/// </summary>
		static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
			return cb_stop;
		}

		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			// There are no arguments and no result, so the call is forwarded to the managed
			// implementation and nothing is returned to Java.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Stop ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='stop' and count(parameter)=0]"
		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
		public unsafe void Stop ()
		{
			if (id_stop == IntPtr.Zero)
				id_stop = JNIEnv.GetMethodID (class_ref, "stop", "()V");
			// With no arguments, CallVoidMethod is called without an argument array, and no
			// reference needs to be freed afterwards.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_stop);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for uploadCardsToDelete. It caches its own delegate, separate from the one for
		/// uploadCardsToDisable.
		/// </summary>
		static Delegate GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler ()
		{
			if (cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ == null)
				cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_);
			return cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
		}

		static IntPtr n_UploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The callback is wrapped without ownership, and a zero handle becomes null.
			global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.UploadCardsToDelete (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='uploadCardsToDelete' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.ICardsUploadEventCallback']]"
		[global::Android.Runtime.Register ("uploadCardsToDelete", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler")]
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo UploadCardsToDelete (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? p0)
		{
			if (id_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ == IntPtr.Zero)
				id_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ = JNIEnv.GetMethodID (class_ref, "uploadCardsToDelete", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// There is a single slot for the callback. No string is created, so nothing has to be
			// deleted after the call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The returned local reference is owned by the FelicaResultInfo wrapper through
			// TransferLocalRef.
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo>  (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for uploadCardsToDisable. It has the same shape as the one for
		/// uploadCardsToDelete but a separate cached delegate and target.
		/// </summary>
		static Delegate GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler ()
		{
			if (cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ == null)
				cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_);
			return cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
		}

		static IntPtr n_UploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards to the managed UploadCardsToDisable and returns its result to Java as a new
			// local reference.
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.UploadCardsToDisable (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='uploadCardsToDisable' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.ICardsUploadEventCallback']]"
		[global::Android.Runtime.Register ("uploadCardsToDisable", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler")]
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo UploadCardsToDisable (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? p0)
		{
			// Apart from this method ID, the call matches UploadCardsToDelete, so using the wrong
			// cached ID would run the other Java method.
			if (id_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ == IntPtr.Zero)
				id_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ = JNIEnv.GetMethodID (class_ref, "uploadCardsToDisable", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo>  (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for write. It caches a delegate to n_Write on first request.
		/// </summary>
		static Delegate GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler ()
		{
			if (cb_write_Lcom_torvaria_mfc_BlockDataList_II == null)
				cb_write_Lcom_torvaria_mfc_BlockDataList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_Write_Lcom_torvaria_mfc_BlockDataList_II);
			return cb_write_Lcom_torvaria_mfc_BlockDataList_II;
		}

		/// <summary>
		/// Entry point for Java calls to write on a managed implementation. p1 and p2 are the two
		/// ints of "(Lcom/torvaria/mfc/BlockDataList;II)".
		/// </summary>
		static IntPtr n_Write_Lcom_torvaria_mfc_BlockDataList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			// The receiver and the BlockDataList are wrapped without ownership. p1 and p2 are
			// already primitives and go straight to the managed Write.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.BlockDataList? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockDataList> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.Write (p0, p1, p2);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='write' and count(parameter)=3 and parameter[1][@type='com.torvaria.mfc.BlockDataList'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler")]
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Write (global::Com.Torvaria.Mfc.BlockDataList? p0, int p1, int p2)
		{
			if (id_write_Lcom_torvaria_mfc_BlockDataList_II == IntPtr.Zero)
				id_write_Lcom_torvaria_mfc_BlockDataList_II = JNIEnv.GetMethodID (class_ref, "write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;");
			// The three slots follow the signature order. For example, Write(list, 3, 7) packs the
			// list's handle, then 3, then 7, and a null list becomes a zero handle.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			// No local reference is created in this method, so nothing is deleted after the call.
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo>  (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_write_Lcom_torvaria_mfc_BlockDataList_II, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for asBinder. It caches a delegate to n_AsBinder.
		/// </summary>
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null)
				cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
			return cb_asBinder;
		}

		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed AsBinder result becomes a new local reference, and a null IBinder gives
			// a zero handle.
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='asBinder' and count(parameter)=0]"
		[global::Android.Runtime.Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
		public unsafe global::Android.OS.IBinder? AsBinder ()
		{
			if (id_asBinder == IntPtr.Zero)
				id_asBinder = JNIEnv.GetMethodID (class_ref, "asBinder", "()Landroid/os/IBinder;");
			// The returned reference is taken over as an IBinder wrapper. The return type is
			// nullable, so callers must handle null.
			global::Android.OS.IBinder? __ret = global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_asBinder), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}
		/// <summary>
		/// Static peer-member table that pairs the Java type com/torvaria/mfc/mfi/IMfiFelica with
		/// IMfiFelicaInvoker, created once per type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/IMfiFelica", typeof (IMfiFelicaInvoker));
	}
}
