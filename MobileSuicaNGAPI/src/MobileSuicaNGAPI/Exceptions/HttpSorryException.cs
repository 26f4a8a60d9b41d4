/*
 * Exception for a site-down reply; it adds a result code, message ID and message to the HTTP
 * details kept by the base class.
 */
using System.Net.Http;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.Exceptions
{
    /// <summary>
    /// Webサイト停止中エラー
    /// </summary>
    public class HttpSorryException : HttpException
    {
        /// <summary>
        /// SORRYページ応答結果コード
        /// </summary>
        public string ResultCode { get; }

        /// <summary>
        /// SORRYページ応答メッセージID
        /// </summary>
        public string MessageID { get; }

        /// <summary>
        /// SORRYページ応答結果メッセージ
        /// </summary>
        public string ResultMessage { get; }

        public HttpSorryException(HttpResponseMessage response) : base(response)
        {
            // Used when no details are available; all three stay null, so readers of this
            // exception must null-check them.
            ResultCode = null;
            MessageID = null;
            ResultMessage = null;
        }

        /// <summary>
        /// The three detail values are stored as given, while the HTTP fields still come from the
        /// response.
        /// </summary>
        public HttpSorryException(HttpResponseMessage response, string resultCode, string messageId, string resultMessage) : base(response)
        {
            ResultCode = resultCode;
            MessageID = messageId;
            ResultMessage = resultMessage;
        }
    }
}
