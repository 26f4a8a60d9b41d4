using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.Exceptions
{
    /// <summary>
    /// お知らせエラー
    /// </summary>
    public class WebApiNoticeException : WebApiException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="commonResponseHeader">共通応答ヘッダー</param>
        public WebApiNoticeException(CommonResponseHeader commonResponseHeader) : base(commonResponseHeader)
        {
        }
    }
}
