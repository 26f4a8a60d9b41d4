/*
 * MobileSuicaNG FinAppAPP API移行時
 *  【レスポンス時にJSON（文字列）→オブジェクトに変換の場合】
 *   Newtonsoft.Json、Newtonsoft.Json.Linq
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAKHEV
{
    /// <summary>
    /// Internal class with no members, holding no state or behaviour.
    /// </summary>
    class RequestEventPurchase
    {
    }

    /// <summary>
    /// イベント購入処理
    /// </summary>
    public class RequestEventPurchaseRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHEV04";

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
        /// イベント購入：対象カードの追加
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">FinAppでのカード管理ID</param>
        /// <param name="eventTicketInfo">イベントチケット情報</param>
        /// <param name="settlementInfo">決済情報</param>
        public void AddCard(string idm, string cid, RequestEventPurchaseRequest.EventTicketInfo eventTicketInfo, RequestEventPurchaseRequest.SettlementInfo settlementInfo)
        {
            // A null settlementInfo skips the adjustment below. Because ToJson drops nulls, that
            // card is then sent without a settlementInfo key.
            if (settlementInfo != null)
            {
                // Only the creditCard mode is adjusted. A null Mode compares unequal under the
                // lifted comparison, so its token and flag are left as given.
                if (settlementInfo.Mode == Constants.eSettlementInfoMode.creditCard)
                {  // クレジットカード決済
                    // For credit card payments any caller-supplied token is cleared, so the token
                    // key is omitted from the JSON, and ThreeDSecureForPAFlag is forced to true.
                    // The caller's own SettlementInfo object is changed: after AddCard(..., s)
                    // with s.Mode = creditCard and s.Token = "t", s.Token is null and
                    // s.ThreeDSecureForPAFlag is true.
                    settlementInfo.Token = null;
                    settlementInfo.ThreeDSecureForPAFlag = true;
                }
            }

            // eventTicketInfo and settlementInfo are stored by reference, so edits made to them
            // after this call but before ToJson appear in the request. Each call appends one more
            // card.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                eventTicketInfo = eventTicketInfo,
                settlementInfo = settlementInfo
            });
        }

        /// <summary>
        /// JSONにシリアライズ
        /// </summary>
        public string ToJson()
        {
            // Nulls are dropped and names camel-cased. mode is written as the enum member's name
            // by its StringEnumConverter, for example "creditCard".
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            // Both header fields are rewritten on each call, ApiID to "NAKHEV04" and BusinessType
            // to "00", replacing whatever the caller set.
            this.Header.ApiID = RequestEventPurchaseRequest.APIID;
            this.Header.BusinessType = RequestEventPurchaseRequest.BusinessType;

            // Each card comes out as
            // {"idm","cid","eventTicketInfo":{"eventCode","amount"},"settlementInfo":{"mode","token","threeDSecureForPAFlag","creditCard":{"tdsrTransID"}}},
            // with any null member left out.
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                }
            }, settings);
        }

        /// <summary>
        /// イベントチケット情報
        /// </summary>
        public class EventTicketInfo
        {
            /// <summary>
            /// イベントCD
            /// </summary>
            [JsonProperty(PropertyName = "eventCode")]
            public int? EventCode { get; set; }
            /// <summary>
            /// チケット金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }

        }

        /// <summary>
        /// 決済情報
        /// </summary>
        public class SettlementInfo
        {
            /// <summary>
            /// 決済方法
            /// </summary>
            [JsonProperty(PropertyName = "mode"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Constants.eSettlementInfoMode? Mode { get; set; }

            /// <summary>
            /// トークン
            /// </summary>
            [JsonProperty(PropertyName = "token")]
            public string Token { get; set; }

            /// <summary>
            /// 3Dセキュア対応有無
            /// </summary>
            [JsonProperty(PropertyName = "threeDSecureForPAFlag")]
            public bool? ThreeDSecureForPAFlag { get; set; }

            /// <summary>
            /// クレジット情報
            /// </summary>
            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }
        }

        /// <summary>
        /// クレジット情報
        /// </summary>
        public class CreditCard
        {
            /// <summary>
            /// トークン取得検証ID
            /// </summary>
            [JsonProperty(PropertyName = "tdsrTransID")]
            public string TdsrTransID { get; set; }
        }
    }

    /// <summary>
    /// イベント購入処理レスポンス
    /// </summary>
    public class RequestEventPurchaseResponse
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
        public static RequestEventPurchaseResponse Parse(string json)
        {
            RequestEventPurchaseResponse response = new RequestEventPurchaseResponse();
            // JObject.Parse throws when the text is malformed or its root is not an object.
            var jsonObj = JObject.Parse(json);
            if (jsonObj.ContainsKey("header"))
            {
                // Header stays null if the response lacks a header member.
                response.Header = jsonObj["header"].ToObject<MobileSuicaNGAPI.API.Common.CommonResponseHeader>();
            }

            // Without a payload, CardList is null. With a payload but no cardList array, it is an
            // empty list.
            if (jsonObj.ContainsKey("payload"))
            {
                List<Card> list = new List<Card>();
                var cardList = jsonObj.SelectToken("payload.cardList");
                if (cardList is JArray arr)
                {
                    foreach (var item in arr)
                    {
                        // Fields are read per card. A missing or JSON-null idm, cid or linkageData
                        // becomes "", and a missing businessID becomes 0. For
                        // {"cid":"C","icChipAccess":{"linkageData":"L"}} the card is Card("", "C",
                        // 0, "L").
                        string idm = item.SelectToken("idm")?.ToObject<string>() ?? "";
                        string cid = item.SelectToken("cid")?.ToObject<string>() ?? "";
                        int businessID = item.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        string linkageData = item.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        // Cards are appended in the order of the response array.
                        list.Add(new Card(idm, cid, businessID, linkageData));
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
            public string IDm { get; }
            /// <summary>
            /// カード管理ID
            /// </summary>
            public string Cid { get; }
            /// <summary>
            /// 事業者ID
            /// </summary>
            public int BusinessID { get; }
            /// <summary>
            /// 降車データ
            /// </summary>
            public string LinkageData { get; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public Card(string idm, string cid, int businessID, string linkageData)
            {
                // The values are fixed at construction and exposed through getters only.
                this.IDm = idm;
                this.Cid = cid;
                this.BusinessID = businessID;
                this.LinkageData = linkageData;
            }
        }

    }
}
