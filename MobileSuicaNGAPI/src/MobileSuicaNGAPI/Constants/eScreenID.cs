namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// スクリーンID (NAVASP01 screenID / screenWhenUpdateCancelled, read by member name)
    /// </summary>
    public enum eScreenID
    {
        /// <summary>
        /// The mixed casings below, such as cont_assentToUseSuica and KIPSMENU, are spellings
        /// rather than style. Because values are read by member name, renaming a member changes
        /// which screen ID it matches.
        /// </summary>
        NotAvailable,
        StartApp,
        Main,
        Login,
        ModelChange,
        PaymentCiUpdate,
        NotSuicaCard,
        ForceUpdate,
        InfomationDetailWhenUpdate,
        LoginNetworkPayment,
        LoginSuicaPocket,
        CancelNetworkPayment,
        CancelSuicaPocket,
        cont_assentToUseSuica,
        loginCID_after5,
        loginCID_after5LCR_Warning,
        LCR,
        LOR,
        PushNotification,
        AccountRestoreMF,
        NetPaymentSelection,
        OrderCompleteSettlement,
        UpdateMoving,
        ADSCPrimaryBackupQRCodeScanCamera,
        LoginCalled,
        NS0003,
        NS2001,
        NS2006,
        NS2009,
        NS2010,
        CardRegister,
        CertificationComplete,
        SuicaPocketChargeComplete,
        UpdateWallet,
        MobileSuicaNgIntroductionOfMembershipType,
        ApplicationLaunchGuidance,
        KIPSMENU,
        EVENTMENU,
        TRANSITMENU,
        WELCOME,
    }
}
