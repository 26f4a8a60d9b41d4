/*
 * A WebApiException subtype with no additions; it keeps the header's result code, message ID and
 * message.
 */
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.Exceptions
{
    public class WebApiCustomException : WebApiException
    {
        public WebApiCustomException(CommonResponseHeader commonResponseHeader) : base(commonResponseHeader)
        {
        }
    }
}
