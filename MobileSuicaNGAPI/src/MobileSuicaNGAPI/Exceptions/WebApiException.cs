using System;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.Exceptions
{
    /// <summary>
    /// WebAPIエラー
    /// </summary>
    public class WebApiException : Exception
    {
        /// <summary>
        /// 結果コード
        /// </summary>
        public string ResultCode { get; }

        /// <summary>
        /// メッセージID
        /// </summary>
        public string MessageID { get; }

        /// <summary>
        /// 応答結果メッセージ
        /// </summary>
        public string ResultMessage { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="commonResponseHeader">共通応答ヘッダー</param>
        public WebApiException(CommonResponseHeader commonResponseHeader)
        {
            // A null header throws NullReferenceException here.
            ResultCode = commonResponseHeader.ResultCode;
            MessageID = commonResponseHeader.MessageID;
            ResultMessage = commonResponseHeader.Message;
        }
    }
}
