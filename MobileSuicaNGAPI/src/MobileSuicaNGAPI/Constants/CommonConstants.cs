namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 共通定数 (imported by LoginService; it takes no member from it)
    /// </summary>
    public static class CommonConstants
    {
    }
}
