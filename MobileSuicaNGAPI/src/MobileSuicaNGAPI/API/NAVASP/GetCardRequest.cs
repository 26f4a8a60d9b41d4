/*
 * Builds the JSON body for the NAVASP03 request. The payload has two optional parts, issue data
 * (SE identifiers) and a temporary user number, each set by its own method in any order. ToJson
 * stamps the fixed API ID and business type on the shared Header and serializes whatever parts
 * have been set; a part that was never set is left out of the payload.
 */
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVASP
{
    /// <summary>
    /// カード情報取得(APIID:NAVASP03)
    /// </summary>
    public class GetCardRequest
    {
        /// <summary>
        /// ユースケースIDです。
        /// </summary>
        public const string APIID = "NAVASP03";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Null until SetIssueData; while null, issueData is omitted from the payload.
        /// </summary>
        private object _issueData;
        /// <summary>
        /// Null until SetUserInfoTemp; while null, userInfoTemp is omitted. If neither setter runs,
        /// payload serializes as an empty object.
        /// </summary>
        private object _userInfoTemp;


        /// <summary>
        /// 発行データを設定します。
        /// </summary>
        /// <param name="seId">SEID</param>
        /// <param name="sepId">SEPID</param>
        /// <param name="seType">SE種別</param>
        public void SetIssueData(string seId, string sepId, string seType)
        {
            // A later call replaces the earlier issue data. Null arguments are dropped from the
            // JSON object.
            _issueData = new
            {
                seId,
                sepId,
                seType,
            };
        }


        /// <summary>
        /// ユーザ情報一時を設定します。
        /// </summary>
        /// <param name="userNumberTemp">ユーザ番号一時</param>
        public void SetUserInfoTemp(int userNumberTemp)
        {
            // The int is always written, even when it is 0, because only nulls are ignored.
            _userInfoTemp = new
            {
                userNumberTemp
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
            // Overwrites the caller's Header values each time and leaves them changed.
            Header.BusinessType = BusinessType;

            // Output: {"header": {...}, "payload": {"issueData": {"seId", "sepId", "seType"},
            // "userInfoTemp": {"userNumberTemp"}}}, minus any unset part.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    issueData = _issueData,
                    userInfoTemp = _userInfoTemp,
                },
            }, config);
        }
    }
}
