using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.Exceptions
{
    /// <summary>
    /// 重要なエラー
    /// </summary>
    public class WebApiCriticalException : WebApiException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="commonResponseHeader">共通応答ヘッダー</param>
        public WebApiCriticalException(CommonResponseHeader commonResponseHeader) : base(commonResponseHeader)
        {
        }
    }
}
