/*
 * Wraps a failed HTTP response as an exception and keeps the request URI, status code and reason
 * phrase for callers to inspect.
 */
using System;
using System.Net;
using System.Net.Http;

namespace MobileSuicaNGAPI.Exceptions
{
    /// <summary>
    /// HTTPエラー
    /// </summary>
    public class HttpException : Exception
    {
        /// <summary>
        /// リクエストURI
        /// </summary>
        public Uri RequestUri { get; }

        /// <summary>
        /// ステータスコード
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// 状態
        /// </summary>
        public string ReasonPhrase { get; }

        public HttpException(HttpResponseMessage response)
        {
            // Both the response and its RequestMessage must be non-null, or this line throws
            // NullReferenceException.
            RequestUri = response.RequestMessage.RequestUri;
            StatusCode = response.StatusCode;
            ReasonPhrase = response.ReasonPhrase;
        }
    }
}
