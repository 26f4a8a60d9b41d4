/*
 * Parses a NAVASP02 response into its header and an optional issue data object carrying the
 * linkage data. JObject.Parse throws if the input is not a JSON object.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVASP
{
    /// <summary>
    /// カード情報削除(APIID:NAVASP02)
    /// </summary>
    public class DeleteCardResponse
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
        public static DeleteCardResponse Parse(string json)
        {
            // Header and IssueData stay null unless their keys are found.
            var res = new DeleteCardResponse();
            var obj = Newtonsoft.Json.Linq.JObject.Parse(json);

            if (obj.ContainsKey("header"))
            {
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // IssueData is null both when the payload is missing and when the payload has no
            // issueData; callers cannot tell the two cases apart from this object.
            if (obj.ContainsKey("payload"))
            {
                // The JsonProperty attribute on _IssueData maps the JSON key linkageData to
                // LinkageData; other keys inside issueData are not read.
                res.IssueData = obj.SelectToken("payload.issueData")?.ToObject<DeleteCardResponse._IssueData>();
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

        }

    }
}
