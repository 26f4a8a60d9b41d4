/*
 * Parses a NAVASP04 response into its header and an issue data object holding linkage data and a
 * card check result. The result is read as a string and converted to eJudgeCardResult by
 * StringEnumConverter.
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
    /// カード情報取得(APIID:NAVASP04)
    /// </summary>
    public class JudgeCardResponse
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
        public static JudgeCardResponse Parse(string json)
        {
            // Header and IssueData remain null unless their keys are found.
            var res = new JudgeCardResponse();
            var obj = Newtonsoft.Json.Linq.JObject.Parse(json);

            if (obj.ContainsKey("header"))
            {
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // IssueData is null when the payload or payload.issueData is missing.
            if (obj.ContainsKey("payload"))
            {
                // An absent judgeCardResult leaves the enum at its default value, which callers
                // cannot tell apart from an explicit value with that number. A string that matches
                // no member makes ToObject throw.
                res.IssueData = obj.SelectToken("payload.issueData")?.ToObject<JudgeCardResponse._IssueData>();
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
            /// カード情報取得結果を取得、設定します。
            /// </summary>
            [JsonProperty(PropertyName = "judgeCardResult"), JsonConverter(typeof(StringEnumConverter))]
            public eJudgeCardResult JudgeCardResult { get; set; }

        }

    }
}
