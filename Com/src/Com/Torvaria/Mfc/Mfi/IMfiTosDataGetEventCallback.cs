/*
 * Wraps a Java object that implements com.torvaria.mfc.mfi.MfiTosDataGetEventCallback, so managed
 * code can call its onError and onSuccess methods. It also lets Java call those methods on a
 * managed implementation. The constructor checks the handle's type and keeps the object's runtime
 * class as a global reference in class_ref, which each outbound call uses to look up and cache its
 * method ID; Dispose releases that reference. Inbound calls go through static connector methods
 * that cache delegates and unwrap the JNI arguments, including the Java Map passed to onSuccess.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	
	
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='MfiTosDataGetEventCallback']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/MfiTosDataGetEventCallback", DoNotGenerateAcw=true)]
	internal class IMfiTosDataGetEventCallbackInvoker : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback {
		/// <summary>
		/// Global reference to the wrapped object's runtime class. It is owned by this instance,
		/// released in Dispose, and used for both method ID lookups and ThresholdClass.
		/// </summary>
		IntPtr class_ref;

		public static new IMfiTosDataGetEventCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IMfiTosDataGetEventCallback> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base-constructor argument, so a handle whose object is not an instance of
		/// the interface throws InvalidCastException before the wrapper takes over the handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.torvaria.mfc.mfi.MfiTosDataGetEventCallback'.");

			return handle;
		}

		/// <summary>
		/// class_ref is set to zero after deletion so that a second Dispose does not delete the
		/// same global reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}


		public IMfiTosDataGetEventCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference is promoted to a global one because local references become
			// invalid once the current native call returns; the local one is then deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass ((this as Java.Lang.Object)!.Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static, so a single delegate serves every instance and every Java peer.
		/// </summary>
		static Delegate? cb_onError_ILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnError_ILjava_lang_String_Handler ()
		{
			if (cb_onError_ILjava_lang_String_ == null)
				cb_onError_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnError_ILjava_lang_String_);
			return cb_onError_ILjava_lang_String_;
		}

		static void n_OnError_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A zero native_p1 yields a null message, which is passed on as null to the managed
			// OnError.
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method IDs are instance fields here and are resolved against this instance's class_ref.
		/// </summary>
		IntPtr id_onError_ILjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='MfiTosDataGetEventCallback']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler")]
		public unsafe void OnError (int p0, string? p1)
		{
			if (id_onError_ILjava_lang_String_ == IntPtr.Zero)
				id_onError_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onError", "(ILjava/lang/String;)V");
			// The message becomes a local reference, which is deleted once Java returns from
			// onError.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onError_ILjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
		}
		static Delegate? cb_onSuccess_Ljava_util_Map_Z;
#pragma warning disable 0169
		static Delegate GetOnSuccess_Ljava_util_Map_ZHandler ()
		{
			if (cb_onSuccess_Ljava_util_Map_Z == null)
				cb_onSuccess_Ljava_util_Map_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_OnSuccess_Ljava_util_Map_Z);
			return cb_onSuccess_Ljava_util_Map_Z;
		}

		static void n_OnSuccess_Ljava_util_Map_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			System.Collections.Generic.IDictionary<string, global::Com.Torvaria.Mfc.Mfi.MfiTosData>? p0;
			// The Java Map is exposed as a dictionary from string keys to MfiTosData without
			// taking ownership of the incoming handle.
			p0 = Android.Runtime.JavaDictionary<string, global::Com.Torvaria.Mfc.Mfi.MfiTosData>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnSuccess (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onSuccess_Ljava_util_Map_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='MfiTosDataGetEventCallback']/method[@name='onSuccess' and count(parameter)=2 and parameter[1][@type='java.util.Map&lt;java.lang.String, com.torvaria.mfc.mfi.MfiTosData&gt;'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("onSuccess", "(Ljava/util/Map;Z)V", "GetOnSuccess_Ljava_util_Map_ZHandler")]
		public unsafe void OnSuccess (System.Collections.Generic.IDictionary<string, global::Com.Torvaria.Mfc.Mfi.MfiTosData>? p0, bool p1)
		{
			if (id_onSuccess_Ljava_util_Map_Z == IntPtr.Zero)
				id_onSuccess_Ljava_util_Map_Z = JNIEnv.GetMethodID (class_ref, "onSuccess", "(Ljava/util/Map;Z)V");
			// The dictionary is turned into a Java Map local reference, which this method owns and
			// deletes after the call.
			IntPtr native_p0 = Android.Runtime.JavaDictionary<string, global::Com.Torvaria.Mfc.Mfi.MfiTosData>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSuccess_Ljava_util_Map_Z, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/MfiTosDataGetEventCallback", typeof (IMfiTosDataGetEventCallbackInvoker));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			// Reports the managed type registered in _members.
			get { return _members.ManagedPeerType; }
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the per-instance class_ref rather than the interface class.
			get { return class_ref; }
		}
		/// <summary>
		/// Handle of the Java interface class, used by Validate for the instance-of check.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
	}
}
