/*
 * Exposes the Java listener interface com.torvaria.mfc.IFSCEventListener to C#, with three
 * callbacks: an error (int and String), a finish (int) and an operation request (int, String and
 * byte array). Default and Stub each pair their callbacks in both directions: public methods
 * marshal managed arguments to JNI values and call the Java method, while static n_ methods take
 * calls coming from Java, find the managed peer and dispatch to the overridable C# method. The
 * runtime reaches each n_ method through a Get…Handler method named in a Register attribute; that
 * method builds a delegate on first use and caches it in a static field. Each class keeps one
 * static JniPeerMembers bound to its Java class name, and every JNI lookup and call goes through
 * it. StubInvoker wraps an existing Java Stub object and forwards its abstract callbacks back to
 * Java.
 */
namespace Com.Torvaria.Mfc {
	[global::Android.Runtime.Register ("com/torvaria/mfc/IFSCEventListener", "", "Com.Torvaria.Mfc.IFSCEventListenerInvoker")]
	public partial interface IFSCEventListener : global::Android.OS.IInterface {
		/// <summary>
		/// The JNI signature (ILjava/lang/String;)V means an int and a String, returning void; the
		/// third Register argument names the handler method and its type and assembly, which the
		/// runtime uses when Java calls this method on a managed implementation.
		/// </summary>
		[global::Android.Runtime.Register ("errorOccurred", "(ILjava/lang/String;)V", "GetErrorOccurred_ILjava_lang_String_Handler:Com.Torvaria.Mfc.IFSCEventListenerInvoker, MFCBindingLibrary")]
		void ErrorOccurred (int p0, string p1);

		[global::Android.Runtime.Register ("finished", "(I)V", "GetFinished_IHandler:Com.Torvaria.Mfc.IFSCEventListenerInvoker, MFCBindingLibrary")]
		void Finished (int p0);

		/// <summary>
		/// In the signature, [B is a Java byte array, so p2 crosses JNI as an array reference
		/// rather than a managed array.
		/// </summary>
		[global::Android.Runtime.Register ("operationRequested", "(ILjava/lang/String;[B)V", "GetOperationRequested_ILjava_lang_String_arrayBHandler:Com.Torvaria.Mfc.IFSCEventListenerInvoker, MFCBindingLibrary")]
		void OperationRequested (int p0, string p1, byte[] p2);

		/// <summary>
		/// The interface token string; Default.InterfaceConsts and Stub.InterfaceConsts repeat the
		/// same value, so all three must change together.
		/// </summary>
		[global::Android.Runtime.Register ("DESCRIPTOR")]
		new const string Descriptor = "com.torvaria.mfc.IFSCEventListener";

		[global::Android.Runtime.Register ("com/torvaria/mfc/IFSCEventListener$Default", DoNotGenerateAcw = true)]
		public partial class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.IFSCEventListener {
			/// <summary>
			/// Each of these four static fields caches the delegate that its Get…Handler method
			/// builds; each stays null until the runtime first asks for that handler, and is then
			/// reused.
			/// </summary>
			static global::System.Delegate? cb_asBinder;
#pragma warning disable 0169
#pragma warning restore 0169
			static global::System.Delegate? cb_errorOccurred_ILjava_lang_String_;
#pragma warning disable 0169
#pragma warning restore 0169
			static global::System.Delegate? cb_finished_I;
#pragma warning disable 0169
#pragma warning restore 0169
			static global::System.Delegate? cb_operationRequested_ILjava_lang_String_arrayB;
#pragma warning disable 0169
#pragma warning restore 0169

