/*
 * Checks a CommonResponseHeader asynchronously; the Task carries no value, so any error can
 * surface only as an exception.
 */
using MobileSuicaNGAPI.API.Common;

namespace Suica.Model.Utils
{
    public interface IWebAPIHelper
    {
        Task ThrowIfErrorAsync(CommonResponseHeader header);
    }
}
