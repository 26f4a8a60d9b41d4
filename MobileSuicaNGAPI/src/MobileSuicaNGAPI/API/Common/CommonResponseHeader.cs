using Newtonsoft.Json;

namespace MobileSuicaNGAPI.API.Common
{
    /// <summary>
    /// 共通レスポンスヘッダ
    /// JSONシリアライズ属性付き
    /// </summary>
    public sealed class CommonResponseHeader      // レスポンスはイニシャライズ専用の読み取り専用
    {
        /// <summary>
        /// 共通ヘッダ：resultCode
        /// </summary>
        [JsonProperty(PropertyName = "resultCode")]
        public string ResultCode { get; }

        /// <summary>
        /// 共通ヘッダ：messageID
        /// </summary>
        [JsonProperty(PropertyName = "messageID")]
        public string MessageID { get; }

        /// <summary>
        /// 共通ヘッダ：message
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; }

        /// <summary>
        /// 共通ヘッダ：optimist
        /// </summary>
        [JsonProperty(PropertyName = "optimist")]
        public string Optimist { get; }


        /// <summary>
        /// デシリアライズ用コンストラクタ
        /// </summary>
        /// <param name="resultCode"></param>
        /// <param name="messageID"></param>
        /// <param name="message"></param>
        /// <param name="optimist"></param>
        [JsonConstructor]
        public CommonResponseHeader(string resultCode, string messageID, string message, string optimist)
        {
            // All four fields are set only here, so Json.NET must match the JSON keys to these
            // parameter names. A missing key yields null.
            ResultCode = resultCode;
            MessageID = messageID;
            Message = message;
            Optimist = optimist;
        }

    }
}