			/// <summary>
			/// Returns the JNI handle of the Java Default class, which _members resolves and holds.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Binds this C# class to the Java class com/torvaria/mfc/IFSCEventListener$Default;
			/// all instances share it, and every method ID lookup below goes through its
			/// InstanceMethods.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/torvaria/mfc/IFSCEventListener$Default", typeof (global::Com.Torvaria.Mfc.IFSCEventListener.Default));
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object handle; transfer decides whether this peer takes over
			/// and later releases that reference or only borrows it.
			/// </summary>
			protected Default (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Default () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero handle means the peer is already bound to a Java object, so creating a
				// second one would orphan it.
				if (Handle != global::System.IntPtr.Zero)
					return;

				global::Java.Interop.JniObjectReference reference;
				// Passing GetType() lets a C# subclass get a Java object of its own registered
				// Java class instead of plain Default.
				reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is attached before FinishCreateInstance so that the managed peer is
				// already bound while the Java constructor completes; TransferLocalRef hands the
				// local reference's lifetime to this peer.
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// Called by the runtime when it binds the Java asBinder method to managed code. The
			/// check and assignment use no lock, so concurrent first calls may each build a
			/// delegate, and the last one assigned is kept.
			/// </summary>
			static global::System.Delegate GetAsBinderHandler ()
			{
				if (cb_asBinder == null)
					cb_asBinder = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
				return cb_asBinder;
			}

			/// <summary>
			/// Entry point from Java: DoNotTransfer finds the existing managed peer without taking
			/// ownership of native__this, and the returned IBinder goes back as a new local
			/// reference that Java then owns.
			/// </summary>
			static nint n_AsBinder (nint jnienv, nint native__this)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Default> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle ( __this.AsBinder ());
			}

			[global::Android.Runtime.Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe global::Android.OS.IBinder? AsBinder ()
			{
				// The name plus JNI signature is the key _members uses to look up and cache the
				// Java method ID.
				const string __id = "asBinder.()Landroid/os/IBinder;";
				try {
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets the returned wrapper take over the local reference, so
					// the reference is not left open on the JNI frame.
					return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static global::System.Delegate GetErrorOccurred_ILjava_lang_String_Handler ()
			{
				if (cb_errorOccurred_ILjava_lang_String_ == null)
					cb_errorOccurred_ILjava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_ErrorOccurred_ILjava_lang_String_);
				return cb_errorOccurred_ILjava_lang_String_;
			}

			/// <summary>
			/// Java owns native_message for the duration of the call, so the string is read with
			/// DoNotTransfer and the reference is left for Java to release.
			/// </summary>
			static void n_ErrorOccurred_ILjava_lang_String_ (nint jnienv, nint native__this, int type, nint native_message)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Default> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				string? message = global::Android.Runtime.JNIEnv.GetString (native_message, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.ErrorOccurred (type, message);
			}

			[global::Android.Runtime.Register ("errorOccurred", "(ILjava/lang/String;)V", "GetErrorOccurred_ILjava_lang_String_Handler")]
			public virtual unsafe void ErrorOccurred (int type, string? message)
			{
				const string __id = "errorOccurred.(ILjava/lang/String;)V";
				// NewString creates a Java string local reference, which the finally block deletes
				// even if the Java call throws.
				var native_message = global::Android.Runtime.JNIEnv.NewString (message);
				try {
					// Argument slots must follow the order of the JNI signature: slot 0 is the
					// int, slot 1 the string reference.
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue (type);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_message);
					// InvokeVirtualVoidMethod makes an ordinary virtual Java call when this
					// object's type is exactly Default, and otherwise a non-virtual call to this
					// class's Java method, so an override that calls the base does not re-enter
					// itself through n_ErrorOccurred_ILjava_lang_String_.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
				}
			}

			static global::System.Delegate GetFinished_IHandler ()
			{
				if (cb_finished_I == null)
					cb_finished_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Finished_I);
				return cb_finished_I;
			}

			/// <summary>
			/// Only an int crosses JNI here, so there is no reference to convert or release.
			/// </summary>
			static void n_Finished_I (nint jnienv, nint native__this, int status)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Default> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.Finished (status);
			}

			[global::Android.Runtime.Register ("finished", "(I)V", "GetFinished_IHandler")]
			public virtual unsafe void Finished (int status)
			{
				const string __id = "finished.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (status);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}

			static global::System.Delegate GetOperationRequested_ILjava_lang_String_arrayBHandler ()
			{
				if (cb_operationRequested_ILjava_lang_String_arrayB == null)
					cb_operationRequested_ILjava_lang_String_arrayB = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_V) n_OperationRequested_ILjava_lang_String_arrayB);
				return cb_operationRequested_ILjava_lang_String_arrayB;
			}

