namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 払戻先名称
    /// </summary>
    /// <remarks>
    /// CreditCard (the default value) is the refund to the card itself: callers then show the
    /// masked card number instead of the display name.
    /// </remarks>
    public enum eRefundName
    {
        CreditCard,
    }
}
