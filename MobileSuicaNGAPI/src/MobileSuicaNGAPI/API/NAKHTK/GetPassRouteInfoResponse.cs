/*
 * Reads a route query reply into typed objects. Parse follows a fixed path: the header goes into a
 * CommonResponseHeader, then each element of payload.cardList becomes a Card. Each Card carries a
 * CommuterPassInfo whose TicketFace holds station names and whose RouteList holds route entries,
 * each with its route text and display lists. Missing keys leave the matching properties null, so
 * callers must check each level before reading deeper.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /// <summary>
    /// APIID: NAKHTK05 (APIバージョン: 0100, 0200, 0300) の レスポンスを表すクラス
    /// </summary>
    public class GetPassRouteInfoResponse
    {
        #region プロパティ

        /// <summary>
        /// ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// 情報
        /// </summary>
        public List<Card> CardList { get; set; }

        #endregion

        #region JSONをパースしてインスタンスの生成を返す

        /// <summary>
        /// Parses raw JSON and throws when the text is not a JSON object. Otherwise it tolerates
        /// missing sections and leaves Header or CardList null instead.
        /// </summary>
        public static GetPassRouteInfoResponse Parse(string json)
        {
            var res = new GetPassRouteInfoResponse();

            var jObject = JObject.Parse(json);

            // Header is set only when the key exists, so a reply without it leaves Header null.
            if (jObject.ContainsKey("header"))
            {
                res.Header = jObject["header"].ToObject<CommonResponseHeader>();
            }

            // CardList is null when payload is absent, and an empty list when payload exists but
            // has no cardList array. Callers can use this to tell the two cases apart.
            if (jObject.ContainsKey("payload"))
            {
                var list = new List<Card>();

                // The dotted path returns null if either payload or cardList is missing.
                var cardList = jObject.SelectToken("payload.cardList");
                // Anything other than an array, including null, skips the loop and leaves the list
                // empty.
                if (cardList is JArray)
                {
                    foreach (var card in cardList as JArray)
                    {
                        // Uses this class's nested Card type, whose CommuterPassInfo has a
                        // TicketFace and a RouteList, unlike the menu response's Card of the same
                        // name.
                        list.Add(card.ToObject<GetPassRouteInfoResponse.Card>());
                    }
                }

                res.CardList = list;
            }

            return res;
        }

        #endregion

        #region 型定義（必要に応じて項目を増やしてください）

        #region Card

        /// <summary>
        /// One card entry of the reply. Its CommuterPassInfo is null when the element has no
        /// commuterPassInfo key.
        /// </summary>
        public class Card
        {

            #region JSONプロパティ

            /// <summary>
            /// IDm（本人認証ID)
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            /// <summary>
            /// CID (サムコード）
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            /// <summary>
            /// 通学定期情報
            /// </summary>
            [JsonProperty(PropertyName = "commuterPassInfo")]
            public CommuterPassInfo CommuterPassInfo { get; set; }

            #endregion

        }

        #endregion

        #region CommuterPassInfo

        /// <summary>
        /// 通学定期情報
        /// </summary>
        public class CommuterPassInfo
        {

            #region JSONプロパティ

            /// <summary>
            /// 通学定期券券面情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }

            /// <summary>
            /// 経路情報
            /// </summary>
            [JsonProperty(PropertyName = "routeList")]
            public List<RouteList> RouteList { get; set; }

            #endregion

        }

        #endregion

        #region TicketFace

        /// <summary>
        /// Station names after route selection, in two forms: with line names, and without them in
        /// the NoLine properties. Each is null when the server does not send it.
        /// </summary>
        public class TicketFace
        {

            #region JSONプロパティ

            /// <summary>
            /// 乗車（首都圏）線区指定駅駅名（指定後）
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }

            /// <summary>
            /// 降車（首都圏）線区指定駅駅名（指定後）
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }

            /// <summary>
            /// 乗車（特定区間）線区指定駅駅名（指定後）
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationName")]
            public string SpecialSectionDepartureStationName { get; set; }

            /// <summary>
            /// 降車（特定区間）線区指定駅駅名（指定後）
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationName")]
            public string SpecialSectionArrivalStationName { get; set; }

            /// <summary>
            /// 乗車（首都圏）線区指定駅駅名（指定後）路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1NoLine")]
            public string DepartureStationName1NoLine { get; set; }

            /// <summary>
            /// 降車（首都圏）線区指定駅駅名（指定後）路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1NoLine")]
            public string ArrivalStationName1NoLine { get; set; }

            /// <summary>
            /// 乗車（特定区間）線区指定駅駅名（指定後）路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationNameNoLine")]
            public string SpecialSectionDepartureStationNameNoLine { get; set; }

            /// <summary>
            /// 降車（特定区間）線区指定駅駅名（指定後）路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationNameNoLine")]
            public string SpecialSectionArrivalStationNameNoLine { get; set; }

            #endregion
        }

        #endregion

        #region RouteList

        /// <summary>
        /// One route entry. PassRouteInfo is a single string, while the two guide lists are
        /// separate arrays that may be null when absent. This class does not tie their lengths to
        /// each other.
        /// </summary>
        public class RouteList
        {

            #region JSONプロパティ

            /// <summary>
            /// 経路情報
            /// </summary>
            [JsonProperty(PropertyName = "passRouteInfo")]
            public string PassRouteInfo { get; set; }

            /// <summary>
            /// 表示用経由駅名
            /// </summary>
            [JsonProperty(PropertyName = "guideStationName")]
            public List<string> GuideStationName { get; set; }

            /// <summary>
            /// 経由会社線名
            /// </summary>
            [JsonProperty(PropertyName = "guideCompanyLineName")]
            public List<string> GuideCompanyLineName { get; set; }

            #endregion

        }

        #endregion

        #endregion

    }
}
