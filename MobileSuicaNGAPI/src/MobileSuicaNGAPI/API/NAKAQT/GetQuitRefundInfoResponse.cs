/*
 * Parses the NAKAQT02 response into typed refund details per card. For each payload.cardList
 * element, Parse pulls the identifiers, userInfo.status and the three optional refundInfo sections
 * (sf, pass, green) into a read-only Card. The nested classes mirror the JSON shape through
 * JsonProperty names and use nullable numbers and enums, so absent keys stay null. The pass and
 * green sections share the Contents and CreditCard types.
 */
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class GetQuitRefundInfoResponse
    {
        public CommonResponseHeader Header { get; set; }
        
        /// <summary>
        /// Read-only per-card result. Any of the status and refund sections may be null when the
        /// response omits them, so check each before use.
        /// </summary>
        public class Card
        {
            public string IDm { get; }
            public string Cid { get; }
            public UserInfoStatus UserInfoStatus { get; }
            public SfRefundInfo SfRefundInfo { get;  }
            public PassRefundInfo PassRefundInfo { get;  }
            public GreenRefundInfo GreenRefundInfo { get;  }
            
            public Card(string idm, string cid, UserInfoStatus userInfoStatus, SfRefundInfo sfRefundInfo, PassRefundInfo passRefundInfo, GreenRefundInfo greenRefundInfo)
            {
                this.IDm = idm;
                this.Cid = cid;
                this.UserInfoStatus = userInfoStatus;
                this.SfRefundInfo = sfRefundInfo;
                this.PassRefundInfo = passRefundInfo;
                this.GreenRefundInfo = greenRefundInfo;
            }
        }
        
        public List<Card> CardList { get; set; }

        public class UserInfoStatus
        {
            [JsonProperty(PropertyName = "bankAccountInput")]
            public bool? BankAccountInput { get; set; }
        }

        /// <summary>
        /// Section read from refundInfo.sf: a Contents breakdown plus sfBalance.
        /// </summary>
        public class SfRefundInfo
        {
            [JsonProperty(PropertyName = "contents")]
            public Contents Contents { get; set; }
            [JsonProperty(PropertyName = "sfBalance")]
            public int? SfBalance { get; set; }
        }
        
        /// <summary>
        /// Section read from refundInfo.pass. Its contents are parsed as PassContents, so
        /// refundPassFare is kept alongside the common fields.
        /// </summary>
        public class PassRefundInfo
        {
            [JsonProperty(PropertyName = "contents")]
            public PassContents Contents { get; set; }
            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }
            [JsonProperty(PropertyName = "passFare")]
            public int? PassFare { get; set; }
        }

        /// <summary>
        /// Section read from refundInfo.green, reusing Contents and CreditCard and adding
        /// ticketFace.
        /// </summary>
        public class GreenRefundInfo
        {
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }
            [JsonProperty(PropertyName = "contents")]
            public Contents Contents { get; set; }
            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }
        }


        /// <summary>
        /// Fields common to the refund sections. The enum is read by name through
        /// StringEnumConverter, and a string matching no eRefundType member makes the ToObject call
        /// in Parse throw.
        /// </summary>
        public class Contents
        {
            [JsonProperty(PropertyName = "refundType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eRefundType? RefundType { get; set; }
            [JsonProperty(PropertyName = "refundFee")]
            public int? RefundFee { get; set; }
            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
        }

        public class PassContents :Contents
        {
            [JsonProperty(PropertyName = "refundPassFare")]
            public int? RefundPassFare { get; set; }
        }

        /// <summary>
        /// All enums here also use StringEnumConverter. CardNumber is kept as the raw string from
        /// the response.
        /// </summary>
        public class CreditCard
        {
            [JsonProperty(PropertyName = "refundName")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eRefundName? RefundName { get; set; }
            [JsonProperty(PropertyName = "cardType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eCreditCardType? CardType { get; set; }
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
        }

        public class TicketFace
        {
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
            [JsonProperty(PropertyName = "fareType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eFareType? FareType { get; set; }
        }


        /// <summary>
        /// Throws on text that is not a JSON object. The header and payload keys are each optional.
        /// </summary>
        public static GetQuitRefundInfoResponse Parse(string json){
            var response = new GetQuitRefundInfoResponse();
            var jobj     = JObject.Parse(json);
            if (jobj.ContainsKey("header")){
                response.Header = jobj["header"].ToObject<CommonResponseHeader>();
            }
            // CardList is null when payload is missing and empty when payload.cardList is absent
            // or not an array.
            if (jobj.ContainsKey("payload")){
                var cardList = new List<Card>();
                var token = jobj.SelectToken("payload.cardList");
                if (token is JArray array){
                    foreach (var jToken in array){
                        // Missing or null identifiers become empty strings. Each section below is
                        // null when its path is absent.
                        var idm           = jToken.SelectToken("idm")?.ToObject<string>()??"";
                        var cid           = jToken.SelectToken("cid")?.ToObject<string>()??"";
                        var userInfo      = jToken.SelectToken("userInfo.status")?.ToObject<UserInfoStatus>();
                        var sfRefundInfo  = jToken.SelectToken("refundInfo.sf")?.ToObject<SfRefundInfo>();
                        var passRefundInfo= jToken.SelectToken("refundInfo.pass")?.ToObject<PassRefundInfo>();
                        var greenRefundInfo = jToken.SelectToken("refundInfo.green")?.ToObject<GreenRefundInfo>();
                        cardList.Add(new Card(idm, cid, userInfo,sfRefundInfo,passRefundInfo,greenRefundInfo));
                    }
                }
                response.CardList = cardList;
            }

            return response;
        }
    }
}
