/*
 * Exposes the Java callback interface com.torvaria.mfc.mfi.ICardDisableEventCallback to C#, with
 * one call for a failure (an int and a string) and one for a success carrying a CardInfo. Calls
 * flow both ways: the public virtual methods of Default, Stub and StubInvoker pack their arguments
 * into JNI argument arrays and invoke the Java method, while the static n_ methods receive calls
 * from Java, find the managed peer of the Java object and forward to the overridable C# method.
 * The Register attributes tie each C# member to its Java name and JNI signature and name the
 * static getter that lazily builds the delegate Java calls into. Stub adds the Binder side by
 * forwarding onTransact and the static asInterface lookup, and StubInvoker wraps Java Stub objects
 * that have no C# subclass.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Com.Torvaria.Mfc.Mfi;
using System.Runtime.CompilerServices;


namespace Com.Torvaria.Mfc.Mfi
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardDisableEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardDisableEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardDisableEventCallbackInvoker")]
	public interface ICardDisableEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Register maps this constant to the Java field DESCRIPTOR; it must stay equal to the
		/// InterfaceConsts.Descriptor copies in Default and Stub.
		/// </summary>
		[Register ("DESCRIPTOR")]
		const string Descriptor = "com.torvaria.mfc.mfi.ICardDisableEventCallback";

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardDisableEventCallback']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.ICardDisableEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardDisableEventCallback']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.CardInfo']]"
		[Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/CardInfo;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_Handler:Com.Torvaria.Mfc.Mfi.ICardDisableEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.CardInfo p0);

		/// <summary>
		/// Managed peer for the Java nested class $Default, whose virtual methods call the Java
		/// implementation; a C# subclass can override them, and Java calls then reach the override
		/// through the n_ handlers. DoNotGenerateAcw marks the Java class as already existing, so
		/// no Java wrapper is produced for this type itself.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/ICardDisableEventCallback$Default", DoNotGenerateAcw=true)]
		public class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback {
			/// <summary>
			/// Caches the Java class and the method IDs for every JNI call in Default, keyed by
			/// strings such as "onError.(ILjava/lang/String;)V"; it is built once, when the type is
			/// first used.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/ICardDisableEventCallback$Default", typeof (Default));

			/// <summary>
			/// Raw JNI class handle of $Default, resolved through the cached members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hands the cached members to the Object base, so the inherited helpers resolve
			/// methods against $Default rather than against a base class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members; }
			}

			/// <summary>
			/// Java class that the Object base uses as its reference point when it chooses between
			/// virtual and non-virtual JNI calls on this peer.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed counterpart of ThresholdClass; a runtime type different from this one counts
			/// as a managed subclass.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java object that already exists; transfer says whether this peer takes over
			/// the given reference or leaves it with the caller.
			/// </summary>
			protected Default (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Creates a new Java object and binds it to this peer; for a C# subclass, the object
			/// is the Java wrapper of that subclass.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Default () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already set when Java created the object first and the runtime is now
				// activating its managed peer; creating a second Java instance there would leave
				// two objects behind one peer.
				if (Handle != IntPtr.Zero)
					return;

				global::Java.Interop.JniObjectReference o;
				// StartCreateInstance picks the Java class from GetType(), so a subclass gets an
				// instance of its own Java wrapper rather than a plain $Default.
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle must be set before the Java constructor runs in FinishCreateInstance,
				// so that any callback the constructor makes can find this peer; TransferLocalRef
				// lets the peer take over the local reference.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor, matching the "()V" signature, on the
				// object allocated above.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// Delegate handed to Java for asBinder; it is built on the first request and reused
			/// afterwards.
			/// </summary>
			static Delegate? cb_asBinder;
#pragma warning disable 0169
			/// <summary>
			/// Named in the Register attribute on AsBinder, so the runtime reaches it by name when
			/// it binds the Java method to managed code; nothing in C# calls it directly.
			/// </summary>
			static Delegate GetAsBinderHandler ()
			{
				if (cb_asBinder == null)
					cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
				return cb_asBinder;
			}

			/// <summary>
			/// Entry point called from Java: jnienv is the JNI environment and native__this is the
			/// Java object whose peer is looked up, with DoNotTransfer leaving that reference with
			/// the Java caller.
			/// </summary>
			static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The binder goes back to Java as a new local reference, which becomes the Java
				// return value.
				return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Calls asBinder on the Java object. InvokeVirtualObjectMethod makes a virtual call
			/// when the runtime type is exactly Default and a non-virtual call on $Default
			/// otherwise, so a C# override that calls base.AsBinder reaches the Java code instead
			/// of looping back into itself.
			/// </summary>
			[Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe global::Android.OS.IBinder? AsBinder ()
			{
				const string __id = "asBinder.()Landroid/os/IBinder;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands the returned local reference to the wrapper; an
					// existing peer for the same Java object is reused, and a zero handle yields
					// null.
					return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached delegate for onError, built lazily the same way as cb_asBinder.
			/// </summary>
			static Delegate? cb_onError_ILjava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnError_ILjava_lang_String_Handler ()
			{
				if (cb_onError_ILjava_lang_String_ == null)
					cb_onError_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnError_ILjava_lang_String_);
				return cb_onError_ILjava_lang_String_;
			}

			/// <summary>
			/// Java's onError lands here. The Java string is turned into a C# string without taking
			/// over the caller's reference, and the virtual OnError then runs, so an override in a
			/// subclass receives the call.
			/// </summary>
			static void n_OnError_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int id, IntPtr native_msg)
			{
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? msg = JNIEnv.GetString (native_msg, JniHandleOwnership.DoNotTransfer);
				__this.OnError (id, msg);
			}
#pragma warning restore 0169

			/// <summary>
			/// Sends the call to Java. The C# string becomes a new Java string local reference,
			/// which is passed together with the id.
			/// </summary>
			[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler")]
			public virtual unsafe void OnError (int id, string? msg)
			{
				const string __id = "onError.(ILjava/lang/String;)V";
				IntPtr native_msg = JNIEnv.NewString (msg);
				try {
					// The argument slots must follow the order of (ILjava/lang/String;)V, so id
					// goes first and the string handle second.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (id);
					__args [1] = new JniArgumentValue (native_msg);
					// Uses the same virtual or non-virtual choice as AsBinder, so base.OnError in
					// a subclass runs the Java code.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// The local reference to the Java string is released even when the call
					// throws, so repeated calls do not pile up local references in the JNI frame.
					JNIEnv.DeleteLocalRef (native_msg);
				}
			}

			/// <summary>
			/// Cached delegate for onSuccess, built lazily on the first request.
			/// </summary>
			static Delegate? cb_onSuccess_Lcom_torvaria_mfc_mfi_CardInfo_;
#pragma warning disable 0169
			static Delegate GetOnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_Handler ()
			{
				if (cb_onSuccess_Lcom_torvaria_mfc_mfi_CardInfo_ == null)
					cb_onSuccess_Lcom_torvaria_mfc_mfi_CardInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_);
				return cb_onSuccess_Lcom_torvaria_mfc_mfi_CardInfo_;
			}

			/// <summary>
			/// A null CardInfo from Java arrives as a zero handle and reaches OnSuccess as null.
			/// </summary>
			static void n_OnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfo)
			{
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_cardInfo, JniHandleOwnership.DoNotTransfer);
				__this.OnSuccess (cardInfo);
			}
#pragma warning restore 0169

			/// <summary>
			/// Passes the Java handle of the CardInfo, or a zero handle for null, as the single
			/// argument of (Lcom/torvaria/mfc/mfi/CardInfo;)V.
			/// </summary>
			[Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/CardInfo;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_Handler")]
			public virtual unsafe void OnSuccess (global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo)
			{
				const string __id = "onSuccess.(Lcom/torvaria/mfc/mfi/CardInfo;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (cardInfo == null ? IntPtr.Zero : ((global::Java.Lang.Object) cardInfo).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps cardInfo reachable until the Java call returns, so its wrapper cannot
					// be finalized and release the handle that was just passed.
					global::System.GC.KeepAlive (cardInfo);
				}
			}

			/// <summary>
			/// Exposes the descriptor under the Default type; keep it equal to the interface's
			/// Descriptor.
			/// </summary>
			public static class InterfaceConsts {
				[global::Android.Runtime.Register ("DESCRIPTOR")]
				public const string Descriptor = "com.torvaria.mfc.mfi.ICardDisableEventCallback";
			}
		}

		/// <summary>
		/// Managed peer for the Java class $Stub, a Binder that implements the callback. A C#
		/// subclass supplies OnError and OnSuccess; incoming Binder transactions reach onTransact,
		/// which is forwarded to the overridable OnTransact, and AsInterface turns a binder into
		/// the interface type.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/ICardDisableEventCallback$Stub", DoNotGenerateAcw=true)]
		public abstract class Stub : global::Android.OS.Binder, global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback {
			/// <summary>
			/// Cached class and method IDs for $Stub; StubInvoker keeps its own cache for the same
			/// Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/ICardDisableEventCallback$Stub", typeof (Stub));

			/// <summary>
			/// Abstract, so a C# subclass must implement it; the Register attribute still names the
			/// handler through which Java reaches that implementation.
			/// </summary>
			[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler")]
			public abstract void OnError (int p0, string? p1);

			[Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/CardInfo;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_Handler")]
			public abstract void OnSuccess (global::Com.Torvaria.Mfc.Mfi.CardInfo? p0);

			/// <summary>
			/// Raw JNI class handle of $Stub.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wrapping constructor, used by StubInvoker and when a managed peer is built around a
			/// Java-created instance.
			/// </summary>
			protected Stub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Same creation steps as the Default constructor: return early when Java already
			/// created the object, otherwise create it, take over the handle, then run the Java
			/// constructor.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Stub () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				global::Java.Interop.JniObjectReference o;
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			static Delegate? cb_asBinder;
#pragma warning disable 0169
			static Delegate GetAsBinderHandler ()
			{
				if (cb_asBinder == null)
					cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
				return cb_asBinder;
			}

			/// <summary>
			/// Looks the peer up as Stub, so a subclass's AsBinder override answers Java.
			/// </summary>
			static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Same virtual or non-virtual dispatch as Default.AsBinder, resolved against $Stub.
			/// </summary>
			[Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe global::Android.OS.IBinder? AsBinder ()
			{
				const string __id = "asBinder.()Landroid/os/IBinder;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Passes a binder to the static Java asInterface and wraps the result as
			/// ICardDisableEventCallback; a null binder is sent as a zero handle.
			/// </summary>
			[global::Android.Runtime.Register ("asInterface", "(Landroid/os/IBinder;)Lcom/torvaria/mfc/mfi/ICardDisableEventCallback;", "")]
			public static unsafe global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback? AsInterface (global::Android.OS.IBinder? obj)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (obj == null ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
					// A static call needs no instance, so the method is found on $Stub through
					// StaticMethods by its full JNI signature.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("asInterface.(Landroid/os/IBinder;)Lcom/torvaria/mfc/mfi/ICardDisableEventCallback;", __args);
					// TransferLocalRef hands the returned local reference to the wrapper; a zero
					// result yields null.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the binder's wrapper alive until the Java call has used its handle.
					global::System.GC.KeepAlive (obj);
				}
			}

			/// <summary>
			/// Cached delegate for onTransact, built on the first request.
			/// </summary>
			static Delegate? cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
			/// <summary>
			/// The cast matches (ILandroid/os/Parcel;Landroid/os/Parcel;I)Z: an int code, two
			/// Parcel references, an int of flags, and a boolean (Z) result.
			/// </summary>
			static Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I == null)
					cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLI_Z) n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
				return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Incoming Binder transaction from Java: both Parcels are wrapped without taking over
			/// their references, and the virtual OnTransact decides the boolean that goes back to
			/// Java.
			/// </summary>
			static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, int code, IntPtr native_data, IntPtr native_reply, int flags)
			{
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.OS.Parcel? data = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_data, JniHandleOwnership.DoNotTransfer);
				global::Android.OS.Parcel? reply = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_reply, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.OnTransact (code, data!, reply!, flags);
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Calls Java onTransact with code, data, reply and flags in that order and returns its
			/// boolean; a C# override that calls base.OnTransact reaches the Java implementation on
			/// $Stub.
			/// </summary>
			[Register ("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
			public virtual unsafe bool OnTransact (int code, global::Android.OS.Parcel? data, global::Android.OS.Parcel? reply, int flags)
			{
				const string __id = "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (code);
					__args [1] = new JniArgumentValue (data == null ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
					__args [2] = new JniArgumentValue (reply == null ? IntPtr.Zero : ((global::Java.Lang.Object) reply).Handle);
					__args [3] = new JniArgumentValue (flags);
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
					// Both Parcel wrappers stay alive until the Java call has returned, so their
					// handles stay valid during it.
					global::System.GC.KeepAlive (data);
					global::System.GC.KeepAlive (reply);
				}
			}

			static Delegate? cb_onError_ILjava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnError_ILjava_lang_String_Handler ()
			{
				if (cb_onError_ILjava_lang_String_ == null)
					cb_onError_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnError_ILjava_lang_String_);
				return cb_onError_ILjava_lang_String_;
			}

			/// <summary>
			/// Same as Default's handler, but the peer is looked up as Stub, so the call lands in
			/// the subclass's implementation of the abstract OnError.
			/// </summary>
			static void n_OnError_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
			{
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnError (p0, p1);
			}
#pragma warning restore 0169

			static Delegate? cb_onSuccess_Lcom_torvaria_mfc_mfi_CardInfo_;
#pragma warning disable 0169
			static Delegate GetOnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_Handler ()
			{
				if (cb_onSuccess_Lcom_torvaria_mfc_mfi_CardInfo_ == null)
					cb_onSuccess_Lcom_torvaria_mfc_mfi_CardInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_);
				return cb_onSuccess_Lcom_torvaria_mfc_mfi_CardInfo_;
			}

			/// <summary>
			/// Converts the CardInfo handle, with zero becoming null, and forwards it to the
			/// subclass's OnSuccess.
			/// </summary>
			static void n_OnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.CardInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnSuccess (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Descriptor under the Stub type; keep it equal to the interface's Descriptor.
			/// </summary>
			public static class InterfaceConsts {
				[global::Android.Runtime.Register ("DESCRIPTOR")]
				public const string Descriptor = "com.torvaria.mfc.mfi.ICardDisableEventCallback";
			}
		}

		/// <summary>
		/// Concrete managed type for Java $Stub objects that have no C# subclass, registered under
		/// the same Java name as Stub; it fills in the abstract methods by calling straight into
		/// the Java object.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/ICardDisableEventCallback$Stub", DoNotGenerateAcw=true)]
		internal class StubInvoker : global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback.Stub {
			/// <summary>
			/// A separate cache lets ThresholdType report StubInvoker, while the method lookups
			/// still target $Stub.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/ICardDisableEventCallback$Stub", typeof (StubInvoker));

			/// <summary>
			/// Built only around an existing Java object; there is no constructor here that creates
			/// one.
			/// </summary>
			public StubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members; }
			}

			/// <summary>
			/// Reports StubInvoker as the managed type of this peer, not Stub.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// InvokeAbstractVoidMethod makes a virtual call, since there is no managed base
			/// implementation to reach, so the Java object's own onError runs.
			/// </summary>
			[global::Android.Runtime.Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler")]
			public override unsafe void OnError (int p0, string? p1)
			{
				const string __id = "onError.(ILjava/lang/String;)V";
				// The Java string is released in finally, as in Default.OnError.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (p0);
					__args [1] = new JniArgumentValue (native_p1);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

			/// <summary>
			/// Forwards the CardInfo handle, or zero for null, to the Java object's own onSuccess
			/// through a virtual call.
			/// </summary>
			[global::Android.Runtime.Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/CardInfo;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_CardInfo_Handler")]
			public override unsafe void OnSuccess (global::Com.Torvaria.Mfc.Mfi.CardInfo? p0)
			{
				const string __id = "onSuccess.(Lcom/torvaria/mfc/mfi/CardInfo;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Keeps p0 reachable until the Java call has returned.
					global::System.GC.KeepAlive (p0);
				}
			}

		}

		/// <summary>
		/// Managed peer for the Java nested class $_Parcel; it exposes only the peer plumbing and a
		/// no-argument constructor, with no Java methods of its own.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/ICardDisableEventCallback$_Parcel", DoNotGenerateAcw=true)]
		public class _Parcel : global::Java.Lang.Object {
			/// <summary>
			/// Cached class and method IDs for $_Parcel, used by the constructor below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/ICardDisableEventCallback$_Parcel", typeof (_Parcel));

			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2029", Justification = "Unable to produce a better trimming warning. Please file a bug report at https://github.com/xamarin/xamarin-android/issues/new?assignees=&labels=Area-XAEngineering%2CArea-Tooling&template=08_bug-report.yml")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java $_Parcel object under the given ownership.
			/// </summary>
			protected _Parcel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Same creation steps as the other constructors: skip when a handle already exists,
			/// else create the Java object, take the handle, then run the "()V" constructor.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe _Parcel () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				global::Java.Interop.JniObjectReference o;
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

		}
	}

}
