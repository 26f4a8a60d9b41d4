/*
 * Wraps a Java JSON-object subclass tied to CachedCardInfo. One constructor builds it from a
 * CachedCardInfo wrapper and the other from a JSON string, and the CachedCardInfo property reads
 * an info object back through a virtual Java call. Both constructors follow the same sequence:
 * stop if a handle already exists, marshal the argument, create the Java object, bind its handle,
 * then finish construction. n_GetCachedCardInfo covers the opposite direction, so Java code can
 * reach a managed override of the getter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCardInfoJson']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/CachedCardInfoJson", DoNotGenerateAcw=true)]
	public class CachedCardInfoJson : global::Org.Json.JSONObject {

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper owns javaReference.
		/// </summary>
		protected CachedCardInfoJson (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/CachedCardInfoJson", typeof (CachedCardInfoJson));

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCardInfoJson']/constructor[@name='CachedCardInfoJson' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.CachedCardInfo']]"
		[Register (".ctor", "(Lcom/torvaria/mfc/mfi/CachedCardInfo;)V", "")]
		public unsafe CachedCardInfoJson (global::Com.Torvaria.Mfc.Mfi.CachedCardInfo? cachedCardInfo) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle set during base construction means the Java object already exists, so
			// creation is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes Java null. Otherwise the wrapper's existing handle is passed
				// without creating a new reference, which is why the finally block only keeps the
				// wrapper alive and deletes nothing.
				__args [0] = new JniArgumentValue ((cachedCardInfo == null) ? IntPtr.Zero : cachedCardInfo.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/torvaria/mfc/mfi/CachedCardInfo;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/torvaria/mfc/mfi/CachedCardInfo;)V", this, __args);
			} finally {
				// Keeps cachedCardInfo reachable until both creation calls have returned, so its
				// handle stays valid while Java reads it.
				GC.KeepAlive (cachedCardInfo);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCardInfoJson']/constructor[@name='CachedCardInfoJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe CachedCardInfoJson (string? json) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A local Java string for the argument, released in finally whether construction
			// succeeds or throws.
			IntPtr native_json = JNIEnv.NewString (json);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_json);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				// Binds the new object to this wrapper before FinishCreateInstance, which works
				// through this.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_json);
			}
		}

		/// <summary>
		/// Holds the marshalling delegate so it is built only once.
		/// </summary>
		static Delegate cb_getCachedCardInfo;
		#pragma warning disable 0169
		static Delegate GetGetCachedCardInfoHandler ()
		{
			if (cb_getCachedCardInfo == null)
				cb_getCachedCardInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCachedCardInfo);
			return cb_getCachedCardInfo;
		}

		/// <summary>
		/// Java-to-managed entry for getCachedCardInfo. The borrowed this reference is not
		/// transferred, and the result is returned as a new local reference owned by the Java
		/// caller.
		/// </summary>
		static IntPtr n_GetCachedCardInfo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.CachedCardInfoJson __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CachedCardInfoJson> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CachedCardInfo);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCardInfoJson']/method[@name='getCachedCardInfo' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.CachedCardInfo? CachedCardInfo {
			[Register ("getCachedCardInfo", "()Lcom/torvaria/mfc/mfi/CachedCardInfo;", "GetGetCachedCardInfoHandler")]
			get {
				const string __id = "getCachedCardInfo.()Lcom/torvaria/mfc/mfi/CachedCardInfo;";
				// A virtual call, so a Java subclass override runs. The result is wrapped with
				// TransferLocalRef, so the local reference is released by the wrapper, and a null
				// result yields null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CachedCardInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
