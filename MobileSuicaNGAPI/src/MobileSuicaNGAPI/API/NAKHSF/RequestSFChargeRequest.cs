/*
 * Builds the SF charge request. Each AddCard or AddCard_OneShot call appends one card with its
 * charged amount, payment details and SF balance, and SetCheckMode can optionally mark the
 * request. ToJson stamps the fixed API ID and business type into Header and serializes {header,
 * payload:{cardList, checkFlag}}. Null values throughout, including payInfo fields and CreditCard
 * properties, are left out of the JSON.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Converters;
using MobileSuicaNGAPI.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using static MobileSuicaNGAPI.API.NAKHSF.RequestSFChargeRequest;

namespace MobileSuicaNGAPI.API.NAKHSF
{
    public class RequestSFChargeRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHSF01";

        /// <summary>
        /// 事業種別「共用」
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// Stays null until SetCheckMode runs, so checkFlag is absent from the JSON unless set.
        /// Nothing sets it back.
        /// </summary>
        private bool? _checkMode;

        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// カード情報リスト
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// Each card's payInfo holds the mode string from the GetName extension, plus whichever of
        /// token, oneshotFlag, oneshotKessaiFlag and creditCard are non-null.
        /// </summary>
        public void AddCard(string idm, string cid , int chargedAmount , eSettlementInfoMode mode , string? token , int sfBalance , CreditCard? creditCard, bool? oneshotKessaiFlag = null)
        {
            bool? oneshotFlag = null;
            // In anyToken mode, any passed token is discarded and oneshotFlag is sent as true.
            // Example: mode anyToken with token "t1" yields payInfo with mode and oneshotFlag:true
            // but no token key. Any other mode sends the token and no oneshotFlag.
            if (mode == eSettlementInfoMode.anyToken)
            {
                token = null;
                oneshotFlag = true;
            }
            
            _cardList.Add(new
            {
                idm, cid ,
                preFareInfo = new
                {
                    chargedAmount
                }, 
                payInfo = new
                {
                    mode = mode.GetName(),
                    token,
                    oneshotFlag,
                    oneshotKessaiFlag,
                    creditCard
                }, paymentSetting = new
                {
                    iCHoSFSetting = new
                    {
                        sfBalance
                    }
                }
            }
            );
        }

        /// <summary>
        /// A fixed form of AddCard for the creditCard mode. oneshotFlag and oneshotKessaiFlag are
        /// both always true, and no token key is written.
        /// </summary>
        public void AddCard_OneShot(string idm, string cid , int chargedAmount , int sfBalance , CreditCard creditCard)
        {
            _cardList.Add(new
                {
                    idm, cid ,
                    preFareInfo = new
                    {
                        chargedAmount
                    }, 
                    payInfo = new
                    {
                        mode = eSettlementInfoMode.creditCard.GetName(),
                        oneshotFlag = true,
                        oneshotKessaiFlag = true,
                        creditCard
                    }, paymentSetting = new
                    {
                        iCHoSFSetting = new
                        {
                            sfBalance
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Call before ToJson. checkFlag is a single payload-level value that sits beside cardList,
        /// not a per-card setting.
        /// </summary>
        public void SetCheckMode()
        {
            _checkMode = true;
        }

        /// <summary>
        /// JSON文字列に変換
        /// </summary>
        public string ToJson()
        {
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Overwrites any values the caller set, on every call.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            return JsonConvert.SerializeObject(
                new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray(),
                        checkFlag = _checkMode
                    }
                }, settings );
        }

        /// <summary>
        /// クレジットカード情報
        /// </summary>
        public class CreditCard
        {
            /// <summary>
            /// ブランド種別
            /// </summary>
            [JsonProperty(PropertyName = "brandType")]
            public string? BrandType { get; set; }
            /// <summary>
            /// トークンバージョン
            /// </summary>
            [JsonProperty(PropertyName = "tokenVersion")]
            public string? TokenVersion { get; set; }
            /// <summary>
            /// カード番号
            /// </summary>
            [JsonProperty(PropertyName = "cardNumber")]
            public string? CardNumber { get; set; }
            /// <summary>
            /// カード有効期限
            /// </summary>
            [JsonProperty(PropertyName = "cardPeriod")]
            public string? CardPeriod { get; set; }
            
            /// <summary>
            /// Omitted from the JSON when null, like the other CreditCard fields.
            /// </summary>
            [JsonProperty(PropertyName = "tdsrTransID")]
            public string? TdsrTransID { get; set; }
        }

    }
}
