/*
 * Binds a Java callback interface with three events into .NET, in both directions: an error with
 * an int code and a message, a request carrying an Intent, and success. Default is a concrete peer
 * whose methods forward managed calls to the Java object. Java calls reach managed overrides
 * through the static n_ methods, each supplied by a Get…Handler that builds its delegate on first
 * use and then reuses it. Stub is the abstract Binder-based class that managed code subclasses to
 * receive the events, and AsInterface wraps an IBinder as this interface. StubInvoker is a
 * concrete Stub whose event methods call the Java object's own implementations, and each class
 * resolves its JNI members through its own static _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']"
	[Android.Runtime.Register ("com/torvaria/mfc/mfi/ISilentStartEventCallback", "", "Com.Torvaria.Mfc.Mfi.ISilentStartEventCallbackInvoker")]
	public interface ISilentStartEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// Register("DESCRIPTOR") ties this constant to the Java field of that name. The same
		/// string is repeated in both InterfaceConsts classes below, so a change must be made in
		/// all three places.
		/// </summary>
		[global::Android.Runtime.Register ("DESCRIPTOR")]
		const string Descriptor = "com.torvaria.mfc.mfi.ISilentStartEventCallback";

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.ISilentStartEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/method[@name='onRequestActivity' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("onRequestActivity", "(Landroid/content/Intent;)V", "GetOnRequestActivity_Landroid_content_Intent_Handler:Com.Torvaria.Mfc.Mfi.ISilentStartEventCallbackInvoker, MFCBindingLibrary")]
		void OnRequestActivity (global::Android.Content.Intent p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/method[@name='onSuccess' and count(parameter)=0]"
		[Register ("onSuccess", "()V", "GetOnSuccessHandler:Com.Torvaria.Mfc.Mfi.ISilentStartEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess ();

		// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/class[@name='Default']"
		[Register ("com/torvaria/mfc/mfi/ISilentStartEventCallback$Default", DoNotGenerateAcw=true)]
		public class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback {
			/// <summary>
			/// Cached callback delegate for asBinder; it is null until GetAsBinderHandler first
			/// runs and is reused after that.
			/// </summary>
			static Delegate? cb_asBinder;
#pragma warning disable 0169
			/// <summary>
			/// Named as the third argument of the Register attribute on AsBinder, so the runtime
			/// calls it when binding Java's asBinder to managed code. The null check means the
			/// delegate is wrapped by JNINativeWrapper only on the first call.
			/// </summary>
			static Delegate GetAsBinderHandler ()
			{
				if (cb_asBinder is null)
					cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
				return cb_asBinder;
			}

			/// <summary>
			/// Entry point Java uses for asBinder: it finds the managed peer for the Java this
			/// pointer, calls the possibly overridden AsBinder, and returns the result as a new
			/// local reference that Java can receive.
			/// </summary>
			static nint n_AsBinder (nint jnienv, nint native__this)
			{
				// DoNotTransfer leaves the incoming reference owned by the Java caller, so the
				// wrapper lookup does not delete it.
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Raw JNI class handle of the Java Default class, taken from the shared _members
			/// table.
			/// </summary>
			internal static nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the runtime this class's member table, which holds the Java class and caches
			/// the method IDs that the Invoke calls use.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Together with ThresholdType, this tells the runtime which Java class and managed
			/// type this binding stands for. An instance whose runtime type differs is treated as a
			/// managed subclass.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when the runtime wraps a Java object that already exists; transfer says whether
			/// this wrapper takes over the given reference.
			/// </summary>
			protected Default (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/class[@name='Default']/constructor[@name='ISilentStartEventCallback.Default' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Default () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero Handle means a Java object is already attached to this instance, so
				// creating a second one is skipped.
				if (Handle != IntPtr.Zero)
					return;

				// ()V selects the Java no-argument constructor.
				const string __id = "()V";
				// GetType() rather than typeof(Default) lets a managed subclass be created as its
				// own Java type, so Java calls on it can reach the managed overrides.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// TransferLocalRef hands the new local reference to this object, which keeps it as
				// its own lasting handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// The Java constructor runs only after the handle is attached, so any callback
				// made during construction can already find this managed object.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			/// <summary>
			/// The third Register argument names GetAsBinderHandler, which links Java's asBinder to
			/// n_AsBinder when a subclass overrides this method.
			/// </summary>
			[Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe global::Android.OS.IBinder? AsBinder ()
			{
				// __id is the Java method name followed by its JNI signature. It must match the
				// Java method exactly, or the lookup fails when the call is made.
				const string __id = "asBinder.()Landroid/os/IBinder;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets the returned wrapper take over the local reference that
				// Java handed back.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Cached delegate for onError, built once with the _JniMarshal_PPIL_V shape: an int
			/// and one reference, returning nothing.
			/// </summary>
			static Delegate? cb_onError_ILjava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnError_ILjava_lang_String_Handler ()
			{
				if (cb_onError_ILjava_lang_String_ is null)
					cb_onError_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnError_ILjava_lang_String_);
				return cb_onError_ILjava_lang_String_;
			}

			/// <summary>
			/// Java-to-managed path for onError. The id arrives as a plain int, and the message
			/// arrives as a JNI string reference that is copied into a .NET string before the
			/// virtual OnError runs.
			/// </summary>
			static void n_OnError_ILjava_lang_String_ (nint jnienv, nint native__this, int id, nint native_msg)
			{
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the Java string; the reference itself stays owned by the Java caller.
				string? msg = JNIEnv.GetString (native_msg, JniHandleOwnership.DoNotTransfer);
				__this.OnError (id, msg);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/class[@name='Default']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
			[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler")]
			public virtual unsafe void OnError (int id, string? msg)
			{
				// NewString makes a JNI local reference for the message. The finally block deletes
				// it even when the Java call throws, so repeated calls do not pile up local
				// references.
				var native_msg = JNIEnv.NewString (msg);
				try {
					// stackalloc keeps the argument block on the stack. The order must follow the
					// signature, with the int first and the String second.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (id);
					__args [1] = new JniArgumentValue (native_msg);
					// Resolves onError through _members. For a managed subclass the runtime calls
					// the Java method non-virtually, so base.OnError inside an override reaches
					// the Java code instead of looping back into the override.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("onError.(ILjava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_msg);
				}
			}
			/// <summary>
			/// Cached delegate for onRequestActivity, with the _JniMarshal_PPL_V shape: one
			/// reference, returning nothing.
			/// </summary>
			static Delegate? cb_onRequestActivity_Landroid_content_Intent_;
#pragma warning disable 0169
			static Delegate GetOnRequestActivity_Landroid_content_Intent_Handler ()
			{
				if (cb_onRequestActivity_Landroid_content_Intent_ is null)
					cb_onRequestActivity_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRequestActivity_Landroid_content_Intent_);
				return cb_onRequestActivity_Landroid_content_Intent_;
			}

			/// <summary>
			/// Wraps the incoming Intent reference without taking ownership; it may be null. The
			/// Intent is then passed to the managed OnRequestActivity.
			/// </summary>
			static void n_OnRequestActivity_Landroid_content_Intent_ (nint jnienv, nint native__this, nint native_intent)
			{
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Content.Intent? intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
				__this.OnRequestActivity (intent);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/class[@name='Default']/method[@name='onRequestActivity' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
			[Register ("onRequestActivity", "(Landroid/content/Intent;)V", "GetOnRequestActivity_Landroid_content_Intent_Handler")]
			public virtual unsafe void OnRequestActivity (global::Android.Content.Intent? intent)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null Intent is sent as a zero handle, which Java receives as null.
					__args [0] = new JniArgumentValue (intent is null ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("onRequestActivity.(Landroid/content/Intent;)V", this, __args);
				} finally {
					// KeepAlive holds the Intent wrapper until the call returns, so collection
					// cannot release its handle while Java is still using it.
					GC.KeepAlive (intent);
				}
			}
			/// <summary>
			/// Cached delegate for onSuccess, with the _JniMarshal_PP_V shape that has no arguments
			/// beyond the environment and this.
			/// </summary>
			static Delegate? cb_onSuccess;
#pragma warning disable 0169
			static Delegate GetOnSuccessHandler ()
			{
				if (cb_onSuccess is null)
					cb_onSuccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSuccess);
				return cb_onSuccess;
			}

			/// <summary>
			/// Only the peer lookup is needed here, because onSuccess has no parameters.
			/// </summary>
			static void n_OnSuccess (nint jnienv, nint native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnSuccess ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/class[@name='Default']/method[@name='onSuccess' and count(parameter)=0]"
			[Register ("onSuccess", "()V", "GetOnSuccessHandler")]
			public virtual unsafe void OnSuccess ()
			{
				// The argument pointer is null because the Java method takes no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSuccess.()V", this, null);
			}

			/// <summary>
			/// Static member table for the Java Default class. Every Invoke call in this class
			/// looks up and caches its method ID here, and the class name must match the Register
			/// attribute.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/ISilentStartEventCallback$Default", typeof (Default));

			/// <summary>
			/// Exposes the same descriptor on the nested class.
			/// </summary>
			public static class InterfaceConsts {
				[global::Android.Runtime.Register ("DESCRIPTOR")]
				public const string Descriptor = "com.torvaria.mfc.mfi.ISilentStartEventCallback";
			}

		}

		/// <summary>
		/// The Java Stub is abstract and extends Binder, so managed code receives the three events
		/// by subclassing this class. DoNotGenerateAcw tells the build not to emit a new Java
		/// wrapper for it.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/ISilentStartEventCallback$Stub", DoNotGenerateAcw=true)]
		public abstract class Stub : global::Android.OS.Binder, global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback {
			/// <summary>
			/// Cached asBinder delegate for Stub, kept separate from the one in Default.
			/// </summary>
			static Delegate? cb_asBinder;
#pragma warning disable 0169
			static Delegate GetAsBinderHandler ()
			{
				if (cb_asBinder is null)
					cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
				return cb_asBinder;
			}

			/// <summary>
			/// Same path as Default's n_AsBinder, but it resolves a Stub peer.
			/// </summary>
			static nint n_AsBinder (nint jnienv, nint native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached delegate for onTransact, with the _JniMarshal_PPILLI_Z shape: an int, two
			/// references and an int, returning a bool.
			/// </summary>
			static Delegate? cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
			static Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I is null)
					cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLI_Z) n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
				return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Java calls this when a Binder transaction reaches a managed Stub. Both Parcels are
			/// wrapped without ownership, and data is assumed to be non-null. The bool result
			/// follows Binder's onTransact meaning: whether the code was handled.
			/// </summary>
			static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I (nint jnienv, nint native__this, int code, nint native_data, nint native_reply, int flags)
			{
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.OS.Parcel? data = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_data, JniHandleOwnership.DoNotTransfer);
				global::Android.OS.Parcel? reply = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_reply, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.OnTransact (code, data!, reply, flags);
				return __ret;
			}
#pragma warning restore 0169

			[Register ("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
			public virtual unsafe bool OnTransact (int code, global::Android.OS.Parcel data, global::Android.OS.Parcel? reply, int flags)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (code);
					// A null Parcel is sent as a zero handle.
					__args [1] = new JniArgumentValue (data is null ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
					__args [2] = new JniArgumentValue (reply is null ? IntPtr.Zero : ((global::Java.Lang.Object) reply).Handle);
					__args [3] = new JniArgumentValue (flags);
					// The Java method's result is returned unchanged.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", this, __args);
					return __rm;
				} finally {
					// Both Parcel wrappers stay reachable until the Java call ends, because only
					// their raw handles are in the argument block.
					GC.KeepAlive (data);
					GC.KeepAlive (reply);
				}
			}
			/// <summary>
			/// Cached onError delegate for Stub; the shape is the same as in Default.
			/// </summary>
			static Delegate? cb_onError_ILjava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnError_ILjava_lang_String_Handler ()
			{
				if (cb_onError_ILjava_lang_String_ is null)
					cb_onError_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnError_ILjava_lang_String_);
				return cb_onError_ILjava_lang_String_;
			}

			/// <summary>
			/// Same marshalling as Default's handler, but it lands on the abstract OnError, so the
			/// subclass's implementation handles the event.
			/// </summary>
			static void n_OnError_ILjava_lang_String_ (nint jnienv, nint native__this, int p0, nint native_p1)
			{
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnError (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached onRequestActivity delegate for Stub.
			/// </summary>
			static Delegate? cb_onRequestActivity_Landroid_content_Intent_;
#pragma warning disable 0169
			static Delegate GetOnRequestActivity_Landroid_content_Intent_Handler ()
			{
				if (cb_onRequestActivity_Landroid_content_Intent_ is null)
					cb_onRequestActivity_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRequestActivity_Landroid_content_Intent_);
				return cb_onRequestActivity_Landroid_content_Intent_;
			}

			/// <summary>
			/// Wraps the Intent without ownership and hands it to the subclass's OnRequestActivity.
			/// </summary>
			static void n_OnRequestActivity_Landroid_content_Intent_ (nint jnienv, nint native__this, nint native_p0)
			{
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Content.Intent? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnRequestActivity (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached onSuccess delegate for Stub.
			/// </summary>
			static Delegate? cb_onSuccess;
#pragma warning disable 0169
			static Delegate GetOnSuccessHandler ()
			{
				if (cb_onSuccess is null)
					cb_onSuccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSuccess);
				return cb_onSuccess;
			}

			/// <summary>
			/// Finds the Stub peer and runs the subclass's OnSuccess.
			/// </summary>
			static void n_OnSuccess (nint jnienv, nint native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnSuccess ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Calls the static Java asInterface with the given binder and wraps the Java result as
			/// an ISilentStartEventCallback. A null binder is passed as a zero handle.
			/// </summary>
			[global::Android.Runtime.Register ("asInterface", "(Landroid/os/IBinder;)Lcom/torvaria/mfc/mfi/ISilentStartEventCallback;", "")]
			public static unsafe global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback? AsInterface (global::Android.OS.IBinder? obj)
			{
				const string __id = "asInterface.(Landroid/os/IBinder;)Lcom/torvaria/mfc/mfi/ISilentStartEventCallback;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (obj == null ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
					// StaticMethods is used because asInterface is static on the Java class, so no
					// instance is involved.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// TransferLocalRef hands the returned local reference to the wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the binder wrapper reachable until the Java call is done.
					GC.KeepAlive (obj);
				}
			}

			/// <summary>
			/// Member table for the Java Stub class; it backs the JNI calls declared in Stub.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/ISilentStartEventCallback$Stub", typeof (Stub));

			/// <summary>
			/// Raw JNI class handle of the Java Stub class.
			/// </summary>
			internal static nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java Stub that already exists; this is also the base constructor that
			/// StubInvoker uses.
			/// </summary>
			protected Stub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			[Register (".ctor", "()V", "")]
			public unsafe Stub () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a Java object is already attached.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				// GetType() makes the new Java instance use the concrete subclass's Java type, so
				// Java callbacks find its overrides.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			/// <summary>
			/// Each event is abstract, so a subclass must implement it; Java reaches the
			/// implementation through the matching n_ handler.
			/// </summary>
			[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler")]
			public abstract void OnError (int p0, string? p1);

			[Register ("onRequestActivity", "(Landroid/content/Intent;)V", "GetOnRequestActivity_Landroid_content_Intent_Handler")]
			public abstract void OnRequestActivity (global::Android.Content.Intent? p0);

			[Register ("onSuccess", "()V", "GetOnSuccessHandler")]
			public abstract void OnSuccess ();

			/// <summary>
			/// Asks the Java object for its IBinder and wraps the returned local reference.
			/// </summary>
			[Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe global::Android.OS.IBinder? AsBinder ()
			{
				const string __id = "asBinder.()Landroid/os/IBinder;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Same descriptor, exposed on Stub.
			/// </summary>
			public static class InterfaceConsts {
				[global::Android.Runtime.Register ("DESCRIPTOR")]
				public const string Descriptor = "com.torvaria.mfc.mfi.ISilentStartEventCallback";
			}
		}

		/// <summary>
		/// Concrete Stub bound to the same Java class. Each event override calls the Java object's
		/// method instead of managed code.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/ISilentStartEventCallback$Stub", DoNotGenerateAcw=true)]
		internal class StubInvoker : global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback.Stub {
			/// <summary>
			/// Only constructor: it wraps an existing Java reference and never creates a new Java
			/// object.
			/// </summary>
			public StubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Returns StubInvoker's own table, so ThresholdType reports StubInvoker, while
			/// ThresholdClass is still inherited from Stub.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler")]
			public override unsafe void OnError (int p0, string? p1)
			{
				// Same local-reference handling as Default.OnError: the string is created first
				// and deleted in finally.
				var native_p1 = JNIEnv.NewString (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (p0);
					__args [1] = new JniArgumentValue (native_p1);
					// InvokeAbstractVoidMethod dispatches virtually, because there is no managed
					// base implementation to fall back on.
					_members.InstanceMethods.InvokeAbstractVoidMethod ("onError.(ILjava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

			[Register ("onRequestActivity", "(Landroid/content/Intent;)V", "GetOnRequestActivity_Landroid_content_Intent_Handler")]
			public override unsafe void OnRequestActivity (global::Android.Content.Intent? p0)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null Intent is sent as a zero handle.
					__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("onRequestActivity.(Landroid/content/Intent;)V", this, __args);
				} finally {
					// Keeps the Intent wrapper alive until the Java call returns.
					GC.KeepAlive (p0);
				}
			}

			[Register ("onSuccess", "()V", "GetOnSuccessHandler")]
			public override unsafe void OnSuccess ()
			{
				// No arguments, so a null argument pointer is passed.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onSuccess.()V", this, null);
			}

			/// <summary>
			/// Member table keyed to the Java Stub class but typed as StubInvoker.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/ISilentStartEventCallback$Stub", typeof (StubInvoker));
		}

		/// <summary>
		/// Thin peer for the nested Java _Parcel class. Only its construction is bound; it has no
		/// methods here.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/ISilentStartEventCallback$_Parcel", DoNotGenerateAcw=true)]
		public class _Parcel : global::Java.Lang.Object {

			/// <summary>
			/// Member table for _Parcel; the class name must match the Register attribute.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/ISilentStartEventCallback$_Parcel", typeof (_Parcel));

			internal static nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected _Parcel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ISilentStartEventCallback']/class[@name='_Parcel']/constructor[@name='ISilentStartEventCallback._Parcel' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe _Parcel () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a Java object is already attached.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				// Creates the Java object for the runtime type, then attaches the handle before
				// the constructor runs.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}
		}
	}
}
