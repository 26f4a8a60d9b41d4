namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 支払情報モード (sent by member name, see SettlementInfoModeExtensions.GetName)
    /// </summary>
    public enum eSettlementInfoMode
    {
        creditCard,
        GooglePay,
        anyToken,
    }
}
