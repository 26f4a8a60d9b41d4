/*
 * Builds the JSON body for the temporary user registration call. Callers add card entries through
 * the general AddCard or through the numbered AddCard_ helpers, each of which stamps its own
 * BusinessType on Header before delegating to AddCard. Authentication comes from SetOneTimeCode,
 * and an optional check flag comes from SetCheckMode. ToJson stamps the API ID and serializes
 * header plus a payload of cardList, authentication and checkMode, dropping null values. The
 * nested data classes carry explicit JSON names and are embedded in each card as given.
 */
using Newtonsoft.Json.Converters;
using MobileSuicaNGAPI.Converters;
using MobileSuicaNGAPI.Constants;

namespace MobileSuicaNGAPI.API.NAKAEN
{
    public class RegistUserInfoTempProcessRequest
    {
        public enum eSettlementMode
        {
            creditCard,
            applePay,
            googlePay
        }

        public const string APIID = "NAKAEN01";

        public const string BusinessType_01 = "01";
        public const string BusinessType_02 = "02";
        public const string BusinessType_11 = "11";
        public const string BusinessType_12 = "12";
        public const string BusinessType_13 = "13";
        public const string BusinessType_21 = "21";

        public const int PassType_10 = 10;
        public const int PassType_11 = 11;

        public class Group
        {
            [Newtonsoft.Json.JsonProperty(PropertyName = "suicaCardName")]
            public string SuicaCardName { get; set; }

        }

