using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='User']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/User", DoNotGenerateAcw=true)]
	public class User : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/User", typeof (User));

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

		protected User (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='User']/method[@name='issueCard' and count(parameter)=3]"
		[Register ("issueCard", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/CardIssueEventCallback;)V", "")]
		public virtual unsafe void IssueCard (string? linkageData, string? otp, global::Com.Torvaria.Mfc.Mfi._CardIssueEventCallback? callback)
		{
			// The descriptor names the Java callback type CardIssueEventCallback; it must match
			// the Java method exactly for the lookup to succeed.
			const string __id = "issueCard.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/CardIssueEventCallback;)V";
			// Both strings become local references before the try; a null string gives a zero
			// reference, which Java receives as null.
			IntPtr native_linkageData = JNIEnv.NewString (linkageData);
			IntPtr native_otp = JNIEnv.NewString (otp);
			try {
				// The argument block lives only on this stack frame, and its size must equal the
				// parameter count in the descriptor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_linkageData);
				__args [1] = new JniArgumentValue (native_otp);
				// A null callback is passed to Java as null.
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The local references are freed even when the Java call throws, so repeated calls
				// do not fill the local reference table.
				JNIEnv.DeleteLocalRef (native_linkageData);
				JNIEnv.DeleteLocalRef (native_otp);
				// Keeps the managed callback reachable until the Java call returns, so its peer
				// cannot be collected while Java is still using its handle.
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='User']/method[@name='getCardList' and count(parameter)=1]"
		[Register ("getCardList", "(Lcom/torvaria/mfc/mfi/CardListEventCallback;)V", "")]
		public virtual unsafe void GetCardList (global::Com.Torvaria.Mfc.Mfi._CardListEventCallback? callback)
		{
			const string __id = "getCardList.(Lcom/torvaria/mfc/mfi/CardListEventCallback;)V";
			
			// No strings are converted here, so the finally block only needs to keep the callback
			// alive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='User']/method[@name='getCardInfoListWithSpStatus' and count(parameter)=2]"
		[Register ("getCardInfoListWithSpStatus", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/CardInfoListWithSpStatusEventCallback;)V", "")]
		public virtual unsafe void GetCardInfoListWithSpStatus (string? serviceId, global::Com.Torvaria.Mfc.Mfi.ICardInfoListWithSpStatusEventCallback? callback)
		{
			const string __id = "getCardInfoListWithSpStatus.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/CardInfoListWithSpStatusEventCallback;)V";
			// A null serviceId gives a zero reference, which Java receives as null; it is deleted
			// in the finally block.
			IntPtr native_serviceId = JNIEnv.NewString (serviceId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_serviceId);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_serviceId);
				global::System.GC.KeepAlive (callback);
			}
		}
	}
}
