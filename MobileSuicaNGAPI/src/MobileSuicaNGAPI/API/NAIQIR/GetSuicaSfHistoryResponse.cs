/*
 * Turns the JSON reply to the history call into typed objects. Parse reads the root with JObject
 * and copies header into the shared response header type. It then converts each element of
 * payload.cardList into Card, whose nested classes map the per-entry fields by their JSON names.
 * Every scalar field is nullable, so absent keys come back as null rather than as defaults.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAIQIR
{
    public class GetSuicaSfHistoryResponse
    {
        public Common.CommonResponseHeader Header { get; set; }

        public List<Card> CardList { get; set; }

        /// <summary>
        /// Invalid JSON, or a root that is not an object, makes JObject.Parse throw. Header stays
        /// null without a header key, and CardList stays null without a payload. CardList is an
        /// empty list when payload exists but cardList is missing or not an array, so
        /// {"payload":{}} gives zero cards.
        /// </summary>
        public static GetSuicaSfHistoryResponse Parse(string json)
        {
            var response = new GetSuicaSfHistoryResponse();
            var root = JObject.Parse(json);

            if (root.ContainsKey("header"))
            {
                response.Header = root["header"].ToObject<Common.CommonResponseHeader>();
            }
            if (root.ContainsKey("payload"))
            {
                List<Card> cardList = new List<Card>();

                var tokenCardList = root.SelectToken("payload.cardList");
                if (tokenCardList is JArray)
                {
                    foreach (JToken cardlistElement in (tokenCardList as JArray))
                    {
                        cardList.Add(cardlistElement.ToObject<Card>());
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
            [JsonProperty(PropertyName = "sfHistoryInfoList")]
            public List<SfHistoryInfo> SfHistoryInfoList { get; set; }
        }

        /// <summary>
        /// SF明細情報
        /// </summary>
        public class SfHistoryInfo
        {
            /// <summary>
            /// Order and Valid are nullable, so an entry that lacks them can be told apart from
            /// order 0 or valid false.
            /// </summary>
            [JsonProperty(PropertyName = "order")]
            public int? Order { get; set; }
            [JsonProperty(PropertyName = "valid")]
            public bool? Valid { get; set; }
            [JsonProperty(PropertyName = "record")]
            public Record Record { get; set; }
            [JsonProperty(PropertyName = "message")]
            public string Message { get; set; }
        }

        /// <summary>
        /// SF明細情報
        /// </summary>
        public class Record
        {
            [JsonProperty(PropertyName = "date")]
            public DateTime? Date { get; set; }
            [JsonProperty(PropertyName = "type1")]
            public string Type1 { get; set; }
            [JsonProperty(PropertyName = "type2")]
            public string Type2 { get; set; }
            [JsonProperty(PropertyName = "place1")]
            public string Place1 { get; set; }
            [JsonProperty(PropertyName = "place2")]
            public string Place2 { get; set; }
            [JsonProperty(PropertyName = "balance")]
            public int? Balance { get; set; }
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }
        }
    }
}
