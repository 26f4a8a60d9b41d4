using System;
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi
{
	public partial interface IMfiFelica
	{
		public abstract partial class Stub
		{
			// Delegates the handler factories cache, one per Java method.
			static Delegate? cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_;
			/// <summary>
			/// Each field starts null and, being static, holds one delegate shared by every Stub
			/// instance. The name is the Java method name, then each parameter's JNI type
			/// descriptor with '/' and ';' written as '_' and '[' as "array". The return type is
			/// not part of the name.
			/// </summary>
			static Delegate? cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
			/// <summary>
			/// Methods without parameters get no suffix, so the field is the method name alone.
			/// </summary>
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
			static Delegate? cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_;
			static Delegate? cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_;
			static Delegate? cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_;
			static Delegate? cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_;
			static Delegate? cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_;
			static Delegate? cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_;
			static Delegate? cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_;
			/// <summary>
			/// B is byte, so the parameters are byte[], int, int.
			/// </summary>
			static Delegate? cb_executeFelicaCommand_arrayBII;
			static Delegate? cb_existEmptySlot;
			static Delegate? cb_existService;
			static Delegate? cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_;
			/// <summary>
			/// "arrayIII" reads as int[], int, int. This differs from getKeyVersion_III further
			/// down, which takes three ints.
			/// </summary>
			static Delegate? cb_getBlockCountInformation_arrayIII;
			static Delegate? cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
			static Delegate? cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
			static Delegate? cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
			static Delegate? cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
			static Delegate? cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_;
			static Delegate? cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
			static Delegate? cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
			static Delegate? cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
			static Delegate? cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
			static Delegate? cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_;
			static Delegate? cb_getContainerId_II;
			static Delegate? cb_getContainerIssueInformation_II;
			static Delegate? cb_getCurrentAccountHash;
			static Delegate? cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_;
			static Delegate? cb_getICCode;
			static Delegate? cb_getIDm;
			static Delegate? cb_getInterface;
			static Delegate? cb_getKeyVersionV2_arrayIII;
			static Delegate? cb_getKeyVersion_III;
			static Delegate? cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_;
			static Delegate? cb_getLocalCidList;
			static Delegate? cb_getLocalCidListV2;
			static Delegate? cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_;
			static Delegate? cb_getLocalPartialCardInfoList_Ljava_lang_String_;
			static Delegate? cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_;
			static Delegate? cb_getNodeInformation_III;
			static Delegate? cb_getPrivacyNodeInformation_III;
			static Delegate? cb_getRFSState;
			static Delegate? cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_;
			static Delegate? cb_getSeInfomation;
			static Delegate? cb_getSelectTimeout;
			static Delegate? cb_getSystemCode;
			static Delegate? cb_getSystemCodeList_II;
			static Delegate? cb_getUnsupportMfiService1CardPosition;
			static Delegate? cb_identifyService;
			static Delegate? cb_inactivateFelica;
			static Delegate? cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_;
			static Delegate? cb_isChipInitialized;
			static Delegate? cb_isLoginedAccount_Ljava_lang_String_;
			static Delegate? cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
			static Delegate? cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
			static Delegate? cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_;
			static Delegate? cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_;
			/// <summary>
			/// logout takes a boolean and then the callback.
			/// </summary>
			static Delegate? cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_;
			static Delegate? cb_notifyError_Ljava_lang_String_;
			static Delegate? cb_notifyResult_arrayB;
			/// <summary>
			/// The parameters are (int, Parcel, Parcel, int).
			/// </summary>
			static Delegate? cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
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
			/// <summary>
			/// The parameters are a PrivacySettingData[] followed by two ints.
			/// </summary>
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
		}
	}
}
