namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// クレジットカード種別
    /// </summary>
    /// <remarks>
    /// The wire value is the member name. ParseCreditCardType (SuicaModel) tries the members in
    /// declaration order and unknown matches any number, so unknown stays last.
    /// </remarks>
    public enum eCreditCardType
    {
        VISA,
        MASTER,
        JCB,
        AX,
        DINERS,
        UC,
        VIEW,
        OTHER,
        unknown,
    }
}
