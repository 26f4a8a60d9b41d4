/*
 * Parses a response into a header and a list of cards. Each card is deserialized straight into the
 * nested Card type by its JsonProperty names, with the coordination entries mapped to
 * CoordinationInfo.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class GetTransactionIDResponse
    {
        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        public static GetTransactionIDResponse Parse(string json)
        {
            var obj = new GetTransactionIDResponse();
            var json_obj = JObject.Parse(json);
            if (json_obj.ContainsKey("header"))
            {
                obj.Header = json_obj["header"].ToObject<CommonResponseHeader>();
            }
            // CardList is null when payload is absent, and an empty list when cardList is missing
            // or not an array.
            if (json_obj.ContainsKey("payload"))
            {
                var list = new List<Card>();
                if (json_obj.SelectToken("payload.cardList") is JArray cardList)
                {
                    foreach (var c in cardList)
                    {
                        // Keys not declared on Card are ignored, and a missing
                        // coordinationInfoList leaves that property null.
                        list.Add(c.ToObject<Card>());
                    }
                }
                obj.CardList = list;
            }
            return obj;
        }

        public class Card
        {

            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            [JsonProperty(PropertyName = "coordinationInfoList")]
            public List<CoordinationInfo>? CoordinationInfoList { get; set; }
        }
        /// <summary>
        /// LinkageName is nullable and stays null when the entry has no linkageName key.
        /// </summary>
        public class CoordinationInfo
        {

            [JsonProperty(PropertyName = "transactionID")]
            public string TransactionID { get; set; }

            [JsonProperty(PropertyName = "linkageName")]
            public string? LinkageName { get; set; }
        }
    }
}
