/*
 * Maps the NAKHEV01 reply to a header and, for each card, its event ticket data. Unlike the
 * hand-read parsers, each cardList element is bound straight onto Card by Json.NET. The
 * JsonProperty attributes name the JSON keys, so the nested EventTicketInfo, TicketFace and
 * Condition objects fill in through the same call. Every data field is a reference or nullable
 * type, so an absent key leaves null rather than zero or false; the three Condition flags, for
 * example, are null when not sent.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHEV
{
    /// <summary>
    /// 取得-イベントメニュー情報 Response
    /// </summary>
    public class GetEventMenuInfoResponse
    {
        #region プロパティ

        /// <summary>
        /// ヘッダ部（クライアント情報）
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カード実証情報のリスト
        /// </summary>
        public List<Card> CardList { get; set; }
        #endregion

        #region メソッド
        /// <summary>
        /// Json文字列解析
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static GetEventMenuInfoResponse Parse(string json)
        {
            // A new response object is built on each call, and nothing is kept between calls.
            GetEventMenuInfoResponse response = new GetEventMenuInfoResponse();

            // JObject.Parse throws a JsonReaderException when the text is malformed or its top
            // level is not an object, so in that case no response is returned at all.
            var root = Newtonsoft.Json.Linq.JObject.Parse(json);

            // Header stays null when the reply has no header key.
            if (root.ContainsKey("header"))
            {
                // ToObject hands the header object to Json.NET's serializer, so the mapping of its
                // fields is decided by CommonResponseHeader itself.
                response.Header = root["header"].ToObject<CommonResponseHeader>();
            }

            // Only the presence of payload decides whether CardList gets assigned; its contents
            // are checked below.
            if (root.ContainsKey("payload"))
            {
                // This list is created before the array check, so a payload without a usable
                // cardList still yields an empty, non-null CardList.
                List<Card> list = new List<Card>();
                // SelectToken returns null when payload has no cardList, and the JArray test below
                // then skips the loop.
                Newtonsoft.Json.Linq.JToken cardListJToken = root.SelectToken("payload.cardList");
                if (cardListJToken is Newtonsoft.Json.Linq.JArray)
                {
                    // Elements are taken in array order, so CardList keeps the order the server
                    // sent.
                    foreach (var jt in cardListJToken as Newtonsoft.Json.Linq.JArray)
                    {
                        // ToObject<Card> reads keys by their JsonProperty names: idm, cid and
                        // eventTicketInfo. Inside eventTicketInfo, the eventTicketInfos array
                        // becomes EventTicketInfoList, while ticketFace and condition map to
                        // single objects; eventCode appears both per ticket entry and on the
                        // ticket face. Keys the classes do not declare are ignored. Declared keys
                        // that are absent stay null. startDate is converted to DateTime? by
                        // Json.NET, while originalDate stays a raw string. A value that cannot be
                        // converted, such as non-numeric text in amount, makes ToObject throw,
                        // which ends the whole Parse.
                        list.Add(jt.ToObject<Card>());
                    }
                }
                response.CardList = list;
            }
            return response;
        }

        #endregion

        /// <summary>
        /// カード情報
        /// </summary>
        public class Card
        {
            #region プロパティ
            /// <summary>
            /// カードの固有識別情報
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            /// <summary>
            /// カード契約を特定する識別データ
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            /// <summary>
            /// イベント券情報
            /// </summary>
            [JsonProperty(PropertyName = "eventTicketInfo")]
            public EventTicketInfo EventTicketInfo { get; set; }
            #endregion
        }

        /// <summary>
        /// イベント券情報
        /// </summary>
        public class EventTicketInfo
        {
            #region プロパティ
            /// <summary>
            /// イベント券情報
            /// </summary>
            [JsonProperty(PropertyName = "eventTicketInfos")]
            public List<EventTicketInfos> EventTicketInfoList { get; set; }

            /// <summary>
            /// 券面情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }
            
            /// <summary>
            /// 条件情報
            /// </summary>
            [JsonProperty(PropertyName = "condition")]
            public Condition Condition { get; set; }
            #endregion
        }

        /// <summary>
        /// イベント券情報
        /// </summary>
        public class EventTicketInfos
        {
            #region プロパティ
            /// <summary>
            /// イベントコード
            /// </summary>
            [JsonProperty(PropertyName = "eventCode")]
            public int? EventCode { get; set; }

            /// <summary>
            /// イベ券商品名
            /// </summary>
            [JsonProperty(PropertyName = "eventCommodityName")]
            public string EventCommodityName { get; set; }

            /// <summary>
            /// 催事画像url
            /// </summary>
            [JsonProperty(PropertyName = "imageUrl")]
            public string ImageUrl { get; set; }

            /// <summary>
            /// 催事券面備考内容
            /// </summary>
            [JsonProperty(PropertyName = "notes")]
            public string Notes { get; set; }
            /// <summary>
            /// 催事情報URL
            /// </summary>
            [JsonProperty(PropertyName = "eventUrl")]
            public string EventUrl { get; set; }
            #endregion
        }

        /// <summary>
        /// 券面情報
        /// </summary>
        public class TicketFace
        {
            #region プロパティ
            /// <summary>
            /// イベントコード
            /// </summary>
            [JsonProperty(PropertyName = "eventCode")]
            public int? EventCode { get; set; }

            /// <summary>
            /// 商品名（遷移元日付指定商品名）
            /// </summary>
            [JsonProperty(PropertyName = "eventCommodityName")]
            public string EventCommodityName { get; set; }

            /// <summary>
            /// 開始日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            public DateTime? StartDate { get; set; }

            /// <summary>
            /// 遷移元日付
            /// </summary>
            [JsonProperty(PropertyName = "originalDate")]
            public string OriginalDate { get; set; }

            /// <summary>
            /// 購入金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }

            /// <summary>
            /// 商品画像URL
            /// </summary>
            [JsonProperty(PropertyName = "imageUrl")]
            public string ImageUrl { get; set; }

            /// <summary>
            /// 催事券面備考内容
            /// </summary>
            [JsonProperty(PropertyName = "notes")]
            public string Notes { get; set; }

            /// <summary>
            /// 催事情報URL
            /// </summary>
            [JsonProperty(PropertyName = "eventUrl")]
            public string EventUrl { get; set; }

            /// <summary>
            /// 催事案内情報要状態識別
            /// </summary>
            [JsonProperty(PropertyName = "status")]
            public string Status { get; set; }
            #endregion
        }

        /// <summary>
        /// 条件情報
        /// </summary>
        public class Condition
        {
            #region プロパティ
            /// <summary>
            /// 購入履歴有フラグ
            /// </summary>
            [JsonProperty(PropertyName = "historyPurchaseFlag")]
            public bool? HistoryPurchaseFlag { get; set; }

            /// <summary>
            /// 払戻可能フラグ
            /// </summary>
            [JsonProperty(PropertyName = "refundFlag")]
            public bool? RefundFlag { get; set; }

            /// <summary>
            /// 払戻予約可能フラグ
            /// </summary>
            [JsonProperty(PropertyName = "refundReservationFlag")]
            public bool? RefundReservationFlag { get; set; }
            #endregion
        }
    }
}
