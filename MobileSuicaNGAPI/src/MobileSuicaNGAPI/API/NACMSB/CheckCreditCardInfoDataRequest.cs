/*
 * Builds the JSON request body for API NACMSB12, made of a header and a payload.cardList array of
 * card entries. Callers fill Header, then add one entry per card through AddCard, AddCard_OneShot
 * or AddCard_SettlementTds. Each of these appends an anonymous object of a different shape to
 * _cardList. ToJson then stamps the API ID into the header and serializes everything. Personal and
 * CreditCard are the typed blocks nested inside those entries. Entries keep the order in which
 * they were added, and ToJson can be called again after more cards are added.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class CheckCreditCardInfoDataRequest
    {
        /// <summary>
        /// Written into Header.ApiID by ToJson, which overwrites any value the caller set.
        /// </summary>
        public const string APIID = "NACMSB12";

        /// <summary>
        /// Business type codes for this request. ToJson sets only ApiID, so Header.BusinessType
        /// carries whatever the caller assigned, for example one of these codes.
        /// </summary>
        public const string BusinessType_01 = "01";
        public const string BusinessType_02 = "02";
        public const string BusinessType_03 = "03";
        public const string BusinessType_04 = "04";
        public const string BusinessType_05 = "05";
        public const string BusinessType_11 = "11";
        public const string BusinessType_12 = "12";
        public const string BusinessType_13 = "13";
        public const string BusinessType_14 = "14";
        public const string BusinessType_15 = "15";
        public const string BusinessType_21 = "21";
        public const string BusinessType_22 = "22";
        public const string BusinessType_31 = "31";
        public const string BusinessType_32 = "32";
        public const string BusinessType_33 = "33";
        public const string BusinessType_34 = "34";
        public const string BusinessType_35 = "35";
        public const string BusinessType_36 = "36";
        public const string BusinessType_37 = "37";
        public const string BusinessType_38 = "38";
        public const string BusinessType_41 = "41";
        public const string BusinessType_42 = "42";
        public const string BusinessType_43 = "43";
        public const string BusinessType_44 = "44";
        public const string BusinessType_45 = "45";

        /// <summary>
        /// Personal details sent under userInfo.personal by AddCard. Key names come from the
        /// JsonProperty attributes, and null members are left out of the output by ToJson's
        /// settings.
        /// </summary>
        public class Personal
        {
            /// <summary>
            /// 姓（カナ）
            /// </summary>
            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }
            /// <summary>
            /// 名（カナ）
            /// </summary>
            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }
            /// <summary>
            /// 生年月日
            /// </summary>
            [JsonProperty(PropertyName = "birthday")]
            public string Birthday { get; set; }
            /// <summary>
            /// 性別
            /// </summary>
            [JsonProperty(PropertyName = "sex")]
            [JsonConverter(typeof(GenderConverter))]
            public eGender? Sex { get; set; }
            /// <summary>
            /// 郵便番号
            /// </summary>
            [JsonProperty(PropertyName = "zipCode")]
            public string ZipCode { get; set; }
            /// <summary>
            /// 電話番号
            /// </summary>
            [JsonProperty(PropertyName = "phoneNumber")]
            public string PhoneNumber { get; set; }
            /// <summary>
            /// メールアドレス
            /// </summary>
            [JsonProperty(PropertyName = "mailAddress")]
            public string MailAddress { get; set; }
        }

        /// <summary>
        /// Card block placed under userInfo.creditCard or settlementInfo.creditCard, depending on
        /// which Add method is used. All three entry shapes share it.
        /// </summary>
        public class CreditCard
        {
            /// <summary>
            /// ブランド種別
            /// </summary>
            [JsonProperty(PropertyName = "brandType")]
            public string BrandType { get; set; }
            /// <summary>
            /// トークンバージョン
            /// </summary>
            [JsonProperty(PropertyName = "tokenVersion")]
            public string TokenVersion { get; set; }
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
            /// セキュリティコード
            /// </summary>
            [JsonProperty(PropertyName = "securityCode")]
            public string SecurityCode { get; set; }
            /// <summary>
            /// オーソリ要求用ID
            /// </summary>
            [JsonProperty(PropertyName = "tdsrTransID")]
            public string TdsrTransID { get; set; }
        }

        /// <summary>
        /// Created eagerly so callers can set fields on it directly. ToJson mutates it by setting
        /// ApiID.
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        /// <summary>
        /// Holds anonymous objects whose shapes differ per Add method, which is why the element
        /// type is object. Newtonsoft serializes each one by its runtime properties.
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// Appends an entry of the form {idm, cid, userInfo: {personal, creditCard}}. A null
        /// personal or creditCard is dropped from the JSON rather than written as null.
        /// </summary>
        public void AddCard(string idm, string cid, Personal personal, CreditCard creditCard)
        {
            _cardList.Add(new
            {
                idm,
                cid,
                userInfo = new
                {
                    personal = personal,
                    creditCard = creditCard
                }
            });
        }

        /// <summary>
        /// Appends {idm, cid, settlementInfo: {threeDSecureForPAFlag, oneshotKessaiFlag,
        /// creditCard}}. With the default threeDSecureForPAFlag of null, that key is left out
        /// entirely.
        /// </summary>
        public void AddCard_OneShot(string idm, string cid, bool? oneshotKessaiFlag, CreditCard creditCard, bool? threeDSecureForPAFlag = null)
        {
            _cardList.Add(new
            {
                idm,
                cid,
                settlementInfo = new
                {
                    threeDSecureForPAFlag = threeDSecureForPAFlag,
                    oneshotKessaiFlag = oneshotKessaiFlag,
                    creditCard = creditCard,
                }
            });
        }

        /// <summary>
        /// Appends the fullest entry shape. The sub-objects mobileSuica, commuterPass, greenTicket
        /// and ebankTransaction are always created, so only their leaf values vanish when null. For
        /// example, passing chargedAmount 1000 and nothing else yields mobileSuica {chargedAmount:
        /// 1000}, while commuterPass becomes {msbTransaction: {}} and ebankTransaction becomes {}.
        /// </summary>
        public void AddCard_SettlementTds(string idm, string cid, bool? oneshotKessaiFlag, bool? threeDSecureForPAFlag, CreditCard creditCard, int? purchaseGoods, int? chargedAmount = null, int? commuterPassFare = null, int? greenTicketFare = null, int? amount = null)
        {
            _cardList.Add(new
            {
                idm,
                cid,
                settlementInfo = new
                {
                    threeDSecureForPAFlag = threeDSecureForPAFlag,
                    oneshotKessaiFlag = oneshotKessaiFlag,
                    creditCard = creditCard,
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

        public string ToJson()
        {
            // Output is indented, null properties are skipped at every depth, and member names are
            // camel-cased, which leaves the already lower-case anonymous names unchanged.
            var seting = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Set at serialization time rather than at construction, so the ID is right even if
            // the caller replaced Header with a new instance.
            Header.ApiID = APIID;

            // ToArray snapshots the list, so the output reflects the cards added up to this call.
            // An empty list yields cardList: [].
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),

                },
            }, seting);
        }
    }
}
