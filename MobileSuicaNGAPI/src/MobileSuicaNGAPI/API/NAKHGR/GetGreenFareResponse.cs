/*
 * Turns a fare reply into typed objects. Parse reads the header, then reads each element of
 * payload.cardList into a Card. The nested classes mirror the reply: greenTicketInfo holds the
 * ticket face (purchase date, fare, fare type) and a condition flag. Every value is nullable, so a
 * member the reply leaves out stays null.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// グリーン券発売額取得レスポンス
    /// </summary>
    public class GetGreenFareResponse
    {
        public CommonResponseHeader Header { get; set; }

        public List<Card> CardList { get; set; }

        public static GetGreenFareResponse Parse(string json)
        {
            var response = new GetGreenFareResponse();

            var obj = JObject.Parse(json);
            if (obj.ContainsKey("header"))
            {
                response.Header = obj["header"].ToObject<CommonResponseHeader>();
            }
            // CardList is null when payload is missing. It is an empty list when payload exists
            // without a cardList array, so callers see these two cases differently.
            if (obj.ContainsKey("payload"))
            {
                var cardList = new List<Card>();
                var jArray = ((JToken)obj).SelectToken("payload.cardList");
                if (jArray != null && jArray is JArray)
                {
                    foreach (var item in jArray as JArray)
                    {
                        // ToObject uses the default serializer, so the JsonProperty names below,
                        // not the C# names, decide which keys are read.
                        cardList.Add(item.ToObject<Card>());
                    }
                }
                response.CardList = cardList;
            }

            return response;
        }

        /// <summary>
        /// StringEnumConverter matches the reply's fareType string against these member names, so
        /// renaming a member changes which strings are accepted.
        /// </summary>
        public enum eFareType { weekday, holiday, alldays, present, exchange }

        public class Card
        {
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            [JsonProperty(PropertyName = "greenTicketInfo")]
            public GreenTicketInfo GreenTicketInfo { get; set; }
        }

        public class GreenTicketInfo
        {
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }

            [JsonProperty(PropertyName = "condition")]
            public Condition Condition { get; set; }
        }

        public class TicketFace
        {
            [JsonProperty(PropertyName = "purchaseDate")]
            public DateTime? PurchaseDate { get; set; }

            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }

            [JsonProperty(PropertyName = "fareType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eFareType? FareType { get; set; }
        }

        public class Condition
        {
            [JsonProperty(PropertyName = "isReversible")]
            public bool? IsReversible { get; set; }
        }
    }
}
