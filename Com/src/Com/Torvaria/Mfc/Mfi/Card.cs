using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='Card']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/Card", DoNotGenerateAcw=true)]
	public class Card : global::Java.Lang.Object {
		/// <summary>
		/// The JNI name must match the Java class, since every lookup below resolves against it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/Card", typeof (Card));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// The runtime uses this to wrap a Java Card. transfer says whether the wrapper takes over
		/// the reference.
		/// </summary>
		protected Card (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='Card']/method[@name='getCardInfo' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.CardInfo? CardInfo {
			[Register ("getCardInfo", "()Lcom/torvaria/mfc/mfi/CardInfo;", "")]
			get {
				const string __id = "getCardInfo.()Lcom/torvaria/mfc/mfi/CardInfo;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The wrapper takes over the returned local reference. A null result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='Card']/method[@name='access' and count(parameter)=2]"
		[Register ("access", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/CardAccessEventCallback;)V", "")]
		public virtual unsafe void Access (string? linkageData, global::Com.Torvaria.Mfc.Mfi._CardAccessEventCallback? callback)
		{
			const string __id = "access.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/CardAccessEventCallback;)V";
			// This creates a Java copy of linkageData as a local reference, so the managed string
			// needs no KeepAlive.
			IntPtr native_linkageData = JNIEnv.NewString (linkageData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_linkageData);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The local reference is released in finally even if the Java call throws, so
				// repeated calls do not use up JNI local references.
				JNIEnv.DeleteLocalRef (native_linkageData);
				// This keeps the callback wrapper alive until Java has received its handle.
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='Card']/method[@name='delete' and count(parameter)=2]"
		[Register ("delete", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/CardReissuableDeleteEventCallback;)V", "")]
		public virtual unsafe void Delete (string? linkageData, global::Com.Torvaria.Mfc.Mfi._CardReissuableDeleteEventCallback? callback)
		{
			const string __id = "delete.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/CardReissuableDeleteEventCallback;)V";
			// This is the same conversion as in Access. The copy is released in finally below.
			IntPtr native_linkageData = JNIEnv.NewString (linkageData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_linkageData);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_linkageData);
				// Without this, the callback could be collected after its Handle was read and
				// before the Java call returned.
				global::System.GC.KeepAlive (callback);
			}
		}
	}
}
