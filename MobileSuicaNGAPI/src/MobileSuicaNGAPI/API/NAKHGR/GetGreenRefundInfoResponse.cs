/*
 * Turns a refund-info reply into typed objects. Parse reads the header, then reads each element of
 * payload.cardList into a Card. Each card's refundInfo.green groups the ticket face, the refund
 * contents and the credit card. All value members are nullable, so anything the reply leaves out
 * stays null rather than zero or false.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// グリーン券払戻内容取得レスポンス
    /// </summary>
    public class GetGreenRefundInfoResponse
    {
        public CommonResponseHeader Header { get; set; }

        public List<Card> CardList { get; set; }

        public static GetGreenRefundInfoResponse Parse(string json)
        {
            var response = new GetGreenRefundInfoResponse();

            var obj = JObject.Parse(json);
            if (obj.ContainsKey("header"))
            {
                response.Header = obj["header"].ToObject<CommonResponseHeader>();
            }
            // A reply without payload leaves CardList null. A payload whose cardList is missing or
            // not an array gives an empty list.
            if (obj.ContainsKey("payload"))
            {
                var cardList = new List<Card>();
                var jArray = ((JToken)obj).SelectToken("payload.cardList");
                if (jArray != null && jArray is JArray)
                {
                    foreach (var item in jArray as JArray)
                    {
                        // ToObject reads with the default serializer, so the keys named in the
                        // JsonProperty attributes below decide the mapping. A type mismatch, such
                        // as non-numeric text in fare, throws here and ends the whole Parse call.
                        cardList.Add(item.ToObject<Card>());
                    }
                }
                response.CardList = cardList;
            }

            return response;
        }

        public class Card
        {
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            [JsonProperty(PropertyName = "refundInfo")]
            public RefundInfo RefundInfo { get; set; }
        }

        public class RefundInfo
        {
            [JsonProperty(PropertyName = "green")]
            public Green Green { get; set; }
        }

        public class Green
        {
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }

            [JsonProperty(PropertyName = "contents")]
            public Contents Contents { get; set; }

            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }
        }

        public class TicketFace
        {
            [JsonProperty(PropertyName = "departureStation")]
            public string DepartureStation { get; set; }

            [JsonProperty(PropertyName = "arrivalStation")]
            public string ArrivalStation { get; set; }

            [JsonProperty(PropertyName = "purchaseDate")]
            public DateTime? PurchaseDate { get; set; }

            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }

            /// <summary>
            /// GetGreenFareResponse's fare type (weekday, holiday, ...), as the other green responses use.
            /// </summary>
            [JsonProperty(PropertyName = "fareType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public GetGreenFareResponse.eFareType? FareType { get; set; }
        }

        /// <summary>
        /// The fee and the amount are kept as the reply gives them; nothing in this class computes
        /// either one from the fare.
        /// </summary>
        public class Contents
        {
            [JsonProperty(PropertyName = "refundFee")]
            public int? RefundFee { get; set; }

            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
        }

        /// <summary>
        /// refundName and cardType go through StringEnumConverter, so each reply string must match
        /// a member name of the Constants enums. A name outside them makes ToObject throw.
        /// </summary>
        public class CreditCard
        {
            [JsonProperty(PropertyName = "refundName")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eRefundName? RefundName { get; set; }

            [JsonProperty(PropertyName = "cardType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eCreditCardType? CardType { get; set; }

            /// <summary>
            /// Kept as the string the reply sends, with no formatting applied here.
            /// </summary>
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
        }
    }
}
