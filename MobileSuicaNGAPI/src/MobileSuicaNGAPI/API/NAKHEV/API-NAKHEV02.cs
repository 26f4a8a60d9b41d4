/*
 * MobileSuicaNG FinAppAPP API移行時
 *  【レスポンス時にJSON（文字列）→オブジェクトに変換の場合】
 *   Newtonsoft.Json、Newtonsoft.Json.Linq
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAKHEV
{
    /// <summary>
    /// イベントチケット購入情報取得
    /// </summary>
    public class GetEventPurchaseInfoRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHEV02";

        /// <summary>
        /// 事業者タイプ（都度購入以外を持っているカード）
        /// </summary>
        public const string BusinessType_01 = "01";

        /// <summary>
        /// 事業者タイプ（都度購入を持っているカード）
        /// </summary>
        public const string BusinessType_02 = "02";

        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public MobileSuicaNGAPI.API.Common.CommonRequestHeader Header { get; set; } = new MobileSuicaNGAPI.API.Common.CommonRequestHeader();

        /// <summary>
        /// カード情報
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// イベント購入：対象カードの追加（都度購入以外を持っているカード）
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">FinAppでのカード管理ID</param>
        /// <param name="eventCode">イベントCD</param>
        public void AddCard(string idm, string cid, int eventCode)
        {
            // This appends a card whose eventTicketCond holds only eventCode. Calls accumulate, so
            // several cards can be queried in one request.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                eventTicketCond = new
                {
                    eventCode = eventCode
                }
            });
        }

        /// <summary>
        /// イベント購入：対象カードの追加（都度購入を持っているカード）
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">FinAppでのカード管理ID</param>
        /// <param name="eventCode">イベントCD</param>
        /// <param name="originalDate">都度購入履歴のPDSDateTime</param>
        public void AddCard(string idm, string cid, int eventCode, string originalDate)
        {
            // This adds originalDate inside eventTicketCond alongside eventCode. Passing null for
            // originalDate drops that key and gives the same JSON as the three-argument overload,
            // and cards from both overloads can be mixed in one list.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                eventTicketCond = new
                {
                    eventCode = eventCode,
                    originalDate = originalDate
                }
            });
        }

        /// <summary>
        /// JSONにシリアライズ
        /// </summary>
        public string ToJson()
        {
            // Nulls are omitted and names camel-cased. The anonymous names are already lower-case,
            // so the keys come out exactly as written in AddCard.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // Only ApiID is forced, to "NAKHEV02", on every call. Header.BusinessType is not
            // touched, so whatever the caller set on Header is sent unchanged, and the
            // BusinessType_01 and BusinessType_02 constants are not applied here.
            this.Header.ApiID = GetEventPurchaseInfoRequest.APIID;

            // Output is
            // {"header":…,"payload":{"cardList":[{"idm","cid","eventTicketCond":{…}},…]}} with
            // cards in insertion order.
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                }
            }, settings);
        }
    }

    /// <summary>
    /// イベントチケット購入情報取得レスポンス
    /// </summary>
    public class GetEventPurchaseInfoResponse
    {
        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        /// <summary>
        /// 指定したJSONから変換
        /// </summary>
        public static GetEventPurchaseInfoResponse Parse(string json)
        {
            // An empty response is filled step by step, so each part missing from the JSON simply
            // stays at its default.
            GetEventPurchaseInfoResponse response = new GetEventPurchaseInfoResponse();
            // JObject.Parse throws for invalid JSON or for a root that is not an object.
            var jsonObj = JObject.Parse(json);
            if (jsonObj.ContainsKey("header"))
            {
                // Without a header member, Header remains null.
                response.Header = jsonObj["header"].ToObject<MobileSuicaNGAPI.API.Common.CommonResponseHeader>();
            }

            // An absent payload leaves CardList null. A payload with no array at payload.cardList
            // gives an empty list.
            if (jsonObj.ContainsKey("payload"))
            {
                List<Card> list = new List<Card>();
                var cardList = jsonObj.SelectToken("payload.cardList");
                // A cardList that is an object, a string or null fails this type test and is
                // skipped rather than reported.
                if (cardList is JArray arr)
                {
                    foreach (var item in arr)
                    {
                        // Each element is bound through Card's JsonProperty names down to
                        // eventTicketInfo.ticketFace and eventTicketInfo.condition. Members
                        // missing from the JSON stay null, and a JSON null element becomes a null
                        // entry. disableReason is read by member name through StringEnumConverter,
                        // so a text naming no enum member makes ToObject throw.
                        list.Add(item.ToObject<Card>());
                    }
                }
                response.CardList = list;
            }

            return response;
        }

        /// <summary>
        /// カード情報
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            /// <summary>
            /// FinAppでのカード管理ID
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            /// <summary>
            /// イベントチケット情報
            /// </summary>
            [JsonProperty(PropertyName = "eventTicketInfo")]
            public EventTicketInfo EventTicketInfo { get; set; }
        }

        /// <summary>
        /// イベントチケット情報
        /// </summary>
        public class EventTicketInfo
        {

            /// <summary>
            /// チケット情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }

            /// <summary>
            /// チケット利用可否条件 
            /// </summary>
            [JsonProperty(PropertyName = "condition")]
            public Condition Condition { get; set; }
        }

        /// <summary>
        /// チケット情報
        /// </summary>
        public class TicketFace
        {

            /// <summary>
            /// イベント名
            /// </summary>
            [JsonProperty(PropertyName = "eventCommodityName")]
            public string EventCommodityName { get; set; }

            /// <summary>
            /// チケット開始日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            public DateTime? StartDate { get; set; }

            /// <summary>
            /// チケット金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }

            /// <summary>
            /// 払戻手数料
            /// </summary>
            [JsonProperty(PropertyName = "refundFee")]
            public string RefundFee { get; set; }

            /// <summary>
            /// イベントホームページURL
            /// </summary>
            [JsonProperty(PropertyName = "eventUrl")]
            public string EventUrl { get; set; }
        }

        /// <summary>
        /// チケット利用可否条件 
        /// </summary>
        public class Condition
        {

            /// <summary>
            /// チケット無効理由 
            /// </summary>
            [JsonProperty(PropertyName = "disableReason"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Constants.eEventTicketDisableReason? DisableReason { get; set; }
        }
    }
}
