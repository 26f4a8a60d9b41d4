/*
 * Builds the JSON request body for a pass route query. Callers add one entry per card with
 * AddCard, then call ToJson, which stamps the API identifier into Header and serializes the header
 * and cards together. Cards accumulate in _cardList and are never removed, so a reused instance
 * sends every card added so far.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /// <summary>
    /// APIID: NAKHTK05 (APIバージョン: 0100, 0200, 0300) のリクエストを表すクラス
    /// </summary>
    public class GetPassRouteInfoRequest
    {

        #region 定数

        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHTK05";

        /// <summary>
        /// 業務種別：定期積増購入
        /// </summary>
        public const string BusinessType_01 = "01";

        /// <summary>
        /// 業務種別：払戻旅客運賃計算
        /// </summary>
        public const string BusinessType_08 = "08";

        /// <summary>
        /// 業務種別：期間外情報照会
        /// </summary>
        public const string BusinessType_10 = "10";

        /// <summary>
        /// 定期券種類：スタンダードⅠ型
        /// </summary>
        public const int PassType_10 = 10;

        /// <summary>
        /// 定期券種類：スタンダードⅡ型
        /// </summary>
        public const int PassType_11 = 11;

        #endregion

        #region プロパティ

        /// <summary>
        /// リクエストヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Stores anonymous objects shaped like the JSON, so their member names become the wire
        /// keys directly.
        /// </summary>
        private List<object> _cardList = new List<object>();

        #endregion

        #region メソッド

        /// <summary>
        /// カードを追加する
        /// </summary>
        /// <param name="idm">IDm（本人認証ID)</param>
        /// <param name="cid">CID (サムコード）</param>
        /// <param name="ticketFace">定期券券面情報</param>
        public void AddCard(String idm, String cid, TicketFace ticketFace)
        {
            // Wraps ticketFace under commuterPassInfo. A null ticketFace is dropped in ToJson,
            // which leaves commuterPassInfo as an empty object.
            _cardList.Add(new {
                idm = idm,
                cid = cid,
                commuterPassInfo = new
                {
                    ticketFace = ticketFace
                }
            });
        }

        /// <summary>
        /// JSON形式文字列を返す
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            // Null members are omitted rather than sent as null. Member names are camel-cased,
            // which leaves the JsonProperty names and anonymous keys unchanged because they are
            // already camelCase.
            var jsonSetting = new JsonSerializerSettings()
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Overwrites any ApiID the caller set, so the body always carries this class's
            // constant.
            this.Header.ApiID = APIID;

            // Produces {"header": ..., "payload": {"cardList": [...]}}. With no cards added,
            // cardList is an empty array.
            return JsonConvert.SerializeObject(new { header = this.Header, payload = new { cardList = _cardList.ToArray() } }, jsonSetting);
        }
        #endregion

        #region 型定義（必要に応じて項目を増やしてください）

        /// <summary>
        /// Ticket face values sent with the route query. Every property is left out of the JSON
        /// when it is null.
        /// </summary>
        public class TicketFace
        {

            #region JSONプロパティ

            /// <summary>
            /// （任意）乗車（首都圏）線区指定
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }

            /// <summary>
            /// （任意）降車（首都圏）線区指定
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }

            /// <summary>
            /// （任意）定期券種別
            /// (-1: 不通、10: スタンダードⅠ型、 11: スタンダードⅡ型)
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }

            /// <summary>
            /// 経由線区駅面メッセージ
            /// </summary>
            [JsonProperty(PropertyName = "connectionStationMeisho")]
            public List<string> ConnectionStationMeisho { get; set; }

            #endregion
        }

        #endregion

    }
}