        public class Personal
        {
            [Newtonsoft.Json.JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }
            /// <summary>
            /// Birthday is sent as the caller's string unchanged, with no date formatting applied
            /// here.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(PropertyName = "birthday")]
            public string Birthday { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "sex")]
            [Newtonsoft.Json.JsonConverter(typeof(MobileSuicaNGAPI.Converters.GenderConverter))]
            public eGender? Sex { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "zipCode")]
            public string ZipCode { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "phoneNumber")]
            public string PhoneNumber { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "mailAddress")]
            public string MailAddress { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "suicaPasswordAfter")]
            public string SuicaPasswordAfter { get; set; }
        }

        public class CreditCard
        {
            [Newtonsoft.Json.JsonProperty(PropertyName = "brandType")]
            public string BrandType { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "tokenVersion")]
            public string TokenVersion { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "cardPeriod")]
            public string CardPeriod { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "securityCode")]
            public string SecurityCode { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "tdsrTransID")]
            public string TdsrTransID { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "cardholderName")]
            public string CardholderName { get; set; }
        }

        public class TicketFace
        {
            [Newtonsoft.Json.JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "termOfValidity")]
            public int? TermOfValidity { get; set; }
            /// <summary>
            /// StartDate is written through the project's DateConverter rather than the default
            /// date format.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(PropertyName = "startDate")]
            [Newtonsoft.Json.JsonConverter(typeof(MobileSuicaNGAPI.Converters.DateConverter))]
            public DateTime? StartDate { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "transitionTreatFlag")]
            public bool? TransitionTreatFlag { get; set; }
        }

        public class SettlementInfo
        {
            /// <summary>
            /// StringEnumConverter writes Mode as its member name instead of its number, so
            /// creditCard is sent as "creditCard" rather than 0.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(PropertyName = "mode")]
            [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
            public eSettlementMode? Mode { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "token")]
            public string Token { get; set; }
            /// <summary>
            /// AddCard_11 and AddCard_12 force this to true whenever Mode is creditCard.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(PropertyName = "threeDSecureForPAFlag")]
            public bool? ThreeDSecureForPAFlag { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "oneshotKessaiFlag")]
            public bool? OneshotKessaiFlag { get; set; }
            [Newtonsoft.Json.JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }
        }

        public Common.CommonRequestHeader Header { get; set; } = new Common.CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// This stays null until SetOneTimeCode runs, so the authentication key is omitted
        /// otherwise.
        /// </summary>
        private object _authentication;

        /// <summary>
        /// Only SetCheckMode assigns this, and only to true. While it is null, checkMode is left
        /// out of the payload.
        /// </summary>
        private bool? _checkMode;

        /// <summary>
        /// Appends one card entry without validating anything and leaves Header.BusinessType as is.
        /// Null arguments vanish from the JSON, but the wrappers userInfo, ticketInfo and
        /// chargedInfo are always created. A call with only idm and cid therefore still sends
        /// "userInfo": {}, "ticketInfo": {} and "chargedInfo": {}.
        /// </summary>
        public void AddCard(
            string idm,
            string cid,
            Group group,
            Personal personal,
            CreditCard creditCard,
            TicketFace ticketFace,
            List<string> passRouteInfoList,
            SettlementInfo settlementInfo,
            int? chargedAmount)
        {
            // Each route string is wrapped in its own object, so ["A","B"] becomes
            // [{"passRouteInfo":"A"},{"passRouteInfo":"B"}]. A null list stays null and is
            // omitted, while an empty list gives [].
            var passRouteInfos = passRouteInfoList?.Select(passRouteInfo => new
            {
                passRouteInfo = passRouteInfo,
            }).ToArray();

            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                userInfo = new
                {
                    group = group,
                    personal = personal,
                    creditCard = creditCard
                },
                ticketInfo = new
                {
                    ticketFace = ticketFace,
                    passRouteInfoList = passRouteInfos
                },
                settlementInfo = settlementInfo,
                chargedInfo = new
                {
                    chargedAmount = chargedAmount
                }
            });
        }

        #region AddCard_02
        /// <summary>
        /// Sets business type 02, adds a card with no idm or cid carrying only personal and
        /// credit-card data, then sets authentication. A later call to another AddCard_ helper
        /// overwrites the business type, but both cards stay in the list.
        /// </summary>
        public void AddCard_02(Personal personal, CreditCard creditCard, string oneTimeCode, string state)
        {
            Header.BusinessType = RegistUserInfoTempProcessRequest.BusinessType_02;
            AddCard(null, null, null, personal, creditCard, null, null, null, null);
            SetOneTimeCode(oneTimeCode, state);
        }
        #endregion

        #region AddCard_11
        public void AddCard_11(string idm, string cid, Group group, CreditCard creditCard, SettlementInfo settlementInfo, int? chargedAmount)
        {
            Header.BusinessType = RegistUserInfoTempProcessRequest.BusinessType_11;
            // Only the credit-card mode gets the flag; other modes and a null Mode leave
            // ThreeDSecureForPAFlag as the caller set it. The flag is written onto the caller's
            // object, so it is still set if that instance is reused.
            if (settlementInfo != null)
            {
                if (settlementInfo.Mode == eSettlementMode.creditCard)
                {
                    settlementInfo.ThreeDSecureForPAFlag = true;
                }
            }
            AddCard(idm, cid, group, null, creditCard, null, null, settlementInfo, chargedAmount);
        }
        #endregion

        #region AddCard_12
        public void AddCard_12(string idm, string cid, Group group, CreditCard creditCard, TicketFace ticketFace, List<string> passRouteInfoList, SettlementInfo settlementInfo)
        {
            Header.BusinessType = RegistUserInfoTempProcessRequest.BusinessType_12;
            if (settlementInfo != null)
            {
                // This applies the same flag rule as AddCard_11. No charged amount is passed for
                // this type, so chargedInfo serializes as {}.
                if (settlementInfo.Mode == eSettlementMode.creditCard)
                {
                    settlementInfo.ThreeDSecureForPAFlag = true;
                }
            }
            AddCard(idm, cid, group, null, creditCard, ticketFace, passRouteInfoList, settlementInfo, null);
        }
        #endregion

        #region AddCard_13
        public void AddCard_13(string idm, string cid, Group group, CreditCard creditCard)
        {
            Header.BusinessType = RegistUserInfoTempProcessRequest.BusinessType_13;
            // Only idm, cid, group and credit card are sent; personal, ticket and settlement data
            // are left out.
            AddCard(idm, cid, group, null, creditCard, null, null, null, null);
        }
        #endregion

        #region AddCard_21
        public void AddCard_21(string mailAddress)
        {
            Header.BusinessType = RegistUserInfoTempProcessRequest.BusinessType_21;
            // Sends a card with just personal.mailAddress, giving
            // {"userInfo":{"personal":{"mailAddress":...}},"ticketInfo":{},"chargedInfo":{}} with
            // no idm or cid.
            AddCard(null, null, null, new Personal()
            {
                MailAddress = mailAddress
            }, null, null, null, null, null);
        }
        #endregion

        /// <summary>
        /// A non-empty state wins and the one-time code is dropped. Only a null or empty state
        /// sends confirmCode.oneTimeCode. Each call replaces the previous authentication.
        /// </summary>
        public void SetOneTimeCode(string oneTimeCode, string state)
        {
            if (string.IsNullOrEmpty(state))
            {
                _authentication = new
                {
                    confirmCode = new
                    {
                        oneTimeCode = oneTimeCode
                    }
                };
            }
            else
            {
                _authentication = new
                {
                    state = state
                };
            }
        }

        public void SetCheckMode()
        {
            _checkMode = true;
        }

        public string ToJson()
        {
            Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings()
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // Only ApiID is forced here. BusinessType keeps whatever an AddCard_ helper or the
            // caller last set.
            Header.ApiID = RegistUserInfoTempProcessRequest.APIID;

            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                    authentication = _authentication,
                    checkMode = _checkMode
                }
            }, settings);
        }
    }
}
