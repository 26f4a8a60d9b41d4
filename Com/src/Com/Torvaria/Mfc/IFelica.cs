/*
 * Declares the managed shape of the Java Binder interface IFelica: six read-only properties and
 * twenty-six methods, each mapped by a Register attribute to its Java name and JNI signature.
 * Every result type belongs to the FelicaResultInfo family. Stub implements this interface on the
 * managed side. The connector strings point the runtime at handlers on IFelicaInvoker in the
 * assembly named after the comma.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc
{
    [Register("com/torvaria/mfc/IFelica", "", "Com.Torvaria.Mfc.IFelicaInvoker")]
    public partial interface IFelica : global::Android.OS.IInterface
    {
        /// <summary>
        /// Java getters appear as read-only properties, with the Register attribute on the getter.
        /// Its connector names a handler on IFelicaInvoker rather than the handler of the same name
        /// on Stub.
        /// </summary>
        FelicaResultInfoByteArray ICCode { [Register("getICCode", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetICCodeHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")] get; }
        FelicaResultInfoByteArray IDm { [Register("getIDm", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetIDmHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")] get; }
        FelicaResultInfoInt Interface { [Register("getInterface", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetInterfaceHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")] get; }
        FelicaResultInfoBoolean RFSState { [Register("getRFSState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetGetRFSStateHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")] get; }
        FelicaResultInfoInt SelectTimeout { [Register("getSelectTimeout", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSelectTimeoutHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")] get; }
        FelicaResultInfoInt SystemCode { [Register("getSystemCode", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSystemCodeHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")] get; }

        /// <summary>
        /// p0 is an array. In Stub and StubInvoker, array arguments are marshalled to the other
        /// side and copied back after the call.
        /// </summary>
        [Register("activateFelica", "([Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo ActivateFelica(string[] p0, IFelicaEventListener p1);

        [Register("cancelOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelOfflineHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo CancelOffline();

        [Register("checkOnlineAccess", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCheckOnlineAccessHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo CheckOnlineAccess();

        [Register("close", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCloseHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo Close();

        /// <summary>
        /// p0 is a byte array, matching "[B" in the signature; p1 and p2 are plain ints.
        /// </summary>
        [Register("executeFelicaCommand", "([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetExecuteFelicaCommand_arrayBIIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoByteArray ExecuteFelicaCommand(byte[] p0, int p1, int p2);

        /// <summary>
        /// p0 is an int array, matching "[I" in the signature.
        /// </summary>
        [Register("getBlockCountInformation", "([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;", "GetGetBlockCountInformation_arrayIIIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoBlockCountInformationArray GetBlockCountInformation(int[] p0, int p1, int p2);

        [Register("getContainerId", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerId_IIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoByteArray GetContainerId(int p0, int p1);

        [Register("getContainerIssueInformation", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerIssueInformation_IIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoByteArray GetContainerIssueInformation(int p0, int p1);

        [Register("getKeyVersion", "(III)Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetKeyVersion_IIIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoInt GetKeyVersion(int p0, int p1, int p2);

        [Register("getKeyVersionV2", "([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;", "GetGetKeyVersionV2_arrayIIIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoKeyInformationArray GetKeyVersionV2(int[] p0, int p1, int p2);

        [Register("getNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetNodeInformation_IIIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoNodeInformation GetNodeInformation(int p0, int p1, int p2);

        [Register("getPrivacyNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetPrivacyNodeInformation_IIIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoNodeInformation GetPrivacyNodeInformation(int p0, int p1, int p2);

        [Register("getSystemCodeList", "(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;", "GetGetSystemCodeList_IIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoIntArray GetSystemCodeList(int p0, int p1);

        [Register("inactivateFelica", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetInactivateFelicaHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo InactivateFelica();

        [Register("open", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetOpenHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo Open();

        /// <summary>
        /// Takes a single object argument with no copy-back.
        /// </summary>
        [Register("push", "(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo Push(PushSegmentParcelableWrapper p0);

        /// <summary>
        /// Takes a BlockList object plus two ints.
        /// </summary>
        [Register("read", "(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;", "GetRead_Lcom_torvaria_mfc_BlockList_IIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfoDataArray Read(BlockList p0, int p1, int p2);

        [Register("reset", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetResetHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo Reset();

        [Register("select", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelect_IHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo Select(int p0);

        /// <summary>
        /// p1 is sent to Java as a new String.
        /// </summary>
        [Register("selectWithCid", "(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithCid_ILjava_lang_String_Handler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo SelectWithCid(int p0, string p1);

        [Register("selectWithTarget", "(II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithTarget_IIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo SelectWithTarget(int p0, int p1);

        [Register("setNodeCodeSize", "(III)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetNodeCodeSize_IIIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo SetNodeCodeSize(int p0, int p1, int p2);

        /// <summary>
        /// "[Lcom/torvaria/mfc/PrivacySettingData;" is an object array. Its elements are
        /// marshalled one by one on each call.
        /// </summary>
        [Register("setPrivacy", "([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo SetPrivacy(PrivacySettingData[] p0, int p1, int p2);

        /// <summary>
        /// Takes a listener object and a String.
        /// </summary>
        [Register("setPushNotificationListener", "(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo SetPushNotificationListener(IFelicaPushAppNotificationListener p0, string p1);

        [Register("setSelectTimeout", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetSelectTimeout_IHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo SetSelectTimeout(int p0);

        /// <summary>
        /// Takes a BlockDataList object plus two ints.
        /// </summary>
        [Register("write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler:Com.Torvaria.Mfc.IFelicaInvoker, MFCBindingLibrary")]
        FelicaResultInfo Write(BlockDataList p0, int p1, int p2);
    }
}
