/*
 * MobileSuicaNG FinAppAPP API移行時
 *  【レスポンス時にJSON（文字列）→オブジェクトに変換の場合】
 *   Newtonsoft.Json、Newtonsoft.Json.Linq
 *  【レスポンス時にJSON（文字列）のままの場合】
 *   Newtonsoft.Json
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
    /// Internal class with no members, holding no state or behaviour.
    /// </summary>
    class GetEventRefundInfo
    {
    }

    /// <summary>
    /// イベント払戻申込み情報取得
    /// </summary>
    public class GetEventRefundInfoRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHEV03";

        /// <summary>
        /// 事業者タイプ（イベント専用カード）
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public MobileSuicaNGAPI.API.Common.CommonRequestHeader Header { get; set; } = new MobileSuicaNGAPI.API.Common.CommonRequestHeader();

        /// <summary>
        /// カード情報
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// イベント払戻申込み：対象カードの追加
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">FinAppでのカード管理ID</param>
        public void AddCard(string idm, string cid)
        {
            // This appends a card with only idm and cid. Because ToJson drops nulls, AddCard(idm,
            // null) sends only the idm key for that card.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid
            });
        }

        /// <summary>
        /// JSONにシリアライズ
        /// </summary>
        public string ToJson()
        {
            // The settings are fresh on each call: indented output, null members dropped and
            // camel-cased names.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            // Both header fields are forced on every call, ApiID to "NAKHEV03" and BusinessType to
            // "00", overriding anything the caller set.
            this.Header.ApiID = GetEventRefundInfoRequest.APIID;
            this.Header.BusinessType = GetEventRefundInfoRequest.BusinessType;

            // The serialised body is {"header":…,"payload":{"cardList":[{"idm","cid"},…]}}. With
            // no AddCard call, cardList is [].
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
    /// イベント払戻申込み情報取得レスポンス
    /// </summary>
    public class GetEventRefundInfoResponse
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
        public static GetEventRefundInfoResponse Parse(string json)
        {
            // An empty response is filled in below, so anything the JSON lacks stays at its
            // default.
            GetEventRefundInfoResponse response = new GetEventRefundInfoResponse();
            // JObject.Parse throws on malformed JSON or a non-object root, and nothing here
            // catches it.
            var jsonObj = JObject.Parse(json);
            if (jsonObj.ContainsKey("header"))
            {
                // Header is left null when the header member is absent.
                response.Header = jsonObj["header"].ToObject<MobileSuicaNGAPI.API.Common.CommonResponseHeader>();
            }

            // CardList is null without a payload. It is empty when payload.cardList is missing or
            // is not an array.
            if (jsonObj.ContainsKey("payload"))
            {
                List<Card> list = new List<Card>();
                var cardList = jsonObj.SelectToken("payload.cardList");
                // The pattern match both tests the type and binds arr. A null result from
                // SelectToken fails it, so the list stays empty.
                if (cardList is JArray arr)
                {
                    foreach (var item in arr)
                    {
                        // Each element maps through Card's attributes into refundInfo.event with
                        // its ticketFace, contents and creditCard, and absent objects stay null.
                        // TransferAccountFlg is a plain bool, so a missing transferAccountFlg
                        // reads as false, the same as an explicit false. For example,
                        // {"idm":"X","refundInfo":{"event":{"contents":{"refundFee":220}}}} gives
                        // IDm "X", Cid null, TransferAccountFlg false, RefundFee 220 and
                        // RefundAmount null.
                        list.Add(item.ToObject<Card>());
                    }
                }
                // CardList is set only inside the payload branch, which keeps the null and empty
                // cases distinct.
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
            /// IDm（16進数16文字ゼロ埋め）
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            /// <summary>
            /// カード管理ID
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            /// <summary>
            /// イベント払戻申込情報
            /// </summary>
            [JsonProperty(PropertyName = "refundInfo")]
            public RefundInfo RefundInfo { get; set; }
        }

        /// <summary>
        /// イベント払戻申込情報
        /// </summary>
        public class RefundInfo
        {
            /// <summary>
            /// イベント
            /// </summary>
            [JsonProperty(PropertyName = "event")]
            public Event Event { get; set; }

        }

        /// <summary>
        /// イベント
        /// </summary>
        public class Event
        {
            /// <summary>
            /// 口座振替フラグ
            /// </summary>
            [JsonProperty(PropertyName = "transferAccountFlg")]
            public bool TransferAccountFlg { get; set; }
            /// <summary>
            /// チケット情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }
            /// <summary>
            /// 払戻内容
            /// </summary>
            [JsonProperty(PropertyName = "contents")]
            public Contents Contents { get; set; }
            /// <summary>
            /// クレジット情報
            /// </summary>
            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }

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

        }

        /// <summary>
        /// 払戻内容
        /// </summary>
        public class Contents
        {
            /// <summary>
            /// 払戻手数料
            /// </summary>
            [JsonProperty(PropertyName = "refundFee")]
            public int? RefundFee { get; set; }

            /// <summary>
            /// 払戻指定額
            /// </summary>
            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
        }

        /// <summary>
        /// クレジット情報
        /// </summary>
        public class CreditCard
        {
            /// <summary>
            /// 払戻名義
            /// </summary>
            [JsonProperty(PropertyName = "refundName")]
            public Constants.eRefundName? RefundName { get; set; }

            /// <summary>
            /// カードタイプ 
            /// </summary>
            [JsonProperty(PropertyName = "cardType")]
            public Constants.eCreditCardType? CardType { get; set; }

            /// <summary>
            /// カード番号
            /// </summary>
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
        }

    }
}
