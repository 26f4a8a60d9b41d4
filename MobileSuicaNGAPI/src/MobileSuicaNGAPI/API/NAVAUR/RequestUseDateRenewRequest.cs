/*
 * Builds the JSON body for the NAVAUR01 request. Each AddCard call records a card's idm and cid
 * together with two boolean ride flags nested under satelliteApp.useDateInfo. ToJson then fixes
 * the API ID and business type on the shared Header and serializes header plus a payload holding
 * the card list.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVAUR
{
    /// <summary>
    /// リクエストUIDサービス日付更新(APIID:NAVAUR01)
    /// </summary>
    public class RequestUseDateRenewRequest
    {
        /// <summary>
        /// ユースケースIDです。
        /// </summary>
        public const string APIID = "NAVAUR01";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Kept in insertion order; sent as an empty array when no card was added.
        /// </summary>
        private List<object> _cardList = new List<object>();


        /// <summary>
        /// カードを追加します。
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">交通系ICカードCID</param>
        /// <param name="inOut">山手線乗り降り</param>
        /// <param name="shinkansenInOut">新幹線乗り降り</param>
        public void AddCard(string idm, string cid, bool inOut, bool shinkansenInOut)
        {
            // The flags are plain bools, so both are always written, as true or false, even though
            // nulls are ignored. A null idm or cid is left out. Example: AddCard("A", null, true,
            // false) gives
            // {"idm":"A","satelliteApp":{"useDateInfo":{"inOut":true,"shinkansenInOut":false}}}.
            _cardList.Add(new
            {
                idm,
                cid,
                satelliteApp = new
                {
                    useDateInfo = new { inOut, shinkansenInOut }
                }
            });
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
            // The Header fields are replaced with these constants on every call and stay changed
            // afterwards.
            Header.BusinessType = BusinessType;

            // Output: {"header": {...}, "payload": {"cardList": [...]}}.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new { cardList = _cardList.ToArray() },
            }, config);
        }
    }
}
