using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfo']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/CardInfo", DoNotGenerateAcw=true)]
	public class CardInfo : global::Java.Lang.Object {
		/// <summary>
		/// Each class keeps its own table. CardInfoWithSpStatus declares a separate one, so the
		/// getters here always look up methods on CardInfo's Java class, even when the object is
		/// that subclass.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/CardInfo", typeof (CardInfo));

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
			// The runtime reads ThresholdClass and ThresholdType to tell whether an object is
			// exactly this wrapper type or a managed subclass of it, which affects how calls are
			// dispatched. Both must name this class, not the base.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected CardInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfo']/method[@name='getCardPosition' and count(parameter)=0]"
		public virtual unsafe int CardPosition {
			[Register ("getCardPosition", "()I", "")]
			get {
				// The id is the Java method name and its JNI signature joined by a dot. "()I"
				// means no arguments and a Java int result. A typo here still compiles but fails
				// when the method is first looked up.
				const string __id = "getCardPosition.()I";
				// Invoked virtually, so an override of getCardPosition in a Java subclass is the
				// one that runs. The null argument list matches the empty signature.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfo']/method[@name='getCardStatus' and count(parameter)=0]"
		public virtual unsafe int CardStatus {
			[Register ("getCardStatus", "()I", "")]
			get {
				const string __id = "getCardStatus.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfo']/method[@name='getCid' and count(parameter)=0]"
		public virtual unsafe string? Cid {
			[Register ("getCid", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCid.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef frees the Java local reference once the text is copied out, so
				// __rm must not be used after this line. A Java null comes back as null, hence
				// string?.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfo']/method[@name='isReissuePossibility' and count(parameter)=0]"
		public virtual unsafe bool ReissuePossibility {
			[Register ("isReissuePossibility", "()Z", "")]
			get {
				const string __id = "isReissuePossibility.()Z";
				// "()Z" is a Java boolean result, returned here as bool.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfo']/method[@name='getServiceId' and count(parameter)=0]"
		public virtual unsafe string? ServiceId {
			[Register ("getServiceId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getServiceId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfo']/method[@name='getTask' and count(parameter)=0]"
		public virtual unsafe int Task {
			[Register ("getTask", "()I", "")]
			get {
				const string __id = "getTask.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfo']/method[@name='getWalletAppId' and count(parameter)=0]"
		public virtual unsafe string? WalletAppId {
			[Register ("getWalletAppId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getWalletAppId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
