/*
 * Signals an HTTP timeout; it carries no data and uses the default exception message.
 */
using System;
using System.Net.Http;

namespace MobileSuicaNGAPI.Exceptions
{
    /// <summary>
    /// タイムアウトエラー
    /// </summary>
    public class HttpTimeoutException : Exception
    {
        public HttpTimeoutException()
        {
        }
    }
}
