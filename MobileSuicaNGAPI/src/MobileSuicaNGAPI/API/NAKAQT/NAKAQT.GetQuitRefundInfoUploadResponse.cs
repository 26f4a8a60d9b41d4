/*
 * Turns the NAKAQT07 response JSON into typed objects that give, for each card, its user-info
 * status flags and its SF, pass and green-ticket refund figures. Parse reads the text as a
 * JObject, converts header with ToObject, then walks payload.cardList and builds one read-only
 * Card per element from four sub-paths. The nested classes are Json.NET targets whose JsonProperty
 * names match the response keys. Every number and flag is nullable, so a key missing from the
 * response stays null and does not become zero or false.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;

using System.Collections.Generic;
using MobileSuicaNGAPI.Constants;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    /// <summary>
    /// NAKAQT07 GetQuitRefundInfoUploadResponse
    /// </summary>
    public class GetQuitRefundInfoUploadResponse
    {
        /// <summary>
        /// Read-only view of one card, set only through its constructor; any of the four parts may
        /// be null when the matching path was missing from that card's JSON.
        /// </summary>
        public class Card
        {
            /// <summary>
            /// 利用者情報のステータス情報
            /// </summary>
            public UserInfoStatus UserInfoStatus { get; }
            /// <summary>
            /// SF払戻情報
            /// </summary>
            public SfRefundInfo SfRefundInfo { get; }
            /// <summary>
            /// 定期券払戻情報
            /// </summary>
            public PassRefundInfo PassRefundInfo { get; }
            /// <summary>
            /// グリーン券払戻情報
            /// </summary>
            public GreenRefundInfo GreenRefundInfo { get; }

            public Card(UserInfoStatus userInfoStatus, SfRefundInfo sfRefundInfo, PassRefundInfo passRefundInfo, GreenRefundInfo greenRefundInfo)
            {
                this.UserInfoStatus = userInfoStatus;
                this.SfRefundInfo = sfRefundInfo;
                this.PassRefundInfo = passRefundInfo;
                this.GreenRefundInfo = greenRefundInfo;
            }
        }
        /// <summary>
        /// Read from userInfo.status; each flag is nullable, so a flag absent from the response
        /// reads as null, not false.
        /// </summary>
        public class UserInfoStatus
        {
            [JsonProperty(PropertyName = "hasSFSettlementInfo")]
            public bool? HasSFSettlementInfo { get; set; }
            [JsonProperty(PropertyName = "hasSuicaPocket")]
            public bool? HasSuicaPocket { get; set; }
            [JsonProperty(PropertyName = "hasGreenTicketExchange")]
            public bool? HasGreenTicketExchange { get; set; }
            [JsonProperty(PropertyName = "hasGreenTicketPresent")]
            public bool? HasGreenTicketPresent { get; set; }
            [JsonProperty(PropertyName = "viewExpressStatus")]
            public bool? ViewExpressStatus { get; set; }
            [JsonProperty(PropertyName = "hasTodayGreenTicket")]
            public bool? HasTodayGreenTicket { get; set; }
            /// <summary>
            /// StringEnumConverter lets the value arrive as an enum name such as SfNotice; Json.NET
            /// also accepts the numeric value.
            /// </summary>
            [JsonProperty(PropertyName = "sfValueDisplayStatus")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eSfValueDisplayStatus? SfValueDisplayStatus { get; set; }
            [JsonProperty(PropertyName = "bankAccountInput")]
            public bool? BankAccountInput { get; set; }
        }
        public class SfRefundInfo
        {
            [JsonProperty(PropertyName = "contents")]
            public Contents Contents { get; set; }
            [JsonProperty(PropertyName = "sfBalance")]
            public int? SfBalance { get; set; }
        }
        public class PassRefundInfo
        {
            [JsonProperty(PropertyName = "contents")]
            public PassContents Contents { get; set; }
            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }
            [JsonProperty(PropertyName = "passFare")]
            public int? PassFare { get; set; }
        }
        public class GreenRefundInfo
        {
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }
            [JsonProperty(PropertyName = "contents")]
            public Contents Contents { get; set; }
            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }
        }
        /// <summary>
        /// Refund breakdown shared by the SF and green parts; PassRefundInfo uses the derived
        /// PassContents instead, so it can also read refundPassFare.
        /// </summary>
        public class Contents
        {
            [JsonProperty(PropertyName = "refundType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public Constants.eRefundType? RefundType { get; set; }
            [JsonProperty(PropertyName = "refundFee")]
            public int? RefundFee { get; set; }
            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
        }
        public class PassContents
            : Contents
        {
            [JsonProperty(PropertyName = "refundPassFare")]
            public int? RefundPassFare { get; set; }
        }
        /// <summary>
        /// Card details attached to pass and green refunds; the two enum members are read by name
        /// through StringEnumConverter.
        /// </summary>
        public class CreditCard
        {
            [JsonProperty(PropertyName = "refundName")]
            [JsonConverter(typeof(StringEnumConverter))]
            public Constants.eRefundName? RefundName { get; set; }
            [JsonProperty(PropertyName = "cardType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public Constants.eCreditCardType? CardType { get; set; }
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
        }
        public class TicketFace
        {
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
            [JsonProperty(PropertyName = "fareType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public Constants.eFareType? FareType { get; set; }
        }

        /// <summary>
        /// ヘッダ部
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// The explicit values 0 to 2 fix the mapping when the status arrives as a number.
        /// </summary>
        public enum eSfValueDisplayStatus
        {
            SfNonNotice = 0,
            SfNotice = 1,
            SfNonDisplay = 2,
        }

        /// <summary>
        /// ペイロード部
        /// </summary>
        public List<Card> CardList { get; set; }

        /// <summary>
        /// JObject.Parse throws when the text is not valid JSON or its root is not an object.
        /// Header stays null when the header key is absent, and CardList stays null when payload is
        /// absent.
        /// </summary>
        public static GetQuitRefundInfoUploadResponse Parse(string json)
        {
            var r = new GetQuitRefundInfoUploadResponse();
            var jd = JObject.Parse(json);

            if (jd.ContainsKey("header"))
            {
                r.Header = jd["header"].ToObject<CommonResponseHeader>();
            }

            if (jd.ContainsKey("payload"))
            {
                List<Card> cards = new List<Card>();
                // SelectToken returns null when cardList is missing, and the is JArray test also
                // skips a value that is not an array; in both cases CardList becomes an empty list
                // rather than null.
                var jcards = jd.SelectToken("payload.cardList");
                if (jcards is JArray)
                {
                    foreach (var jcard in jcards as JArray)
                    {
                        // Each path is resolved against this card alone, and a missing path gives
                        // null through ?.; for example, a card holding only refundInfo.sf yields a
                        // Card whose PassRefundInfo and GreenRefundInfo are null.
                        var userInfoStatus = jcard.SelectToken("userInfo.status")?.ToObject<UserInfoStatus>();
                        var sfRefund = jcard.SelectToken("refundInfo.sf")?.ToObject<SfRefundInfo>();
                        var passRefund = jcard.SelectToken("refundInfo.pass")?.ToObject<PassRefundInfo>();
                        var greenRefund = jcard.SelectToken("refundInfo.green")?.ToObject<GreenRefundInfo>();
                        cards.Add(new Card(userInfoStatus, sfRefund, passRefund, greenRefund));
                    }
                }
                r.CardList = cards;
            }

            return r;
        }

    }
}
