using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.Exceptions
{
    /// <summary>
    /// エラーを表す例外
    /// </summary>
    public class WebApiErrorException : WebApiException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="commonResponseHeader">共通応答ヘッダー</param>
        public WebApiErrorException(CommonResponseHeader commonResponseHeader) : base(commonResponseHeader)
        {
        }
    }
}
