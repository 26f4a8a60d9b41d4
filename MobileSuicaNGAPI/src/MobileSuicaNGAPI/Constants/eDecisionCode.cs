namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 判定コード (NAVASP01 decisionCode)
    /// </summary>
    public enum eDecisionCode
    {
        Forced,
    }
}
