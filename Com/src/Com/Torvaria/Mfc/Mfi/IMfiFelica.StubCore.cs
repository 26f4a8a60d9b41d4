/*
 * Binds the Java abstract class IMfiFelica.Stub to .NET, so managed code can subclass it and Java
 * can call the managed overrides. Calls from managed code into Java (the constructor, AsBinder,
 * AsInterface and OnTransact) put their arguments into JniArgumentValue slots. They then go
 * through the shared _members table, keyed by the Java method name plus its JNI signature. Calls
 * from Java into managed code go the other way. Each Get...Handler builds a delegate over a static
 * n_ method once and caches it in a cb_ field. That n_ method turns raw JNI handles into managed
 * peers or strings, calls the instance method, and turns the result back into a local JNI
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	/// <summary>
	/// <para>Remote IF of Mfi module. </para>
	/// </summary>
	public partial interface IMfiFelica : IJavaObject, global::Android.OS.IInterface {

		public abstract partial class Stub : global::Android.OS.Binder, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {
			/// <summary>
			/// Hides the base class_ref and returns the JNI class handle held in _members. Binding
			/// code that asks Stub for its class therefore gets Stub's own Java class, not
			/// Binder's.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// The two attributes hide this plumbing member from debugger variable views and editor
			/// completion; it still works as an override of the base member.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Every JNI lookup for Stub goes through this one member table. The constructor
				// and method keys used below are resolved against the Java class it describes.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// The Java class at which the runtime stops looking for managed overrides of
				// Stub's methods.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// ThresholdType is paired with ThresholdClass: the managed type that corresponds
				// to that Java class.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object handle instead of creating one. Transfer says whether
			/// this wrapper takes over the given reference or leaves it with the caller.
			/// </summary>
			protected Stub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Stub']/constructor[@name='IMfiFelica.Stub' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Stub () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero Handle means a Java object is already bound to this instance.
				// Creating another would leave two Java objects for one managed peer, so the
				// constructor stops here.
				if (Handle != IntPtr.Zero)
					return;

				// JNI signature of the Java constructor with no parameters and a void result.
				const string __id = "()V";

				// Passing GetType() rather than the Stub type lets a managed subclass create the
				// Java class that matches the subclass, so Java calls on the object reach the
				// subclass's overrides.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// The handle is attached before FinishCreateInstance runs the Java constructor, so
				// a callback made from inside that constructor finds this managed peer.
				// TransferLocalRef makes the wrapper own the local reference returned by
				// StartCreateInstance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor (null argument list) on the object just
				// allocated.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

#pragma warning disable 0169
			/// <summary>
			/// Supplies the native callback for AsBinder; its Register attribute names this method
			/// as the connector. The delegate is built on the first request and kept in
			/// cb_asBinder. Later requests get the same instance, and the static field keeps it
			/// from being collected.
			/// </summary>
			static Delegate GetAsBinderHandler ()
			{
				if (cb_asBinder is null) {
					// The cast selects the delegate shape that matches n_AsBinder: P and P for
					// jnienv and native__this, and L after the underscore for the returned object
					// handle.
					cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
				}
				return cb_asBinder;
			}

			/// <summary>
			/// Entry point when Java calls asBinder on this object. It finds the managed peer for
			/// native__this and calls its AsBinder, which may be a managed override.
			/// </summary>
			static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer, because native__this is only borrowed for this call and the JNI
				// caller keeps ownership of it.
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The managed IBinder result is returned to the Java caller as a new local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
			}
#pragma warning restore 0169

			/// <summary>
			/// The third Register argument names GetAsBinderHandler, the method the runtime asks
			/// for the callback when a managed subclass overrides AsBinder.
			/// </summary>
			[global::Android.Runtime.Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe Android.OS.IBinder AsBinder ()
			{
				// Lookup key: the Java method name, a dot, then its JNI signature, here no
				// parameters and an android.os.IBinder result.
				const string __id = "asBinder.()Landroid/os/IBinder;";

				// A virtual invoke through the member table. A subclass override that calls
				// base.AsBinder() reaches the Java implementation instead of re-entering itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the new wrapper, so it is
				// not deleted here; the ! asserts a non-null result.
				return global::Java.Lang.Object.GetObject<Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// The connector is empty because a static method cannot be overridden, so there is no
			/// handler from Java into managed code.
			/// </summary>
			[global::Android.Runtime.Register ("asInterface", "(Landroid/os/IBinder;)Lcom/torvaria/mfc/mfi/IMfiFelica;", "")]
			public static unsafe global::Com.Torvaria.Mfc.Mfi.IMfiFelica? AsInterface (global::Android.OS.IBinder? obj)
			{
				// Static lookup key: one IBinder argument, returning the IMfiFelica interface.
				const string __id = "asInterface.(Landroid/os/IBinder;)Lcom/torvaria/mfc/mfi/IMfiFelica;";
				try {
					// One stack-allocated slot for the single IBinder parameter, valid only for
					// this call.
					var __args = stackalloc JniArgumentValue [1];
					// A null obj reaches Java as a null reference (IntPtr.Zero). A non-null obj
					// must derive from Java.Lang.Object for the cast to succeed, and its Handle is
					// the reference Java receives.
					__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Unlike AsBinder there is no ! here, so the result stays nullable and callers
					// must check it.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps obj reachable until the JNI call has returned. Otherwise the wrapper
					// could be collected after its Handle was read, releasing the reference Java
					// is still using.
					global::System.GC.KeepAlive (obj);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for OnTransact, named by its Register attribute; the delegate is cached
			/// the same way as in GetAsBinderHandler.
			/// </summary>
			static Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I is null) {
					cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLI_Z) n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
				}
				return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Entry point when Java calls onTransact. It wraps the two parcel handles as managed
			/// Parcel objects, passes code and flags unchanged, and returns the managed override's
			/// answer to Java.
			/// </summary>
			static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, int code, IntPtr native_data, IntPtr native_reply, int flags)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Both parcels are borrowed with DoNotTransfer and typed nullable, matching the
				// nullable parameters that OnTransact accepts.
				global::Android.OS.Parcel? data = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_data, JniHandleOwnership.DoNotTransfer);
				global::Android.OS.Parcel? reply = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_reply, JniHandleOwnership.DoNotTransfer);
				// A virtual call, so a managed subclass that overrides OnTransact handles the
				// transaction.
				bool __ret = __this.OnTransact (code, data, reply, flags);
				return __ret;
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
			public virtual unsafe bool OnTransact (int code, global::Android.OS.Parcel? data, global::Android.OS.Parcel? reply, int flags)
			{
				// Key for the Java method boolean onTransact(int, Parcel, Parcel, int).
				const string __id = "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z";
				try {
					// Four slots in the order of the JNI signature: code, data, reply, flags.
					// Reordering them would pass an int where Java expects a Parcel.
					var __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (code);
					// A null parcel reaches Java as a null reference.
					__args [1] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
					__args [2] = new JniArgumentValue ((reply == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reply).Handle);
					__args [3] = new JniArgumentValue (flags);
					// As in AsBinder, the virtual invoke lets an override reach the Java
					// implementation through base.OnTransact without recursing.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
					// Both parcel wrappers stay reachable until the Java call finishes, for the
					// same reason as obj in AsInterface.
					global::System.GC.KeepAlive (data);
					global::System.GC.KeepAlive (reply);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for Access. It builds the callback once and caches it in its cb_ field,
			/// exactly as GetAsBinderHandler does.
			/// </summary>
			static Delegate GetAccess_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_Handler ()
			{
				if (cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ is null) {
					// PPLLL_L: jnienv, native__this and three object references (two strings and a
					// callback), returning one object reference.
					cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_Access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_);
				}
				return cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_;
			}

			/// <summary>
			/// Converts two string handles and one callback handle, all borrowed with
			/// DoNotTransfer. It then calls Access on the peer and returns the result as a local
			/// reference.
			/// </summary>
			static IntPtr n_Access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// p0 and p1 are typed nullable and passed to Access unchanged, so an Access
				// override must accept a null string.
				string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				// The callback arrives typed as ICardAccessEventCallback, ready for the override
				// to keep or call.
				global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback? p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Access (p0, p1, p2));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Connector for ActivateFelica: two reference parameters, a string and a listener,
			/// hence _JniMarshal_PPLL_L.
			/// </summary>
			static Delegate GetActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler ()
			{
				if (cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ is null) {
					cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_);
				}
				return cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
			}

			static IntPtr n_ActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				// The listener type is Com.Torvaria.Mfc.IFelicaEventListener, one namespace above
				// the callback types used by the other methods here.
				global::Com.Torvaria.Mfc.IFelicaEventListener? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaEventListener> (native_p1, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ActivateFelica (p0, p1));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// CancelCardOperation has no parameters, so its delegate is _JniMarshal_PP_L: only
			/// jnienv and native__this in, one object reference out.
			/// </summary>
			static Delegate GetCancelCardOperationHandler ()
			{
				if (cb_cancelCardOperation is null) {
					cb_cancelCardOperation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CancelCardOperation);
				}
				return cb_cancelCardOperation;
			}

			static IntPtr n_CancelCardOperation (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Nothing to convert apart from native__this; the result comes back to Java as a
				// new local reference.
				return JNIEnv.ToLocalJniHandle (__this.CancelCardOperation ());
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Same parameterless shape as CancelCardOperation, cached in cb_cancelMfiOffline.
			/// </summary>
			static Delegate GetCancelMfiOfflineHandler ()
			{
				if (cb_cancelMfiOffline is null) {
					cb_cancelMfiOffline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CancelMfiOffline);
				}
				return cb_cancelMfiOffline;
			}

			static IntPtr n_CancelMfiOffline (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Calls CancelMfiOffline on the peer and returns its result to Java as a local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.CancelMfiOffline ());
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Parameterless connector for CancelOffline, cached in its own field separate from
			/// cb_cancelMfiOffline.
			/// </summary>
			static Delegate GetCancelOfflineHandler ()
			{
				if (cb_cancelOffline is null) {
					cb_cancelOffline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CancelOffline);
				}
				return cb_cancelOffline;
			}

			static IntPtr n_CancelOffline (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Each cancel entry calls only its own managed method; none of them calls another.
				return JNIEnv.ToLocalJniHandle (__this.CancelOffline ());
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Parameterless connector for CheckAndRecoverCrsState, cached in
			/// cb_checkAndRecoverCrsState.
			/// </summary>
			static Delegate GetCheckAndRecoverCrsStateHandler ()
			{
				if (cb_checkAndRecoverCrsState is null) {
					cb_checkAndRecoverCrsState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CheckAndRecoverCrsState);
				}
				return cb_checkAndRecoverCrsState;
			}

			static IntPtr n_CheckAndRecoverCrsState (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Calls CheckAndRecoverCrsState on the peer and returns its result to Java as a
				// new local reference.
				return JNIEnv.ToLocalJniHandle (__this.CheckAndRecoverCrsState ());
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Parameterless connector for CheckChipFormatting.
			/// </summary>
			static Delegate GetCheckChipFormattingHandler ()
			{
				if (cb_checkChipFormatting is null) {
					cb_checkChipFormatting = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CheckChipFormatting);
				}
				return cb_checkChipFormatting;
			}

			static IntPtr n_CheckChipFormatting (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.CheckChipFormatting ());
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Parameterless connector for CheckOnlineAccess.
			/// </summary>
			static Delegate GetCheckOnlineAccessHandler ()
			{
				if (cb_checkOnlineAccess is null) {
					cb_checkOnlineAccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CheckOnlineAccess);
				}
				return cb_checkOnlineAccess;
			}

			static IntPtr n_CheckOnlineAccess (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Calls CheckOnlineAccess on the peer and returns its result to Java as a new
				// local reference.
				return JNIEnv.ToLocalJniHandle (__this.CheckOnlineAccess ());
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Connector for ClearMemory. Its only argument is an IMemoryClearEventCallback, so the
			/// shape is _JniMarshal_PPL_L.
			/// </summary>
			static Delegate GetClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_Handler ()
			{
				if (cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ is null) {
					cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_);
				}
				return cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_;
			}

			static IntPtr n_ClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The callback handle is borrowed, not owned, and the peer may be null because p0
				// is typed nullable.
				global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ClearMemory (p0));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Parameterless connector for ClearMfiAccount.
			/// </summary>
			static Delegate GetClearMfiAccountHandler ()
			{
				if (cb_clearMfiAccount is null) {
					cb_clearMfiAccount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ClearMfiAccount);
				}
				return cb_clearMfiAccount;
			}

			static IntPtr n_ClearMfiAccount (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.ClearMfiAccount ());
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Parameterless connector for Close; its delegate is cached in cb_close.
			/// </summary>
			static Delegate GetCloseHandler ()
			{
				if (cb_close is null) {
					cb_close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Close);
				}
				return cb_close;
			}

			static IntPtr n_Close (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Calls Close on the peer and returns its result to Java as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.Close ());
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Delete takes a CardInfo, a string and an ICardDeleteEventCallback. That is three
			/// references, the same PPLLL_L shape as Access, although the first argument is not a
			/// string.
			/// </summary>
			static Delegate GetDelete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_Handler ()
			{
				if (cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ is null) {
					cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_Delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_);
				}
				return cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_;
			}

			static IntPtr n_Delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// CardInfo is converted as a Java object peer with GetObject, not with GetString.
				global::Com.Torvaria.Mfc.Mfi.CardInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
				string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback? p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Delete (p0, p1, p2));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// DeleteUnsupportMfiService1Card takes a string and its own callback type, so it uses
			/// the two-reference shape PPLL_L.
			/// </summary>
			static Delegate GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_Handler ()
			{
				if (cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ is null) {
					cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_);
				}
				return cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_;
			}

			static IntPtr n_DeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeleteUnsupportMfiService1Card (p0, p1));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// DeleteV2 takes two strings where Delete takes a CardInfo and a string, and has its
			/// own ICardDeleteV2EventCallback.
			/// </summary>
			static Delegate GetDeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_Handler ()
			{
				if (cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ is null) {
					cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_DeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_);
				}
				return cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_;
			}

			static IntPtr n_DeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Both strings are converted with GetString and borrowed, as in n_Access.
				string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback? p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeleteV2 (p0, p1, p2));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Disable takes a CardInfo and an ICardDisableEventCallback, two references in total.
			/// </summary>
			static Delegate GetDisable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_Handler ()
			{
				if (cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ is null) {
					cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_);
				}
				return cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_;
			}

			static IntPtr n_Disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.CardInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Disable (p0, p1));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// DisableV2 takes a string in place of Disable's CardInfo, with its own V2 callback
			/// type.
			/// </summary>
			static Delegate GetDisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_Handler ()
			{
				if (cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ is null) {
					cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_);
				}
				return cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_;
			}

			static IntPtr n_DisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DisableV2 (p0, p1));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Enable mirrors Disable: a CardInfo peer plus an ICardEnableEventCallback.
			/// </summary>
			static Delegate GetEnable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_Handler ()
			{
				if (cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ is null) {
					cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_);
				}
				return cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_;
			}

			static IntPtr n_Enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.CardInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Enable (p0, p1));
				return __ret;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// EnableCachedCard takes a string and an ICachedCardEnableEventCallback, using the
			/// same two-reference shape.
			/// </summary>
			static Delegate GetEnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_Handler ()
			{
				if (cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ is null) {
					cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_EnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_);
				}
				return cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_;
			}

			static IntPtr n_EnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
				// As in every n_ entry here, the managed result goes back to Java as a new local
				// reference, and all inputs stay owned by the JNI caller.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.EnableCachedCard (p0, p1));
				return __ret;
			}
#pragma warning restore 0169
		}
	}
}
