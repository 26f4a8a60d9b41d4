/*
 * Wraps a Java object that implements com/torvaria/mfc/IFelica so managed code can call it through
 * the managed IFelica interface, and also holds static entry points that run the opposite way,
 * from a JNI handle into a managed IFelica. For outgoing calls, the constructor checks the handle
 * and caches a global reference to the object's runtime class. Each member then resolves its JNI
 * method ID against that class on first use, packs its arguments into a stack JValue buffer, calls
 * CallObjectMethod and turns the returned local reference into a managed result object. The n_
 * methods find the managed IFelica behind an incoming handle, call the matching member and return
 * its result as a new local reference. Array and string arguments are copied across the boundary
 * and released after each call, and Dispose frees the cached class reference.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Com.Torvaria.Mfc {
	/// <summary>
	/// Binds this class to the Java interface com/torvaria/mfc/IFelica. DoNotGenerateAcw=true
	/// means no Java wrapper class is generated for it. It only wraps Java objects that already
	/// implement the interface.
	/// </summary>
	[global::Android.Runtime.Register ("com/torvaria/mfc/IFelica", DoNotGenerateAcw=true)]
	internal class IFelicaInvoker : global::Java.Lang.Object, global::Com.Torvaria.Mfc.IFelica {
		/// <summary>
		/// Shared by every instance and built once when the type is first used. It binds the Java
		/// interface name to this managed type, and its JniPeerType supplies the interface class
		/// that Validate checks against.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/torvaria/mfc/IFelica", typeof (IFelicaInvoker));

		/// <summary>
		/// This is the handle of the interface class itself, not of any implementing class, so
		/// IsInstanceOf against it accepts an object of any class that implements the interface.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared member table to the Java.Lang.Object base, so the base's peer handling
		/// works against com/torvaria/mfc/IFelica and this managed type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Reports the cached runtime class of the wrapped object, not the interface class. It
		/// reads as zero until the constructor body has run and again after Dispose.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed type recorded in _members, which was given as typeof(IFelicaInvoker)
		/// when the member table was built.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// JNI global reference to the wrapped object's own class, owned by this instance. It is
		/// set once in the constructor and deleted in Dispose. Every method ID below is looked up
		/// against it, so each ID resolves to the implementing class's method.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed object for a raw handle by delegating to Java.Lang.Object.GetObject.
		/// That call reuses a peer already registered for the handle or creates a new one. The
		/// transfer argument says whether the caller hands over its local or global reference or
		/// keeps it. The new modifier hides the base GetObject so callers get an IFelica back
		/// directly.
		/// </summary>
		public static new global::Com.Torvaria.Mfc.IFelica? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica>(handle, transfer);
		}

		/// <summary>
		/// Static, because it runs as the base constructor argument, before any instance state
		/// exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// Example: a handle to a java.lang.String object fails this test and throws, with
			// java.lang.String and com.torvaria.mfc.IFelica both named in the message.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				            global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.torvaria.mfc.IFelica"));
			// Returns the handle unchanged so the check can sit inline in the base constructor
			// call.
			return handle;
		}

#pragma warning disable 0169
		/// <summary>
		/// Frees this instance's class reference first and then lets the base release the object
		/// handle. A second Dispose finds class_ref already zero and skips the delete, so the same
		/// global reference is never deleted twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			// Zeroing here is what makes a repeated Dispose skip the delete. It also leaves
			// ThresholdClass reporting zero from now on.
			class_ref = IntPtr.Zero;
			// Runs last, so the base releases the object handle only after this instance's own JNI
			// reference is gone.
			base.Dispose (disposing);
		}
#pragma warning restore 0169

		/// <summary>
		/// Validate runs as the argument to the base constructor. A handle whose object does not
		/// implement com.torvaria.mfc.IFelica therefore throws InvalidCastException before
		/// any peer is created for it. The body then caches the object's own runtime class, which
		/// can be any class that implements the interface.
		/// </summary>
		public IFelicaInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. A local reference is only valid within the
			// current native frame, so it cannot be kept in a field as it is.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// Promotes the class to a global reference, which stays valid across calls and threads
			// until Dispose deletes it.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			// Frees the local reference at once so it does not hold a slot in the local reference
			// table for the rest of the frame.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static cache for the delegate built by GetGetICCodeHandler. It is null until that method
		/// first runs, and the same delegate is returned afterwards. Every cb_ field below follows
		/// this pattern for its own n_ method.
		/// </summary>
		static Delegate? cb_getICCode;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate lazily by wrapping n_GetICCode with JNINativeWrapper.CreateDelegate.
		/// The cast to _JniMarshal_PP_L matches n_GetICCode's shape: two pointers (environment and
		/// this) in, one object reference out.
		/// </summary>
		static Delegate GetGetICCodeHandler ()
		{
			if (cb_getICCode == null)
				cb_getICCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetICCode);
			return cb_getICCode;
		}

		/// <summary>
		/// Entry point for getICCode from the native side. jnienv and native__this arrive as raw
		/// pointers. The peer is found with DoNotTransfer because the incoming reference still
		/// belongs to the caller. The property value is returned as a fresh local reference, which
		/// passes to the caller.
		/// </summary>
		static IntPtr n_GetICCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ICCode);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getICCode. It stays zero until the first read of the property. It is an
		/// instance field because it is resolved against this instance's class_ref. Every id_ field
		/// below works the same way.
		/// </summary>
		IntPtr id_getICCode;
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray ICCode {
			get {
				// A zero ID means it has not been looked up yet, so the lookup runs once per
				// instance and later reads reuse the stored ID.
				if (id_getICCode == IntPtr.Zero)
					id_getICCode = JNIEnv.GetMethodID (class_ref, "getICCode", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;");
				// CallObjectMethod returns a local reference. TransferLocalRef lets GetObject take
				// that reference over and release it once the managed object exists, so no local
				// reference is left behind in this frame.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (JNIEnv.CallObjectMethod (Handle, id_getICCode), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getIDm;
#pragma warning disable 0169
		static Delegate GetGetIDmHandler ()
		{
			// Same lazy delegate cache as the ICCode handler, here wrapping n_GetIDm.
			if (cb_getIDm == null)
				cb_getIDm = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIDm);
			return cb_getIDm;
		}

		static IntPtr n_GetIDm (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed implementation behind native__this without taking ownership of
			// the incoming reference.
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.IDm);
		}
#pragma warning restore 0169

		IntPtr id_getIDm;
		/// <summary>
		/// Same lookup-then-call pattern as ICCode, against getIDm, whose descriptor also returns
		/// FelicaResultInfoByteArray.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray IDm {
			get {
				if (id_getIDm == IntPtr.Zero)
					id_getIDm = JNIEnv.GetMethodID (class_ref, "getIDm", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;");
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (JNIEnv.CallObjectMethod (Handle, id_getIDm), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getInterface;
#pragma warning disable 0169
		static Delegate GetGetInterfaceHandler ()
		{
			if (cb_getInterface == null)
				cb_getInterface = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInterface);
			return cb_getInterface;
		}

		static IntPtr n_GetInterface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Interface);
		}
#pragma warning restore 0169

		IntPtr id_getInterface;
		/// <summary>
		/// Reads getInterface. The descriptor's return type, FelicaResultInfoInt, decides which
		/// wrapper type GetObject builds.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt Interface {
			get {
				if (id_getInterface == IntPtr.Zero)
					id_getInterface = JNIEnv.GetMethodID (class_ref, "getInterface", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
				// The local reference returned by the call is handed to GetObject with
				// TransferLocalRef, just as in the byte-array getters above.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod (Handle, id_getInterface), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getRFSState;
#pragma warning disable 0169
		static Delegate GetGetRFSStateHandler ()
		{
			if (cb_getRFSState == null)
				cb_getRFSState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRFSState);
			return cb_getRFSState;
		}

		static IntPtr n_GetRFSState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.RFSState);
		}
#pragma warning restore 0169

		IntPtr id_getRFSState;
		/// <summary>
		/// Reads getRFSState. The descriptor ends in FelicaResultInfoBoolean, so the result is
		/// wrapped as that type.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean RFSState {
			get {
				if (id_getRFSState == IntPtr.Zero)
					id_getRFSState = JNIEnv.GetMethodID (class_ref, "getRFSState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;");
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (JNIEnv.CallObjectMethod (Handle, id_getRFSState), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getSelectTimeout;
#pragma warning disable 0169
		static Delegate GetGetSelectTimeoutHandler ()
		{
			if (cb_getSelectTimeout == null)
				cb_getSelectTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSelectTimeout);
			return cb_getSelectTimeout;
		}

		static IntPtr n_GetSelectTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed SelectTimeout result into a new local JNI reference for the
			// caller.
			return JNIEnv.ToLocalJniHandle (__this.SelectTimeout);
		}
#pragma warning restore 0169

		IntPtr id_getSelectTimeout;
		/// <summary>
		/// Read side of the select timeout. SetSelectTimeout further down sends a value through a
		/// separate Java method, setSelectTimeout.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt SelectTimeout {
			get {
				if (id_getSelectTimeout == IntPtr.Zero)
					id_getSelectTimeout = JNIEnv.GetMethodID (class_ref, "getSelectTimeout", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod (Handle, id_getSelectTimeout), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getSystemCode;
#pragma warning disable 0169
		static Delegate GetGetSystemCodeHandler ()
		{
			if (cb_getSystemCode == null)
				cb_getSystemCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSystemCode);
			return cb_getSystemCode;
		}

		static IntPtr n_GetSystemCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SystemCode);
		}
#pragma warning restore 0169

		IntPtr id_getSystemCode;
		/// <summary>
		/// Reads getSystemCode. It uses the same FelicaResultInfoInt wrapper as Interface and
		/// SelectTimeout.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt SystemCode {
			get {
				if (id_getSystemCode == IntPtr.Zero)
					id_getSystemCode = JNIEnv.GetMethodID (class_ref, "getSystemCode", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod (Handle, id_getSystemCode), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
#pragma warning disable 0169
		/// <summary>
		/// The _JniMarshal_PPLL_L cast matches the callback's shape: environment and this pointers,
		/// two object references (the string array and the listener), and an object result.
		/// </summary>
		static Delegate GetActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler ()
		{
			if (cb_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ == null)
				cb_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_);
			return cb_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
		}

		/// <summary>
		/// Unpacks two incoming arguments. The string array is copied into a new managed array, and
		/// the listener handle is wrapped as a managed peer. Neither step takes ownership of the
		/// reference passed in.
		/// </summary>
		static IntPtr n_ActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetArray builds a managed string[] holding copies of the Java String[] elements. The
			// managed call works on this copy.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			global::Com.Torvaria.Mfc.IFelicaEventListener? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaEventListener> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ActivateFelica (p0, p1));
			// After the managed call, the managed array's contents are written back into the Java
			// array, so the Java caller sees any element the implementation replaced. This is
			// skipped when the managed array is null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
		/// <summary>
		/// The descriptor ([Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;) means a
		/// String array followed by a listener, and the method returns FelicaResultInfo.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? ActivateFelica (string[]? p0, global::Com.Torvaria.Mfc.IFelicaEventListener? p1)
		{
			if (id_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ == IntPtr.Zero)
				id_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ = JNIEnv.GetMethodID (class_ref, "activateFelica", "([Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// Creates a new Java String[] filled from p0. The Java method works on this copy, not
			// on p0 itself.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// The argument buffer is allocated on the stack and is only valid inside this method.
			// Slot order must follow the parameter order in the descriptor string.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			// The listener travels as its existing peer handle. No new JNI reference is made for
			// it, so nothing is freed for it afterwards.
			__args [1] = new JValue (p1);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_, __args), JniHandleOwnership.TransferLocalRef);
			// Example: for a three-element p0, Java receives a three-element String[]. After the
			// call those three elements are copied back into p0, so any element replaced on the
			// Java side appears in the caller's array. The temporary Java array is then freed.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

		static Delegate? cb_cancelOffline;
#pragma warning disable 0169
		static Delegate GetCancelOfflineHandler ()
		{
			// Lazily wraps n_CancelOffline, again with the two-pointer, object-returning delegate
			// shape.
			if (cb_cancelOffline == null)
				cb_cancelOffline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CancelOffline);
			return cb_cancelOffline;
		}

		static IntPtr n_CancelOffline (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CancelOffline ());
		}
#pragma warning restore 0169

		IntPtr id_cancelOffline;
		/// <summary>
		/// Takes no arguments, so it uses the CallObjectMethod overload without an argument buffer
		/// and needs no JValue allocation.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CancelOffline ()
		{
			if (id_cancelOffline == IntPtr.Zero)
				id_cancelOffline = JNIEnv.GetMethodID (class_ref, "cancelOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_cancelOffline), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_checkOnlineAccess;
#pragma warning disable 0169
		static Delegate GetCheckOnlineAccessHandler ()
		{
			if (cb_checkOnlineAccess == null)
				cb_checkOnlineAccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CheckOnlineAccess);
			return cb_checkOnlineAccess;
		}

		static IntPtr n_CheckOnlineAccess (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CheckOnlineAccess ());
		}
#pragma warning restore 0169

		IntPtr id_checkOnlineAccess;
		/// <summary>
		/// Another argument-free call, to checkOnlineAccess. The local reference it returns is
		/// taken over by GetObject.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CheckOnlineAccess ()
		{
			if (id_checkOnlineAccess == IntPtr.Zero)
				id_checkOnlineAccess = JNIEnv.GetMethodID (class_ref, "checkOnlineAccess", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_checkOnlineAccess), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_close;
#pragma warning disable 0169
		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Close);
			return cb_close;
		}

		static IntPtr n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Close ());
		}
#pragma warning restore 0169

		IntPtr id_close;
		/// <summary>
		/// Calls the Java close method. It does not dispose this managed object or release
		/// class_ref; only Dispose does that.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Close ()
		{
			if (id_close == IntPtr.Zero)
				id_close = JNIEnv.GetMethodID (class_ref, "close", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_close), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_executeFelicaCommand_arrayBII;
#pragma warning disable 0169
		static Delegate GetExecuteFelicaCommand_arrayBIIHandler ()
		{
			// The _JniMarshal_PPLII_L shape is environment and this pointers, one array reference,
			// two ints, and an object result.
			if (cb_executeFelicaCommand_arrayBII == null)
				cb_executeFelicaCommand_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_ExecuteFelicaCommand_arrayBII);
			return cb_executeFelicaCommand_arrayBII;
		}

		/// <summary>
		/// Byte-array form of the callback pattern. The Java byte[] is copied into a managed array,
		/// the two ints arrive as plain values, and the array is copied back after the managed call
		/// returns.
		/// </summary>
		static IntPtr n_ExecuteFelicaCommand_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The cast is to a nullable byte[], and the null check below passes a null array
			// through without any copy-back.
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ExecuteFelicaCommand (p0, p1, p2));
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_executeFelicaCommand_arrayBII;
		/// <summary>
		/// The descriptor ([BII) means a byte array followed by two ints, and the method returns
		/// FelicaResultInfoByteArray.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? ExecuteFelicaCommand (byte[]? p0, int p1, int p2)
		{
			if (id_executeFelicaCommand_arrayBII == IntPtr.Zero)
				id_executeFelicaCommand_arrayBII = JNIEnv.GetMethodID (class_ref, "executeFelicaCommand", "([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;");
			// Copies p0 into a new Java byte[]. Example: a 5-byte p0 becomes a 5-element Java
			// array, and the Java side works on that array.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			// The two ints go into JValue slots by value and need no JNI reference of their own.
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfoByteArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (JNIEnv.CallObjectMethod (Handle, id_executeFelicaCommand_arrayBII, __args), JniHandleOwnership.TransferLocalRef);
			// Copies the Java array back into p0 after the call, so bytes Java changed in place
			// appear in p0, then frees the temporary Java array. This block is skipped when p0 is
			// null.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

		static Delegate? cb_getBlockCountInformation_arrayIII;
#pragma warning disable 0169
		static Delegate GetGetBlockCountInformation_arrayIIIHandler ()
		{
			if (cb_getBlockCountInformation_arrayIII == null)
				cb_getBlockCountInformation_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetBlockCountInformation_arrayIII);
			return cb_getBlockCountInformation_arrayIII;
		}

		/// <summary>
		/// Same in-and-back copying as the byte-array callback, applied to an int[].
		/// </summary>
		static IntPtr n_GetBlockCountInformation_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int[]? p0 = (int[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetBlockCountInformation (p0, p1, p2));
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getBlockCountInformation_arrayIII;
		/// <summary>
		/// The descriptor ([III) means an int array and two ints. The array takes the same round
		/// trip as in ExecuteFelicaCommand, and the result is a
		/// FelicaResultInfoBlockCountInformationArray.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray? GetBlockCountInformation (int[]? p0, int p1, int p2)
		{
			if (id_getBlockCountInformation_arrayIII == IntPtr.Zero)
				id_getBlockCountInformation_arrayIII = JNIEnv.GetMethodID (class_ref, "getBlockCountInformation", "([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;");
			// Creates a Java int[] copy of p0 for the call.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray> (JNIEnv.CallObjectMethod (Handle, id_getBlockCountInformation_arrayIII, __args), JniHandleOwnership.TransferLocalRef);
			// Copies the Java int[] back into p0 and frees the temporary array. Example: if Java
			// set element 0 of a 4-element array to 7, p0[0] is 7 after this block.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

		static Delegate? cb_getContainerId_II;
#pragma warning disable 0169
		static Delegate GetGetContainerId_IIHandler ()
		{
			if (cb_getContainerId_II == null)
				cb_getContainerId_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerId_II);
			return cb_getContainerId_II;
		}

		/// <summary>
		/// Only ints arrive here, so nothing needs copying back after the managed call.
		/// </summary>
		static IntPtr n_GetContainerId_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetContainerId (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_getContainerId_II;
		/// <summary>
		/// The descriptor (II) means two ints. They go straight into JValue slots, and no JNI
		/// reference is created, so nothing needs releasing afterwards.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? GetContainerId (int p0, int p1)
		{
			if (id_getContainerId_II == IntPtr.Zero)
				id_getContainerId_II = JNIEnv.GetMethodID (class_ref, "getContainerId", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (JNIEnv.CallObjectMethod (Handle, id_getContainerId_II, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_getContainerIssueInformation_II;
#pragma warning disable 0169
		static Delegate GetGetContainerIssueInformation_IIHandler ()
		{
			if (cb_getContainerIssueInformation_II == null)
				cb_getContainerIssueInformation_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerIssueInformation_II);
			return cb_getContainerIssueInformation_II;
		}

		static IntPtr n_GetContainerIssueInformation_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetContainerIssueInformation (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_getContainerIssueInformation_II;
		/// <summary>
		/// Same two-int shape as GetContainerId, but it calls getContainerIssueInformation. The
		/// result type is also FelicaResultInfoByteArray.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? GetContainerIssueInformation (int p0, int p1)
		{
			if (id_getContainerIssueInformation_II == IntPtr.Zero)
				id_getContainerIssueInformation_II = JNIEnv.GetMethodID (class_ref, "getContainerIssueInformation", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (JNIEnv.CallObjectMethod (Handle, id_getContainerIssueInformation_II, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_getKeyVersion_III;
#pragma warning disable 0169
		static Delegate GetGetKeyVersion_IIIHandler ()
		{
			// _JniMarshal_PPIII_L matches three int arguments after the environment and this
			// pointers.
			if (cb_getKeyVersion_III == null)
				cb_getKeyVersion_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetKeyVersion_III);
			return cb_getKeyVersion_III;
		}

		static IntPtr n_GetKeyVersion_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetKeyVersion (p0, p1, p2));
		}
#pragma warning restore 0169

		IntPtr id_getKeyVersion_III;
		/// <summary>
		/// The descriptor (III) means three ints, packed into a three-slot stack buffer in order,
		/// and the result is a FelicaResultInfoInt.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? GetKeyVersion (int p0, int p1, int p2)
		{
			if (id_getKeyVersion_III == IntPtr.Zero)
				id_getKeyVersion_III = JNIEnv.GetMethodID (class_ref, "getKeyVersion", "(III)Lcom/torvaria/mfc/FelicaResultInfoInt;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod (Handle, id_getKeyVersion_III, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_getKeyVersionV2_arrayIII;
#pragma warning disable 0169
		static Delegate GetGetKeyVersionV2_arrayIIIHandler ()
		{
			if (cb_getKeyVersionV2_arrayIII == null)
				cb_getKeyVersionV2_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetKeyVersionV2_arrayIII);
			return cb_getKeyVersionV2_arrayIII;
		}

		static IntPtr n_GetKeyVersionV2_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the incoming Java int[] into a managed array, which is written back after the
			// managed call.
			int[]? p0 = (int[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetKeyVersionV2 (p0, p1, p2));
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getKeyVersionV2_arrayIII;
		/// <summary>
		/// Same int-array-plus-two-ints shape as GetBlockCountInformation, but calls
		/// getKeyVersionV2. The result is wrapped as FelicaResultInfoKeyInformationArray.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray? GetKeyVersionV2 (int[]? p0, int p1, int p2)
		{
			if (id_getKeyVersionV2_arrayIII == IntPtr.Zero)
				id_getKeyVersionV2_arrayIII = JNIEnv.GetMethodID (class_ref, "getKeyVersionV2", "([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;");
			// The Java int[] made here is temporary. It is freed below once its contents are
			// copied back into p0.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray> (JNIEnv.CallObjectMethod (Handle, id_getKeyVersionV2_arrayIII, __args), JniHandleOwnership.TransferLocalRef);
			// The copy-back and the delete both sit inside the null check, so a null p0 skips
			// both.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

		static Delegate? cb_getNodeInformation_III;
#pragma warning disable 0169
		static Delegate GetGetNodeInformation_IIIHandler ()
		{
			if (cb_getNodeInformation_III == null)
				cb_getNodeInformation_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetNodeInformation_III);
			return cb_getNodeInformation_III;
		}

		static IntPtr n_GetNodeInformation_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetNodeInformation (p0, p1, p2));
		}
#pragma warning restore 0169

		IntPtr id_getNodeInformation_III;
		/// <summary>
		/// Three ints in, a FelicaResultInfoNodeInformation out. No argument needs releasing
		/// because every argument is a plain int.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation? GetNodeInformation (int p0, int p1, int p2)
		{
			if (id_getNodeInformation_III == IntPtr.Zero)
				id_getNodeInformation_III = JNIEnv.GetMethodID (class_ref, "getNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (JNIEnv.CallObjectMethod (Handle, id_getNodeInformation_III, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_getPrivacyNodeInformation_III;
#pragma warning disable 0169
		static Delegate GetGetPrivacyNodeInformation_IIIHandler ()
		{
			if (cb_getPrivacyNodeInformation_III == null)
				cb_getPrivacyNodeInformation_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetPrivacyNodeInformation_III);
			return cb_getPrivacyNodeInformation_III;
		}

		static IntPtr n_GetPrivacyNodeInformation_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetPrivacyNodeInformation (p0, p1, p2));
		}
#pragma warning restore 0169

		IntPtr id_getPrivacyNodeInformation_III;
		/// <summary>
		/// Same shape and result type as GetNodeInformation, but it calls
		/// getPrivacyNodeInformation.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation? GetPrivacyNodeInformation (int p0, int p1, int p2)
		{
			if (id_getPrivacyNodeInformation_III == IntPtr.Zero)
				id_getPrivacyNodeInformation_III = JNIEnv.GetMethodID (class_ref, "getPrivacyNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (JNIEnv.CallObjectMethod (Handle, id_getPrivacyNodeInformation_III, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_getSystemCodeList_II;
#pragma warning disable 0169
		static Delegate GetGetSystemCodeList_IIHandler ()
		{
			if (cb_getSystemCodeList_II == null)
				cb_getSystemCodeList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetSystemCodeList_II);
			return cb_getSystemCodeList_II;
		}

		static IntPtr n_GetSystemCodeList_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetSystemCodeList (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_getSystemCodeList_II;
		/// <summary>
		/// Two ints in. The descriptor's return type, FelicaResultInfoIntArray, decides the managed
		/// wrapper.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoIntArray? GetSystemCodeList (int p0, int p1)
		{
			if (id_getSystemCodeList_II == IntPtr.Zero)
				id_getSystemCodeList_II = JNIEnv.GetMethodID (class_ref, "getSystemCodeList", "(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoIntArray> (JNIEnv.CallObjectMethod (Handle, id_getSystemCodeList_II, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_inactivateFelica;
#pragma warning disable 0169
		static Delegate GetInactivateFelicaHandler ()
		{
			if (cb_inactivateFelica == null)
				cb_inactivateFelica = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InactivateFelica);
			return cb_inactivateFelica;
		}

		static IntPtr n_InactivateFelica (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InactivateFelica ());
		}
#pragma warning restore 0169

		IntPtr id_inactivateFelica;
		/// <summary>
		/// Argument-free call to inactivateFelica. Its returned local reference is taken over by
		/// GetObject, as with Open and Close.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? InactivateFelica ()
		{
			if (id_inactivateFelica == IntPtr.Zero)
				id_inactivateFelica = JNIEnv.GetMethodID (class_ref, "inactivateFelica", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_inactivateFelica), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_open;
#pragma warning disable 0169
		static Delegate GetOpenHandler ()
		{
			if (cb_open == null)
				cb_open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Open);
			return cb_open;
		}

		static IntPtr n_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Open ());
		}
#pragma warning restore 0169

		IntPtr id_open;
		/// <summary>
		/// Argument-free call to open, using the same lookup-then-call pattern as the other
		/// no-argument members.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Open ()
		{
			if (id_open == IntPtr.Zero)
				id_open = JNIEnv.GetMethodID (class_ref, "open", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_open), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
#pragma warning disable 0169
		static Delegate GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler ()
		{
			// _JniMarshal_PPL_L matches a single object argument after the environment and this
			// pointers.
			if (cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ == null)
				cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_);
			return cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
		}

		/// <summary>
		/// The parcelable wrapper arrives as one object reference and becomes a managed peer.
		/// Because it is not an array, there is no copy-back step.
		/// </summary>
		static IntPtr n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Push (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
		/// <summary>
		/// The descriptor takes one PushSegmentParcelableWrapper and returns FelicaResultInfo.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Push (global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper? p0)
		{
			if (id_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ == IntPtr.Zero)
				id_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ = JNIEnv.GetMethodID (class_ref, "push", "(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [1];
			// p0 is passed by its existing peer handle, so no reference is created here and none
			// is deleted after the call.
			__args [0] = new JValue (p0);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static Delegate? cb_read_Lcom_torvaria_mfc_BlockList_II;
#pragma warning disable 0169
		static Delegate GetRead_Lcom_torvaria_mfc_BlockList_IIHandler ()
		{
			if (cb_read_Lcom_torvaria_mfc_BlockList_II == null)
				cb_read_Lcom_torvaria_mfc_BlockList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_Read_Lcom_torvaria_mfc_BlockList_II);
			return cb_read_Lcom_torvaria_mfc_BlockList_II;
		}

		static IntPtr n_Read_Lcom_torvaria_mfc_BlockList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming BlockList handle as a managed peer without taking ownership of
			// the reference.
			global::Com.Torvaria.Mfc.BlockList p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockList> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Read (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_read_Lcom_torvaria_mfc_BlockList_II;
		/// <summary>
		/// The descriptor (Lcom/torvaria/mfc/BlockList;II) means a block list and two ints, and the
		/// result is a FelicaResultInfoDataArray.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoDataArray? Read (global::Com.Torvaria.Mfc.BlockList? p0, int p1, int p2)
		{
			if (id_read_Lcom_torvaria_mfc_BlockList_II == IntPtr.Zero)
				id_read_Lcom_torvaria_mfc_BlockList_II = JNIEnv.GetMethodID (class_ref, "read", "(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;");
			JValue* __args = stackalloc JValue [3];
			// The block list goes in by its own peer handle, and the two ints follow in descriptor
			// order.
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfoDataArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoDataArray> (JNIEnv.CallObjectMethod (Handle, id_read_Lcom_torvaria_mfc_BlockList_II, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static Delegate? cb_reset;
#pragma warning disable 0169
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Reset);
			return cb_reset;
		}

		static IntPtr n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Reset ());
		}
#pragma warning restore 0169

		IntPtr id_reset;
		/// <summary>
		/// Argument-free call to reset, using the same cached-ID pattern as Open.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_reset), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_select_I;
#pragma warning disable 0169
		static Delegate GetSelect_IHandler ()
		{
			if (cb_select_I == null)
				cb_select_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Select_I);
			// Returns the cached delegate for n_Select_I. The _JniMarshal_PPI_L shape carries a
			// single int argument.
			return cb_select_I;
		}

		static IntPtr n_Select_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Select (p0));
		}
#pragma warning restore 0169

		IntPtr id_select_I;
		/// <summary>
		/// The descriptor (I) means one int, placed in a one-slot stack buffer.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Select (int p0)
		{
			if (id_select_I == IntPtr.Zero)
				id_select_I = JNIEnv.GetMethodID (class_ref, "select", "(I)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_select_I, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_selectWithCid_ILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSelectWithCid_ILjava_lang_String_Handler ()
		{
			if (cb_selectWithCid_ILjava_lang_String_ == null)
				cb_selectWithCid_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_SelectWithCid_ILjava_lang_String_);
			return cb_selectWithCid_ILjava_lang_String_;
		}

		static IntPtr n_SelectWithCid_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string's characters into a managed string. It uses
			// DoNotTransfer, so the incoming reference stays with the caller.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SelectWithCid (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_selectWithCid_ILjava_lang_String_;
		/// <summary>
		/// The descriptor (ILjava/lang/String;) means an int followed by a String, and the method
		/// returns FelicaResultInfo.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SelectWithCid (int p0, string? p1)
		{
			if (id_selectWithCid_ILjava_lang_String_ == IntPtr.Zero)
				id_selectWithCid_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "selectWithCid", "(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// NewString creates a new Java string from p1 and returns a local reference that this
			// method owns until it deletes it below.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// Slot 1 holds the string's handle, matching its second place in the descriptor.
			__args [1] = new JValue (native_p1);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_selectWithCid_ILjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
			// Releases the string's local reference after the call returns and its result has been
			// wrapped, so repeated calls do not build up local references in the frame.
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		static Delegate? cb_selectWithTarget_II;
#pragma warning disable 0169
		static Delegate GetSelectWithTarget_IIHandler ()
		{
			if (cb_selectWithTarget_II == null)
				cb_selectWithTarget_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_SelectWithTarget_II);
			return cb_selectWithTarget_II;
		}

		static IntPtr n_SelectWithTarget_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SelectWithTarget (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_selectWithTarget_II;
		/// <summary>
		/// The descriptor (II) means two ints. There is no reference to clean up, just as with
		/// GetContainerId.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SelectWithTarget (int p0, int p1)
		{
			if (id_selectWithTarget_II == IntPtr.Zero)
				id_selectWithTarget_II = JNIEnv.GetMethodID (class_ref, "selectWithTarget", "(II)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_selectWithTarget_II, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_setNodeCodeSize_III;
#pragma warning disable 0169
		static Delegate GetSetNodeCodeSize_IIIHandler ()
		{
			if (cb_setNodeCodeSize_III == null)
				cb_setNodeCodeSize_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_SetNodeCodeSize_III);
			return cb_setNodeCodeSize_III;
		}

		static IntPtr n_SetNodeCodeSize_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SetNodeCodeSize (p0, p1, p2));
		}
#pragma warning restore 0169

		IntPtr id_setNodeCodeSize_III;
		/// <summary>
		/// Three ints in, FelicaResultInfo out. The ints are placed in descriptor order in a
		/// three-slot stack buffer.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetNodeCodeSize (int p0, int p1, int p2)
		{
			if (id_setNodeCodeSize_III == IntPtr.Zero)
				id_setNodeCodeSize_III = JNIEnv.GetMethodID (class_ref, "setNodeCodeSize", "(III)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_setNodeCodeSize_III, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
#pragma warning disable 0169
		static Delegate GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler ()
		{
			if (cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II == null)
				cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II);
			return cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
		}

		static IntPtr n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Object-array case: each element of the Java PrivacySettingData[] becomes a managed
			// peer inside a new managed array.
			global::Com.Torvaria.Mfc.PrivacySettingData[]? p0 = (global::Com.Torvaria.Mfc.PrivacySettingData[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Torvaria.Mfc.PrivacySettingData));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPrivacy (p0, p1, p2));
			// Writes the managed array's elements back into the Java array after the call, so
			// element replacements made by the implementation reach the Java caller.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
		/// <summary>
		/// The descriptor ([Lcom/torvaria/mfc/PrivacySettingData;II) means an array of
		/// PrivacySettingData and two ints.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetPrivacy (global::Com.Torvaria.Mfc.PrivacySettingData[]? p0, int p1, int p2)
		{
			if (id_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II == IntPtr.Zero)
				id_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II = JNIEnv.GetMethodID (class_ref, "setPrivacy", "([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;");
			// Builds a Java array holding the handles of p0's elements, so Java sees the same
			// element objects in a new array.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II, __args), JniHandleOwnership.TransferLocalRef);
			// Copies the Java array back into p0, so element slots replaced on the Java side
			// change in p0, and then frees the temporary array.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

		static Delegate? cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler ()
		{
			if (cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ == null)
				cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_);
			return cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
		}

		static IntPtr n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the listener handle as a managed peer, leaving ownership of the incoming
			// reference with the caller.
			global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Copies the string argument into a managed string, again without taking over the
			// incoming reference.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPushNotificationListener (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
		/// <summary>
		/// The descriptor takes a push notification listener and a String and returns
		/// FelicaResultInfo. Only the string needs a new local reference.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetPushNotificationListener (global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener? p0, string? p1)
		{
			if (id_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ == IntPtr.Zero)
				id_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPushNotificationListener", "(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// Creates a local reference for p1 that this method owns. The listener p0 needs none
			// because it goes in by its existing handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
			// Frees the string's local reference once the call has returned and its result has
			// been wrapped.
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		static Delegate? cb_setSelectTimeout_I;
#pragma warning disable 0169
		static Delegate GetSetSelectTimeout_IHandler ()
		{
			if (cb_setSelectTimeout_I == null)
				cb_setSelectTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetSelectTimeout_I);
			return cb_setSelectTimeout_I;
		}

		static IntPtr n_SetSelectTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SetSelectTimeout (p0));
		}
#pragma warning restore 0169

		IntPtr id_setSelectTimeout_I;
		/// <summary>
		/// Sends one int through setSelectTimeout. The SelectTimeout property reads back through
		/// the separate getSelectTimeout method.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetSelectTimeout (int p0)
		{
			if (id_setSelectTimeout_I == IntPtr.Zero)
				id_setSelectTimeout_I = JNIEnv.GetMethodID (class_ref, "setSelectTimeout", "(I)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_setSelectTimeout_I, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_write_Lcom_torvaria_mfc_BlockDataList_II;
#pragma warning disable 0169
		static Delegate GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler ()
		{
			if (cb_write_Lcom_torvaria_mfc_BlockDataList_II == null)
				cb_write_Lcom_torvaria_mfc_BlockDataList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_Write_Lcom_torvaria_mfc_BlockDataList_II);
			return cb_write_Lcom_torvaria_mfc_BlockDataList_II;
		}

		static IntPtr n_Write_Lcom_torvaria_mfc_BlockDataList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming BlockDataList handle as a managed peer before calling the managed
			// Write.
			global::Com.Torvaria.Mfc.BlockDataList p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockDataList> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Write (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_write_Lcom_torvaria_mfc_BlockDataList_II;
		/// <summary>
		/// The descriptor (Lcom/torvaria/mfc/BlockDataList;II) means a block data list and two
		/// ints. It is the write counterpart to Read's BlockList argument.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Write (global::Com.Torvaria.Mfc.BlockDataList? p0, int p1, int p2)
		{
			if (id_write_Lcom_torvaria_mfc_BlockDataList_II == IntPtr.Zero)
				id_write_Lcom_torvaria_mfc_BlockDataList_II = JNIEnv.GetMethodID (class_ref, "write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [3];
			// The data list goes in by its peer handle, so no reference is created or deleted for
			// it.
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_write_Lcom_torvaria_mfc_BlockDataList_II, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static Delegate? cb_asBinder;
#pragma warning disable 0169
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null)
				cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
			return cb_asBinder;
		}

		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.IFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the implementation's binder as a new local reference, which then belongs to
			// the caller.
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169

		IntPtr id_asBinder;
		/// <summary>
		/// Calls asBinder on the wrapped object and wraps the result as Android.OS.IBinder. It is
		/// the only member here whose result is not one of the FelicaResultInfo types.
		/// </summary>
		public unsafe global::Android.OS.IBinder? AsBinder ()
		{
			if (id_asBinder == IntPtr.Zero)
				id_asBinder = JNIEnv.GetMethodID (class_ref, "asBinder", "()Landroid/os/IBinder;");
			// As with the other members, TransferLocalRef hands the returned local reference to
			// GetObject, which releases it once the managed IBinder exists.
			return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (JNIEnv.CallObjectMethod (Handle, id_asBinder), JniHandleOwnership.TransferLocalRef);
		}

	}
}
