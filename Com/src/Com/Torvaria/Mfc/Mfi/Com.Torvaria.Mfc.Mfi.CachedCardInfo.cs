/*
 * Wraps a Java card-info class that extends CardInfo and adds a cached time value. The public
 * constructor converts its seven strings to Java strings, packs all twelve arguments in the order
 * the Java signature requires, creates the Java object and binds it to this wrapper. CachedTime
 * reads the value back through a virtual Java call, and n_GetCachedTime lets Java reach a managed
 * override of it. All lookups go through this class's static _members table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCardInfo']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/CachedCardInfo", DoNotGenerateAcw=true)]
	public class CachedCardInfo : global::Com.Torvaria.Mfc.Mfi.CardInfo {

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java object and passes the handle and its ownership mode up to
		/// CardInfo.
		/// </summary>
		protected CachedCardInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/CachedCardInfo", typeof (CachedCardInfo));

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

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCardInfo']/constructor[@name='CachedCardInfo' and count(parameter)=12 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='boolean'] and parameter[8][@type='java.lang.String'] and parameter[9][@type='java.lang.String'] and parameter[10][@type='java.lang.String'] and parameter[11][@type='long'] and parameter[12][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IIIZLjava/lang/String;Ljava/lang/String;Ljava/lang/String;JLjava/lang/String;)V", "")]
		public unsafe CachedCardInfo (string? cid, string? serviceId, string? walletAppId, int state, int position, int task, bool reissuePossibility, string? serviceType, string? additionalInfoHash, string? cardCategory, long cachedTime, string? cardType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle was already attached while the base constructor ran, the Java object
			// already exists, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// Each NewString creates a local reference; all seven are released in the finally
			// block below.
			IntPtr native_cid = JNIEnv.NewString (cid);
			IntPtr native_serviceId = JNIEnv.NewString (serviceId);
			IntPtr native_walletAppId = JNIEnv.NewString (walletAppId);
			IntPtr native_serviceType = JNIEnv.NewString (serviceType);
			IntPtr native_additionalInfoHash = JNIEnv.NewString (additionalInfoHash);
			IntPtr native_cardCategory = JNIEnv.NewString (cardCategory);
			IntPtr native_cardType = JNIEnv.NewString (cardType);
			try {
				// Slot order must follow the descriptor: three strings, three ints, a boolean,
				// three strings, a long, then a string. For example, swapping state and position
				// would go unnoticed because both are int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [12];
				__args [0] = new JniArgumentValue (native_cid);
				__args [1] = new JniArgumentValue (native_serviceId);
				__args [2] = new JniArgumentValue (native_walletAppId);
				__args [3] = new JniArgumentValue (state);
				__args [4] = new JniArgumentValue (position);
				__args [5] = new JniArgumentValue (task);
				__args [6] = new JniArgumentValue (reissuePossibility);
				__args [7] = new JniArgumentValue (native_serviceType);
				__args [8] = new JniArgumentValue (native_additionalInfoHash);
				__args [9] = new JniArgumentValue (native_cardCategory);
				__args [10] = new JniArgumentValue (cachedTime);
				__args [11] = new JniArgumentValue (native_cardType);
				// Creation is split into two calls. The handle must be bound through SetHandle
				// between them, because FinishCreateInstance receives this and works through that
				// handle.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IIIZLjava/lang/String;Ljava/lang/String;Ljava/lang/String;JLjava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IIIZLjava/lang/String;Ljava/lang/String;Ljava/lang/String;JLjava/lang/String;)V", this, __args);
			} finally {
				// Runs whether creation succeeded or threw, so none of the seven local string
				// references leaks.
				JNIEnv.DeleteLocalRef (native_cid);
				JNIEnv.DeleteLocalRef (native_serviceId);
				JNIEnv.DeleteLocalRef (native_walletAppId);
				JNIEnv.DeleteLocalRef (native_serviceType);
				JNIEnv.DeleteLocalRef (native_additionalInfoHash);
				JNIEnv.DeleteLocalRef (native_cardCategory);
				JNIEnv.DeleteLocalRef (native_cardType);
			}
		}

		/// <summary>
		/// Holds the marshalling delegate for getCachedTime once it has been built.
		/// </summary>
		static Delegate cb_getCachedTime;
		#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on the CachedTime getter; the runtime finds it
		/// by this name.
		/// </summary>
		static Delegate GetGetCachedTimeHandler ()
		{
			if (cb_getCachedTime == null)
				cb_getCachedTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetCachedTime);
			return cb_getCachedTime;
		}

		/// <summary>
		/// Java-to-managed entry for getCachedTime. It finds the managed peer without taking
		/// ownership of this and returns the long directly, with no reference to manage.
		/// </summary>
		static long n_GetCachedTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.CachedCardInfo __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CachedCardInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CachedTime;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCardInfo']/method[@name='getCachedTime' and count(parameter)=0]"
		public virtual unsafe long CachedTime {
			[Register ("getCachedTime", "()J", "GetGetCachedTimeHandler")]
			get {
				const string __id = "getCachedTime.()J";
				// A virtual call, so a Java override runs. The jlong comes back as a plain value,
				// with no handle to wrap or release.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			}
		}
	}
}
