/*
 * Reads the reply to the purchase request into a header and a list of Card values that cannot be
 * changed after creation. Parse walks payload.cardList and pulls four values from each element by
 * path. It replaces any missing value with an empty string or 0 instead of null.
 */
using System.Collections.Generic;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    public class RequestPassPurchaseResponse
    {
        public CommonResponseHeader Header { get; set; }

        public List<Card> CardList { get; set; }

        /// <summary>
        /// Header stays null without a "header" key; CardList is null without "payload" and empty
        /// when payload.cardList is missing or is not an array.
        /// </summary>
        public static RequestPassPurchaseResponse Parse(string json)
        {
            var ret = new RequestPassPurchaseResponse();
            var jsonObj = JObject.Parse(json);

            if (jsonObj.ContainsKey("header"))
            {
                ret.Header = jsonObj["header"].ToObject<CommonResponseHeader>();
            }
            if (jsonObj.ContainsKey("payload"))
            {
                var list = new List<Card>();
                JToken cardListToken = jsonObj.SelectToken("payload.cardList");
                if (cardListToken is JArray)
                {
                    foreach (JToken child in cardListToken as JArray)
                    {
                        var idm = child.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = child.SelectToken("cid")?.ToObject<string>() ?? "";
                        // businessID and linkageData sit under icChipAccess; if that object or the
                        // key is absent, the default applies, so a 0 or an empty string cannot be
                        // told apart from a missing value.
                        var businessID = child.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        var linkageData = child.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        list.Add(new Card(
                            idm: idm,
                            cid: cid,
                            businessID: businessID,
                            linkageData: linkageData));
                    }
                }
                ret.CardList = list;
            }
            return ret;
        }

        /// <summary>
        /// Values are fixed at construction because the properties have no setters.
        /// </summary>
        public class Card
        {
            public string IDm { get; }
            public string Cid { get; }
            public int BusinessID { get; }
            public string LinkageData { get; }

            public Card(string idm, string cid, int businessID, string linkageData)
            {
                IDm = idm;
                Cid = cid;
                BusinessID = businessID;
                LinkageData = linkageData;
            }
        }
    }
}
