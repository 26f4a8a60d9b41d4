using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='LocalPartialCardInfo']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/LocalPartialCardInfo", DoNotGenerateAcw=true)]
	public class LocalPartialCardInfo : global::Java.Lang.Object {
		/// <summary>
		/// Every member call is looked up through this by JNI name and signature, so the class name
		/// must match the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/LocalPartialCardInfo", typeof (LocalPartialCardInfo));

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
		/// No public constructor is declared, so managed code gets instances only by wrapping an
		/// existing Java reference. The transfer value decides who owns it.
		/// </summary>
		protected LocalPartialCardInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='LocalPartialCardInfo']/method[@name='getCardPosition' and count(parameter)=0]"
		public virtual unsafe int CardPosition {
			[Register ("getCardPosition", "()I", "")]
			get {
				// The id is the Java method name, a dot, then its JNI descriptor. A descriptor
				// that differs from the Java method makes the lookup fail when the getter runs.
				const string __id = "getCardPosition.()I";
				// Passes null for the arguments because the getter takes no parameters.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='LocalPartialCardInfo']/method[@name='getCid' and count(parameter)=0]"
		public virtual unsafe string? Cid {
			[Register ("getCid", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCid.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes GetString delete the returned local reference; a Java
				// null comes back as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='LocalPartialCardInfo']/method[@name='getIDm' and count(parameter)=0]"
		public virtual unsafe string? IDm {
			[Register ("getIDm", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getIDm.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='LocalPartialCardInfo']/method[@name='getServiceId' and count(parameter)=0]"
		public virtual unsafe string? ServiceId {
			[Register ("getServiceId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getServiceId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
