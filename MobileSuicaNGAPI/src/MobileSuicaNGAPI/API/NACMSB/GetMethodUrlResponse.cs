/*
 * Reads a response into a header plus a list of cards, keeping from each card entry only the
 * tdsrTransID nested under userInfo.creditCard.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class GetMethodUrlResponse
    {
        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        public static GetMethodUrlResponse Parse(string json)   
        {
            var obj = new GetMethodUrlResponse();
            var json_obj = JObject.Parse(json);
            if (json_obj.ContainsKey("header"))
            {
                obj.Header = json_obj["header"].ToObject<CommonResponseHeader>();
            }
            // CardList stays null when payload is absent, but becomes an empty list when payload
            // exists and cardList is missing or not an array.
            if(json_obj.ContainsKey("payload"))
            {
                var cardList = new List<Card>();
                var cardListData = json_obj.SelectToken("payload.cardList");
                if (cardListData is JArray) { 
                    foreach (var j in cardListData as JArray)
                    {
                        // One Card is added per array element even when the path is missing, so
                        // positions line up with the response; a missing value becomes an empty
                        // string.
                        var tdsrTransID = j.SelectToken("userInfo.creditCard.tdsrTransID")?.ToObject<string>() ?? "";
                        cardList.Add(new Card(tdsrTransID));
                    }
                }
                obj.CardList = cardList;
            }

            return obj;
        }

        public class Card
        {
            public string TdsrTransID { get; }
            
            public Card(string tdsrTransID)
            {
                this.TdsrTransID = tdsrTransID;
            }

        }
    }
}
