namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 購入商品
    /// </summary>
    public class PurchaseGoods
    {
        /// <summary>
        /// SF
        /// </summary>
        public const int SF = 1;

        /// <summary>
        /// 通勤
        /// </summary>
        public const int CommuterPass = 2;

        /// <summary>
        /// グリーン
        /// </summary>
        public const int Green = 3;

        /// <summary>
        /// イベント
        /// </summary>
        public const int EventTicket = 4;

        /// <summary>
        /// 通勤+SF
        /// </summary>
        public const int CommuterPassAndSF = 5;
    }
}
