/*
 * Parses a NAVASP03 response into its header and an issue data object holding a one-time password,
 * a card number and linkage data. Only payload.issueData is read from the payload, and its keys
 * are mapped through the JsonProperty names on _IssueData.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;

namespace MobileSuicaNGAPI.API.NAVASP
{
    /// <summary>
    /// カード情報要求(APIID:NAVASP03)
    /// </summary>
    public class GetCardResponse
    {
        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// 発行データを取得、設定します。
        /// </summary>
        public _IssueData IssueData { get; set; }


        /// <summary>
        /// JSON文字列を解析して、新しいオブジェクトを生成して返します。
        /// </summary>
        /// <param name="json">JSON文字列</param>
        public static GetCardResponse Parse(string json)
        {
            // Header and IssueData stay null unless their keys are present.
            var res = new GetCardResponse();
            // Throws on text that is not a JSON object.
            var obj = Newtonsoft.Json.Linq.JObject.Parse(json);

            if (obj.ContainsKey("header"))
            {
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // Missing payload and missing payload.issueData both leave IssueData null.
            if (obj.ContainsKey("payload"))
            {
                // Keys absent inside issueData leave the matching string property null. Extra keys
                // are not read.
                res.IssueData = obj.SelectToken("payload.issueData")?.ToObject<GetCardResponse._IssueData>();
            }

            return res;
        }


        /// <summary>
        /// 発行データ
        /// </summary>
        public class _IssueData
        {
            /// <summary>
            /// ワンタイムパスワードを取得、設定します。
            /// </summary>
            [JsonProperty(PropertyName = "otp")]
            public String Otp { get; set; }

            /// <summary>
            /// カード番号を取得、設定します。
            /// </summary>
            [JsonProperty(PropertyName = "cardNumber")]
            public String CardNumber { get; set; }

            /// <summary>
            /// 紐付け情報を取得、設定します。
            /// </summary>
            [JsonProperty(PropertyName = "linkageData")]
            public String LinkageData { get; set; }
        }
    }
}
