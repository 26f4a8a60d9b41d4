/*
 * Builds the JSON body for the NAVASP02 request, which carries a list of cards identified by idm
 * only. AddCard collects entries, and ToJson fixes the API ID and business type on the shared
 * Header before serializing header and payload.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVASP
{
    /// <summary>
    ///
    /// カード情報削除(APIID:NAVASP02)
    ///
    /// </summary>
    public class DeleteCardRequest
    {
        /// <summary>
        /// ユースケースIDです。
        /// </summary>
        public const string APIID = "NAVASP02";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Kept in insertion order; with no cards, ToJson still writes an empty cardList array.
        /// </summary>
        private List<object> _cardList = new List<object>();


        /// <summary>
        /// カードを追加します。
        /// </summary>
        /// <param name="idm">IDm</param>
        public void AddCard(string idm)
        {
            // A null idm produces an empty object {} in the list, because null members are skipped
            // on output.
            _cardList.Add(new { idm });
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
            // These constants replace any values on the Header at each call.
            Header.BusinessType = BusinessType;

            // Produces {"header": {...}, "payload": {"cardList": [{"idm": ...}, ...]}}.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new { cardList = _cardList.ToArray() },
            }, config);
        }
    }
}
