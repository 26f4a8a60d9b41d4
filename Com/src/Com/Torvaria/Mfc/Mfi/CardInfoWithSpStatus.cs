using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfoWithSpStatus']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/CardInfoWithSpStatus", DoNotGenerateAcw=true)]
	public class CardInfoWithSpStatus : global::Com.Torvaria.Mfc.Mfi.CardInfo {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/CardInfoWithSpStatus", typeof (CardInfoWithSpStatus));

		/// <summary>
		/// Hides CardInfo.class_ref. Reaching this class's handle needs the CardInfoWithSpStatus
		/// qualifier, because the base name yields CardInfo's handle.
		/// </summary>
		internal static new IntPtr class_ref {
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
		/// The handle and ownership go to CardInfo unchanged, so the inherited getters and SpStatus
		/// all act on one Java object.
		/// </summary>
		protected CardInfoWithSpStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CardInfoWithSpStatus']/method[@name='getSpStatus' and count(parameter)=0]"
		public virtual unsafe int SpStatus {
			[Register ("getSpStatus", "()I", "")]
			get {
				const string __id = "getSpStatus.()I";
				// Uses this class's table, unlike the inherited getters, so getSpStatus is looked
				// up on com/torvaria/mfc/mfi/CardInfoWithSpStatus.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
	}
}
