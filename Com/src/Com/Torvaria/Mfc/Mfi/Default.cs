/*
 * Lets .NET code call, and override, the methods of the Java class
 * `com/torvaria/mfc/mfi/IMfiFelica$Default`, which is nested in the `IMfiFelica` interface. Calls
 * from .NET go out through each virtual member. It turns its arguments into JNI references, calls
 * the Java method by name and signature through the shared `_members` table, and wraps the
 * returned local reference as a managed object. Calls from Java come in the other way. Each
 * `Register` attribute names a static handler getter that builds and caches a delegate in a `cb_`
 * field. The delegate wraps an `n_` method, which finds the managed peer of the Java `this` and
 * calls its virtual member, so an override in a .NET subclass is what Java reaches.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Torvaria.Mfc;

namespace Com.Torvaria.Mfc.Mfi;

public partial interface IMfiFelica
{
	[global::Android.Runtime.Register("com/torvaria/mfc/mfi/IMfiFelica$Default", DoNotGenerateAcw=true)]
	public partial class Default : global::Java.Lang.Object, Com.Torvaria.Mfc.Mfi.IMfiFelica {
		/// <summary>
		/// Returns the JNI handle of the Java class behind `_members`, the same value
		/// `ThresholdClass` reports. Code that needs the raw class reference for JNI calls can use
		/// it without going through an instance.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Each `cb_` field caches the marshaling delegate for one Java method and stays null until
		/// the runtime first asks for that method's handler. After that the same delegate is
		/// returned on every request, so it is built once per process rather than once per
		/// instance.
		/// </summary>
		static global::System.Delegate? cb_getCurrentAccountHash;
		static global::System.Delegate? cb_getICCode;
		static global::System.Delegate? cb_getIDm;
		static global::System.Delegate? cb_getInterface;
		static global::System.Delegate? cb_getLocalCidList;
		static global::System.Delegate? cb_getLocalCidListV2;
		static global::System.Delegate? cb_getRFSState;
		static global::System.Delegate? cb_getSeInfomation;
		static global::System.Delegate? cb_getSelectTimeout;
		static global::System.Delegate? cb_getSystemCode;
		static global::System.Delegate? cb_getUnsupportMfiService1CardPosition;
		/// <summary>
		/// The suffix after the Java method name spells out the JNI parameter types, so overloads
		/// and V2/V3 variants get separate slots. For example, `Ljava_lang_String_` stands for a
		/// `java.lang.String` argument, and an interface name in the same form stands for a
		/// callback argument.
		/// </summary>
		static global::System.Delegate? cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_;
		static global::System.Delegate? cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
		static global::System.Delegate? cb_asBinder;
		static global::System.Delegate? cb_cancelCardOperation;
		static global::System.Delegate? cb_cancelMfiOffline;
		static global::System.Delegate? cb_cancelOffline;
		static global::System.Delegate? cb_checkAndRecoverCrsState;
		static global::System.Delegate? cb_checkChipFormatting;
		static global::System.Delegate? cb_checkOnlineAccess;
		static global::System.Delegate? cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_;
		static global::System.Delegate? cb_clearMfiAccount;
		static global::System.Delegate? cb_close;
		static global::System.Delegate? cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_;
		static global::System.Delegate? cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_;
		static global::System.Delegate? cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_;
		static global::System.Delegate? cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_;
		static global::System.Delegate? cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_;
		static global::System.Delegate? cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_;
		static global::System.Delegate? cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_;
		static global::System.Delegate? cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_;
		/// <summary>
		/// Here `arrayB` is a byte array and each `I` is an int, so this slot belongs to an
		/// `executeFelicaCommand` that takes a byte array followed by two ints.
		/// </summary>
		static global::System.Delegate? cb_executeFelicaCommand_arrayBII;
		static global::System.Delegate? cb_existEmptySlot;
		static global::System.Delegate? cb_existService;
		static global::System.Delegate? cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_;
		/// <summary>
		/// `arrayIII` means an int array followed by two ints; a bare `III` elsewhere (for example
		/// `getKeyVersion_III`) means three plain ints.
		/// </summary>
		static global::System.Delegate? cb_getBlockCountInformation_arrayIII;
		static global::System.Delegate? cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		static global::System.Delegate? cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_;
		static global::System.Delegate? cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
		static global::System.Delegate? cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		static global::System.Delegate? cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
		static global::System.Delegate? cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
		static global::System.Delegate? cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		static global::System.Delegate? cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_;
		static global::System.Delegate? cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
		static global::System.Delegate? cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		static global::System.Delegate? cb_getContainerId_II;
		static global::System.Delegate? cb_getContainerIssueInformation_II;
		static global::System.Delegate? cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_;
		static global::System.Delegate? cb_getKeyVersion_III;
		static global::System.Delegate? cb_getKeyVersionV2_arrayIII;
		static global::System.Delegate? cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_;
		static global::System.Delegate? cb_getLocalPartialCardInfoList_Ljava_lang_String_;
		static global::System.Delegate? cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_;
		static global::System.Delegate? cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_;
		static global::System.Delegate? cb_getNodeInformation_III;
		static global::System.Delegate? cb_getPrivacyNodeInformation_III;
		static global::System.Delegate? cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_;
		static global::System.Delegate? cb_getSystemCodeList_II;
		static global::System.Delegate? cb_identifyService;
		static global::System.Delegate? cb_inactivateFelica;
		static global::System.Delegate? cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_;
		static global::System.Delegate? cb_isChipInitialized;
		static global::System.Delegate? cb_isLoginedAccount_Ljava_lang_String_;
		static global::System.Delegate? cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_;
		static global::System.Delegate? cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
		static global::System.Delegate? cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
		static global::System.Delegate? cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_;
		/// <summary>
		/// `Z` is a JNI boolean, so this `logout` takes a boolean and then an
		/// `ILogoutEventCallback`.
		/// </summary>
		static global::System.Delegate? cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_;
		static global::System.Delegate? cb_notifyError_Ljava_lang_String_;
		static global::System.Delegate? cb_notifyResult_arrayB;
		static global::System.Delegate? cb_open;
		static global::System.Delegate? cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_;
		static global::System.Delegate? cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
		static global::System.Delegate? cb_read_Lcom_torvaria_mfc_BlockList_II;
		static global::System.Delegate? cb_reset;
		static global::System.Delegate? cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_;
		static global::System.Delegate? cb_select_I;
		static global::System.Delegate? cb_selectWithCid_ILjava_lang_String_;
		static global::System.Delegate? cb_selectWithTarget_II;
		static global::System.Delegate? cb_setMfiTosAgreement_I;
		static global::System.Delegate? cb_setNodeCodeSize_III;
		static global::System.Delegate? cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
		static global::System.Delegate? cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
		static global::System.Delegate? cb_setSelectTimeout_I;
		static global::System.Delegate? cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_;
		/// <summary>
		/// The variants differ only in their primitive run: `ZI` here, `ZII` in V2 and `ZZI` in V3.
		/// Each keeps its own slot because the JNI signatures differ, even though all three pass
		/// the same callback type.
		/// </summary>
		static global::System.Delegate? cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		static global::System.Delegate? cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		static global::System.Delegate? cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		/// <summary>
		/// `start` takes a string, a `DeviceList`, an `IFSCEventListener` and an `IMfiFelica`, and
		/// so can receive another instance of this same interface as its last argument.
		/// </summary>
		static global::System.Delegate? cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_;
		static global::System.Delegate? cb_stop;
		static global::System.Delegate? cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
		static global::System.Delegate? cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
		static global::System.Delegate? cb_write_Lcom_torvaria_mfc_BlockDataList_II;

		/// <summary>
		/// Returns the shared static member table for every instance. All method-ID lookups and
		/// invocations below are resolved against this one Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the base `Java.Lang.Object` the Java class this wrapper is bound to. The runtime
		/// pairs it with `ThresholdType` when deciding how to dispatch calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Names the managed type that corresponds directly to the Java class. A subclass whose
		/// runtime type differs from this is treated as a managed override when calls are
		/// dispatched.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. `transfer` says whether this wrapper takes over
		/// `javaReference` or leaves its ownership with the caller.
		/// </summary>
		protected Default (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/constructor[@name='Default' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Default () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// `Handle` is already non-zero when the Java object was created first and this managed
			// peer is being attached to it. Returning here avoids creating a second Java instance
			// for the same managed object.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the no-argument `()V` constructor. Passing the runtime
			// type lets a .NET subclass be backed by its own Java type rather than by the plain
			// `Default` class.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			// `TransferLocalRef` hands the local reference from `StartCreateInstance` to this
			// object, which keeps its own reference from then on. The handle must be set before
			// the Java constructor runs in the next step.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor only after the handle is registered. If that constructor
			// calls an overridden method, the `n_` method can then find this managed peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The runtime finds this getter by the name given in the `Register` attribute on
		/// `CurrentAccountHash`. It creates the delegate on the first request and returns the
		/// cached one afterwards.
		/// </summary>
		static Delegate GetGetCurrentAccountHashHandler ()
		{
			// `_JniMarshal_PP_L` takes a JNI environment pointer and a `this` reference and
			// returns one object reference, which matches a Java getter with no arguments.
			if (cb_getCurrentAccountHash == null)
				cb_getCurrentAccountHash = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentAccountHash);
			return cb_getCurrentAccountHash;
		}

		/// <summary>
		/// Entry point for Java calls to `getCurrentAccountHash`. It looks up the managed peer of
		/// the Java `this` and reads the virtual property, so any managed override answers the
		/// call.
		/// </summary>
		static IntPtr n_GetCurrentAccountHash (IntPtr jnienv, IntPtr native__this)
		{
			// `DoNotTransfer` leaves the incoming reference owned by the JNI caller, which
			// releases it when the native call returns.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// `ToLocalJniHandle` returns a new local reference that the Java caller owns. A null
			// property value becomes a zero handle, which Java receives as null.
			return JNIEnv.ToLocalJniHandle (__this.CurrentAccountHash);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getCurrentAccountHash' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoString? CurrentAccountHash {
			// The three strings tie this getter to the Java method name, its JNI signature and the
			// exact name of the handler getter. Renaming `GetGetCurrentAccountHashHandler` without
			// updating this string would break registration for Java-to-.NET calls.
			[global::Android.Runtime.Register ("getCurrentAccountHash", "()Lcom/torvaria/mfc/mfi/FelicaResultInfoString;", "GetGetCurrentAccountHashHandler")]
			get {
				// The "name.signature" string is the key `_members` uses to look up and cache the
				// Java method ID.
				const string __id = "getCurrentAccountHash.()Lcom/torvaria/mfc/mfi/FelicaResultInfoString;";
				// With no arguments, `null` is passed for the argument array. When the runtime
				// type is a managed subclass, the call goes non-virtually to the Java
				// implementation, so an override that calls `base` does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Takes over the returned local reference and either reuses an existing wrapper or
				// creates a `FelicaResultInfoString`. A null Java result gives a null managed
				// value.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoString> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lazy pattern as the other handler getters, here for `getICCode`, which returns a
		/// byte-array result object.
		/// </summary>
		static Delegate GetGetICCodeHandler ()
		{
			if (cb_getICCode == null)
				cb_getICCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetICCode);
			return cb_getICCode;
		}

		/// <summary>
		/// Java-side entry for `getICCode`; it forwards to the managed `ICCode` property of the
		/// peer.
		/// </summary>
		static IntPtr n_GetICCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ICCode);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getICCode' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? ICCode {
			[global::Android.Runtime.Register ("getICCode", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetICCodeHandler")]
			get {
				const string __id = "getICCode.()Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
				// Each call reaches the Java side again. Nothing is cached on the managed side, so
				// two reads may return different result objects.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handler getter for `getIDm`; it shares the no-argument `_JniMarshal_PP_L` shape with
		/// every other getter in this class.
		/// </summary>
		static Delegate GetGetIDmHandler ()
		{
			if (cb_getIDm == null)
				cb_getIDm = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIDm);
			return cb_getIDm;
		}

		static IntPtr n_GetIDm (IntPtr jnienv, IntPtr native__this)
		{
			// The peer lookup needs the JNI environment pointer because the call can arrive on any
			// Java thread.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.IDm);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getIDm' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? IDm {
			[global::Android.Runtime.Register ("getIDm", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetIDmHandler")]
			get {
				const string __id = "getIDm.()Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
				// The `__id` string must match the Java signature exactly; a return-type mismatch
				// makes the method lookup fail at run time.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handler getter for `getInterface`, whose result object carries an int.
		/// </summary>
		static Delegate GetGetInterfaceHandler ()
		{
			if (cb_getInterface == null)
				cb_getInterface = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInterface);
			return cb_getInterface;
		}

		static IntPtr n_GetInterface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The property's value is returned as a new local JNI reference.
			return JNIEnv.ToLocalJniHandle (__this.Interface);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getInterface' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? Interface {
			[global::Android.Runtime.Register ("getInterface", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetInterfaceHandler")]
			get {
				const string __id = "getInterface.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
				// Dispatches to Java `getInterface`, or to a managed override, by the same rule as
				// `CurrentAccountHash`.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handler getter for `getLocalCidList`; `getLocalCidListV2` has its own cached delegate
		/// slot.
		/// </summary>
		static Delegate GetGetLocalCidListHandler ()
		{
			if (cb_getLocalCidList == null)
				cb_getLocalCidList = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocalCidList);
			return cb_getLocalCidList;
		}

		static IntPtr n_GetLocalCidList (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to `LocalCidList` on the managed peer.
			return JNIEnv.ToLocalJniHandle (__this.LocalCidList);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getLocalCidList' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? LocalCidList {
			[global::Android.Runtime.Register ("getLocalCidList", "()Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalCidListHandler")]
			get {
				const string __id = "getLocalCidList.()Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned object as a string-array result.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// `getLocalCidListV2` has the same return type as `getLocalCidList` but its own Java name,
		/// so it is registered and dispatched separately.
		/// </summary>
		static Delegate GetGetLocalCidListV2Handler ()
		{
			if (cb_getLocalCidListV2 == null)
				cb_getLocalCidListV2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocalCidListV2);
			return cb_getLocalCidListV2;
		}

		static IntPtr n_GetLocalCidListV2 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to `LocalCidListV2` on the managed peer.
			return JNIEnv.ToLocalJniHandle (__this.LocalCidListV2);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getLocalCidListV2' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? LocalCidListV2 {
			[global::Android.Runtime.Register ("getLocalCidListV2", "()Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalCidListV2Handler")]
			get {
				const string __id = "getLocalCidListV2.()Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handler getter for `getRFSState`, whose result object carries a boolean.
		/// </summary>
		static Delegate GetGetRFSStateHandler ()
		{
			if (cb_getRFSState == null)
				cb_getRFSState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRFSState);
			return cb_getRFSState;
		}

		static IntPtr n_GetRFSState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to `RFSState` on the managed peer.
			return JNIEnv.ToLocalJniHandle (__this.RFSState);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getRFSState' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean? RFSState {
			[global::Android.Runtime.Register ("getRFSState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetGetRFSStateHandler")]
			get {
				const string __id = "getRFSState.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The handler name keeps the Java spelling `getSeInfomation`, because registration matches
		/// these strings exactly.
		/// </summary>
		static Delegate GetGetSeInfomationHandler ()
		{
			if (cb_getSeInfomation == null)
				cb_getSeInfomation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSeInfomation);
			return cb_getSeInfomation;
		}

		static IntPtr n_GetSeInfomation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to `SeInfomation` on the managed peer.
			return JNIEnv.ToLocalJniHandle (__this.SeInfomation);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getSeInfomation' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoSeInfo? SeInfomation {
			[global::Android.Runtime.Register ("getSeInfomation", "()Lcom/torvaria/mfc/mfi/FelicaResultInfoSeInfo;", "GetGetSeInfomationHandler")]
			get {
				const string __id = "getSeInfomation.()Lcom/torvaria/mfc/mfi/FelicaResultInfoSeInfo;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoSeInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handler getter for `getSelectTimeout`; the matching setter slot is
		/// `cb_setSelectTimeout_I`.
		/// </summary>
		static Delegate GetGetSelectTimeoutHandler ()
		{
			if (cb_getSelectTimeout == null)
				cb_getSelectTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSelectTimeout);
			return cb_getSelectTimeout;
		}

		static IntPtr n_GetSelectTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to `SelectTimeout` on the managed peer.
			return JNIEnv.ToLocalJniHandle (__this.SelectTimeout);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getSelectTimeout' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? SelectTimeout {
			[global::Android.Runtime.Register ("getSelectTimeout", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSelectTimeoutHandler")]
			get {
				const string __id = "getSelectTimeout.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handler getter for `getSystemCode`, whose result object carries an int.
		/// </summary>
		static Delegate GetGetSystemCodeHandler ()
		{
			if (cb_getSystemCode == null)
				cb_getSystemCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSystemCode);
			return cb_getSystemCode;
		}

		static IntPtr n_GetSystemCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to `SystemCode` on the managed peer.
			return JNIEnv.ToLocalJniHandle (__this.SystemCode);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getSystemCode' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? SystemCode {
			[global::Android.Runtime.Register ("getSystemCode", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSystemCodeHandler")]
			get {
				const string __id = "getSystemCode.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handler getter for `getUnsupportMfiService1CardPosition`, which also returns an int
		/// result object.
		/// </summary>
		static Delegate GetGetUnsupportMfiService1CardPositionHandler ()
		{
			if (cb_getUnsupportMfiService1CardPosition == null)
				cb_getUnsupportMfiService1CardPosition = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUnsupportMfiService1CardPosition);
			return cb_getUnsupportMfiService1CardPosition;
		}

		static IntPtr n_GetUnsupportMfiService1CardPosition (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to `UnsupportMfiService1CardPosition` on the managed peer.
			return JNIEnv.ToLocalJniHandle (__this.UnsupportMfiService1CardPosition);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='getUnsupportMfiService1CardPosition' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? UnsupportMfiService1CardPosition {
			[global::Android.Runtime.Register ("getUnsupportMfiService1CardPosition", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetUnsupportMfiService1CardPositionHandler")]
			get {
				const string __id = "getUnsupportMfiService1CardPosition.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// `_JniMarshal_PPLLL_L` is the environment and `this` pointers plus three object
		/// references, returning one reference. That matches `access(String, String,
		/// ICardAccessEventCallback)`.
		/// </summary>
		static Delegate GetAccess_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_Handler ()
		{
			if (cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ == null)
				cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_Access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_);
			return cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_;
		}

		/// <summary>
		/// Java-side entry for `access`. It converts both Java strings and the callback into
		/// managed values, calls the virtual `Access`, and returns its result as a new local
		/// reference.
		/// </summary>
		static IntPtr n_Access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfoJson, IntPtr native_linkageData, IntPtr native__callback)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// `GetString` copies the Java string into a managed string without releasing the
			// caller's reference. A zero handle gives null.
			string? cardInfoJson = JNIEnv.GetString (native_cardInfoJson, JniHandleOwnership.DoNotTransfer);
			string? linkageData = JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
			// A null Java callback is looked up as a zero handle and is passed on to `Access` as a
			// null managed value.
			global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Access (cardInfoJson, linkageData, _callback));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='Default']/method[@name='access' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.torvaria.mfc.mfi.ICardAccessEventCallback']]"
		[global::Android.Runtime.Register ("access", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardAccessEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetAccess_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_Handler")]
		public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Access (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback? callback)
		{
			// Each managed string becomes a new Java string local reference, which the `finally`
			// block must delete. A null string gives a zero handle, which Java receives as null.
			IntPtr native_cardInfoJson = JNIEnv.NewString (cardInfoJson);
			IntPtr native_linkageData = JNIEnv.NewString (linkageData);
			// The `try` ensures both string references are released even if the Java call throws.
			try {
				// The three argument slots must follow the order of the JNI signature: the card
				// info string, then the linkage string, then the callback.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_cardInfoJson);
				__args [1] = new JniArgumentValue (native_linkageData);
				// The callback is passed by its existing handle. This requires it to be a
				// `Java.Lang.Object` subclass; any other implementation fails the cast.
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				const string __id = "access.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardAccessEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Takes over the returned local reference as a `FelicaResultInfo`; a null Java
				// result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Local references are limited per native frame, so they are freed right after the
				// call instead of waiting for the thread to return to Java.
				JNIEnv.DeleteLocalRef (native_cardInfoJson);
				JNIEnv.DeleteLocalRef (native_linkageData);
				// Keeps the callback's managed wrapper alive until the Java call has returned, so
				// its handle stays valid while Java uses it.
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// `_JniMarshal_PPLL_L` takes two object references besides `this`, matching
		/// `activateFelica(String, IFelicaEventListener)`, and returns one reference.
		/// </summary>
		static Delegate GetActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler ()
		{
			if (cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ == null)
				cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_);
			return cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
		}
	}
}
