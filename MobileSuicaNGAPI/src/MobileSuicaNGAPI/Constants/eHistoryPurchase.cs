namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 履歴購入 (GetPassMenuInfoResponse historyPurchase: 0 発売不可, 3 発売可)
    /// </summary>
    public enum eHistoryPurchase
    {
        NotRelation = 0,
        Related = 3,
    }
}
