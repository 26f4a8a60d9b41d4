namespace Suica.ViewModel
{
    /// <summary>
    /// LaunchViewParam.EvdeNexLinkState の値（ID切替の受付状態）。
    /// 0（紐付け未完了）は Suica.Model.LaunchApplication.EEvdeNexLinkStates.NotCompletedEvdeNexLink。
    /// </summary>
    public static class EvdeNexLinkStateKind
    {
        /// <summary>
        /// 切替済
        /// </summary>
        public const int LinkCompleted = 1;

        /// <summary>
        /// 処理中
        /// </summary>
        public const int LinkProcess = 2;

        /// <summary>
        /// 処理中（割当て）
        /// </summary>
        public const int LinkProcessAllocate = 3;
    }
}
