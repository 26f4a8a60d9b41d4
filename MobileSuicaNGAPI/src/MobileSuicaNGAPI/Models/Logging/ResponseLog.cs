namespace MobileSuicaNGAPI.Models.Logging
{
    /// <summary>
    /// レスポンスログ
    /// </summary>
    public struct ResponseLog
    {
        /// <summary>
        /// ステータスコード
        /// </summary>
        public int StatusCode { get; set; }

        /// <summary>
        /// 状態
        /// </summary>
        public string ReasonPhrase { get; set; }

        /// <summary>
        /// レスポンスヘッダ
        /// </summary>
        public string ResponseHeaders { get; set; }

        /// <summary>
        /// レスポンスボディ
        /// </summary>
        public string ResponseBody { get; set; }
    }
}
