/*
 * Lets managed code implement the IFelica Binder service. Stub is an abstract Android Binder whose
 * abstract members a subclass fills in, and Java calls reach those members through static n_
 * callbacks. For each Java method, a Get...Handler method named in its Register attribute builds
 * and caches a delegate over the n_ callback. The callback turns raw JNI pointers into managed
 * values, calls the abstract member on the managed peer, writes array arguments back into the Java
 * arrays, and returns the result as a new local JNI reference. AsBinder, OnTransact and
 * AsInterface go the other way, calling the Java implementations through the shared _members
 * table.
 */
using System;
using System.Linq;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc
{
    public partial interface IFelica
    {
        /// <summary>
        /// Binds Stub to the Java type IFelica$Stub. DoNotGenerateAcw = true means no Java callable
        /// wrapper is emitted for Stub itself, so the Java side of this type comes from the bound
        /// Java library.
        /// </summary>
        [Register ("com/torvaria/mfc/IFelica$Stub", DoNotGenerateAcw=true)]
        public abstract class Stub : global::Android.OS.Binder, global::Com.Torvaria.Mfc.IFelica
        {
            /// <summary>
            /// Returns the JNI class reference of IFelica$Stub held by _members. It is the same
            /// handle that ThresholdClass returns.
            /// </summary>
            internal static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }
            /// <summary>
            /// Gives the runtime the static _members table, so method ids such as
            /// "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z" are resolved against
            /// IFelica$Stub. StubInvoker overrides this with its own table.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// ThresholdClass and ThresholdType report the Java class and the managed type that
            /// _members describes. The base peer class uses this pair when it dispatches calls on
            /// an instance whose runtime type may be a managed subclass.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps a Java object that already exists. transfer says whether this peer takes
            /// ownership of javaReference or only borrows it. StubInvoker reaches this constructor
            /// from its own.
            /// </summary>
            protected Stub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
    
            /// <summary>
            /// One table per type, shared by every Stub instance and built once when the type
            /// initialises. Each Java call in this class looks up its method or constructor here by
            /// a "name.signature" string, so that string must match the Java declaration exactly.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/IFelica$Stub", typeof (Stub));
    
            /// <summary>
            /// Creates a new Java IFelica$Stub for a managed subclass. The base receives
            /// IntPtr.Zero and DoNotTransfer, so no handle exists until the steps below run.
            /// </summary>
            [Register (".ctor", "()V", "")]
            public unsafe Stub () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A non-zero Handle here means the Java object was created first and this managed
                // peer is being attached to it. Creating a second Java object would leave two Java
                // objects for one peer, so the constructor stops.
                if (Handle != IntPtr.Zero)
                    return;
    
                // GetType() rather than typeof(Stub) requests the Java object for the concrete
                // subclass being constructed, since Stub is abstract and is never the actual
                // runtime type.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                // TransferLocalRef hands the local reference from StartCreateInstance to this
                // peer, so the caller must not delete it separately.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java "()V" constructor on the object allocated above. The handle is
                // bound first, so the Java object already maps to this instance while its
                // constructor runs.
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            }
    
            /// <summary>
            /// Caches the delegate for n_AsBinder. It stays null until GetAsBinderHandler first
            /// runs and is then reused for every later request; each cb_ field below follows the
            /// same pattern for its own callback.
            /// </summary>
            static Delegate cb_asBinder;
#pragma warning disable 0169
            /// <summary>
            /// This is the connector named in AsBinder's Register attribute. The runtime asks for
            /// it when a managed subclass overrides AsBinder, and the delegate it returns becomes
            /// the target of the Java asBinder call.
            /// </summary>
            static Delegate GetAsBinderHandler ()
            {
                if (cb_asBinder == null)
                    cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
                return cb_asBinder;
            }

            /// <summary>
            /// Java-to-managed entry for asBinder. native__this is looked up with DoNotTransfer
            /// because JNI still owns that reference, and the returned IBinder becomes a fresh
            /// local reference that Java receives as the result.
            /// </summary>
            static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
            }
