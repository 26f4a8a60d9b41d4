/*
 * Parses a response into a header and a list of cards deserialized into the nested Card type. Each
 * card's coordinationInfoList entries map to CoordinationData, which holds a transaction ID and a
 * return URL.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class SetTransactionIDResponse
    {
        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        public static SetTransactionIDResponse Parse(string json)
        {
            var obj = new SetTransactionIDResponse();
            var json_obj = JObject.Parse(json);
            if (json_obj.ContainsKey("header"))
            {
                obj.Header = json_obj["header"].ToObject<CommonResponseHeader>();
            }
            // CardList is null without payload, and empty when payload has no cardList array.
            if (json_obj.ContainsKey("payload"))
            {
                var list = new List<Card>();
                if (json_obj.SelectToken("payload.cardList") is JArray cardList)
                {
                    foreach (var c in cardList)
                    {
                        // Conversion goes by the JsonProperty names. Keys not declared on Card are
                        // skipped, and an element that is not an object makes the conversion
                        // throw.
                        list.Add(c.ToObject<Card>());
                    }
                }
                obj.CardList = list;
            }
            return obj;
        }

        /// <summary>
        /// One item of a card's coordinationInfoList; either field is null when its key is missing.
        /// </summary>
        public class CoordinationData
        {
            /// <summary>
            /// 取引ID
            /// </summary>
            [JsonProperty(PropertyName = "transactionID")]
            public string TransactionID { get; set; }

            /// <summary>
            /// 戻りURL
            /// </summary>
            [JsonProperty(PropertyName = "returnURL")]
            public string ReturnURL { get; set; }
        }
        public class Card
        {

            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            /// <summary>
            /// Nullable: stays null when an entry has no coordinationInfoList key.
            /// </summary>
            [JsonProperty(PropertyName = "coordinationInfoList")]
            public List<CoordinationData>? CoordinationInfoList { get; set; }
        }
    }
}
