namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 有効期間
    /// </summary>
    public class TermOfValidity
    {
        /// <summary>
        /// 1ヶ月
        /// </summary>
        public const int AMonth = 1;

        /// <summary>
        /// 3ヶ月
        /// </summary>
        public const int ThreeMonths = 3;

        /// <summary>
        /// 6ヶ月
        /// </summary>
        public const int SixMonths = 6;
    }
}
