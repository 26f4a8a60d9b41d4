/*
 * Builds the request body for buying a green ticket. AddCard queues a card with its ticket face,
 * settlement data and green-car ticket, adjusting credit-card settlement data on the way.
 * SetCheckMode optionally marks the request as a check. ToJson stamps ApiID and BusinessType, then
 * writes the cards and the check flag.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// グリーン券購入リクエスト
    /// </summary>
    public class RequestGreenPurchaseRequest
    {
        public const string APIID = "NAKHGR07";
        public const string BusinessType = "00";

        /// <summary>
        /// These member names are sent as the mode string, through the StringEnumConverter on
        /// SettlementInfo.Mode.
        /// </summary>
        public enum eSettlementInfoMode { creditCard, applePay, googlePay }

        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        private List<object> _cardList = new List<object>();
        /// <summary>
        /// Stays null until SetCheckMode runs, so checkMode is left out of the payload. Once set,
        /// it cannot be returned to null on the same instance.
        /// </summary>
        private bool? _checkMode;

        /// <summary>
        /// リクエストカード構造
        /// </summary>
        public void AddCard(
            string idm,
            string cid,
            TicketFace ticketFace,
            SettlementInfo settlementInfo,
            GreenCarTicket greenCarTicket)
        {
            // Mode is not nullable, so a SettlementInfo whose Mode was never set counts as
            // creditCard (the first member, value 0) and is adjusted here too.
            if (settlementInfo != null && settlementInfo.Mode == eSettlementInfoMode.creditCard)
            {
                // クレジットカードの場合は決済情報は常に以下
                settlementInfo.Token = null;
                // The change is made on the caller's object, and the queued entry holds that same
                // object. Edits the caller makes afterwards therefore still show up when ToJson
                // runs.
                settlementInfo.ThreeDSecureForPAFlag = true;
            }

            // A null ticketFace or greenCarTicket still leaves its wrapper, written as
            // "greenTicketInfo": {} or "greenTicketItems": {}. A null settlementInfo is dropped
            // entirely.
            _cardList.Add(new
            {
                idm,
                cid,
                greenTicketInfo = new { ticketFace },
                settlementInfo,
                greenTicketItems = new { greenCarTicket }
            });
        }

        /// <summary>
        /// チェックモード設定
        /// </summary>
        public void SetCheckMode()
        {
            _checkMode = true;
        }

        /// <summary>
        /// Jsonヘッダ構造
        /// </summary>
        public string ToJson()
        {
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            this.Header.ApiID = RequestGreenPurchaseRequest.APIID;
            this.Header.BusinessType = RequestGreenPurchaseRequest.BusinessType;
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new { cardList = _cardList.ToArray(), checkMode = _checkMode }
            }, settings);
        }

        public class TicketFace
        {
            [JsonProperty(PropertyName = "departureStation")]
            public string DepartureStation { get; set; }

            [JsonProperty(PropertyName = "arrivalStation")]
            public string ArrivalStation { get; set; }

            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
        }

        public class SettlementInfo
        {
            [JsonProperty(PropertyName = "mode")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eSettlementInfoMode Mode { get; set; }

            [JsonProperty(PropertyName = "token")]
            public string Token { get; set; }

            /// <summary>
            /// Left out of the JSON when null. For creditCard, AddCard always forces it to true;
            /// for other modes it goes out as the caller set it.
            /// </summary>
            [JsonProperty(PropertyName = "threeDSecureForPAFlag")]
            public bool? ThreeDSecureForPAFlag { get; set; }

            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }
        }

        public class GreenCarTicket
        {
            [JsonProperty(PropertyName = "greenSaleInfo")]
            public string GreenSaleInfo { get; set; }

            [JsonProperty(PropertyName = "punched")]
            public bool? Punched { get; set; }
        }

        public class CreditCard
        {
            [JsonProperty(PropertyName = "tdsrTransID")]
            public string TdsrTransID { get; set; }
        }
    }
}
