/*
 * Turns a green-ticket-info reply into typed objects. Parse reads the header, then reads each
 * element of payload.cardList into a Card. Each card's greenTicketInfo carries up to four lists:
 * purchase history, favorite sections, presents and point exchanges, whose names line up with the
 * request's target names. A list the reply omits stays null, and every scalar is nullable, so
 * nothing here fills in defaults.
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
    /// グリーン券情報取得レスポンス
    /// </summary>
    public class GetGreenTicketInfoResponse
    {
        public CommonResponseHeader Header { get; set; }

        public List<Card> CardList { get; set; }

        public static GetGreenTicketInfoResponse Parse(string json)
        {
            var response = new GetGreenTicketInfoResponse();

            var obj = JObject.Parse(json);
            if (obj.ContainsKey("header"))
            {
                response.Header = obj["header"].ToObject<CommonResponseHeader>();
            }
            // Without payload, CardList stays null. With payload but no cardList array it is an
            // empty list, so null and empty stand for different replies.
            if (obj.ContainsKey("payload"))
            {
                var cardList = new List<Card>();
                var jArray = ((JToken)obj).SelectToken("payload.cardList");
                if (jArray != null && jArray is JArray)
                {
                    foreach (var item in jArray as JArray)
                    {
                        // ToObject uses the default serializer, so the JsonProperty keys below
                        // decide the mapping. A date string it cannot read as a DateTime throws
                        // here.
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

            [JsonProperty(PropertyName = "greenTicketInfo")]
            public GreenTicketInfo GreenTicketInfo { get; set; }
        }

        /// <summary>
        /// A key missing from the reply leaves its list null, while an empty JSON array gives an
        /// empty list.
        /// </summary>
        public class GreenTicketInfo
        {
            [JsonProperty(PropertyName = "historyList")]
            public List<HistoryList> HistoryList { get; set; }

            [JsonProperty(PropertyName = "favoriteSectionList")]
            public List<FavoriteSectionList> FavoriteSectionList { get; set; }

            [JsonProperty(PropertyName = "presentList")]
            public List<PresentList> PresentList { get; set; }

            [JsonProperty(PropertyName = "pointExchangeList")]
            public List<ExchangeList> PointExchangeList { get; set; }
        }

        /// <summary>
        /// Despite the List suffix in its name, this is the element type for historyList: one
        /// purchased section together with its purchase time.
        /// </summary>
        public class HistoryList
        {
            [JsonProperty(PropertyName = "departureStation")]
            public string DepartureStation { get; set; }

            [JsonProperty(PropertyName = "arrivalStation")]
            public string ArrivalStation { get; set; }

            [JsonProperty(PropertyName = "purchasedDateTime")]
            public DateTime? PurchasedDateTime { get; set; }
        }

        public class FavoriteSectionList
        {
            [JsonProperty(PropertyName = "departureStation")]
            public string DepartureStation { get; set; }

            [JsonProperty(PropertyName = "arrivalStation")]
            public string ArrivalStation { get; set; }

            [JsonProperty(PropertyName = "registeredDateTime")]
            public DateTime? RegisteredDateTime { get; set; }
        }

        /// <summary>
        /// fareType here is the unqualified eFareType, which is a different type from
        /// GetGreenFareResponse.eFareType. Reply values must match that enum's member names or
        /// ToObject throws.
        /// </summary>
        public class PresentList
        {
            [JsonProperty(PropertyName = "presentName")]
            public string PresentName { get; set; }

            [JsonProperty(PropertyName = "availableDateFrom")]
            public DateTime? AvailableDateFrom { get; set; }

            [JsonProperty(PropertyName = "availableDateTo")]
            public DateTime? AvailableDateTo { get; set; }

            [JsonProperty(PropertyName = "limitDateTime")]
            public DateTime? LimitDateTime { get; set; }

            [JsonProperty(PropertyName = "fareType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eFareType? FareType { get; set; }

            [JsonProperty(PropertyName = "notes")]
            public string Notes { get; set; }

            [JsonProperty(PropertyName = "presentNumber")]
            public string PresentNumber { get; set; }

            /// <summary>
            /// presentUserNumber and its Seq are read as int?, so a reply that sends either as
            /// non-numeric text fails the whole Parse call.
            /// </summary>
            [JsonProperty(PropertyName = "presentUserNumber")]
            public int? PresentUserNumber { get; set; }

            [JsonProperty(PropertyName = "presentUserNumberSeq")]
            public int? PresentUserNumberSeq { get; set; }
        }

        /// <summary>
        /// Item type of pointExchangeList. It uses the same unqualified eFareType as PresentList,
        /// so both lists accept the same fareType strings.
        /// </summary>
        public class ExchangeList
        {
            [JsonProperty(PropertyName = "exchangeRequestId")]
            public string ExchangeRequestId { get; set; }

            [JsonProperty(PropertyName = "requestDateTime")]
            public DateTime? RequestDateTime { get; set; }

            [JsonProperty(PropertyName = "limitDateTime")]
            public DateTime? LimitDateTime { get; set; }

            [JsonProperty(PropertyName = "fareType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eFareType? FareType { get; set; }

            [JsonProperty(PropertyName = "greenExchangeId")]
            public int? GreenExchangeId { get; set; }

            [JsonProperty(PropertyName = "greenExchangeIdSeq")]
            public int? GreenExchangeIdSeq { get; set; }
        }
    }
}