			/// <summary>
			/// The byte array is copied into a new managed array; after the C# handler returns, its
			/// contents are copied back into the Java array, so changes made in C# reach the Java
			/// caller. A null array stays null and nothing is copied.
			/// </summary>
			static void n_OperationRequested_ILjava_lang_String_arrayB (nint jnienv, nint native__this, int deviceID, nint native_param, nint native_data)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Default> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				string? param = global::Android.Runtime.JNIEnv.GetString (native_param, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				byte[]? data = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_data, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.OperationRequested (deviceID, param, data);
				if (data != null)
					global::Android.Runtime.JNIEnv.CopyArray (data, native_data);
			}

			[global::Android.Runtime.Register ("operationRequested", "(ILjava/lang/String;[B)V", "GetOperationRequested_ILjava_lang_String_arrayBHandler")]
			public virtual unsafe void OperationRequested (int deviceID, string? param, byte[]? data)
			{
				const string __id = "operationRequested.(ILjava/lang/String;[B)V";
				var native_param = global::Android.Runtime.JNIEnv.NewString (param);
				// NewArray copies the managed bytes into a fresh Java array; the caller's array is
				// left unchanged until the copy-back in the finally block.
				var native_data = global::Android.Runtime.JNIEnv.NewArray (data);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
					__args [0] = new global::Java.Interop.JniArgumentValue (deviceID);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_param);
					__args [2] = new global::Java.Interop.JniArgumentValue (native_data);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_param);
					// When data is null, nothing is copied back or deleted here; only native_param
					// is released.
					if (data != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
					}
					// Keeps data reachable until after the copy-back, so it cannot be collected
					// while the Java call is still running.
					global::System.GC.KeepAlive (data);
				}
			}
			/// <summary>
			/// Exposes Descriptor under the nested type as well, so it can be reached as
			/// Default.InterfaceConsts.Descriptor.
			/// </summary>
			public static class InterfaceConsts {
				[global::Android.Runtime.Register ("DESCRIPTOR")]
				public const string Descriptor = "com.torvaria.mfc.IFSCEventListener";
			}

		}

		[global::Android.Runtime.Register ("com/torvaria/mfc/IFSCEventListener$Stub", DoNotGenerateAcw = true)]
		public abstract partial class Stub : global::Android.OS.Binder, global::Com.Torvaria.Mfc.IFSCEventListener {
			/// <summary>
			/// Delegate caches as in Default, with one more for onTransact; each Stub handler fills
			/// its own field, and the fields are separate from Default's.
			/// </summary>
			static global::System.Delegate? cb_asBinder;
#pragma warning disable 0169
#pragma warning restore 0169
			static global::System.Delegate? cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
#pragma warning restore 0169
			static global::System.Delegate? cb_errorOccurred_ILjava_lang_String_;
#pragma warning disable 0169
#pragma warning restore 0169
			static global::System.Delegate? cb_finished_I;
#pragma warning disable 0169
#pragma warning restore 0169
			static global::System.Delegate? cb_operationRequested_ILjava_lang_String_arrayB;
#pragma warning disable 0169
#pragma warning restore 0169

			/// <summary>
			/// Subclasses must implement these three callbacks; calls from Java arrive through the
			/// static n_ methods below and are dispatched here.
			/// </summary>
			[global::Android.Runtime.Register ("errorOccurred", "(ILjava/lang/String;)V", "GetErrorOccurred_ILjava_lang_String_Handler")]
			public abstract void ErrorOccurred (int p0, string p1);

			[global::Android.Runtime.Register ("finished", "(I)V", "GetFinished_IHandler")]
			public abstract void Finished (int p0);

			[global::Android.Runtime.Register ("operationRequested", "(ILjava/lang/String;[B)V", "GetOperationRequested_ILjava_lang_String_arrayBHandler")]
			public abstract void OperationRequested (int p0, string p1, byte[] p2);

			/// <summary>
			/// Binds Stub to the Java class com/torvaria/mfc/IFSCEventListener$Stub; all Stub and
			/// subclass calls look up method IDs through it.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/torvaria/mfc/IFSCEventListener$Stub", typeof (global::Com.Torvaria.Mfc.IFSCEventListener.Stub));
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Wraps an existing Java object handle, as the runtime does when it needs a managed
			/// view of a Java Stub.
			/// </summary>
			protected Stub (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Stub () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != global::System.IntPtr.Zero)
					return;

				global::Java.Interop.JniObjectReference reference;
				reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			static global::System.Delegate GetAsBinderHandler ()
			{
				if (cb_asBinder == null)
					cb_asBinder = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
				return cb_asBinder;
			}

			/// <summary>
			/// Same as Default.n_AsBinder, but resolves the peer as a Stub.
			/// </summary>
			static nint n_AsBinder (nint jnienv, nint native__this)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Stub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle ( __this.AsBinder ());
			}

			[global::Android.Runtime.Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe global::Android.OS.IBinder? AsBinder ()
			{
				const string __id = "asBinder.()Landroid/os/IBinder;";
				try {
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("asInterface", "(Landroid/os/IBinder;)Lcom/torvaria/mfc/IFSCEventListener;", "")]
			public static unsafe global::Com.Torvaria.Mfc.IFSCEventListener? AsInterface (global::Android.OS.IBinder? obj)
			{
				const string __id = "asInterface.(Landroid/os/IBinder;)Lcom/torvaria/mfc/IFSCEventListener;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// A null Java result becomes a null managed value; otherwise the wrapper takes
					// over the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps obj alive until the Java call returns, so its handle stays valid while
					// Java reads it.
					global::System.GC.KeepAlive (obj);
				}
			}

			/// <summary>
			/// Handler factory for onTransact, named in the Register attribute on OnTransact below.
			/// </summary>
			static global::System.Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I == null)
					cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLI_Z) n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
				return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Wraps both parcels without taking ownership, since Java keeps them. data is asserted
			/// non-null, reply may be null, and the managed override's boolean goes back to Java as
			/// the transaction result.
			/// </summary>
			static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I (nint jnienv, nint native__this, int code, nint native_data, nint native_reply, int flags)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Stub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				global::Android.OS.Parcel? data = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_data, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Android.OS.Parcel? reply = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_reply, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				bool __result = __this.OnTransact (code, data!, reply, flags);
				return __result;
			}

			[global::Android.Runtime.Register ("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
			public virtual unsafe bool OnTransact (int code, global::Android.OS.Parcel data, global::Android.OS.Parcel? reply, int flags)
			{
				const string __id = "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
					__args [0] = new global::Java.Interop.JniArgumentValue (code);
					// Null parcels are sent as zero handles; a non-null parcel is cast to
					// Java.Lang.Object to read its JNI handle.
					__args [1] = new global::Java.Interop.JniArgumentValue ((data == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
					__args [2] = new global::Java.Interop.JniArgumentValue ((reply == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) reply).Handle);
					__args [3] = new global::Java.Interop.JniArgumentValue (flags);
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
					// Keeps both parcels alive until after the Java call, since only their raw
					// handles were passed.
					global::System.GC.KeepAlive (data);
					global::System.GC.KeepAlive (reply);
				}
			}

			static global::System.Delegate GetErrorOccurred_ILjava_lang_String_Handler ()
			{
				if (cb_errorOccurred_ILjava_lang_String_ == null)
					cb_errorOccurred_ILjava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_ErrorOccurred_ILjava_lang_String_);
				return cb_errorOccurred_ILjava_lang_String_;
			}

			/// <summary>
			/// Reads the Java string with DoNotTransfer, because the reference belongs to the Java
			/// call frame, and passes it to the subclass's ErrorOccurred.
			/// </summary>
			static void n_ErrorOccurred_ILjava_lang_String_ (nint jnienv, nint native__this, int p0, nint native_p1)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Stub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.ErrorOccurred (p0, p1);
			}

			static global::System.Delegate GetFinished_IHandler ()
			{
				if (cb_finished_I == null)
					cb_finished_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Finished_I);
				return cb_finished_I;
			}

			/// <summary>
			/// Resolves the existing managed Stub and passes the int status straight through.
			/// </summary>
			static void n_Finished_I (nint jnienv, nint native__this, int p0)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Stub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.Finished (p0);
			}

			static global::System.Delegate GetOperationRequested_ILjava_lang_String_arrayBHandler ()
			{
				if (cb_operationRequested_ILjava_lang_String_arrayB == null)
					cb_operationRequested_ILjava_lang_String_arrayB = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_V) n_OperationRequested_ILjava_lang_String_arrayB);
				return cb_operationRequested_ILjava_lang_String_arrayB;
			}

			/// <summary>
			/// After the override runs, the managed array is copied back into the Java array, so a
			/// subclass can fill or change p2 for the Java caller; a null array is skipped.
			/// </summary>
			static void n_OperationRequested_ILjava_lang_String_arrayB (nint jnienv, nint native__this, int p0, nint native_p1, nint native_p2)
			{
				global::Com.Torvaria.Mfc.IFSCEventListener.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener.Stub> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				byte[]? p2 = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.OperationRequested (p0, p1, p2);
				if (p2 != null)
					global::Android.Runtime.JNIEnv.CopyArray (p2, native_p2);
			}

			/// <summary>
			/// Gives Stub the same Descriptor constant, reachable as
			/// Stub.InterfaceConsts.Descriptor.
			/// </summary>
			public static class InterfaceConsts {
				[global::Android.Runtime.Register ("DESCRIPTOR")]
				public const string Descriptor = "com.torvaria.mfc.IFSCEventListener";
			}
		}

		[global::Android.Runtime.Register ("com/torvaria/mfc/IFSCEventListener$Stub", DoNotGenerateAcw = true)]
		internal partial class StubInvoker : global::Com.Torvaria.Mfc.IFSCEventListener.Stub {
			/// <summary>
			/// Lets the runtime represent an existing Java Stub object as a concrete C# object,
			/// since Stub itself is abstract.
			/// </summary>
			public StubInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Separate peer members keyed to StubInvoker, so lookups for this type report
			/// StubInvoker as the managed peer type.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/torvaria/mfc/IFSCEventListener$Stub", typeof (global::Com.Torvaria.Mfc.IFSCEventListener.StubInvoker));
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Forwards to the Java object's own errorOccurred; InvokeAbstractVoidMethod always
			/// makes a virtual Java call, since there is no managed body to fall back to.
			/// </summary>
			[global::Android.Runtime.Register ("errorOccurred", "(ILjava/lang/String;)V", "GetErrorOccurred_ILjava_lang_String_Handler")]
			public override unsafe void ErrorOccurred (int p0, string p1)
			{
				const string __id = "errorOccurred.(ILjava/lang/String;)V";
				// The local string reference is released in the finally block, whether or not the
				// Java call throws.
				var native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue (p0);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				}
			}

			[global::Android.Runtime.Register ("finished", "(I)V", "GetFinished_IHandler")]
			public override unsafe void Finished (int p0)
			{
				const string __id = "finished.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// Only an int is passed, so no JNI reference needs releasing.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}

			[global::Android.Runtime.Register ("operationRequested", "(ILjava/lang/String;[B)V", "GetOperationRequested_ILjava_lang_String_arrayBHandler")]
			public override unsafe void OperationRequested (int p0, string p1, byte[] p2)
			{
				const string __id = "operationRequested.(ILjava/lang/String;[B)V";
				var native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
				var native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
					__args [0] = new global::Java.Interop.JniArgumentValue (p0);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
					__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
					if (p2 != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
					}
					// Keeps p2 reachable until the copy-back and release of the Java array have
					// finished.
					global::System.GC.KeepAlive (p2);
				}
			}

		}
	}
}
