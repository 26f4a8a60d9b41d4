namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// イベント券購入不可理由
    /// </summary>
    public enum eEventTicketDisableReason
    {
        /// <summary>
        /// Members have no explicit values, so their numbers follow declaration order and
        /// reordering them changes those numbers.
        /// </summary>
        SaleEnd,
        NotTargetDay,
        ValidPassPurchaseAndNotPackage,
    }
}
