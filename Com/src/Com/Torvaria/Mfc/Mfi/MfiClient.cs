/*
 * Wraps the Java MfiClient class as a managed Java.Lang.Object subclass, together with copies of
 * its string and int constants. Each Java method is covered by three cooperating members. A public
 * virtual member packs the arguments into a JniArgumentValue block and invokes the Java method
 * through the shared _members table using a "name.signature" id. A static n_ method is what Java
 * calls when a managed subclass overrides that member. A Get...Handler method lazily builds and
 * caches the delegate for that n_ method. Java string and array copies are released in finally
 * blocks, and callbacks are kept reachable until each call returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/MfiClient", DoNotGenerateAcw=true)]
	public class MfiClient : global::Java.Lang.Object {

		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='ACCOUNT_ISSUER_GOOGLE']"
		[Register ("ACCOUNT_ISSUER_GOOGLE")]
		public const string AccountIssuerGoogle = (string) "Google";
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='EXC_INVALID_ACCOUNT_ISSUER']"
		[Register ("EXC_INVALID_ACCOUNT_ISSUER")]
		public const string ExcInvalidAccountIssuer = (string) "The specified AccountIssuer is invalid.";
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='EXC_INVALID_ACCOUNT_NAME']"
		[Register ("EXC_INVALID_ACCOUNT_NAME")]
		public const string ExcInvalidAccountName = (string) "The specified AccountName is null.";
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='EXC_INVALID_ACCOUNT_NAME_EMPTY']"
		[Register ("EXC_INVALID_ACCOUNT_NAME_EMPTY")]
		public const string ExcInvalidAccountNameEmpty = (string) "The specified AccountName is empty.";
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='EXC_INVALID_CALLBACK']"
		[Register ("EXC_INVALID_CALLBACK")]
		public const string ExcInvalidCallback = (string) "The specified Callback is null.";
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='EXC_INVALID_LAYOUT_TYPE']"
		[Register ("EXC_INVALID_LAYOUT_TYPE")]
		public const string ExcInvalidLayoutType = (string) "The specified LayoutType is unexpected value.";
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='EXC_INVALID_LINKAGE_DATA']"
		[Register ("EXC_INVALID_LINKAGE_DATA")]
		public const string ExcInvalidLinkageData = (string) "The specified LinkageData is null or invalid.";
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='EXC_INVALID_SERVICE_ID']"
		[Register ("EXC_INVALID_SERVICE_ID")]
		public const string ExcInvalidServiceId = (string) "The specified ServiceId is null or invalid.";
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='IDENTIFIED_SERVICE_1']"
		[Register ("IDENTIFIED_SERVICE_1")]
		public const int IdentifiedService1 = (int) 1;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='IDENTIFIED_SERVICE_2']"
		[Register ("IDENTIFIED_SERVICE_2")]
		public const int IdentifiedService2 = (int) 2;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='IDENTIFIED_SERVICE_NONE']"
		[Register ("IDENTIFIED_SERVICE_NONE")]
		public const int IdentifiedServiceNone = (int) 0;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='IDENTIFIED_SERVICE_UNKNOWN']"
		[Register ("IDENTIFIED_SERVICE_UNKNOWN")]
		public const int IdentifiedServiceUnknown = (int) -1;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='LAYOUT_TYPE_SIGN_IN_ONLY']"
		[Register ("LAYOUT_TYPE_SIGN_IN_ONLY")]
		public const int LayoutTypeSignInOnly = (int) 3;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='LAYOUT_TYPE_SIGN_IN_WITH_TERMS']"
		[Register ("LAYOUT_TYPE_SIGN_IN_WITH_TERMS")]
		public const int LayoutTypeSignInWithTerms = (int) 1;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='LAYOUT_TYPE_SKIPPABLE_SIGN_IN']"
		[Register ("LAYOUT_TYPE_SKIPPABLE_SIGN_IN")]
		public const int LayoutTypeSkippableSignIn = (int) 2;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='SLOT_STATUS_EMPTY']"
		[Register ("SLOT_STATUS_EMPTY")]
		public const int SlotStatusEmpty = (int) 0;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='SLOT_STATUS_INSUFFICIENT_ALLOCATED_FREE_SPACE']"
		[Register ("SLOT_STATUS_INSUFFICIENT_ALLOCATED_FREE_SPACE")]
		public const int SlotStatusInsufficientAllocatedFreeSpace = (int) 2;
		// Metadata.xml XPath constant reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constant[@name='SLOT_STATUS_NOT_EMPTY']"
		[Register ("SLOT_STATUS_NOT_EMPTY")]
		public const int SlotStatusNotEmpty = (int) 1;

		/// <summary>
		/// The one member table shared by every instance and static helper in this class. It
		/// resolves the Java class by its JNI name and caches each method ID the first time its id
		/// string is used. Every __id constant below must therefore match the Java method's exact
		/// name and JNI signature, or the lookup fails on the first call to that member. Passing
		/// typeof (MfiClient) records the managed type that the invoke helpers compare against an
		/// instance's runtime type when they choose virtual or non-virtual dispatch.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/MfiClient", typeof (MfiClient));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the peer type cached in _members, so it
		/// names the same class that every method call below resolves against.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object machinery this class's member table, so lookups made
		/// through the base type resolve against the Java MfiClient class and not a parent class.
		/// The two attributes only hide the property from debuggers and editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the runtime's JNIEnv-based call helpers which Java
		/// class and managed type this wrapper stops at when they decide between a virtual and a
		/// non-virtual Java call. It reads from _members so it agrees with the calls made through
		/// InstanceMethods.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the managed type _members was built for. An instance whose runtime type is a
		/// subclass of this type is treated as a managed subclass with its own overrides.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java MfiClient that already exists, such as one handed
		/// over from Java. transfer says whether this wrapper takes over the given reference or
		/// leaves it with the caller. No Java constructor runs on this path, so the Java object
		/// keeps whatever state it already has.
		/// </summary>
		protected MfiClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/constructor[@name='MfiClient' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.MfiClientAccess']]"
		[Register (".ctor", "(Lcom/torvaria/mfc/MfiClientAccess;)V", "")]
		public unsafe MfiClient (global::Com.Torvaria.Mfc.MfiClientAccess? mfiClientAccess) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor: one MfiClientAccess argument and a void
			// return. It is the key that both StartCreateInstance and FinishCreateInstance use to
			// find the constructor.
			const string __id = "(Lcom/torvaria/mfc/MfiClientAccess;)V";

			// A non-zero handle at this point means the Java object already exists and this
			// managed peer is being attached to it, for instance when Java code created an
			// instance of a managed subclass. Returning early keeps a second Java object from
			// being created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// The one-slot argument block lives on the stack for this call only. A null
				// mfiClientAccess is sent as a zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((mfiClientAccess == null) ? IntPtr.Zero : mfiClientAccess.Handle);
				// Creation runs in three ordered steps. StartCreateInstance produces the Java
				// object for the runtime type, so a managed subclass gets its own Java
				// counterpart. SetHandle then takes ownership of the returned local reference.
				// Finally, FinishCreateInstance completes construction with the same arguments.
				// The peer holds its handle before the last step, so Java code that calls back
				// into overridden members during construction can find this managed object.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Java was given only the handle of mfiClientAccess, so the managed object is kept
				// reachable until the constructor call has returned. Without this it could be
				// collected, and its Java reference released, while the call is still running.
				global::System.GC.KeepAlive (mfiClientAccess);
			}
		}

		/// <summary>
		/// Cached delegate for n_GetCurrentAccountHash. It stays null until the runtime first asks
		/// for the handler, and later requests reuse it. Every cb_ field below follows this same
		/// pattern for its own n_ method.
		/// </summary>
		static Delegate? cb_getCurrentAccountHash;
#pragma warning disable 0169
		/// <summary>
		/// This method is named as the third argument of the Register attribute on
		/// CurrentAccountHash, so the runtime calls it when it registers native methods for a
		/// managed subclass that overrides the property. CreateDelegate wraps
		/// n_GetCurrentAccountHash so that a managed exception thrown inside it is handed to the
		/// runtime at the JNI boundary instead of unwinding through Java frames. The null check
		/// takes no lock, so two threads can each build a delegate, and both delegates call the
		/// same method.
		/// </summary>
		static Delegate GetGetCurrentAccountHashHandler ()
		{
			if (cb_getCurrentAccountHash is null)
				cb_getCurrentAccountHash = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentAccountHash);
			return cb_getCurrentAccountHash;
		}

		/// <summary>
		/// Java enters here when getCurrentAccountHash is called on an object whose managed class
		/// overrides CurrentAccountHash. native__this is borrowed (DoNotTransfer) and mapped back
		/// to the existing managed peer. The override's string is returned as a new Java String
		/// local reference, or as a zero handle for null, and the Java caller takes that reference.
		/// </summary>
		static IntPtr n_GetCurrentAccountHash (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CurrentAccountHash);
		}
#pragma warning restore 0169

		public unsafe virtual string? CurrentAccountHash {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getCurrentAccountHash' and count(parameter)=0]"
			[Register ("getCurrentAccountHash", "()Ljava/lang/String;", "GetGetCurrentAccountHashHandler")]
			get {
				const string __id = "getCurrentAccountHash.()Ljava/lang/String;";
				// When this object is exactly MfiClient, the Java method is dispatched virtually.
				// When it is a managed subclass, the runtime calls MfiClient's Java method
				// non-virtually, so an override that calls base.CurrentAccountHash reaches Java
				// instead of looping back into itself. Every Invoke* call in this class works this
				// way.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString read the returned Java string and then free its
				// local reference. A null Java string comes back as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for n_GetSeInformation, filled on first request by
		/// GetGetSeInformationHandler.
		/// </summary>
		static Delegate? cb_getSeInformation;
#pragma warning disable 0169
		static Delegate GetGetSeInformationHandler ()
		{
			if (cb_getSeInformation is null)
				cb_getSeInformation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSeInformation);
			return cb_getSeInformation;
		}

		static IntPtr n_GetSeInformation (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the SeInfo object returned by
			// the override, or zero when the override returns null.
			return JNIEnv.ToLocalJniHandle (__this.SeInformation);
		}
#pragma warning restore 0169

		public unsafe virtual global::Com.Torvaria.Mfc.Mfi.SeInfo? SeInformation {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getSeInformation' and count(parameter)=0]"
			[Register ("getSeInformation", "()Lcom/torvaria/mfc/mfi/SeInfo;", "GetGetSeInformationHandler")]
			get {
				const string __id = "getSeInformation.()Lcom/torvaria/mfc/mfi/SeInfo;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject wraps the returned reference as an SeInfo, reusing the managed peer
				// already registered for that Java object if there is one, and takes over the
				// local reference. A null Java result stays null.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.SeInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getUnsupportMfiService1CardPosition;
#pragma warning disable 0169
		static Delegate GetGetUnsupportMfiService1CardPositionHandler ()
		{
			if (cb_getUnsupportMfiService1CardPosition is null)
				cb_getUnsupportMfiService1CardPosition = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetUnsupportMfiService1CardPosition);
			return cb_getUnsupportMfiService1CardPosition;
		}

		/// <summary>
		/// The int from the override goes back to Java unchanged. Primitives need no reference
		/// handling, so nothing is created or freed here.
		/// </summary>
		static int n_GetUnsupportMfiService1CardPosition (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UnsupportMfiService1CardPosition;
		}
#pragma warning restore 0169

		public unsafe virtual int UnsupportMfiService1CardPosition {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getUnsupportMfiService1CardPosition' and count(parameter)=0]"
			[Register ("getUnsupportMfiService1CardPosition", "()I", "GetGetUnsupportMfiService1CardPositionHandler")]
			get {
				const string __id = "getUnsupportMfiService1CardPosition.()I";
				// InvokeVirtualInt32Method returns the Java int directly. There is no object
				// reference to release, so this getter has no cleanup step. No argument block is
				// passed because the Java getter takes none.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_cancelCardOperation;
#pragma warning disable 0169
		static Delegate GetCancelCardOperationHandler ()
		{
			if (cb_cancelCardOperation is null)
				cb_cancelCardOperation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CancelCardOperation);
			return cb_cancelCardOperation;
		}

		/// <summary>
		/// Java's cancelCardOperation lands here for a managed subclass that overrides
		/// CancelCardOperation. The borrowed this reference is mapped to its peer and the override
		/// runs. There is no result to convert.
		/// </summary>
		static void n_CancelCardOperation (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CancelCardOperation ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='cancelCardOperation' and count(parameter)=0]"
		[Register ("cancelCardOperation", "()V", "GetCancelCardOperationHandler")]
		public unsafe virtual void CancelCardOperation ()
		{
			const string __id = "cancelCardOperation.()V";
			try {
				// The argument block is null because the Java method takes no parameters. Any Java
				// exception raised by the call surfaces as a managed exception here.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_cancelMfiOffline;
#pragma warning disable 0169
		static Delegate GetCancelMfiOfflineHandler ()
		{
			if (cb_cancelMfiOffline is null)
				cb_cancelMfiOffline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CancelMfiOffline);
			return cb_cancelMfiOffline;
		}

		/// <summary>
		/// Native entry for an overriding subclass. It resolves the peer from the borrowed
		/// reference and runs the managed CancelMfiOffline.
		/// </summary>
		static void n_CancelMfiOffline (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CancelMfiOffline ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='cancelMfiOffline' and count(parameter)=0]"
		[Register ("cancelMfiOffline", "()V", "GetCancelMfiOfflineHandler")]
		public unsafe virtual void CancelMfiOffline ()
		{
			const string __id = "cancelMfiOffline.()V";
			try {
				// Same no-argument, void call pattern as CancelCardOperation, this time for Java
				// cancelMfiOffline.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_clearMfiAccount;
#pragma warning disable 0169
		static Delegate GetClearMfiAccountHandler ()
		{
			if (cb_clearMfiAccount is null)
				cb_clearMfiAccount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearMfiAccount);
			return cb_clearMfiAccount;
		}

		/// <summary>
		/// Runs the managed ClearMfiAccount override when Java calls clearMfiAccount on a subclass
		/// instance. The peer is looked up without taking over the reference.
		/// </summary>
		static void n_ClearMfiAccount (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearMfiAccount ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='clearMfiAccount' and count(parameter)=0]"
		[Register ("clearMfiAccount", "()V", "GetClearMfiAccountHandler")]
		public unsafe virtual void ClearMfiAccount ()
		{
			const string __id = "clearMfiAccount.()V";
			try {
				// No arguments and no result. Only Java side effects come from this call.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardDeleteEventCallback_;
#pragma warning disable 0169
		static Delegate GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardDeleteEventCallback_Handler ()
		{
			if (cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardDeleteEventCallback_ is null)
				cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardDeleteEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_DeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardDeleteEventCallback_);
			return cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardDeleteEventCallback_;
		}

		/// <summary>
		/// Native entry for Java deleteUnsupportMfiService1Card on an overriding subclass. It
		/// receives the receiver, a string and a callback, all as borrowed references.
		/// </summary>
		static void n_DeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_linkageData, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both argument references belong to the Java caller (DoNotTransfer). The string is
			// copied into a managed string, with null staying null. The callback is resolved to
			// its managed peer, or wrapped, as IUnsupportMfiService1CardDeleteEventCallback.
			string? linkageData = JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.DeleteUnsupportMfiService1Card (linkageData, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='deleteUnsupportMfiService1Card' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.torvaria.mfc.mfi.UnsupportMfiService1CardDeleteEventCallback']]"
		[Register ("deleteUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/UnsupportMfiService1CardDeleteEventCallback;)V", "GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardDeleteEventCallback_Handler")]
		public unsafe virtual void DeleteUnsupportMfiService1Card (string? linkageData, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback? callback)
		{
			const string __id = "deleteUnsupportMfiService1Card.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/UnsupportMfiService1CardDeleteEventCallback;)V";
			// The Java copy of linkageData is made before the try block so that the finally block
			// can delete it on every exit path. A null linkageData gives a zero handle, so Java
			// receives null.
			var native_linkageData = JNIEnv.NewString (linkageData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_linkageData);
				// The callback is cast to Java.Lang.Object to reach its handle. An implementation
				// of the interface that does not derive from Java.Lang.Object therefore throws
				// InvalidCastException here, before Java is called. The finally block still frees
				// the string in that case.
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the local reference immediately instead of waiting for the JNI frame to
				// end. A thread that makes many calls without returning to Java would otherwise
				// keep piling up local references.
				JNIEnv.DeleteLocalRef (native_linkageData);
				// Java was given only the callback's handle, so the managed object is kept
				// reachable until the call has returned.
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_existEmptySlot;
#pragma warning disable 0169
		static Delegate GetExistEmptySlotHandler ()
		{
			if (cb_existEmptySlot is null)
				cb_existEmptySlot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ExistEmptySlot);
			return cb_existEmptySlot;
		}

		static int n_ExistEmptySlot (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the override's int to Java unchanged, with no mapping onto any constant.
			return __this.ExistEmptySlot ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='existEmptySlot' and count(parameter)=0]"
		[Register ("existEmptySlot", "()I", "GetExistEmptySlotHandler")]
		public unsafe virtual int ExistEmptySlot ()
		{
			const string __id = "existEmptySlot.()I";
			try {
				 		// Java's int comes back as is. This wrapper does not translate it into the
				 		// SlotStatus constants or check its range, so any int Java returns reaches
				 		// the caller.
				 		var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_existService;
#pragma warning disable 0169
		static Delegate GetExistServiceHandler ()
		{
			if (cb_existService is null)
				cb_existService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ExistService);
			return cb_existService;
		}

		/// <summary>
		/// The override's bool is returned to Java, where it arrives as a JNI boolean.
		/// </summary>
		static bool n_ExistService (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ExistService ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='existService' and count(parameter)=0]"
		[Register ("existService", "()Z", "GetExistServiceHandler")]
		public unsafe virtual bool ExistService ()
		{
			const string __id = "existService.()Z";
			try {
				 		// InvokeVirtualBooleanMethod converts the JNI boolean into a bool. Nothing
				 		// needs releasing afterwards.
				 		var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardExistEventCallback_;
#pragma warning disable 0169
		static Delegate GetExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardExistEventCallback_Handler ()
		{
			if (cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardExistEventCallback_ is null)
				cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardExistEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardExistEventCallback_);
			return cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardExistEventCallback_;
		}

		/// <summary>
		/// Native entry for Java existUnsupportMfiService1Card. It unpacks serviceId and the
		/// exist-event callback from borrowed references, exactly as the delete entry does.
		/// </summary>
		static void n_ExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardExistEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceId, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? serviceId = JNIEnv.GetString (native_serviceId, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.ExistUnsupportMfiService1Card (serviceId, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='existUnsupportMfiService1Card' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.torvaria.mfc.mfi.UnsupportMfiService1CardExistEventCallback']]"
		[Register ("existUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/UnsupportMfiService1CardExistEventCallback;)V", "GetExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_UnsupportMfiService1CardExistEventCallback_Handler")]
		public unsafe virtual void ExistUnsupportMfiService1Card (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback? callback)
		{
			const string __id = "existUnsupportMfiService1Card.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/UnsupportMfiService1CardExistEventCallback;)V";
			// Uses the same marshalling as DeleteUnsupportMfiService1Card. The Java string is
			// created before try and deleted in finally, and a null serviceId reaches Java as
			// null. Only the callback's interface type differs.
			var native_serviceId = JNIEnv.NewString (serviceId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_serviceId);
				// A null callback becomes a zero handle. Any other callback must derive from
				// Java.Lang.Object for the cast to succeed.
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_serviceId);
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_finish;
#pragma warning disable 0169
		static Delegate GetFinishHandler ()
		{
			if (cb_finish is null)
				cb_finish = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Finish);
			return cb_finish;
		}

		static void n_Finish (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Runs the managed Finish override when Java calls finish on a subclass instance.
			__this.Finish ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='finish' and count(parameter)=0]"
		[Register ("finish", "()V", "GetFinishHandler")]
		public unsafe virtual void Finish ()
		{
			const string __id = "finish.()V";
			try {
				// A void call with no arguments. Any Java exception surfaces here as a managed
				// exception.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_getCachedCardList_Lcom_torvaria_mfc_mfi_CachedCardListEventCallback_;
#pragma warning disable 0169
		static Delegate GetGetCachedCardList_Lcom_torvaria_mfc_mfi_CachedCardListEventCallback_Handler ()
		{
			if (cb_getCachedCardList_Lcom_torvaria_mfc_mfi_CachedCardListEventCallback_ is null)
				cb_getCachedCardList_Lcom_torvaria_mfc_mfi_CachedCardListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GetCachedCardList_Lcom_torvaria_mfc_mfi_CachedCardListEventCallback_);
			return cb_getCachedCardList_Lcom_torvaria_mfc_mfi_CachedCardListEventCallback_;
		}

		static void n_GetCachedCardList_Lcom_torvaria_mfc_mfi_CachedCardListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback reference is borrowed from Java and resolved to an
			// ICachedCardListEventCallback peer before the override runs.
			global::Com.Torvaria.Mfc.Mfi.ICachedCardListEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICachedCardListEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.GetCachedCardList (callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getCachedCardList' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.CachedCardListEventCallback']]"
		[Register ("getCachedCardList", "(Lcom/torvaria/mfc/mfi/CachedCardListEventCallback;)V", "GetGetCachedCardList_Lcom_torvaria_mfc_mfi_CachedCardListEventCallback_Handler")]
		public unsafe virtual void GetCachedCardList (global::Com.Torvaria.Mfc.Mfi.ICachedCardListEventCallback? callback)
		{
			const string __id = "getCachedCardList.(Lcom/torvaria/mfc/mfi/CachedCardListEventCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The call takes only the callback. A null callback is passed to Java as a zero
				// handle, and this wrapper makes no check of its own.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback reachable until Java returns, because only its handle crossed
				// into Java.
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_getGoogleTos_ILcom_torvaria_mfc_mfi_GoogleTosGetEventCallback_;
#pragma warning disable 0169
		static Delegate GetGetGoogleTos_ILcom_torvaria_mfc_mfi_GoogleTosGetEventCallback_Handler ()
		{
			if (cb_getGoogleTos_ILcom_torvaria_mfc_mfi_GoogleTosGetEventCallback_ is null)
				cb_getGoogleTos_ILcom_torvaria_mfc_mfi_GoogleTosGetEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_GetGoogleTos_ILcom_torvaria_mfc_mfi_GoogleTosGetEventCallback_);
			return cb_getGoogleTos_ILcom_torvaria_mfc_mfi_GoogleTosGetEventCallback_;
		}

		/// <summary>
		/// The int code arrives as a plain JNI int and needs no conversion. Only the callback
		/// reference is resolved, from a borrowed handle.
		/// </summary>
		static void n_GetGoogleTos_ILcom_torvaria_mfc_mfi_GoogleTosGetEventCallback_ (IntPtr jnienv, IntPtr native__this, int code, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.GetGoogleTos (code, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getGoogleTos' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.torvaria.mfc.mfi.GoogleTosGetEventCallback']]"
		[Register ("getGoogleTos", "(ILcom/torvaria/mfc/mfi/GoogleTosGetEventCallback;)V", "GetGetGoogleTos_ILcom_torvaria_mfc_mfi_GoogleTosGetEventCallback_Handler")]
		public unsafe virtual void GetGoogleTos (int code, global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback? callback)
		{
			const string __id = "getGoogleTos.(ILcom/torvaria/mfc/mfi/GoogleTosGetEventCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (code);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_getLocalCidList;
#pragma warning disable 0169
		static Delegate GetGetLocalCidListHandler ()
		{
			if (cb_getLocalCidList is null)
				cb_getLocalCidList = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocalCidList);
			return cb_getLocalCidList;
		}

		static IntPtr n_GetLocalCidList (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.NewArray builds a new Java String[] from the array the override returns, and
			// Java takes over the returned local reference.
			return JNIEnv.NewArray (__this.GetLocalCidList ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getLocalCidList' and count(parameter)=0]"
		[Register ("getLocalCidList", "()[Ljava/lang/String;", "GetGetLocalCidListHandler")]
		public unsafe virtual string?[]? GetLocalCidList ()
		{
			const string __id = "getLocalCidList.()[Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray copies the returned Java String[] into a new managed string array and frees
			// the local reference. Later changes to either array are not seen by the other.
			return (string?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static Delegate? cb_getLocalPartialCardInfoList_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetLocalPartialCardInfoList_Ljava_lang_String_Handler ()
		{
			if (cb_getLocalPartialCardInfoList_Ljava_lang_String_ is null)
				cb_getLocalPartialCardInfoList_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetLocalPartialCardInfoList_Ljava_lang_String_);
			return cb_getLocalPartialCardInfoList_Ljava_lang_String_;
		}

		/// <summary>
		/// Native entry for the single-string overload. The borrowed serviceId is copied into a
		/// managed string before the override runs.
		/// </summary>
		static IntPtr n_GetLocalPartialCardInfoList_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceId)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? serviceId = JNIEnv.GetString (native_serviceId, JniHandleOwnership.DoNotTransfer);
			// The override's LocalPartialCardInfo array is converted into a new Java array, whose
			// elements are the Java objects behind each managed peer.
			IntPtr __ret = JNIEnv.NewArray (__this.GetLocalPartialCardInfoList (serviceId));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getLocalPartialCardInfoList' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getLocalPartialCardInfoList", "(Ljava/lang/String;)[Lcom/torvaria/mfc/mfi/LocalPartialCardInfo;", "GetGetLocalPartialCardInfoList_Ljava_lang_String_Handler")]
		public unsafe virtual global::Com.Torvaria.Mfc.Mfi.LocalPartialCardInfo[]? GetLocalPartialCardInfoList (string? serviceId)
		{
			const string __id = "getLocalPartialCardInfoList.(Ljava/lang/String;)[Lcom/torvaria/mfc/mfi/LocalPartialCardInfo;";
			// As with the other string parameters, the Java string is made before try so that
			// finally can always delete it, and a null serviceId reaches Java as null.
			var native_serviceId = JNIEnv.NewString (serviceId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_serviceId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetArray builds a new managed LocalPartialCardInfo array, wrapping each element
				// of the Java array as a peer, and frees the returned local reference.
				return (global::Com.Torvaria.Mfc.Mfi.LocalPartialCardInfo[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Torvaria.Mfc.Mfi.LocalPartialCardInfo));
			} finally {
				JNIEnv.DeleteLocalRef (native_serviceId);
			}
		}

		/// <summary>
		/// Cached delegate for the String[] overload of getLocalPartialCardInfoList. It has its own
		/// field because it has a different JNI signature from the single-string overload.
		/// </summary>
		static Delegate? cb_getLocalPartialCardInfoList_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetLocalPartialCardInfoList_arrayLjava_lang_String_Handler ()
		{
			if (cb_getLocalPartialCardInfoList_arrayLjava_lang_String_ is null)
				cb_getLocalPartialCardInfoList_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetLocalPartialCardInfoList_arrayLjava_lang_String_);
			return cb_getLocalPartialCardInfoList_arrayLjava_lang_String_;
		}

		static IntPtr n_GetLocalPartialCardInfoList_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceIdList)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java array is copied into a managed string array so that the override works with
			// plain strings. A null Java array becomes null.
			string?[]? serviceIdList = (string?[]?) JNIEnv.GetArray (native_serviceIdList, JniHandleOwnership.DoNotTransfer, typeof (string));
			// The dictionary returned by the override is turned into a java.util.Map local
			// reference for the Java caller.
			IntPtr __ret = global::Android.Runtime.JavaDictionary<string, global::Com.Torvaria.Mfc.Mfi.LocalPartialCardInfo[]>.ToLocalJniHandle (__this.GetLocalPartialCardInfoList (serviceIdList));
			// Any writes the override made to elements of serviceIdList are copied back into the
			// Java array. A Java caller therefore sees those changes as if the array had been
			// shared. When the array is null there is nothing to copy back.
			if (serviceIdList != null)
				JNIEnv.CopyArray (serviceIdList, native_serviceIdList);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getLocalPartialCardInfoList' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("getLocalPartialCardInfoList", "([Ljava/lang/String;)Ljava/util/Map;", "GetGetLocalPartialCardInfoList_arrayLjava_lang_String_Handler")]
		public unsafe virtual global::System.Collections.Generic.IDictionary<string, global::Com.Torvaria.Mfc.Mfi.LocalPartialCardInfo[]?>? GetLocalPartialCardInfoList (string?[]? serviceIdList)
		{
			const string __id = "getLocalPartialCardInfoList.([Ljava/lang/String;)Ljava/util/Map;";
			// NewArray creates a Java String[] copy of serviceIdList. Java reads and may change
			// that copy, not the managed array.
			var native_serviceIdList = JNIEnv.NewArray (serviceIdList);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_serviceIdList);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// FromJniHandle wraps the returned java.util.Map as a dictionary that reads
				// through to the Java map, and takes over the local reference. A null map yields
				// null.
				return global::Android.Runtime.JavaDictionary<string, global::Com.Torvaria.Mfc.Mfi.LocalPartialCardInfo[]>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies back any changes Java made to the array's elements into the caller's
				// array, then frees the Java array. Both steps happen only when an array was
				// passed, because a null serviceIdList produced no Java array to copy from.
				if (serviceIdList != null) {
					JNIEnv.CopyArray (native_serviceIdList, serviceIdList);
					JNIEnv.DeleteLocalRef (native_serviceIdList);
				}
				// Keeps the managed array reachable until after the copy-back above.
				GC.KeepAlive (serviceIdList);
			}
		}

		static Delegate? cb_getMfiTosData_ILcom_torvaria_mfc_mfi_MfiTosDataGetEventCallback_;
#pragma warning disable 0169
		static Delegate GetGetMfiTosData_ILcom_torvaria_mfc_mfi_MfiTosDataGetEventCallback_Handler ()
		{
			if (cb_getMfiTosData_ILcom_torvaria_mfc_mfi_MfiTosDataGetEventCallback_ is null)
				cb_getMfiTosData_ILcom_torvaria_mfc_mfi_MfiTosDataGetEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_GetMfiTosData_ILcom_torvaria_mfc_mfi_MfiTosDataGetEventCallback_);
			return cb_getMfiTosData_ILcom_torvaria_mfc_mfi_MfiTosDataGetEventCallback_;
		}

		static void n_GetMfiTosData_ILcom_torvaria_mfc_mfi_MfiTosDataGetEventCallback_ (IntPtr jnienv, IntPtr native__this, int code, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			// The code and the MfiTosDataGetEventCallback peer are passed unchanged to the managed
			// override.
			__this.GetMfiTosData (code, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='getMfiTosData' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.torvaria.mfc.mfi.MfiTosDataGetEventCallback']]"
		[Register ("getMfiTosData", "(ILcom/torvaria/mfc/mfi/MfiTosDataGetEventCallback;)V", "GetGetMfiTosData_ILcom_torvaria_mfc_mfi_MfiTosDataGetEventCallback_Handler")]
		public unsafe virtual void GetMfiTosData (int code, global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback? callback)
		{
			const string __id = "getMfiTosData.(ILcom/torvaria/mfc/mfi/MfiTosDataGetEventCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (code);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_identifyService;
#pragma warning disable 0169
		static Delegate GetIdentifyServiceHandler ()
		{
			if (cb_identifyService is null)
				cb_identifyService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_IdentifyService);
			return cb_identifyService;
		}

		static int n_IdentifyService (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The override's int is returned to Java unchanged.
			return __this.IdentifyService ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='identifyService' and count(parameter)=0]"
		[Register ("identifyService", "()I", "GetIdentifyServiceHandler")]
		public unsafe virtual int IdentifyService ()
		{
			const string __id = "identifyService.()I";
			try {
				 		// Returns Java's int as is. Nothing here maps it onto the
				 		// IdentifiedService constants (-1, 0, 1 and 2), so any other int Java
				 		// returns also reaches the caller.
				 		var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_isLoginedAccount_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetIsLoginedAccount_Ljava_lang_String_Handler ()
		{
			if (cb_isLoginedAccount_Ljava_lang_String_ is null)
				cb_isLoginedAccount_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_IsLoginedAccount_Ljava_lang_String_);
			return cb_isLoginedAccount_Ljava_lang_String_;
		}

		static bool n_IsLoginedAccount_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountName)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
			// accountName is copied from the borrowed Java string, with null staying null, and the
			// override's bool goes back to Java.
			bool __ret = __this.IsLoginedAccount (accountName);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='isLoginedAccount' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isLoginedAccount", "(Ljava/lang/String;)Z", "GetIsLoginedAccount_Ljava_lang_String_Handler")]
		public unsafe virtual bool IsLoginedAccount (string? accountName)
		{
			const string __id = "isLoginedAccount.(Ljava/lang/String;)Z";
			// A null accountName reaches Java as null. This wrapper does not check for null or
			// empty names.
			var native_accountName = JNIEnv.NewString (accountName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_accountName);
				// The bool is read before finally deletes the Java string, which the call no
				// longer needs by then.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_accountName);
			}
		}

		static Delegate? cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_ServerOperationEventCallback_;
#pragma warning disable 0169
		static Delegate GetProvisionServerOperation_Lcom_torvaria_mfc_mfi_ServerOperationEventCallback_Handler ()
		{
			if (cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_ServerOperationEventCallback_ is null)
				cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_ServerOperationEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ProvisionServerOperation_Lcom_torvaria_mfc_mfi_ServerOperationEventCallback_);
			return cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_ServerOperationEventCallback_;
		}

		static void n_ProvisionServerOperation_Lcom_torvaria_mfc_mfi_ServerOperationEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The borrowed callback reference is resolved to a _ServerOperationEventCallback peer,
			// the type this class uses for the server-operation callback.
			global::Com.Torvaria.Mfc.Mfi._ServerOperationEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi._ServerOperationEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.ProvisionServerOperation (callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='provisionServerOperation' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.ServerOperationEventCallback']]"
		[Register ("provisionServerOperation", "(Lcom/torvaria/mfc/mfi/ServerOperationEventCallback;)V", "GetProvisionServerOperation_Lcom_torvaria_mfc_mfi_ServerOperationEventCallback_Handler")]
		public unsafe virtual void ProvisionServerOperation (global::Com.Torvaria.Mfc.Mfi._ServerOperationEventCallback? callback)
		{
			const string __id = "provisionServerOperation.(Lcom/torvaria/mfc/mfi/ServerOperationEventCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The callback is the only argument. Its handle is passed, or zero for null.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback reachable while Java runs provisionServerOperation, because
				// Java was given only its handle.
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_setMfiTosAgreement_I;
#pragma warning disable 0169
		static Delegate GetSetMfiTosAgreement_IHandler ()
		{
			if (cb_setMfiTosAgreement_I is null)
				cb_setMfiTosAgreement_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMfiTosAgreement_I);
			return cb_setMfiTosAgreement_I;
		}

		static void n_SetMfiTosAgreement_I (IntPtr jnienv, IntPtr native__this, int code)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int code goes to the managed override unchanged. There is no return value.
			__this.SetMfiTosAgreement (code);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='setMfiTosAgreement' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMfiTosAgreement", "(I)V", "GetSetMfiTosAgreement_IHandler")]
		public unsafe virtual void SetMfiTosAgreement (int code)
		{
			const string __id = "setMfiTosAgreement.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// code is the only argument. It is sent as a JNI int with no validation here, and
				// nothing needs releasing afterwards.
				__args [0] = new JniArgumentValue (code);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the six-argument silentStart that takes two booleans. Each
		/// silentStart overload has its own cb_ field and handler, because the runtime registers
		/// each JNI signature separately.
		/// </summary>
		static Delegate? cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_;
#pragma warning disable 0169
		static Delegate GetSilentStart_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_Handler ()
		{
			if (cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ is null)
				cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZZIL_V) n_SilentStart_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_);
			return cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_;
		}

		/// <summary>
		/// Native entry for silentStart(String, String, boolean, boolean, int, admin callback).
		/// Both strings are copied from borrowed references, and the booleans and int arrive as
		/// plain values.
		/// </summary>
		static void n_SilentStart_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, bool login, bool skipCheckChipInitialized, int code, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? accountIssuer = JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
			string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.SilentStart (accountIssuer, accountName, login, skipCheckChipInitialized, code, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='silentStart' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean'] and parameter[5][@type='int'] and parameter[6][@type='com.torvaria.mfc.mfi.SilentStartForMfiAdminEventCallback']]"
		[Register ("silentStart", "(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback;)V", "GetSilentStart_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_Handler")]
		public unsafe virtual void SilentStart (string? accountIssuer, string? accountName, bool login, bool skipCheckChipInitialized, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback)
		{
			const string __id = "silentStart.(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback;)V";
			// Both Java strings are created before the try block so that finally can delete each
			// one. Null arguments become zero handles and reach Java as null.
			var native_accountIssuer = JNIEnv.NewString (accountIssuer);
			var native_accountName = JNIEnv.NewString (accountName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_accountIssuer);
				__args [1] = new JniArgumentValue (native_accountName);
				// The slots follow the Java signature order: String, String, boolean, boolean,
				// int, callback. Swapping login and skipCheckChipInitialized at a call site still
				// compiles, but each value then goes to the other Java parameter.
				__args [2] = new JniArgumentValue (login);
				__args [3] = new JniArgumentValue (skipCheckChipInitialized);
				__args [4] = new JniArgumentValue (code);
				__args [5] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both string references are freed whether the call returns or throws. The
				// callback is kept alive until this point.
				JNIEnv.DeleteLocalRef (native_accountIssuer);
				JNIEnv.DeleteLocalRef (native_accountName);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cached delegate for the five-argument silentStart(String, String, boolean, int, admin
		/// callback).
		/// </summary>
		static Delegate? cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_;
#pragma warning disable 0169
		static Delegate GetSilentStart_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_Handler ()
		{
			if (cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ is null)
				cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZIL_V) n_SilentStart_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_);
			return cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_;
		}

		static void n_SilentStart_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, bool login, int code, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? accountIssuer = JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
			string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			// Forwards to the five-argument managed overload. C# picks that overload from the
			// argument count and types: bool then int, with no second bool.
			__this.SilentStart (accountIssuer, accountName, login, code, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='silentStart' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='int'] and parameter[5][@type='com.torvaria.mfc.mfi.SilentStartForMfiAdminEventCallback']]"
		[Register ("silentStart", "(Ljava/lang/String;Ljava/lang/String;ZILcom/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback;)V", "GetSilentStart_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_Handler")]
		public unsafe virtual void SilentStart (string? accountIssuer, string? accountName, bool login, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback)
		{
			const string __id = "silentStart.(Ljava/lang/String;Ljava/lang/String;ZILcom/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback;)V";
			var native_accountIssuer = JNIEnv.NewString (accountIssuer);
			var native_accountName = JNIEnv.NewString (accountName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_accountIssuer);
				__args [1] = new JniArgumentValue (native_accountName);
				__args [2] = new JniArgumentValue (login);
				// This layout is the six-argument one without skipCheckChipInitialized. Slot 2 is
				// login and slot 3 is code, matching the ZI part of the signature, and the
				// callback moves up to slot 4.
				__args [3] = new JniArgumentValue (code);
				__args [4] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountIssuer);
				JNIEnv.DeleteLocalRef (native_accountName);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cached delegate for silentStart(String, String, boolean, int, int, admin callback), the
		/// overload that also takes layoutType.
		/// </summary>
		static Delegate? cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_;
#pragma warning disable 0169
		static Delegate GetSilentStart_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_Handler ()
		{
			if (cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ is null)
				cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZIIL_V) n_SilentStart_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_);
			return cb_silentStart_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_;
		}

		static void n_SilentStart_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, bool login, int code, int layoutType, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? accountIssuer = JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
			string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			// Forwards code and layoutType in that order. Both are ints, so the argument order
			// alone tells them apart.
			__this.SilentStart (accountIssuer, accountName, login, code, layoutType, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='silentStart' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='com.torvaria.mfc.mfi.SilentStartForMfiAdminEventCallback']]"
		[Register ("silentStart", "(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback;)V", "GetSilentStart_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_Handler")]
		public unsafe virtual void SilentStart (string? accountIssuer, string? accountName, bool login, int code, int layoutType, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback)
		{
			const string __id = "silentStart.(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback;)V";
			var native_accountIssuer = JNIEnv.NewString (accountIssuer);
			var native_accountName = JNIEnv.NewString (accountName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_accountIssuer);
				__args [1] = new JniArgumentValue (native_accountName);
				__args [2] = new JniArgumentValue (login);
				// code goes before layoutType, matching the II in the signature. Swapping them at
				// a call site compiles without error. layoutType is passed through with no check
				// against any constant.
				__args [3] = new JniArgumentValue (code);
				__args [4] = new JniArgumentValue (layoutType);
				__args [5] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountIssuer);
				JNIEnv.DeleteLocalRef (native_accountName);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cached delegate for the four-argument silentStart that takes a
		/// _SilentStartEventCallback. Its signature differs from the next overload only in the
		/// callback class.
		/// </summary>
		static Delegate? cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartEventCallback_;
#pragma warning disable 0169
		static Delegate GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartEventCallback_Handler ()
		{
			if (cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartEventCallback_ is null)
				cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_V) n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartEventCallback_);
			return cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartEventCallback_;
		}

		static void n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, int code, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? accountIssuer = JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
			string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
			// Resolves the callback as _SilentStartEventCallback. The other four-argument overload
			// resolves the admin callback type, and Java tells the two apart by the callback class
			// in the signature.
			global::Com.Torvaria.Mfc.Mfi._SilentStartEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi._SilentStartEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.SilentStart (accountIssuer, accountName, code, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='silentStart' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='com.torvaria.mfc.mfi.SilentStartEventCallback']]"
		[Register ("silentStart", "(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/SilentStartEventCallback;)V", "GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartEventCallback_Handler")]
		public unsafe virtual void SilentStart (string? accountIssuer, string? accountName, int code, global::Com.Torvaria.Mfc.Mfi._SilentStartEventCallback? callback)
		{
			const string __id = "silentStart.(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/SilentStartEventCallback;)V";
			var native_accountIssuer = JNIEnv.NewString (accountIssuer);
			var native_accountName = JNIEnv.NewString (accountName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_accountIssuer);
				__args [1] = new JniArgumentValue (native_accountName);
				__args [2] = new JniArgumentValue (code);
				// Slot 3 holds the callback handle. The Java method chosen depends on the __id
				// above, not on the callback object's runtime type.
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountIssuer);
				JNIEnv.DeleteLocalRef (native_accountName);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cached delegate for the four-argument silentStart that takes the admin callback type.
		/// </summary>
		static Delegate? cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_;
#pragma warning disable 0169
		static Delegate GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_Handler ()
		{
			if (cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ is null)
				cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_V) n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_);
			return cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_;
		}

		static void n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, int code, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? accountIssuer = JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
			string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the managed overload with the same four parameters and the admin
			// callback type.
			__this.SilentStart (accountIssuer, accountName, code, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='silentStart' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='com.torvaria.mfc.mfi.SilentStartForMfiAdminEventCallback']]"
		[Register ("silentStart", "(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback;)V", "GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_SilentStartForMfiAdminEventCallback_Handler")]
		public unsafe virtual void SilentStart (string? accountIssuer, string? accountName, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback)
		{
			// This overload differs from the previous one only in its callback type. A call that
			// passes a bare null callback matches both and does not compile, so the null must be
			// cast to one of the two callback types to choose the Java method.
			const string __id = "silentStart.(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback;)V";
			var native_accountIssuer = JNIEnv.NewString (accountIssuer);
			var native_accountName = JNIEnv.NewString (accountName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_accountIssuer);
				__args [1] = new JniArgumentValue (native_accountName);
				__args [2] = new JniArgumentValue (code);
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountIssuer);
				JNIEnv.DeleteLocalRef (native_accountName);
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_start_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_StartEventCallback_;
#pragma warning disable 0169
		static Delegate GetStart_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_StartEventCallback_Handler ()
		{
			if (cb_start_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_StartEventCallback_ is null)
				cb_start_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_StartEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Start_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_StartEventCallback_);
			return cb_start_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_StartEventCallback_;
		}

		/// <summary>
		/// Native entry for Java start. The two borrowed strings are copied, null stays null, and
		/// the borrowed callback is resolved as an IStartEventCallback.
		/// </summary>
		static void n_Start_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_StartEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? accountIssuer = JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
			string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IStartEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IStartEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.Start (accountIssuer, accountName, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='start' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.torvaria.mfc.mfi.StartEventCallback']]"
		[Register ("start", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/StartEventCallback;)V", "GetStart_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_StartEventCallback_Handler")]
		public unsafe virtual void Start (string? accountIssuer, string? accountName, global::Com.Torvaria.Mfc.Mfi.IStartEventCallback? callback)
		{
			const string __id = "start.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/StartEventCallback;)V";
			// The same string handling as silentStart: both Java strings are created before try
			// and deleted in finally, and null values reach Java as null.
			var native_accountIssuer = JNIEnv.NewString (accountIssuer);
			var native_accountName = JNIEnv.NewString (accountName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_accountIssuer);
				__args [1] = new JniArgumentValue (native_accountName);
				// The callback fills slot 2, after accountIssuer and accountName, matching the
				// start signature.
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountIssuer);
				JNIEnv.DeleteLocalRef (native_accountName);
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_stop_ZLcom_torvaria_mfc_mfi_StopEventCallback_;
#pragma warning disable 0169
		static Delegate GetStop_ZLcom_torvaria_mfc_mfi_StopEventCallback_Handler ()
		{
			if (cb_stop_ZLcom_torvaria_mfc_mfi_StopEventCallback_ is null)
				cb_stop_ZLcom_torvaria_mfc_mfi_StopEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_Stop_ZLcom_torvaria_mfc_mfi_StopEventCallback_);
			return cb_stop_ZLcom_torvaria_mfc_mfi_StopEventCallback_;
		}

		/// <summary>
		/// autoMfiServerLogout arrives as a plain JNI boolean. Only the callback needs resolving,
		/// from a borrowed reference.
		/// </summary>
		static void n_Stop_ZLcom_torvaria_mfc_mfi_StopEventCallback_ (IntPtr jnienv, IntPtr native__this, bool autoMfiServerLogout, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IStopEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IStopEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.Stop (autoMfiServerLogout, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='MfiClient']/method[@name='stop' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.torvaria.mfc.mfi.StopEventCallback']]"
		[Register ("stop", "(ZLcom/torvaria/mfc/mfi/StopEventCallback;)V", "GetStop_ZLcom_torvaria_mfc_mfi_StopEventCallback_Handler")]
		public unsafe virtual void Stop (bool autoMfiServerLogout, global::Com.Torvaria.Mfc.Mfi.IStopEventCallback? callback)
		{
			const string __id = "stop.(ZLcom/torvaria/mfc/mfi/StopEventCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot 0 holds the boolean and slot 1 the callback handle, matching the Z then L
				// order of stop's signature. No strings are created, so the finally block only
				// keeps the callback alive.
				__args [0] = new JniArgumentValue (autoMfiServerLogout);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (callback);
			}
		}
	}
}
