using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.Exceptions
{
    /// <summary>
    /// 警告エラー
    /// </summary>
    public class WebApiWarningException : WebApiException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="commonResponseHeader">共通応答ヘッダー</param>
        public WebApiWarningException(CommonResponseHeader commonResponseHeader) : base(commonResponseHeader)
        {
        }
    }
}
