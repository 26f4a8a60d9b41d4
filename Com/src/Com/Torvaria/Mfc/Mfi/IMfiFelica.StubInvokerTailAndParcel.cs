/*
 * Forwards IMfiFelica calls from managed code to the Java stub class through JNI, and binds the
 * nested Java _Parcel class. Each StubInvoker override that takes arguments packs them into a
 * stack-allocated JniArgumentValue array in the order of the JNI signature. Strings become fresh
 * JNI local references, wrapped objects are passed by their Handle, and null is passed as
 * IntPtr.Zero. The override then calls the abstract Java method through the shared _members table,
 * keyed by name plus signature, and wraps the returned local reference as a FelicaResultInfo. The
 * finally blocks delete the string references and keep argument wrappers alive until the Java call
 * returns. _Parcel creates its Java instance with the no-argument constructor only when it has no
 * handle yet.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Android.OS;

namespace Com.Torvaria.Mfc.Mfi
{
	public partial interface IMfiFelica
	{
		internal partial class StubInvoker : global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub
		{
			/// <summary>
			/// Binds the Java class com/torvaria/mfc/mfi/IMfiFelica$Stub. Each method below looks up
			/// its Java method by name plus JNI signature and calls it through JNI.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/IMfiFelica$Stub", typeof (global::Com.Torvaria.Mfc.Mfi.IMfiFelica.StubInvoker));

			/// <summary>
			/// Passes a listener object and a string; a null listener reaches Java as a null
			/// reference.
			/// </summary>
			[global::Android.Runtime.Register ("setPushNotificationListener", "(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetPushNotificationListener (global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener p0, string p1)
			{
				// NewString makes a JNI local reference that this method owns, so the finally
				// block deletes it after the call. It is created before the try, so the finally
				// never deletes a reference that was never made.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					// Two slots, one per parameter in the JNI signature; slot order must follow
					// the signature exactly or Java receives mismatched arguments.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The cast to Java.Lang.Object throws InvalidCastException for an
					// implementation that does not derive from it, so only Java-backed listeners
					// can be passed.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					__args [1] = new JniArgumentValue (native_p1);
					// The lookup key is the Java method name, a dot, then its JNI signature; it
					// must match the Java declaration character for character or the method lookup
					// fails at run time.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("setPushNotificationListener.(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					// TransferLocalRef hands the returned local reference to the wrapper, which
					// then owns and releases it; the same conversion is used by every
					// FelicaResultInfo-returning method below.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs even when the Java call throws, so the string reference is not leaked
					// on failure.
					JNIEnv.DeleteLocalRef (native_p1);
					// Only the raw handle went to Java, so without this the listener wrapper could
					// be collected, and its handle released, while Java is still using it.
					GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// An int goes by value, so no local reference is created and no try/finally is needed.
			/// </summary>
			[global::Android.Runtime.Register ("setSelectTimeout", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetSelectTimeout_IHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetSelectTimeout (int p0)
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("setSelectTimeout.(I)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			/// <summary>
			/// Four parameters: two strings, an int and a callback object; the two strings are
			/// converted and later deleted separately.
			/// </summary>
			[global::Android.Runtime.Register ("silentStart", "(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/ISilentStartEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SilentStart (string p0, string p1, int p2, global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback p3)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					// The int is copied into the slot by value and needs no cleanup.
					__args [2] = new JniArgumentValue (p2);
					// Only the callback is an object argument, so it is the only one kept alive in
					// the finally block.
					__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("silentStart.(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/ISilentStartEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
					GC.KeepAlive (p3);
				}
			}

			/// <summary>
			/// The Z in the signature is a Java boolean, matching the bool p2, followed by an int
			/// (I) and the callback.
			/// </summary>
			[global::Android.Runtime.Register ("silentStartForMfiAdmin", "(Ljava/lang/String;Ljava/lang/String;ZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SilentStartForMfiAdmin (string p0, string p1, bool p2, int p3, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback p4)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					// A bool maps to a JNI jboolean slot at index 2, as the Z in the signature
					// requires.
					__args [2] = new JniArgumentValue (p2);
					__args [3] = new JniArgumentValue (p3);
					__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("silentStartForMfiAdmin.(Ljava/lang/String;Ljava/lang/String;ZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
					GC.KeepAlive (p4);
				}
			}

			/// <summary>
			/// Same shape as SilentStartForMfiAdmin with one extra int, giving ZII in the signature
			/// and six slots.
			/// </summary>
			[global::Android.Runtime.Register ("silentStartForMfiAdminV2", "(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SilentStartForMfiAdminV2 (string p0, string p1, bool p2, int p3, int p4, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback p5)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					__args [2] = new JniArgumentValue (p2);
					__args [3] = new JniArgumentValue (p3);
					__args [4] = new JniArgumentValue (p4);
					__args [5] = new JniArgumentValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("silentStartForMfiAdminV2.(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
					GC.KeepAlive (p5);
				}
			}

			/// <summary>
			/// Differs from V2 in taking two booleans and one int (ZZI); p2 and p3 must stay in
			/// slots 2 and 3.
			/// </summary>
			[global::Android.Runtime.Register ("silentStartForMfiAdminV3", "(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SilentStartForMfiAdminV3 (string p0, string p1, bool p2, bool p3, int p4, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback p5)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					__args [2] = new JniArgumentValue (p2);
					__args [3] = new JniArgumentValue (p3);
					__args [4] = new JniArgumentValue (p4);
					__args [5] = new JniArgumentValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("silentStartForMfiAdminV3.(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
					GC.KeepAlive (p5);
				}
			}

			/// <summary>
			/// Only the first parameter is a string; the device list, event listener and IMfiFelica
			/// argument are passed as handles and each is kept alive in the finally block.
			/// </summary>
			[global::Android.Runtime.Register ("start", "(Ljava/lang/String;Lcom/torvaria/mfc/DeviceList;Lcom/torvaria/mfc/IFSCEventListener;Lcom/torvaria/mfc/mfi/IMfiFelica;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetStart_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Start (string p0, global::Com.Torvaria.Mfc.DeviceList p1, global::Com.Torvaria.Mfc.IFSCEventListener p2, global::Com.Torvaria.Mfc.Mfi.IMfiFelica p3)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
					__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
					__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("start.(Ljava/lang/String;Lcom/torvaria/mfc/DeviceList;Lcom/torvaria/mfc/IFSCEventListener;Lcom/torvaria/mfc/mfi/IMfiFelica;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					GC.KeepAlive (p1);
					GC.KeepAlive (p2);
					GC.KeepAlive (p3);
				}
			}

			/// <summary>
			/// Takes no arguments, so null is passed for the argument array, and the Java method
			/// returns void, so there is no result to wrap.
			/// </summary>
			[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
			public override unsafe void Stop ()
			{
				_members.InstanceMethods.InvokeAbstractVoidMethod ("stop.()V", this, null);
			}
			
			/// <summary>
			/// Creates no local references, so the finally block only keeps the callback alive.
			/// </summary>
			[global::Android.Runtime.Register ("uploadCardsToDelete", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo UploadCardsToDelete (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback p0)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("uploadCardsToDelete.(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// Same marshalling as UploadCardsToDelete; only the Java method name in the key
			/// differs.
			/// </summary>
			[global::Android.Runtime.Register ("uploadCardsToDisable", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo UploadCardsToDisable (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback p0)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("uploadCardsToDisable.(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (p0);
				}
			}
			
			/// <summary>
			/// Passes a block list object and two ints; slots 1 and 2 hold p1 and p2 in order, as
			/// the II in the signature requires.
			/// </summary>
			[global::Android.Runtime.Register ("write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler")]
			
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Write (global::Com.Torvaria.Mfc.BlockDataList p0, int p1, int p2)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					__args [1] = new JniArgumentValue (p1);
					__args [2] = new JniArgumentValue (p2);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("write.(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (p0);
				}
			}
		}

		/// <summary>
		/// DoNotGenerateAcw is true, so this class binds the Java class named in the attribute
		/// instead of generating a Java wrapper class for it.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/IMfiFelica$_Parcel", DoNotGenerateAcw = true)]
		public class _Parcel : global::Java.Lang.Object
		{
			/// <summary>
			/// new hides the inherited class_ref and returns the class reference held by this
			/// type's own peer members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Separate from StubInvoker's table because it binds a different Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/IMfiFelica$_Parcel", typeof (_Parcel));

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// These three overrides report this binding's member table, Java class and managed
				// type to the Java.Lang.Object base.
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java reference; transfer decides whether the wrapper takes
			/// ownership of that reference.
			/// </summary>
			protected _Parcel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The base is given IntPtr.Zero, so no Java object exists yet when the constructor
			/// body starts.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe _Parcel () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already set when this managed object is being created for a Java
				// instance that already exists; returning here avoids creating a second Java
				// object.
				if (Handle != IntPtr.Zero)
					return;

				// GetType() is passed so that a managed subclass is created as its own Java type,
				// not only as _Parcel.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// SetHandle must take ownership of the new reference before FinishCreateInstance
				// runs the Java constructor on this object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}
		}
	}
}
