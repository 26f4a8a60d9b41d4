/*
 * Reads a response into a header and a flat list of cards. It pulls idm and cid from each entry,
 * and businessID and linkageData from the entry's icChipAccess object.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace MobileSuicaNGAPI.API.NACMSB
{
    public class RegistNegaResponse
    {
        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        public static RegistNegaResponse Parse(string json)
        {
            var obj = new RegistNegaResponse();
            var json_obj = JObject.Parse(json);
            if (json_obj.ContainsKey("header"))
            {
                obj.Header = json_obj["header"].ToObject<CommonResponseHeader>();
            }
            // CardList remains null when payload is absent, and is an empty list when cardList is
            // missing or not an array.
            if (json_obj.ContainsKey("payload"))
            {
                var cardList = new List<Card>();
                var cardListData = json_obj.SelectToken("payload.cardList");
                if (cardListData is JArray)
                {
                    foreach (var j in cardListData as JArray)
                    {
                        // Missing or null strings fall back to an empty string, so cards built
                        // here never hold null text.
                        var idm = j.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = j.SelectToken("cid")?.ToObject<string>() ?? "";

                        // A missing businessID becomes 0; a value that cannot convert to int makes
                        // ToObject throw and aborts the whole parse.
                        var businessID = j.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        var linkageData = j.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        cardList.Add(new Card(idm, cid, businessID, linkageData));

                    }
                }

                obj.CardList = cardList;
            }

            return obj;
        }



        /// <summary>
        /// Immutable snapshot of one card entry; its values are fixed by the constructor.
        /// </summary>
        public class Card
        {
            public string IDm { get; }
            public string Cid { get; }
            public int BusinessID { get; }
            public string LinkageData { get; }

            public Card(string idm, string cid, int businessID, string linkageData)
            {
                this.IDm = idm;
                this.Cid = cid;
                this.BusinessID = businessID;
                this.LinkageData = linkageData;
            }

        }
    }
}