#pragma warning restore 0169

            /// <summary>
            /// Calls the Java asBinder through InvokeVirtualObjectMethod with no arguments.
            /// TransferLocalRef lets the returned wrapper take over the local reference, so it is
            /// not left behind in the calling frame.
            /// </summary>
            [Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
            public virtual unsafe global::Android.OS.IBinder AsBinder ()
            {
                return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (_members.InstanceMethods.InvokeVirtualObjectMethod ("asBinder.()Landroid/os/IBinder;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Static entry that passes an IBinder to the Java static IFelica$Stub.asInterface and
            /// wraps what it returns as an IFelica. No instance is involved, so it works before any
            /// Stub exists.
            /// </summary>
            [Register ("asInterface", "(Landroid/os/IBinder;)Lcom/torvaria/mfc/IFelica;", "")]
            public static unsafe global::Com.Torvaria.Mfc.IFelica AsInterface (global::Android.OS.IBinder obj)
            {
                // __id joins the Java method name and its JNI signature with a dot; StaticMethods
                // finds the method by this exact string.
                const string __id = "asInterface.(Landroid/os/IBinder;)Lcom/torvaria/mfc/IFelica;";
                try {
                    var __args = stackalloc JniArgumentValue [1];
                    // A null obj becomes a zero handle, which JNI treats as Java null. A non-null
                    // obj must be a Java.Lang.Object, otherwise the cast throws
                    // InvalidCastException before Java is called.
                    __args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Keeps obj reachable until the Java call has returned, so its handle stays
                    // valid while Java uses it. The finally runs even when the call throws.
                    global::System.GC.KeepAlive (obj);
                }
            }
    
            /// <summary>
            /// Holds the delegate for n_OnTransact_..., created on the first handler request and
            /// reused afterwards.
            /// </summary>
            static Delegate cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
            /// <summary>
            /// Connector named in OnTransact's Register attribute. The cast compiles only because
            /// n_OnTransact_... takes env, this, an int, two handles and another int, returning
            /// bool.
            /// </summary>
            static Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler ()
            {
                if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I == null)
                    cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLI_Z) n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
                return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
            }

            /// <summary>
            /// Java-to-managed entry for onTransact. The peer and both Parcels are looked up with
            /// DoNotTransfer, so the Java caller keeps ownership of the Parcel references. code and
            /// flags arrive as plain ints, and the bool goes back as-is with no handle conversion.
            /// </summary>
            static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, int code, IntPtr native_data, IntPtr native_reply, int flags)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Android.OS.Parcel data = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_data, JniHandleOwnership.DoNotTransfer);
                global::Android.OS.Parcel reply = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_reply, JniHandleOwnership.DoNotTransfer);
                bool __ret = __this.OnTransact (code, data, reply, flags);
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// By default this calls the Java onTransact on this object. A managed override is
            /// reached from Java through n_OnTransact_... instead.
            /// </summary>
            [Register ("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
            public virtual unsafe bool OnTransact (int code, global::Android.OS.Parcel data, global::Android.OS.Parcel reply, int flags)
            {
                const string __id = "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z";
                try {
                    // Four slots, one per parameter, in signature order: code, data, reply, flags.
                    // Reordering them would pass Parcels where Java expects ints.
                    var __args = stackalloc JniArgumentValue [4];
                    __args [0] = new JniArgumentValue (code);
                    // Null Parcels are sent as zero handles, which Java receives as null.
                    __args [1] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
                    __args [2] = new JniArgumentValue ((reply == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reply).Handle);
                    __args [3] = new JniArgumentValue (flags);
                    // InvokeVirtualBooleanMethod yields the Java boolean directly, so there is no
                    // returned reference to take over or release.
                    var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                    return __rm;
                } finally {
                    // Only the raw handles of data and reply sit in __args, so both objects are
                    // kept reachable until the Java call completes.
                    global::System.GC.KeepAlive (data);
                    global::System.GC.KeepAlive (reply);
                }
            }

            /// <summary>
            /// A subclass must implement this. Per the signature, Java passes a String array and an
            /// IFelicaEventListener and receives a FelicaResultInfo; Java calls land here through
            /// n_ActivateFelica_....
            /// </summary>
            [Register ("activateFelica", "([Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo ActivateFelica (string[] p0, global::Com.Torvaria.Mfc.IFelicaEventListener p1);

            /// <summary>
            /// Filled on the first call to the handler below, then reused for every later request.
            /// </summary>
            static Delegate cb_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
#pragma warning disable 0169
            /// <summary>
            /// The cast to _JniMarshal_PPLL_L compiles only because n_ActivateFelica_... has the
            /// matching parameter list: env, this and two object handles, returning a handle.
            /// </summary>
            static Delegate GetActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler ()
            {
                if (cb_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ == null)
                    cb_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_);
                return cb_activateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
            }

            /// <summary>
            /// Turns both Java arguments into managed values, runs ActivateFelica on the peer,
            /// writes the array back, and returns the FelicaResultInfo as a local reference.
            /// </summary>
            static IntPtr n_ActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Builds a managed string[] from native_p0; Java keeps ownership of native_p0
                // because of DoNotTransfer.
                string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
                // The listener is resolved to its managed peer rather than converted. It has no
                // write-back step, because only arrays are written back.
                global::Com.Torvaria.Mfc.IFelicaEventListener p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaEventListener> (native_p1, JniHandleOwnership.DoNotTransfer);
                // ActivateFelica runs and its result is turned into a local handle before p0 is
                // written back to Java.
                var __ret = JNIEnv.ToLocalJniHandle (__this.ActivateFelica (p0, p1));
                // Writes the elements of p0 back into native_p0, so any change ActivateFelica made
                // to the array reaches the Java caller. This step is skipped when p0 is null.
                if (p0 != null)
                    JNIEnv.CopyArray (p0, native_p0);
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes no arguments, per the "()" signature. The Java cancelOffline reaches this
            /// member through n_CancelOffline.
            /// </summary>
            [Register ("cancelOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelOfflineHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo CancelOffline ();

            static Delegate cb_cancelOffline;
#pragma warning disable 0169
            /// <summary>
            /// Builds the n_CancelOffline delegate on the first call and returns the cached one
            /// afterwards.
            /// </summary>
            static Delegate GetCancelOfflineHandler ()
            {
                if (cb_cancelOffline == null)
                    cb_cancelOffline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CancelOffline);
                return cb_cancelOffline;
            }

            /// <summary>
            /// With no arguments to convert, this only resolves the peer, calls CancelOffline, and
            /// hands the result to Java as a new local reference.
            /// </summary>
            static IntPtr n_CancelOffline (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.CancelOffline ());
            }
#pragma warning restore 0169

            /// <summary>
            /// Also takes no arguments and returns a FelicaResultInfo. Its handler and callback
            /// follow the CancelOffline pattern exactly.
            /// </summary>
            [Register ("checkOnlineAccess", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCheckOnlineAccessHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo CheckOnlineAccess ();

            static Delegate cb_checkOnlineAccess;
#pragma warning disable 0169
            static Delegate GetCheckOnlineAccessHandler ()
            {
                if (cb_checkOnlineAccess == null)
                    cb_checkOnlineAccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CheckOnlineAccess);
                return cb_checkOnlineAccess;
            }

            /// <summary>
            /// Resolves the peer with DoNotTransfer and returns the result of CheckOnlineAccess as
            /// a local reference for Java to take over.
            /// </summary>
            static IntPtr n_CheckOnlineAccess (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.CheckOnlineAccess ());
            }
#pragma warning restore 0169

            /// <summary>
            /// Bound to the Java close(). Like the other no-argument members, its callback needs no
            /// argument conversion.
            /// </summary>
            [Register ("close", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCloseHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo Close ();

            static Delegate cb_close;
#pragma warning disable 0169
            static Delegate GetCloseHandler ()
            {
                if (cb_close == null)
                    cb_close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Close);
                return cb_close;
            }

            /// <summary>
            /// Calls Close on the peer; ToLocalJniHandle gives Java its own reference to the
            /// result.
            /// </summary>
            static IntPtr n_Close (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Close ());
            }
#pragma warning restore 0169

            /// <summary>
            /// In "([BII)", [B is a Java byte array and II is two ints, matching p0, p1 and p2. The
            /// bytes in p0 are written back to Java after the call.
            /// </summary>
            [Register ("executeFelicaCommand", "([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetExecuteFelicaCommand_arrayBIIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoByteArray ExecuteFelicaCommand (byte[] p0, int p1, int p2);

            static Delegate cb_executeFelicaCommand_arrayBII;
#pragma warning disable 0169
            /// <summary>
            /// The field is static, so one delegate serves every Stub instance in the process.
            /// </summary>
            static Delegate GetExecuteFelicaCommand_arrayBIIHandler ()
            {
                if (cb_executeFelicaCommand_arrayBII == null)
                    cb_executeFelicaCommand_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_ExecuteFelicaCommand_arrayBII);
                return cb_executeFelicaCommand_arrayBII;
            }

            /// <summary>
            /// p1 and p2 pass through unchanged as JNI ints; only the byte array is marshalled in
            /// and back out.
            /// </summary>
            static IntPtr n_ExecuteFelicaCommand_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Builds a managed byte[] from native_p0 for ExecuteFelicaCommand to read or
                // change.
                byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
                var __ret = JNIEnv.ToLocalJniHandle (__this.ExecuteFelicaCommand (p0, p1, p2));
                // Copies p0 back into native_p0 after the call, so Java sees any bytes
                // ExecuteFelicaCommand changed. Skipped when p0 is null.
                if (p0 != null)
                    JNIEnv.CopyArray (p0, native_p0);
                return __ret;
            }
#pragma warning restore 0169

            [Register ("getBlockCountInformation", "([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;", "GetGetBlockCountInformation_arrayIIIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray GetBlockCountInformation (int[] p0, int p1, int p2);

            static Delegate cb_getBlockCountInformation_arrayIII;
#pragma warning disable 0169
            static Delegate GetGetBlockCountInformation_arrayIIIHandler ()
            {
                if (cb_getBlockCountInformation_arrayIII == null)
                    cb_getBlockCountInformation_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetBlockCountInformation_arrayIII);
                return cb_getBlockCountInformation_arrayIII;
            }

            /// <summary>
            /// Same flow as n_ExecuteFelicaCommand_arrayBII, with int[] in place of byte[].
            /// </summary>
            static IntPtr n_GetBlockCountInformation_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // typeof(int) tells GetArray which element type to build, which is what makes the
                // cast to int[] valid.
                int[] p0 = (int[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
                var __ret = JNIEnv.ToLocalJniHandle (__this.GetBlockCountInformation (p0, p1, p2));
                // Copies the possibly changed ints back into native_p0 for the Java caller.
                if (p0 != null)
                    JNIEnv.CopyArray (p0, native_p0);
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Two ints in and a FelicaResultInfoByteArray out. There are no arrays, so nothing is
            /// written back.
            /// </summary>
            [Register ("getContainerId", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerId_IIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerId (int p0, int p1);

            static Delegate cb_getContainerId_II;
#pragma warning disable 0169
            /// <summary>
            /// The cast to _JniMarshal_PPII_L matches n_GetContainerId_II: env, this and two ints,
            /// returning a handle.
            /// </summary>
            static Delegate GetGetContainerId_IIHandler ()
            {
                if (cb_getContainerId_II == null)
                    cb_getContainerId_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerId_II);
                return cb_getContainerId_II;
            }

            /// <summary>
            /// Both ints arrive as plain JNI values and go straight to GetContainerId.
            /// </summary>
            static IntPtr n_GetContainerId_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.GetContainerId (p0, p1));
            }
#pragma warning restore 0169

            /// <summary>
            /// Same shape as GetContainerId: "(II)" in, FelicaResultInfoByteArray out.
            /// </summary>
            [Register ("getContainerIssueInformation", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerIssueInformation_IIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerIssueInformation (int p0, int p1);

            static Delegate cb_getContainerIssueInformation_II;
#pragma warning disable 0169
            static Delegate GetGetContainerIssueInformation_IIHandler ()
            {
                if (cb_getContainerIssueInformation_II == null)
                    cb_getContainerIssueInformation_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerIssueInformation_II);
                return cb_getContainerIssueInformation_II;
            }

            /// <summary>
            /// Forwards p0 and p1 to GetContainerIssueInformation and returns the result as a local
            /// reference.
            /// </summary>
            static IntPtr n_GetContainerIssueInformation_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.GetContainerIssueInformation (p0, p1));
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes three ints, per "(III)". The result type is FelicaResultInfoInt rather than
            /// FelicaResultInfo.
            /// </summary>
            [Register ("getKeyVersion", "(III)Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetKeyVersion_IIIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoInt GetKeyVersion (int p0, int p1, int p2);

            static Delegate cb_getKeyVersion_III;
#pragma warning disable 0169
            static Delegate GetGetKeyVersion_IIIHandler ()
            {
                if (cb_getKeyVersion_III == null)
                    cb_getKeyVersion_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetKeyVersion_III);
                return cb_getKeyVersion_III;
            }

            /// <summary>
            /// Passes the three ints straight to GetKeyVersion.
            /// </summary>
            static IntPtr n_GetKeyVersion_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.GetKeyVersion (p0, p1, p2));
            }
#pragma warning restore 0169

            /// <summary>
            /// Unlike GetKeyVersion, this takes an int array first, "([III)", and returns
            /// FelicaResultInfoKeyInformationArray.
            /// </summary>
            [Register ("getKeyVersionV2", "([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;", "GetGetKeyVersionV2_arrayIIIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray GetKeyVersionV2 (int[] p0, int p1, int p2);

            static Delegate cb_getKeyVersionV2_arrayIII;
#pragma warning disable 0169
            static Delegate GetGetKeyVersionV2_arrayIIIHandler ()
            {
                if (cb_getKeyVersionV2_arrayIII == null)
                    cb_getKeyVersionV2_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetKeyVersionV2_arrayIII);
                return cb_getKeyVersionV2_arrayIII;
            }

            /// <summary>
            /// Marshals p0 into a managed int[], calls GetKeyVersionV2, then writes p0 back to Java
            /// as the other array callbacks do.
            /// </summary>
            static IntPtr n_GetKeyVersionV2_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                int[] p0 = (int[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
                var __ret = JNIEnv.ToLocalJniHandle (__this.GetKeyVersionV2 (p0, p1, p2));
                if (p0 != null)
                    JNIEnv.CopyArray (p0, native_p0);
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// GetNodeInformation and GetPrivacyNodeInformation share the "(III)" signature and the
            /// FelicaResultInfoNodeInformation result type; they differ only in the Java method
            /// they bind.
            /// </summary>
            [Register ("getNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetNodeInformation_IIIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation GetNodeInformation (int p0, int p1, int p2);

            static Delegate cb_getNodeInformation_III;
#pragma warning disable 0169
            static Delegate GetGetNodeInformation_IIIHandler ()
            {
                if (cb_getNodeInformation_III == null)
                    cb_getNodeInformation_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetNodeInformation_III);
                return cb_getNodeInformation_III;
            }

            /// <summary>
            /// Passes the three ints through and returns the node information as a local reference.
            /// </summary>
            static IntPtr n_GetNodeInformation_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.GetNodeInformation (p0, p1, p2));
            }
#pragma warning restore 0169

            /// <summary>
            /// Bound to the Java getPrivacyNodeInformation. Its callback is wired exactly like
            /// n_GetNodeInformation_III.
            /// </summary>
            [Register ("getPrivacyNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetPrivacyNodeInformation_IIIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation GetPrivacyNodeInformation (int p0, int p1, int p2);

            static Delegate cb_getPrivacyNodeInformation_III;
#pragma warning disable 0169
            static Delegate GetGetPrivacyNodeInformation_IIIHandler ()
            {
                if (cb_getPrivacyNodeInformation_III == null)
                    cb_getPrivacyNodeInformation_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetPrivacyNodeInformation_III);
                return cb_getPrivacyNodeInformation_III;
            }

            static IntPtr n_GetPrivacyNodeInformation_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.GetPrivacyNodeInformation (p0, p1, p2));
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes two ints and returns a FelicaResultInfoIntArray.
            /// </summary>
            [Register ("getSystemCodeList", "(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;", "GetGetSystemCodeList_IIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoIntArray GetSystemCodeList (int p0, int p1);

            static Delegate cb_getSystemCodeList_II;
#pragma warning disable 0169
            static Delegate GetGetSystemCodeList_IIHandler ()
            {
                if (cb_getSystemCodeList_II == null)
                    cb_getSystemCodeList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetSystemCodeList_II);
                return cb_getSystemCodeList_II;
            }

            /// <summary>
            /// Calls GetSystemCodeList on the peer with both ints unchanged.
            /// </summary>
            static IntPtr n_GetSystemCodeList_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.GetSystemCodeList (p0, p1));
            }
#pragma warning restore 0169

            /// <summary>
            /// A no-argument member bound to the Java inactivateFelica.
            /// </summary>
            [Register ("inactivateFelica", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetInactivateFelicaHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo InactivateFelica ();

            static Delegate cb_inactivateFelica;
#pragma warning disable 0169
            static Delegate GetInactivateFelicaHandler ()
            {
                if (cb_inactivateFelica == null)
                    cb_inactivateFelica = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InactivateFelica);
                return cb_inactivateFelica;
            }

            /// <summary>
            /// Resolves the peer and hands the result of InactivateFelica to Java.
            /// </summary>
            static IntPtr n_InactivateFelica (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.InactivateFelica ());
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes no arguments. Like Close, Reset and the other no-argument members, its
            /// delegate type is _JniMarshal_PP_L, the same one AsBinder uses.
            /// </summary>
            [Register ("open", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetOpenHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo Open ();

            static Delegate cb_open;
#pragma warning disable 0169
            static Delegate GetOpenHandler ()
            {
                if (cb_open == null)
                    cb_open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Open);
                return cb_open;
            }

            /// <summary>
            /// Calls Open on the peer and returns its result as a new local reference.
            /// </summary>
            static IntPtr n_Open (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Open ());
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes a single PushSegmentParcelableWrapper object. Object arguments are resolved to
            /// peers and have no write-back step.
            /// </summary>
            [Register ("push", "(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo Push (global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper p0);

            static Delegate cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
#pragma warning disable 0169
            static Delegate GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler ()
            {
                if (cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ == null)
                    cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_);
                return cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
            }

            /// <summary>
            /// Looks up the PushSegmentParcelableWrapper peer for native_p0 with DoNotTransfer, so
            /// the Java caller keeps ownership of that reference.
            /// </summary>
            static IntPtr n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper> (native_p0, JniHandleOwnership.DoNotTransfer);
                var __ret = JNIEnv.ToLocalJniHandle (__this.Push (p0));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes a BlockList object plus two ints and returns a FelicaResultInfoDataArray.
            /// </summary>
            [Register ("read", "(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;", "GetRead_Lcom_torvaria_mfc_BlockList_IIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoDataArray Read (global::Com.Torvaria.Mfc.BlockList p0, int p1, int p2);

            static Delegate cb_read_Lcom_torvaria_mfc_BlockList_II;
#pragma warning disable 0169
            static Delegate GetRead_Lcom_torvaria_mfc_BlockList_IIHandler ()
            {
                if (cb_read_Lcom_torvaria_mfc_BlockList_II == null)
                    cb_read_Lcom_torvaria_mfc_BlockList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_Read_Lcom_torvaria_mfc_BlockList_II);
                return cb_read_Lcom_torvaria_mfc_BlockList_II;
            }

            /// <summary>
            /// Resolves the BlockList peer, calls Read, and returns the data array as a local
            /// reference. p1 and p2 pass straight through.
            /// </summary>
            static IntPtr n_Read_Lcom_torvaria_mfc_BlockList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Com.Torvaria.Mfc.BlockList p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockList> (native_p0, JniHandleOwnership.DoNotTransfer);
                var __ret = JNIEnv.ToLocalJniHandle (__this.Read (p0, p1, p2));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// A no-argument member bound to the Java reset.
            /// </summary>
            [Register ("reset", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetResetHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo Reset ();

            static Delegate cb_reset;
#pragma warning disable 0169
            static Delegate GetResetHandler ()
            {
                if (cb_reset == null)
                    cb_reset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Reset);
                return cb_reset;
            }

            /// <summary>
            /// Resolves the peer and returns the result of Reset.
            /// </summary>
            static IntPtr n_Reset (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Reset ());
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes a single int, "(I)". SelectWithCid and SelectWithTarget add a String or a
            /// second int.
            /// </summary>
            [Register ("select", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelect_IHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo Select (int p0);

            static Delegate cb_select_I;
#pragma warning disable 0169
            static Delegate GetSelect_IHandler ()
            {
                if (cb_select_I == null)
                    cb_select_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Select_I);
                return cb_select_I;
            }

            /// <summary>
            /// The int p0 goes straight to Select.
            /// </summary>
            static IntPtr n_Select_I (IntPtr jnienv, IntPtr native__this, int p0)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Select (p0));
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes an int and a Java String, per "(ILjava/lang/String;)".
            /// </summary>
            [Register ("selectWithCid", "(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithCid_ILjava_lang_String_Handler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo SelectWithCid (int p0, string p1);

            static Delegate cb_selectWithCid_ILjava_lang_String_;
#pragma warning disable 0169
            static Delegate GetSelectWithCid_ILjava_lang_String_Handler ()
            {
                if (cb_selectWithCid_ILjava_lang_String_ == null)
                    cb_selectWithCid_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_SelectWithCid_ILjava_lang_String_);
                return cb_selectWithCid_ILjava_lang_String_;
            }

            /// <summary>
            /// Only the String argument needs conversion here; p0 is already a plain int.
            /// </summary>
            static IntPtr n_SelectWithCid_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Builds a managed string from native_p1 with DoNotTransfer, leaving that
                // reference to Java. Strings are immutable, so there is no write-back.
                string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
                var __ret = JNIEnv.ToLocalJniHandle (__this.SelectWithCid (p0, p1));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes two ints, "(II)", and returns a FelicaResultInfo.
            /// </summary>
            [Register ("selectWithTarget", "(II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithTarget_IIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo SelectWithTarget (int p0, int p1);

            static Delegate cb_selectWithTarget_II;
#pragma warning disable 0169
            static Delegate GetSelectWithTarget_IIHandler ()
            {
                if (cb_selectWithTarget_II == null)
                    cb_selectWithTarget_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_SelectWithTarget_II);
                return cb_selectWithTarget_II;
            }

            /// <summary>
            /// Both ints go through to SelectWithTarget unchanged.
            /// </summary>
            static IntPtr n_SelectWithTarget_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.SelectWithTarget (p0, p1));
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes three ints and returns a FelicaResultInfo.
            /// </summary>
            [Register ("setNodeCodeSize", "(III)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetNodeCodeSize_IIIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo SetNodeCodeSize (int p0, int p1, int p2);

            static Delegate cb_setNodeCodeSize_III;
#pragma warning disable 0169
            static Delegate GetSetNodeCodeSize_IIIHandler ()
            {
                if (cb_setNodeCodeSize_III == null)
                    cb_setNodeCodeSize_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_SetNodeCodeSize_III);
                return cb_setNodeCodeSize_III;
            }

            /// <summary>
            /// Passes the three ints to SetNodeCodeSize and returns its result as a local
            /// reference.
            /// </summary>
            static IntPtr n_SetNodeCodeSize_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.SetNodeCodeSize (p0, p1, p2));
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes an array of PrivacySettingData objects followed by two ints. The array is
            /// marshalled in and written back like the primitive arrays.
            /// </summary>
            [Register ("setPrivacy", "([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo SetPrivacy (global::Com.Torvaria.Mfc.PrivacySettingData[] p0, int p1, int p2);

            static Delegate cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
#pragma warning disable 0169
            static Delegate GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler ()
            {
                if (cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II == null)
                    cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II);
                return cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
            }

            /// <summary>
            /// Builds a managed PrivacySettingData[] from native_p0, calls SetPrivacy, and writes
            /// the array back when it is not null.
            /// </summary>
            static IntPtr n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // typeof(PrivacySettingData) sets the element type, which is what makes the cast
                // to PrivacySettingData[] valid.
                global::Com.Torvaria.Mfc.PrivacySettingData[] p0 = (global::Com.Torvaria.Mfc.PrivacySettingData[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Torvaria.Mfc.PrivacySettingData));
                var __ret = JNIEnv.ToLocalJniHandle (__this.SetPrivacy (p0, p1, p2));
                if (p0 != null)
                    JNIEnv.CopyArray (p0, native_p0);
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes a listener object and a String. Both are converted to managed values before
            /// SetPushNotificationListener runs.
            /// </summary>
            [Register ("setPushNotificationListener", "(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo SetPushNotificationListener (global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener p0, string p1);

            static Delegate cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler ()
            {
                if (cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ == null)
                    cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_);
                return cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
            }

            /// <summary>
            /// Two conversions happen here: the listener becomes a peer through GetObject and the
            /// string is read through GetString, both with DoNotTransfer.
            /// </summary>
            static IntPtr n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener> (native_p0, JniHandleOwnership.DoNotTransfer);
                string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
                var __ret = JNIEnv.ToLocalJniHandle (__this.SetPushNotificationListener (p0, p1));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes a single int, "(I)", and returns a FelicaResultInfo.
            /// </summary>
            [Register ("setSelectTimeout", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetSelectTimeout_IHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo SetSelectTimeout (int p0);

            static Delegate cb_setSelectTimeout_I;
#pragma warning disable 0169
            static Delegate GetSetSelectTimeout_IHandler ()
            {
                if (cb_setSelectTimeout_I == null)
                    cb_setSelectTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetSelectTimeout_I);
                return cb_setSelectTimeout_I;
            }

            /// <summary>
            /// Passes p0 straight to SetSelectTimeout.
            /// </summary>
            static IntPtr n_SetSelectTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.SetSelectTimeout (p0));
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes a BlockDataList object plus two ints and returns a FelicaResultInfo.
            /// </summary>
            [Register ("write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler")]
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfo Write (global::Com.Torvaria.Mfc.BlockDataList p0, int p1, int p2);

            static Delegate cb_write_Lcom_torvaria_mfc_BlockDataList_II;
#pragma warning disable 0169
            static Delegate GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler ()
            {
                if (cb_write_Lcom_torvaria_mfc_BlockDataList_II == null)
                    cb_write_Lcom_torvaria_mfc_BlockDataList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_Write_Lcom_torvaria_mfc_BlockDataList_II);
                return cb_write_Lcom_torvaria_mfc_BlockDataList_II;
            }

            /// <summary>
            /// Resolves the BlockDataList peer and returns the FelicaResultInfo from Write as a
            /// local reference.
            /// </summary>
            static IntPtr n_Write_Lcom_torvaria_mfc_BlockDataList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Com.Torvaria.Mfc.BlockDataList p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockDataList> (native_p0, JniHandleOwnership.DoNotTransfer);
                var __ret = JNIEnv.ToLocalJniHandle (__this.Write (p0, p1, p2));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// A read-only property. The Register attribute sits on the getter, binding it to the
            /// Java getICCode, and n_GetICCode reads this property on the peer.
            /// </summary>
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoByteArray ICCode {
                [Register ("getICCode", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetICCodeHandler")]
                get;
            }

            static Delegate cb_getICCode;
#pragma warning disable 0169
            static Delegate GetGetICCodeHandler ()
            {
                if (cb_getICCode == null)
                    cb_getICCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetICCode);
                return cb_getICCode;
            }

            /// <summary>
            /// Reads ICCode and converts its value to a local reference. Property getters use the
            /// same no-argument delegate type as Open.
            /// </summary>
            static IntPtr n_GetICCode (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.ICCode);
            }
#pragma warning restore 0169

            /// <summary>
            /// Binds to getIDm and returns the same FelicaResultInfoByteArray type as ICCode.
            /// </summary>
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoByteArray IDm {
                [Register ("getIDm", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetIDmHandler")]
                get;
            }

            static Delegate cb_getIDm;
#pragma warning disable 0169
            static Delegate GetGetIDmHandler ()
            {
                if (cb_getIDm == null)
                    cb_getIDm = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIDm);
                return cb_getIDm;
            }

            /// <summary>
            /// Reads IDm on the peer and returns it as a local reference.
            /// </summary>
            static IntPtr n_GetIDm (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.IDm);
            }
#pragma warning restore 0169

            /// <summary>
            /// Binds to getInterface and returns a FelicaResultInfoInt.
            /// </summary>
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoInt Interface {
                [Register ("getInterface", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetInterfaceHandler")]
                get;
            }

            static Delegate cb_getInterface;
#pragma warning disable 0169
            static Delegate GetGetInterfaceHandler ()
            {
                if (cb_getInterface == null)
                    cb_getInterface = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInterface);
                return cb_getInterface;
            }

            /// <summary>
            /// Reads the Interface property on the peer.
            /// </summary>
            static IntPtr n_GetInterface (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Interface);
            }
#pragma warning restore 0169

            /// <summary>
            /// Binds to getRFSState. This is the only member here that returns
            /// FelicaResultInfoBoolean.
            /// </summary>
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoBoolean RFSState {
                [Register ("getRFSState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetGetRFSStateHandler")]
                get;
            }

            static Delegate cb_getRFSState;
#pragma warning disable 0169
            static Delegate GetGetRFSStateHandler ()
            {
                if (cb_getRFSState == null)
                    cb_getRFSState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRFSState);
                return cb_getRFSState;
            }

            /// <summary>
            /// Reads RFSState on the peer and returns it as a local reference.
            /// </summary>
            static IntPtr n_GetRFSState (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.RFSState);
            }
#pragma warning restore 0169

            /// <summary>
            /// Binds to getSelectTimeout and returns a FelicaResultInfoInt.
            /// </summary>
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoInt SelectTimeout {
                [Register ("getSelectTimeout", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSelectTimeoutHandler")]
                get;
            }

            static Delegate cb_getSelectTimeout;
#pragma warning disable 0169
            static Delegate GetGetSelectTimeoutHandler ()
            {
                if (cb_getSelectTimeout == null)
                    cb_getSelectTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSelectTimeout);
                return cb_getSelectTimeout;
            }

            /// <summary>
            /// Reads SelectTimeout on the peer.
            /// </summary>
            static IntPtr n_GetSelectTimeout (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.SelectTimeout);
            }
#pragma warning restore 0169

            /// <summary>
            /// Binds to getSystemCode and returns a FelicaResultInfoInt.
            /// </summary>
            public abstract global::Com.Torvaria.Mfc.FelicaResultInfoInt SystemCode {
                [Register ("getSystemCode", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSystemCodeHandler")]
                get;
            }

            static Delegate cb_getSystemCode;
#pragma warning disable 0169
            static Delegate GetGetSystemCodeHandler ()
            {
                if (cb_getSystemCode == null)
                    cb_getSystemCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSystemCode);
                return cb_getSystemCode;
            }

            /// <summary>
            /// Like every callback here, it never frees native__this, which stays owned by JNI.
            /// </summary>
            static IntPtr n_GetSystemCode (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Torvaria.Mfc.IFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.SystemCode);
            }
#pragma warning restore 0169
        }
    }
}
