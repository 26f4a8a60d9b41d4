namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 再出力 (GetPassMenuInfoResponse reDelivery)
    /// </summary>
    public enum eRedelivery
    {
        invisible,
        isInside,
        notInside,
    }
}
