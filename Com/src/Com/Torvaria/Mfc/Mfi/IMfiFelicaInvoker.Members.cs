using System;
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi
{
	internal partial class IMfiFelicaInvoker
	{
		/// <summary>
		/// The interface class, used only for the instance check in Validate.
		/// </summary>
		static IntPtr java_class_ref {
			// Resolves to the interface type, unlike class_ref, so the check accepts any Java
			// class that implements the interface.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// Returns the object's concrete class captured in the constructor, not the interface;
			// it is zero once Dispose has run.
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the concrete Java class of the wrapped object; every GetMethodID
		/// here resolves against it. Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		public static global::Com.Torvaria.Mfc.Mfi.IMfiFelica? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// The transfer value tells the runtime whether it takes over ownership of handle.
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (handle, transfer);
		}

		/// <summary>
		/// Called inside the base constructor call, so a handle of the wrong type throws before any
		/// peer is built or the reference is taken over.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.torvaria.mfc.mfi.IMfiFelica"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset below let Dispose run more than once without deleting
			// the same global reference twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			// The instance handle is released by the base class; this override only frees the
			// class reference it created itself.
			base.Dispose (disposing);
		}

		public IMfiFelicaInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Uses Handle, not the handle parameter, because the base constructor has already
			// applied transfer and the original reference may no longer be usable.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// A local reference dies when the current native frame returns, so a global one is
			// kept for the invoker's lifetime. The local one is deleted at once so it does not
			// fill the local reference table.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		// Delegates the handler factories cache, and the method IDs looked up against class_ref.
		static Delegate? cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_;
		static Delegate? cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
		static Delegate? cb_asBinder;
		static Delegate? cb_cancelCardOperation;
		static Delegate? cb_cancelMfiOffline;
		static Delegate? cb_cancelOffline;
		static Delegate? cb_checkAndRecoverCrsState;
		static Delegate? cb_checkChipFormatting;
		static Delegate? cb_checkOnlineAccess;
		static Delegate? cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_;
		static Delegate? cb_clearMfiAccount;
		static Delegate? cb_close;
		static Delegate? cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_;
		static Delegate? cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_;
		static Delegate? cb_getSystemCode;
		static Delegate? cb_getUnsupportMfiService1CardPosition;
		static Delegate? cb_isLoginedAccount_Ljava_lang_String_;
		static Delegate? cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
		static Delegate? cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
		static Delegate? cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_;
		static Delegate? cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_;
		static Delegate? cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_;
		static Delegate? cb_notifyError_Ljava_lang_String_;
		static Delegate? cb_notifyResult_arrayB;
		static Delegate? cb_open;
		static Delegate? cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_;
		static Delegate? cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
		static Delegate? cb_read_Lcom_torvaria_mfc_BlockList_II;
		static Delegate? cb_reset;
		static Delegate? cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_;
		static Delegate? cb_selectWithCid_ILjava_lang_String_;
		static Delegate? cb_selectWithTarget_II;
		static Delegate? cb_select_I;
		static Delegate? cb_setMfiTosAgreement_I;
		static Delegate? cb_setNodeCodeSize_III;
		static Delegate? cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
		static Delegate? cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
		static Delegate? cb_setSelectTimeout_I;
		static Delegate? cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		static Delegate? cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		static Delegate? cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		static Delegate? cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_;
		static Delegate? cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_;
		static Delegate? cb_stop;
		static Delegate? cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
		static Delegate? cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
		static Delegate? cb_write_Lcom_torvaria_mfc_BlockDataList_II;
		/// <summary>
		/// Per instance, unlike the static delegates, because each ID belongs to this instance's
		/// class_ref and may differ between instances; each starts as zero.
		/// </summary>
		IntPtr id_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_;
		IntPtr id_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
		IntPtr id_asBinder;
		IntPtr id_cancelCardOperation;
		IntPtr id_cancelMfiOffline;
		IntPtr id_cancelOffline;
		IntPtr id_checkAndRecoverCrsState;
		IntPtr id_checkChipFormatting;
		IntPtr id_checkOnlineAccess;
		IntPtr id_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_;
		IntPtr id_clearMfiAccount;
		IntPtr id_close;
		IntPtr id_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_;
		IntPtr id_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_;
		IntPtr id_getSelectTimeout;
		IntPtr id_getSystemCode;
		IntPtr id_getUnsupportMfiService1CardPosition;
		IntPtr id_isChipInitialized;
		IntPtr id_isLoginedAccount_Ljava_lang_String_;
		IntPtr id_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
		IntPtr id_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
		IntPtr id_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_;
		IntPtr id_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_;
		IntPtr id_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_;
		IntPtr id_notifyError_Ljava_lang_String_;
		IntPtr id_notifyResult_arrayB;
		IntPtr id_open;
		IntPtr id_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_;
		IntPtr id_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
		IntPtr id_read_Lcom_torvaria_mfc_BlockList_II;
		IntPtr id_reset;
		IntPtr id_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_;
		IntPtr id_selectWithCid_ILjava_lang_String_;
		IntPtr id_selectWithTarget_II;
		IntPtr id_select_I;
		IntPtr id_setMfiTosAgreement_I;
		IntPtr id_setNodeCodeSize_III;
		IntPtr id_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
		IntPtr id_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
		IntPtr id_setSelectTimeout_I;
		IntPtr id_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		IntPtr id_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		IntPtr id_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		IntPtr id_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_;
		IntPtr id_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_;
		IntPtr id_stop;
		IntPtr id_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
		IntPtr id_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
		IntPtr id_write_Lcom_torvaria_mfc_BlockDataList_II;
	}
}
