/*
 * Exposes a Java card object to managed code through JNI. Each member looks up a Java field or
 * method by name and signature through the shared static _members table and marshals references
 * across the boundary. Calls run both ways: managed callers invoke the Java getCachedCardInfo and
 * enable methods virtually, and the static n_ methods, wrapped on demand by their handler getters,
 * let Java reach managed overrides of the same members. The two protected properties read and
 * write Java instance fields directly rather than going through a getter. Instances are only
 * wrapped from existing Java references through the protected handle constructor; nothing here
 * creates a new Java object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCard']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/CachedCard", DoNotGenerateAcw=true)]
	public class CachedCard : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCard']/field[@name='EXC_INVALID_CALLBACK']"
		[Register ("EXC_INVALID_CALLBACK")]
		public const string ExcInvalidCallback = (string) "The specified Callback is null.";

		/// <summary>
		/// JNI class handle for com/torvaria/mfc/mfi/CachedCard, taken from _members so the Java
		/// class is resolved through the same cached peer type as every call below.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Holds the marshalling wrapper so it is built on first request and the same delegate is
		/// returned afterwards.
		/// </summary>
		static Delegate cb_getCachedCardInfo;
		#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on the CachedCardInfo getter, so the
		/// runtime finds it by this exact name; renaming it breaks that link.
		/// </summary>
		static Delegate GetGetCachedCardInfoHandler ()
		{
			if (cb_getCachedCardInfo == null)
				cb_getCachedCardInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCachedCardInfo);
			return cb_getCachedCardInfo;
		}

		/// <summary>
		/// Java-to-managed entry for getCachedCardInfo. It finds the managed peer for the borrowed
		/// this reference, reads the managed property, which may be an override, and returns a new
		/// local JNI reference for Java to own.
		/// </summary>
		static IntPtr n_GetCachedCardInfo (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the calling JNI frame and must not be
			// released here; the null-forgiving operator assumes a peer exists.
			global::Com.Torvaria.Mfc.Mfi.CachedCard __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CachedCard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CachedCardInfo);
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCard']/field[@name='mCachedCardInfo']"
		[Register ("mCachedCardInfo")]
		protected global::Com.Torvaria.Mfc.Mfi.CachedCardInfo MCachedCardInfo {
			get {
				// The id is the field name followed by its JNI type descriptor, and it must match
				// the Java field exactly or the lookup fails at run time.
				const string __id = "mCachedCardInfo.Lcom/torvaria/mfc/mfi/CachedCardInfo;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef hands the local reference from GetObjectValue to the wrapper,
				// which releases it, so repeated reads do not pile up local references.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CachedCardInfo> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mCachedCardInfo.Lcom/torvaria/mfc/mfi/CachedCardInfo;";
				// A temporary local reference to value, deleted in finally whether or not SetValue
				// throws; the Java field keeps its own reference to the object.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCard']/field[@name='mMfiClientAccess']"
		[Register ("mMfiClientAccess")]
		protected global::Com.Torvaria.Mfc.MfiClientAccess MMfiClientAccess {
			get {
				// Same lookup rule as the other field: name plus exact JNI descriptor.
				const string __id = "mMfiClientAccess.Lcom/torvaria/mfc/MfiClientAccess;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.MfiClientAccess> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mMfiClientAccess.Lcom/torvaria/mfc/MfiClientAccess;";
				// Same pattern as the other setter: the local reference lives only for the
				// duration of the SetValue call.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// One member table per class, bound to this JNI class name and the CachedCard type; every
		/// field and method access in the class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/CachedCard", typeof (CachedCard));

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

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over
		/// javaReference or only borrows it.
		/// </summary>
		protected CachedCard (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCard']/method[@name='getCachedCardInfo' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.CachedCardInfo? CachedCardInfo {
			[Register ("getCachedCardInfo", "()Lcom/torvaria/mfc/mfi/CachedCardInfo;", "GetGetCachedCardInfoHandler")]
			get {
				const string __id = "getCachedCardInfo.()Lcom/torvaria/mfc/mfi/CachedCardInfo;";
				// A virtual invocation, so an override of getCachedCardInfo in a Java subclass
				// runs; the arguments are null because the method takes none.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A null Java result gives a zero handle, which GetObject turns into a null
				// wrapper, matching the nullable return type.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CachedCardInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lazy, build-once delegate cache as cb_getCachedCardInfo, here for enable.
		/// </summary>
		static Delegate cb_enable_Lcom_torvaria_mfc_mfi_CachedCardEnableEventCallback_;
		#pragma warning disable 0169
		static Delegate GetEnable_Lcom_torvaria_mfc_mfi_CachedCardEnableEventCallback_Handler ()
		{
			if (cb_enable_Lcom_torvaria_mfc_mfi_CachedCardEnableEventCallback_ == null)
				cb_enable_Lcom_torvaria_mfc_mfi_CachedCardEnableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Enable_Lcom_torvaria_mfc_mfi_CachedCardEnableEventCallback_);
			return cb_enable_Lcom_torvaria_mfc_mfi_CachedCardEnableEventCallback_;
		}

		/// <summary>
		/// Java-to-managed entry for enable. Both this and the callback are borrowed references, so
		/// neither is transferred, and a Java null callback reaches Enable as null.
		/// </summary>
		static void n_Enable_Lcom_torvaria_mfc_mfi_CachedCardEnableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			global::Com.Torvaria.Mfc.Mfi.CachedCard __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CachedCard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.Enable (callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='CachedCard']/method[@name='enable' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.CachedCardEnableEventCallback']]"
		[Register ("enable", "(Lcom/torvaria/mfc/mfi/CachedCardEnableEventCallback;)V", "GetEnable_Lcom_torvaria_mfc_mfi_CachedCardEnableEventCallback_Handler")]
		public virtual unsafe void Enable (global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback? callback)
		{
			const string __id = "enable.(Lcom/torvaria/mfc/mfi/CachedCardEnableEventCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null callback is passed as a zero handle, which is Java null. Otherwise the
				// cast requires the callback object to derive from Java.Lang.Object so that it has
				// a handle.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback wrapper reachable until the Java call returns, so its handle
				// cannot be finalized while Java is using it.
				global::System.GC.KeepAlive (callback);
			}
		}
	}
}
