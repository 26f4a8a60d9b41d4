/*
 * Builds the JSON body for the NAVARI01 request. Cards are collected with AddCard, then ToJson
 * fixes the API ID and business type on the shared Header and serializes header plus a payload
 * holding the card list.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVARI
{
    /// <summary>
    /// リクエストNEXT・DaySF事前チャージ(APIID:NAVARI01)
    /// </summary>
    public class RequestNextDaySFChargeRequest
    {
        /// <summary>
        /// ユースケースIDです。
        /// </summary>
        public const string APIID = "NAVARI01";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType = "01";

        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Keeps cards in the order they were added. An empty list is still sent as "cardList": [].
        /// </summary>
        private List<object> _cardList = new List<object>();


        /// <summary>
        /// カードを追加します。
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">交通系ICカードCID</param>
        public void AddCard(string idm, string cid)
        {
            // No checks are made: duplicates are appended as separate entries, and a null idm or
            // cid is omitted from that card's JSON.
            _cardList.Add(new { idm, cid });
        }


        /// <summary>
        /// 現在のオブジェクトをJSON文字列に変換して返します。
        /// </summary>
        public string ToJson()
        {
            // Settings shared in form with the other builders: drop nulls, camelCase names,
            // indented text.
            var config = new JsonSerializerSettings();
            config.Formatting = Formatting.Indented;
            config.NullValueHandling = NullValueHandling.Ignore;
            config.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();

            // 埋め込みの設定
            Header.ApiID = APIID;
            // Overwrites the caller's Header values on every call, and the change persists
            // afterwards.
            Header.BusinessType = BusinessType;

            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new { cardList = _cardList.ToArray() },
            }, config);
        }
    }
}
