/*
 * Builds the JSON body for the NAVASP05 request, whose payload carries one issue data object made
 * of idm and SE identifiers. SetIssueData stores it, and ToJson writes the fixed API ID and
 * business type into the shared Header before serializing header and payload together.
 */
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVASP
{
    /// <summary>
    /// カード移行(APIID:NAVASP05)
    /// </summary>
    public class MigrateCardRequest
    {
        /// <summary>
        /// ユースケースIDです。
        /// </summary>
        public const string APIID = "NAVASP05";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Null until SetIssueData runs; if ToJson is called first, the payload serializes as {}.
        /// </summary>
        private object _issueData;


        /// <summary>
        /// 発行データを設定します。
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="seId">SEID</param>
        /// <param name="sepId">SEPID</param>
        /// <param name="seType">SE種別</param>
        public void SetIssueData(string idm, string seId, string sepId, string seType)
        {
            // A repeated call replaces the stored object. Null arguments are omitted from the
            // JSON.
            _issueData = new
            {
                idm,
                seId,
                sepId,
                seType,
            };
        }


        /// <summary>
        /// 現在のオブジェクトをJSON文字列に変換して返します。
        /// </summary>
        public string ToJson()
        {
            // Settings drop nulls, camel-case names and indent the text.
            var config = new JsonSerializerSettings();
            config.Formatting = Formatting.Indented;
            config.NullValueHandling = NullValueHandling.Ignore;
            config.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();

            // 埋め込みの設定
            Header.ApiID = APIID;
            // These assignments overwrite the caller's Header fields on every call.
            Header.BusinessType = BusinessType;

            // Output: {"header": {...}, "payload": {"issueData": {"idm", "seId", "sepId",
            // "seType"}}}.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    issueData = _issueData,
                },
            }, config);
        }
    }
}
