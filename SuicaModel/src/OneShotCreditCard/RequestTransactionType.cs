namespace Suica.Model.OneShotCreditCard
{
    /// <summary>
    /// 購入商品 (purchaseGoods) sent with a one-shot card check. SfCharge is the code the 3-D Secure
    /// check sends for an SF purchase; a token registration buys nothing.
    /// </summary>
    public enum RequestTransactionType
    {
        TokenRegistration = 0,
        SfCharge = 1,
    }
}
