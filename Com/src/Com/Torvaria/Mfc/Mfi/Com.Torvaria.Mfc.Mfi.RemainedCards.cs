/*
 * Wraps a Java RemainedCards object so managed code can build one from two CardInfo arrays and an
 * MfiClientAccess, read those arrays back, and start the two upload calls with a callback. Every
 * managed call goes through the shared _members table, which finds the Java method by its
 * name-and-signature id and invokes it on this object's Java handle. The static cb_ and n_ pairs
 * carry calls the other way. When Java calls one of the four registered methods on an object whose
 * managed peer is a subclass, the n_ method finds that peer and calls its virtual member, so
 * managed overrides take effect. Construction must bind the handle before the Java constructor
 * runs.
 */
using System;
using Android.Runtime;
using Java.Interop;

// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='RemainedCards']"
namespace Com.Torvaria.Mfc.Mfi {
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/RemainedCards", DoNotGenerateAcw=true)]
	public class RemainedCards : global::Java.Lang.Object {
		/// <summary>
		/// Peer table bound to the Java class name. It resolves and caches the class and method ids
		/// that every constructor, getter and upload call below uses, and the ManagedPeerType it
		/// reports is the type given here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/RemainedCards", typeof (RemainedCards));

		/// <summary>
		/// JNI handle of the Java class, taken from the same peer table, for code in this assembly
		/// that needs the raw class reference.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers   JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this names the Java class and managed type this wrapper
		/// stands for. The runtime uses them when a managed subclass is involved, to tell calls on
		/// this exact type apart from calls on a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer says whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		protected RemainedCards (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Message text for a null callback. Because it is a const, its value is fixed into any
		/// calling assembly when that assembly is built.
		/// </summary>
		[global::Android.Runtime.Register ("EXC_INVALID_CALLBACK")]
		public const string ExcInvalidCallback = (string) "The specified Callback is null.";

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='RemainedCards']/constructor[@name='RemainedCards' and count(parameter)=3 and parameter[1][@type='com.torvaria.mfc.mfi.CardInfo[]'] and parameter[2][@type='com.torvaria.mfc.mfi.CardInfo[]'] and parameter[3][@type='com.torvaria.mfc.MfiClientAccess']]"
		[Register (".ctor", "([Lcom/torvaria/mfc/mfi/CardInfo;[Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/MfiClientAccess;)V", "")]
		protected unsafe RemainedCards (global::Com.Torvaria.Mfc.Mfi.CardInfo[]? cardInfoListToDelete, global::Com.Torvaria.Mfc.Mfi.CardInfo[]? cardInfoListToDisable, global::Com.Torvaria.Mfc.MfiClientAccess mfiClientAccess) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object already exists for this instance, as when Java
			// itself created it through a subclass, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// Each managed array is copied into a new Java array held as a local reference, and
			// these are released in the finally block.
			IntPtr native_cardInfoListToDelete = JNIEnv.NewArray (cardInfoListToDelete);
			IntPtr native_cardInfoListToDisable = JNIEnv.NewArray (cardInfoListToDisable);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_cardInfoListToDelete);
				__args [1] = new JniArgumentValue (native_cardInfoListToDisable);
				// A null mfiClientAccess is passed as a null Java reference; this wrapper does no
				// check of its own.
				__args [2] = new JniArgumentValue (mfiClientAccess == null ? IntPtr.Zero : ((global::Java.Lang.Object) mfiClientAccess).Handle);
				// StartCreateInstance allocates the Java object for GetType(), so a managed
				// subclass gets its own Java class. SetHandle binds it before FinishCreateInstance
				// runs the Java constructor, so any call the constructor makes back into managed
				// code finds this peer already in place.
				var __r = _members.InstanceMethods.StartCreateInstance ("([Lcom/torvaria/mfc/mfi/CardInfo;[Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/MfiClientAccess;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([Lcom/torvaria/mfc/mfi/CardInfo;[Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/MfiClientAccess;)V", this, __args);
			} finally {
				// The Java array contents are copied back into the caller's array, so element
				// changes made on the Java side during construction show up in managed code. The
				// local reference is then released. Both steps are skipped for a null array.
				if (cardInfoListToDelete != null) {
					JNIEnv.CopyArray (native_cardInfoListToDelete, cardInfoListToDelete);
					JNIEnv.DeleteLocalRef (native_cardInfoListToDelete);
				}
				if (cardInfoListToDisable != null) {
					JNIEnv.CopyArray (native_cardInfoListToDisable, cardInfoListToDisable);
					JNIEnv.DeleteLocalRef (native_cardInfoListToDisable);
				}
				// Only raw handles were passed to Java, so these calls keep the managed arguments,
				// and the Java objects they hold, reachable until the constructor call has
				// returned.
				GC.KeepAlive (cardInfoListToDelete);
				GC.KeepAlive (cardInfoListToDisable);
				GC.KeepAlive (mfiClientAccess);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='RemainedCards']/method[@name='getCardInfoListToDelete' and count(parameter)=0]"
		[Register ("getCardInfoListToDelete", "()[Lcom/torvaria/mfc/mfi/CardInfo;", "GetGetCardInfoListToDeleteHandler")]
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.CardInfo[]? GetCardInfoListToDelete ()
		{
			// The id joins the Java method name and its JNI signature, and the peer table uses it
			// to look up the method once and reuse it.
			const string __id = "getCardInfoListToDelete.()[Lcom/torvaria/mfc/mfi/CardInfo;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray turns the returned Java array into a managed CardInfo array. Because
				// ownership is transferred, it also releases the local reference the array came
				// in.
				return (global::Com.Torvaria.Mfc.Mfi.CardInfo[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Torvaria.Mfc.Mfi.CardInfo));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='RemainedCards']/method[@name='getCardInfoListToDisable' and count(parameter)=0]"
		[Register ("getCardInfoListToDisable", "()[Lcom/torvaria/mfc/mfi/CardInfo;", "GetGetCardInfoListToDisableHandler")]
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.CardInfo[]? GetCardInfoListToDisable ()
		{
			const string __id = "getCardInfoListToDisable.()[Lcom/torvaria/mfc/mfi/CardInfo;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Same conversion as the delete list: a fresh Java call and a new managed array on
				// every call, with nothing cached.
				return (global::Com.Torvaria.Mfc.Mfi.CardInfo[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Torvaria.Mfc.Mfi.CardInfo));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='RemainedCards']/method[@name='uploadCardsToDelete' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.CardsUploadEventCallback']]"
		[Register ("uploadCardsToDelete", "(Lcom/torvaria/mfc/mfi/CardsUploadEventCallback;)V", "GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_Handler")]
		public virtual unsafe void UploadCardsToDelete (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callback)
		{
			const string __id = "uploadCardsToDelete.(Lcom/torvaria/mfc/mfi/CardsUploadEventCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null callback reaches Java as a null reference; this wrapper does no check of
				// its own.
				__args [0] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback's managed wrapper alive until the Java call returns, since
				// only its handle was passed.
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='RemainedCards']/method[@name='uploadCardsToDisable' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.CardsUploadEventCallback']]"
		[Register ("uploadCardsToDisable", "(Lcom/torvaria/mfc/mfi/CardsUploadEventCallback;)V", "GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_Handler")]
		public virtual unsafe void UploadCardsToDisable (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callback)
		{
			const string __id = "uploadCardsToDisable.(Lcom/torvaria/mfc/mfi/CardsUploadEventCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same marshalling as UploadCardsToDelete, but it invokes uploadCardsToDisable.
				__args [0] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of getCardInfoListToDelete. It is created
		/// on first request and reused after that.
		/// </summary>
		static Delegate? cb_getCardInfoListToDelete;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on GetCardInfoListToDelete. The runtime calls it to get
		/// the delegate it binds to the Java method when a managed subclass overrides the getter.
		/// </summary>
		static Delegate GetGetCardInfoListToDeleteHandler ()
		{
			if (cb_getCardInfoListToDelete == null)
				cb_getCardInfoListToDelete = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCardInfoListToDelete);
			return cb_getCardInfoListToDelete;
		}

		/// <summary>
		/// Entry point from Java. The peer lookup uses DoNotTransfer because the reference belongs
		/// to the Java caller, and the managed result is copied into a new Java array returned as a
		/// local reference.
		/// </summary>
		static IntPtr n_GetCardInfoListToDelete (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.RemainedCards> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.GetCardInfoListToDelete ());
		}
#pragma warning restore 0169

		static Delegate? cb_getCardInfoListToDisable;
#pragma warning disable 0169
		static Delegate GetGetCardInfoListToDisableHandler ()
		{
			if (cb_getCardInfoListToDisable == null)
				cb_getCardInfoListToDisable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCardInfoListToDisable);
			return cb_getCardInfoListToDisable;
		}

		/// <summary>
		/// Mirror of n_GetCardInfoListToDelete, returning the disable list.
		/// </summary>
		static IntPtr n_GetCardInfoListToDisable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.RemainedCards> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.GetCardInfoListToDisable ());
		}
#pragma warning restore 0169

		static Delegate? cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_;
#pragma warning disable 0169
		static Delegate GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_Handler ()
		{
			if (cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_ == null)
				cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UploadCardsToDelete_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_);
			return cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_;
		}

		/// <summary>
		/// Both handles stay owned by the Java caller, hence DoNotTransfer. The callback is wrapped
		/// as ICardsUploadEventCallback and passed to the virtual UploadCardsToDelete, so a managed
		/// override receives it.
		/// </summary>
		static void n_UploadCardsToDelete_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.RemainedCards> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.UploadCardsToDelete (__callback);
		}
#pragma warning restore 0169

		static Delegate? cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_;
#pragma warning disable 0169
		static Delegate GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_Handler ()
		{
			if (cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_ == null)
				cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UploadCardsToDisable_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_);
			return cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_;
		}

		/// <summary>
		/// Mirror of the delete path, dispatching to the virtual UploadCardsToDisable.
		/// </summary>
		static void n_UploadCardsToDisable_Lcom_torvaria_mfc_mfi_CardsUploadEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.RemainedCards> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.UploadCardsToDisable (__callback);
		}
#pragma warning restore 0169

	}
}
