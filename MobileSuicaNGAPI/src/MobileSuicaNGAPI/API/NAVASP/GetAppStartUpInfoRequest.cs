/*
 * Builds the JSON body for the NAVASP01 request, which sends two independent lists: cards (idm and
 * cid) and key/value startup entries. Both lists are filled by their Add methods and written
 * together under payload by ToJson, which also sets the fixed API ID and business type on the
 * shared Header.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVASP
{
    /// <summary>
    /// 起動情報取得(APIID:NAVASP01)
    /// </summary>
    public class GetAppStartUpInfoRequest
    {
        /// <summary>
        /// ユースケースIDです。
        /// </summary>
        public const string APIID = "NAVASP01";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Cards in insertion order; sent as an empty array when none are added.
        /// </summary>
        private List<object> _cardList = new List<object>();
        /// <summary>
        /// Startup entries in insertion order; also sent as an empty array when empty.
        /// </summary>
        private List<object> _startupInfoList = new List<object>();


        /// <summary>
        /// カードを追加します。
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">交通系ICカードCID</param>
        public void AddCard(string idm, string cid)
        {
            // A null idm or cid is omitted from that card's object.
            _cardList.Add(new { idm, cid });
        }


        /// <summary>
        /// 起動情報を追加します。
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        public void AddStartupInfo(string key, string value)
        {
            // Keys are not checked for uniqueness, so adding the same key twice sends two entries
            // with that key.
            _startupInfoList.Add(new { key, value });
        }


        /// <summary>
        /// 現在のオブジェクトをJSON文字列に変換して返します。
        /// </summary>
        public string ToJson()
        {
            // Settings drop nulls, camel-case names and indent the output.
            var config = new JsonSerializerSettings();
            config.Formatting = Formatting.Indented;
            config.NullValueHandling = NullValueHandling.Ignore;
            config.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();

            // 埋め込みの設定
            Header.ApiID = APIID;
            // Replaces whatever the caller put in these Header fields, on every call.
            Header.BusinessType = BusinessType;

            // Output: {"header": {...}, "payload": {"cardList": [...], "startupInfoList": [{"key":
            // ..., "value": ...}, ...]}}.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                    startupInfoList = _startupInfoList.ToArray()
                },
            }, config);
        }
    }
}
