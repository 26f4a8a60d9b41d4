namespace Suica.Model.LaunchApplication
{
    /// <summary>
    /// LaunchViewParam.EvdeNexLinkState の値（ID紐付け状態）
    /// </summary>
    public static class EEvdeNexLinkStates
    {
        /// <summary>
        /// 紐付け未完了（未ログイン時も0）
        /// </summary>
        public const int NotCompletedEvdeNexLink = 0;
    }
}
