using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi
{
	public partial interface IMfiFelica
	{
		/// <summary>
		/// Each Register holds three parts: the Java name, its JNI signature, and a connector of
		/// the form "Handler:Type, Assembly". The connector names a static method on
		/// IMfiFelicaInvoker in the MFCBindingLibrary assembly. Renaming that type or assembly
		/// breaks the path from Java calls into a managed implementation. Marshalling is
		/// positional, so the C# parameters must follow the signature order: here two Strings, then
		/// the callback.
		/// </summary>
		[Register ("access", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardAccessEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetAccess_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Access (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback? callback);

		/// <summary>
		/// Unlike most members, these parameters and the result carry no nullable marker. The
		/// markers only guide the compiler and nothing at the JNI boundary checks them, so an
		/// implementation can still receive null from Java.
		/// </summary>
		[Register ("activateFelica", "(Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo ActivateFelica (string packageName, global::Com.Torvaria.Mfc.IFelicaEventListener listener);

		[Register ("cancelCardOperation", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelCardOperationHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? CancelCardOperation ();

		[Register ("cancelMfiOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelMfiOfflineHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? CancelMfiOffline ();

		[Register ("cancelOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelOfflineHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? CancelOffline ();

		/// <summary>
		/// Result types vary by member, for example FelicaResultInfoBoolean and
		/// FelicaResultInfoInt. The class after ")" in the signature must be the same one the C#
		/// return type wraps.
		/// </summary>
		[Register ("checkAndRecoverCrsState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetCheckAndRecoverCrsStateHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoBoolean? CheckAndRecoverCrsState ();

		[Register ("checkChipFormatting", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetCheckChipFormattingHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoInt? CheckChipFormatting ();

		[Register ("checkOnlineAccess", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCheckOnlineAccessHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? CheckOnlineAccess ();

		/// <summary>
		/// ClearMemory, Delete, DeleteUnsupportMfiService1Card and DeleteV2 declare their callback
		/// as non-nullable, unlike most callback parameters in this interface.
		/// </summary>
		[Register ("clearMemory", "(Lcom/torvaria/mfc/mfi/IMemoryClearEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? ClearMemory (global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback callback);

		[Register ("clearMfiAccount", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetClearMfiAccountHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? ClearMfiAccount ();

		[Register ("close", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCloseHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Close ();

		/// <summary>
		/// The lowercase Java name "delete" is what gets bound; the C# name plays no part in the
		/// lookup. Delete passes the card as a CardInfo wrapper, while DeleteV2, DisableV2 and
		/// EnableV2 pass it as a string named cardInfoJson.
		/// </summary>
		[Register ("delete", "(Lcom/torvaria/mfc/mfi/CardInfo;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDelete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Delete (global::Com.Torvaria.Mfc.Mfi.CardInfo cardInfo, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback callback);

		[Register ("deleteUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? DeleteUnsupportMfiService1Card (string? linkageData, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback callback);

		[Register ("deleteV2", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? DeleteV2 (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback callback);

		[Register ("disable", "(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardDisableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDisable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Disable (global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo, global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback? callback);

		[Register ("disableV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDisableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? DisableV2 (string? cardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback? callback);

		/// <summary>
		/// Enable and EnableV2 follow the same split as Delete and DeleteV2: a CardInfo wrapper in
		/// the first, a string in the second.
		/// </summary>
		[Register ("enable", "(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Enable (global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo, global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback? callback);

		[Register ("enableCachedCard", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICachedCardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? EnableCachedCard (string? cachedCardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback? callback);

		[Register ("enableV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardEnableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? EnableV2 (string? cardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback? callback);

		/// <summary>
		/// "([BII)" is a byte array followed by two ints, so commandPacket, timeout and retry must
		/// stay in that order. Swapping timeout and retry would still compile and match the
		/// signature, yet send the wrong values.
		/// </summary>
		[Register ("executeFelicaCommand", "([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetExecuteFelicaCommand_arrayBIIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? ExecuteFelicaCommand (byte[]? commandPacket, int timeout, int retry);

		[Register ("existEmptySlot", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetExistEmptySlotHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoInt? ExistEmptySlot ();

		[Register ("existService", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetExistServiceHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoBoolean? ExistService ();

		[Register ("existUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardExistEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? ExistUnsupportMfiService1Card (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback? callback);

		/// <summary>
		/// "[I" is a Java int array, so nodeCodeList maps to int[]. The same form appears in
		/// GetKeyVersionV2.
		/// </summary>
		[Register ("getBlockCountInformation", "([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;", "GetGetBlockCountInformation_arrayIIIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray? GetBlockCountInformation (int[]? nodeCodeList, int timeout, int retry);

		[Register ("getCachedCardList", "(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? GetCachedCardList (global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback);

		[Register ("getCardAdditionalInfoList", "(Lcom/torvaria/mfc/mfi/ICardAdditionalInfoListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoList (global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback? callback);

		/// <summary>
		/// Among the list methods, V2 and WithCidList variants report through IPipeEventCallback,
		/// while V3 variants report through IDataListEventCallback. The unsuffixed
		/// GetCardAdditionalInfoList and GetCardList each use their own callback type.
		/// </summary>
		[Register ("getCardAdditionalInfoListV2", "(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListV2 (global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback);

		/// <summary>
		/// "[Ljava/lang/String;" is a Java String array, mapped to string[].
		/// </summary>
		[Register ("getCardAdditionalInfoListV3", "([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListV3 (string[]? cidList, global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback);

		[Register ("getCardAdditionalInfoListWithCidList", "([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListWithCidList (string[]? cidList, global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback);

		[Register ("getCardInfoListWithSpStatus", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardInfoListWithSpStatus (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback);

		[Register ("getCardInfoListWithSpStatusV3", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardInfoListWithSpStatusV3 (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback);

		[Register ("getCardList", "(Lcom/torvaria/mfc/mfi/ICardListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardList (global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback? callback);

		[Register ("getCardListV2", "(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardListV2 (global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback);

		[Register ("getCardListV3", "(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo GetCardListV3 (global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback);

		/// <summary>
		/// GetContainerId and GetContainerIssueInformation declare a non-null result, unlike the
		/// other timeout/retry members around them.
		/// </summary>
		[Register ("getContainerId", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerId_IIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerId (int timeout, int retry);

		[Register ("getContainerIssueInformation", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerIssueInformation_IIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerIssueInformation (int timeout, int retry);

		[Register ("getGoogleTos", "(ILcom/torvaria/mfc/mfi/IGoogleTosGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? GetGoogleTos (int code, global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback? callback);

		[Register ("getKeyVersion", "(III)Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetKeyVersion_IIIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoInt? GetKeyVersion (int serviceCode, int timeout, int retry);

		[Register ("getKeyVersionV2", "([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;", "GetGetKeyVersionV2_arrayIIIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray? GetKeyVersionV2 (int[]? nodeCodeList, int timeout, int retry);

		/// <summary>
		/// The leading "I" is actionType and the String array is cid. The parameter takes an array,
		/// so a single value must be wrapped in a one-element array.
		/// </summary>
		[Register ("getLinkageDataList", "(I[Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILinkageDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? GetLinkageDataList (int actionType, string[]? cid, global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback? callback);

		[Register ("getLocalPartialCardInfoList", "(Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalPartialCardInfoList_Ljava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? GetLocalPartialCardInfoList (string? serviceId);

		[Register ("getLocalPartialCardInfoListForList", "([Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalPartialCardInfoListForList_arrayLjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? GetLocalPartialCardInfoListForList (string[]? serviceIdList);

		[Register ("getMfiTosData", "(ILcom/torvaria/mfc/mfi/IMfiTosDataGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? GetMfiTosData (int code, global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback? callback);

		[Register ("getNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetNodeInformation_IIIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation? GetNodeInformation (int parentAreaCode, int timeout, int retry);

		[Register ("getPrivacyNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetPrivacyNodeInformation_IIIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation? GetPrivacyNodeInformation (int parentAreaCode, int timeout, int retry);

		[Register ("getRemainedCards", "(Lcom/torvaria/mfc/mfi/IRemainedCardsEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? GetRemainedCards (global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback? callback);

		[Register ("getSystemCodeList", "(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;", "GetGetSystemCodeList_IIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoIntArray? GetSystemCodeList (int timeout, int retry);

		[Register ("identifyService", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetIdentifyServiceHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoInt? IdentifyService ();

		[Register ("inactivateFelica", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetInactivateFelicaHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? InactivateFelica ();

		/// <summary>
		/// Initialize declares a non-null result. So do IsChipInitialized, IsLoginedAccount, the
		/// IssueCard members, Login, Logout, Open and ProvisionServerOperation.
		/// </summary>
		[Register ("initialize", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IInitializedEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetInitialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo Initialize (string? linkageData, global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback? callback);

		[Register ("isChipInitialized", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetIsChipInitializedHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoBoolean IsChipInitialized ();

		[Register ("isLoginedAccount", "(Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetIsLoginedAccount_Ljava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoBoolean IsLoginedAccount (string? accountName);

		[Register ("issueCard", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo IssueCard (string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardIssueEventCallback? callback);

		[Register ("issueCardV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo IssueCardV2 (string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback? callback);

		[Register ("issueCardWithOtp", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo IssueCardWithOtp (string? linkageData, string? otp, global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback? callback);

		[Register ("login", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILoginEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetLogin_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo Login (string? accountIssuer, string? accountName, global::Com.Torvaria.Mfc.Mfi.ILoginEventCallback? callback);

		/// <summary>
		/// "Z" is a Java boolean, mapped to bool, and it comes before the callback.
		/// </summary>
		[Register ("logout", "(ZLcom/torvaria/mfc/mfi/ILogoutEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetLogout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo Logout (bool autoMfiServerLogout, global::Com.Torvaria.Mfc.Mfi.ILogoutEventCallback? callback);

		/// <summary>
		/// NotifyError and NotifyResult return void ("V"), so they return no FelicaResultInfo
		/// through which to report an outcome. Stop is the same.
		/// </summary>
		[Register ("notifyError", "(Ljava/lang/String;)V", "GetNotifyError_Ljava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		void NotifyError (string? msg);

		[Register ("notifyResult", "([B)V", "GetNotifyResult_arrayBHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		void NotifyResult (byte[]? result);

		[Register ("open", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetOpenHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo Open ();

		[Register ("provisionServerOperation", "(Lcom/torvaria/mfc/mfi/IServerOperationEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo ProvisionServerOperation (global::Com.Torvaria.Mfc.Mfi.IServerOperationEventCallback? callback);

		[Register ("push", "(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Push (global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper? pushSegmentParcelableWrapper);

		[Register ("read", "(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;", "GetRead_Lcom_torvaria_mfc_BlockList_IIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfoDataArray? Read (global::Com.Torvaria.Mfc.BlockList? blockList, int timeout, int retry);

		[Register ("reset", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetResetHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Reset ();

		[Register ("saveDelete", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardReissuableDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SaveDelete (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback? callback);

		/// <summary>
		/// Select, SelectWithCid and SelectWithTarget differ in their leading arguments.
		/// SelectWithTarget takes target before systemCode; since both are ints, swapping them
		/// still compiles but changes what Java receives.
		/// </summary>
		[Register ("select", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelect_IHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Select (int systemCode);

		[Register ("selectWithCid", "(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithCid_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SelectWithCid (int systemCode, string? cid);

		[Register ("selectWithTarget", "(II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithTarget_IIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SelectWithTarget (int target, int systemCode);

		[Register ("setMfiTosAgreement", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetMfiTosAgreement_IHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SetMfiTosAgreement (int code);

		[Register ("setNodeCodeSize", "(III)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetNodeCodeSize_IIIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SetNodeCodeSize (int nodeCodeSize, int timeout, int retry);

		/// <summary>
		/// This takes an array of PrivacySettingData wrappers
		/// ("[Lcom/torvaria/mfc/PrivacySettingData;"), followed by timeout and retry.
		/// </summary>
		[Register ("setPrivacy", "([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SetPrivacy (global::Com.Torvaria.Mfc.PrivacySettingData[]? privacySettingData, int timeout, int retry);

		[Register ("setPushNotificationListener", "(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SetPushNotificationListener (global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener? listener, string? appIdentificationCode);

		[Register ("setSelectTimeout", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetSelectTimeout_IHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SetSelectTimeout (int timeout);

		[Register ("silentStart", "(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/ISilentStartEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SilentStart (string? accountIssuer, string? accountName, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback? callback);

		/// <summary>
		/// The SilentStart variants differ only in their booleans and ints. The ForMfiAdmin form is
		/// "ZI" (login, code), V2 is "ZII" (login, code, layoutType), and V3 is "ZZI" (login,
		/// skipCheckChipInitialized, code). The two adjacent bools in V3 can be swapped without a
		/// compile error, but Java sees them in signature order.
		/// </summary>
		[Register ("silentStartForMfiAdmin", "(Ljava/lang/String;Ljava/lang/String;ZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SilentStartForMfiAdmin (string? accountIssuer, string? accountName, bool login, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback);

		[Register ("silentStartForMfiAdminV2", "(Ljava/lang/String;Ljava/lang/String;ZIILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SilentStartForMfiAdminV2 (string? accountIssuer, string? accountName, bool login, int code, int layoutType, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback);

		[Register ("silentStartForMfiAdminV3", "(Ljava/lang/String;Ljava/lang/String;ZZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? SilentStartForMfiAdminV3 (string? accountIssuer, string? accountName, bool login, bool skipCheckChipInitialized, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callback);

		/// <summary>
		/// The last argument is another IMfiFelica, so this interface appears as one of its own
		/// parameter types ("Lcom/torvaria/mfc/mfi/IMfiFelica;").
		/// </summary>
		[Register ("start", "(Ljava/lang/String;Lcom/torvaria/mfc/DeviceList;Lcom/torvaria/mfc/IFSCEventListener;Lcom/torvaria/mfc/mfi/IMfiFelica;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetStart_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Start (string? url, global::Com.Torvaria.Mfc.DeviceList? deviceList, global::Com.Torvaria.Mfc.IFSCEventListener? fscEventListener, global::Com.Torvaria.Mfc.Mfi.IMfiFelica? felica);

		[Register ("stop", "()V", "GetStopHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		void Stop ();

		/// <summary>
		/// The Java getter getSystemCode is exposed as a read-only property. Register sits on the
		/// get accessor, so an implementation supplies a getter rather than a method.
		/// UnsupportMfiService1CardPosition below follows the same form.
		/// </summary>
		global::Com.Torvaria.Mfc.FelicaResultInfoInt? SystemCode { [Register ("getSystemCode", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSystemCodeHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")] get; }

		global::Com.Torvaria.Mfc.FelicaResultInfoInt? UnsupportMfiService1CardPosition { [Register ("getUnsupportMfiService1CardPosition", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetUnsupportMfiService1CardPositionHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")] get; }

		[Register ("uploadCardsToDelete", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? UploadCardsToDelete (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callback);

		[Register ("uploadCardsToDisable", "(Lcom/torvaria/mfc/mfi/ICardsUploadEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? UploadCardsToDisable (global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callback);

		/// <summary>
		/// Write takes a BlockDataList and returns the plain FelicaResultInfo. Read, by contrast,
		/// takes a BlockList and returns FelicaResultInfoDataArray.
		/// </summary>
		[Register ("write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler:Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker, MFCBindingLibrary")]
		global::Com.Torvaria.Mfc.FelicaResultInfo? Write (global::Com.Torvaria.Mfc.BlockDataList? blockDataList, int timeout, int retry);
	}
}
