/*
 * Builds the NACMSB17 request body. Callers add cards either with AddCard or with
 * AddCard_SettlementTds. AddCard sends personal contact data and card details under userInfo and
 * sets the header business type to "00". AddCard_SettlementTds adds settlement and amount sections
 * and leaves the business type as the caller set it. SetBrowserInfo optionally attaches a
 * browserInfo object, and ToJson stamps the API ID and serializes the header, cardList and
 * browserInfo together.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class GetMethodUrlRequest
    {
        public const string APIID = "NACMSB17";
        public const string BusinessType = "00";

        /// <summary>
        /// Alternative business type codes. No method here assigns them, so a caller using
        /// AddCard_SettlementTds sets one on Header directly.
        /// </summary>
        public const string BusinessType_01 = "01";
        public const string BusinessType_02 = "02";
        public const string BusinessType_03 = "03";
        public const string BusinessType_04 = "04";
        public const string BusinessType_05 = "05";

        /// <summary>
        /// Card details for this request. Compared with the NACMSB12 CreditCard, it adds cardholder
        /// contact fields and has no token version, security code or transaction ID.
        /// </summary>
        public class CreditCard
        {
            /// <summary>
            /// ブランド種別
            /// </summary>
            [JsonProperty(PropertyName = "brandType")]
            public string BrandType { get; set; }
            /// <summary>
            /// クレジットカード番号
            /// </summary>
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
            /// <summary>
            /// クレジットカード使用期限
            /// </summary>
            [JsonProperty(PropertyName = "cardPeriod")]
            public string CardPeriod { get; set; }
            /// <summary>
            /// クレジットご利用者名
            /// </summary>
            [JsonProperty(PropertyName = "cardholderName")]
            public string CardholderName { get; set; }
            /// <summary>
            /// クレジットご利用者電話番号
            /// </summary>
            [JsonProperty(PropertyName = "cardholderMobilePhoneNumber")]
            public string CardholderMobilePhoneNumber { get; set; }
            /// <summary>
            /// クレジットご利用者メールアドレス
            /// </summary>
            [JsonProperty(PropertyName = "cardholderEmailAddress")]
            public string CardholderEmailAddress { get; set; }

        }

        /// <summary>
        /// Has no members, so an instance passed to SetBrowserInfo serializes as an empty object
        /// {}.
        /// </summary>
        public class BrowserInfo
        {
        }

        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        private List<object> _cardList = new List<object>();
        /// <summary>
        /// Stays null until SetBrowserInfo is called, and while null, browserInfo is omitted from
        /// the payload.
        /// </summary>
        private object _browserInfo;

        /// <summary>
        /// Sets Header.BusinessType on every call, so adding even one card this way overrides a
        /// business type set earlier. idm, cid and phoneNumber are optional and disappear from the
        /// JSON when null. The personal object is always present and holds whichever of mailAddress
        /// and phoneNumber are non-null.
        /// </summary>
        public void AddCard(CreditCard creditCard, string mailAddress, string idm = null, string cid = null, string phoneNumber = null)
        {
            Header.BusinessType = BusinessType;
            _cardList.Add(new
            {
                idm,
                cid,
                userInfo = new
                {
                    personal = new
                    {
                        mailAddress,
                        phoneNumber,
                    },
                    creditCard = creditCard
                }
            });
        }

        /// <summary>
        /// purchaseGoods is a plain int, so it is always written, even when it is 0. The other
        /// amounts are dropped when null, which leaves their wrapper objects empty. For example,
        /// commuterPassFare 5000 alone gives commuterPass {msbTransaction: {fare: 5000}} and
        /// greenTicket {msbTransaction: {}}.
        /// </summary>
        public void AddCard_SettlementTds(
            string idm,
            string cid,
            CreditCard creditCard,
            int purchaseGoods,
            int? chargedAmount = null,
            int? commuterPassFare = null,
            int? greenTicketFare = null,
            int? amount = null)
        {
            _cardList.Add(new
            {
                idm,
                cid,
                userInfo = new
                {
                    creditCard = creditCard,

                },
                settlementInfo = new
                {
                    purchaseGoods = purchaseGoods,
                },
                mobileSuica = new
                {
                    chargedAmount = chargedAmount,
                },
                commuterPass = new
                {
                    msbTransaction = new { fare = commuterPassFare },
                },
                greenTicket = new
                {
                    msbTransaction = new { fare = greenTicketFare },
                },
                ebankTransaction = new
                {
                    amount = amount
                }
            });
        }

        /// <summary>
        /// A second call replaces the earlier value, and passing null removes browserInfo from the
        /// output.
        /// </summary>
        public void SetBrowserInfo(BrowserInfo browserInfo)
        {
            _browserInfo = browserInfo;
        }

        public string ToJson()
        {
            var seting = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Only ApiID is forced here; BusinessType is left to AddCard or the caller.
            Header.ApiID = APIID;

            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                    browserInfo = _browserInfo,
                },
            }, seting);
        }
    }
}
