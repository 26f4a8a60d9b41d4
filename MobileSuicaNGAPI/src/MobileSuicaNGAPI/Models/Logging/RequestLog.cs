using System;
namespace MobileSuicaNGAPI.Models.Logging
{
    /// <summary>
    /// リクエストログ
    /// </summary>
    public struct RequestLog
    {
        /// <summary>
        /// リクエストURI
        /// </summary>
        public Uri RequestUri { get; set; }

        /// <summary>
        /// リクエスト日時
        /// </summary>
        public DateTime RequestDateTime { get; set; }

        /// <summary>
        /// リクエストヘッダ
        /// </summary>
        public string RequestHeaders { get; set; }

        /// <summary>
        /// リクエストボディ
        /// </summary>
        public string RequestBody { get; set; }
    }
}
