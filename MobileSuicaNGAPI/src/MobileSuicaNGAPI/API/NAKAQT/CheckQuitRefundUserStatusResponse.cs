/*
 * Turns a NAKAQT01 JSON response into a typed object. Parse reads the optional header, then walks
 * payload.cardList and builds one read-only Card per element, holding the card identifiers and the
 * flags found under userInfo.status. Missing pieces are tolerated rather than rejected, so callers
 * must check Header, CardList and UserInfoStatus for null.
 */
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class CheckQuitRefundUserStatusResponse
    {
        public CommonResponseHeader Header { get; set; }
        
        /// <summary>
        /// Read-only card record whose values are set once by the constructor, which Parse fills.
        /// </summary>
        public class Card
        {
            public string IDm { get; }
            public string Cid { get; }
            public UserInfoStatus UserInfoStatus { get; }
            
            public Card(string idm, string cid, UserInfoStatus userInfoStatus)
            {
                this.IDm = idm;
                this.Cid = cid;
                this.UserInfoStatus = userInfoStatus;
            }
        }
        
        public List<Card> CardList { get; set; }

        /// <summary>
        /// Every flag is nullable, so a key absent from the JSON stays null instead of reading as
        /// false.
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
            [JsonProperty(PropertyName = "lastSuicaFlg")]
            public bool? LastSuicaFlg { get; set; }
        }


        public static CheckQuitRefundUserStatusResponse Parse(string json){
            var response = new CheckQuitRefundUserStatusResponse();
            // Throws if the text is not valid JSON or its root is not an object.
            var jobj     = JObject.Parse(json);
            if (jobj.ContainsKey("header")){
                response.Header = jobj["header"].ToObject<CommonResponseHeader>();
            }
            // Without a payload key CardList stays null. With a payload but no cardList array it
            // becomes an empty list.
            if (jobj.ContainsKey("payload")){
                var cardList = new List<Card>();
                var token = jobj.SelectToken("payload.cardList");
                if (token is JArray array){
                    foreach (var jToken in array){
                        // A missing or JSON-null idm or cid becomes an empty string, never null.
                        var idm           = jToken.SelectToken("idm")?.ToObject<string>()??"";
                        var cid           = jToken.SelectToken("cid")?.ToObject<string>()??"";
                        // Null when the element has no userInfo.status.
                        var userInfo = jToken.SelectToken("userInfo.status")?.ToObject<UserInfoStatus>();
                        cardList.Add(new Card(idm, cid, userInfo));
                    }
                }
                response.CardList = cardList;
            }

            return response;
        }
    }
}
