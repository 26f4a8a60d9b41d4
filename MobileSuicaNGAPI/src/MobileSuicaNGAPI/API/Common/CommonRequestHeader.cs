using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.Common
{
    /// <summary>
    /// 共通リクエストヘッダ
    /// JSONシリアライズ属性付き
    /// </summary>
    public sealed class CommonRequestHeader        // リクエストは書き換え可能
    {
        /// <summary>
        /// 共通ヘッダ：apiID
        /// </summary>
        [JsonProperty(PropertyName = "apiID")]
        public string ApiID { get; set; }

        /// <summary>
        /// 共通ヘッダ：businessType
        /// </summary>
        [JsonProperty(PropertyName = "businessType")]
        public string BusinessType { get; set; }

        /// <summary>
        /// 共通ヘッダ：optimist
        /// </summary>
        [JsonProperty(PropertyName = "optimist")]
        public string Optimist { get; set; }

        /// <summary>
        /// 共通ヘッダ：session
        /// </summary>
        [JsonProperty(PropertyName = "session")]
        public string Session { get; set; }
    }
}
