/*
 * Parses a NAVASP05 response into its header and an issue data object holding linkage data, a
 * one-time password and a card number. Only payload.issueData is read from the payload; its keys
 * map onto _IssueData through JsonProperty names.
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
    /// カード移行(APIID:NAVASP05)
    /// </summary>
    public class MigrateCardResponse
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
        public static MigrateCardResponse Parse(string json)
        {
            // Header and IssueData start null and are set only when their keys exist.
            var res = new MigrateCardResponse();
            // Throws if the input is not a JSON object.
            var obj = Newtonsoft.Json.Linq.JObject.Parse(json);

            if (obj.ContainsKey("header"))
            {
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // Both a missing payload and a missing payload.issueData leave IssueData null.
            if (obj.ContainsKey("payload"))
            {
                // Keys missing inside issueData leave the matching string null. Keys not declared
                // on _IssueData are not read.
                res.IssueData = obj.SelectToken("payload.issueData")?.ToObject<MigrateCardResponse._IssueData>();
            }

            return res;
        }


        /// <summary>
        /// 発行データ
        /// </summary>
        public class _IssueData
        {
            /// <summary>
            /// 紐付け情報を取得、設定します。
            /// </summary>
            [JsonProperty(PropertyName = "linkageData")]
            public String LinkageData { get; set; }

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

        }

    }
}
