/*
 * Reads the NACMSB12 response JSON into a header and a list of Card results. Parse loads the text
 * as a JObject and maps header directly. For each element of payload.cardList it pulls three
 * values, looking each up first under userInfo and then under settlementInfo, matching the two
 * entry shapes the request can send. Missing values fall back to defaults rather than failing.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Extensions;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class CheckCreditCardInfoDataResponse
    {
        public CommonResponseHeader Header { get; set; }
        public List<Card> CardList { get; set; }

        /// <summary>
        /// Immutable result per card; all three values are fixed by the constructor.
        /// </summary>
        public class Card
        {
            /// <summary>
            /// カード種別
            /// </summary>
            public eCreditCardType CardType { get; }
            /// <summary>
            /// セキュリティコード入力有無
            /// </summary>
            public bool RequireSecurityCode { get; }
            /// <summary>
            /// 3Dセキュア認証結果
            /// </summary>
            public bool ThreeDSecureAuthStatus { get; }

            public Card(eCreditCardType cardType, bool requireSecurityCode, bool threeDSecureAuthStatus)
            {
                CardType = cardType;
                RequireSecurityCode = requireSecurityCode;
                ThreeDSecureAuthStatus = threeDSecureAuthStatus;
            }

        }

        /// <summary>
        /// Throws from JObject.Parse if the text is not a JSON object. Header stays null when there
        /// is no header key. CardList stays null when there is no payload, and is an empty list
        /// when payload has no cardList array.
        /// </summary>
        public static CheckCreditCardInfoDataResponse Parse(string json)
        {
            var obj = new CheckCreditCardInfoDataResponse();
            var jobj = JObject.Parse(json);
            if (jobj.ContainsKey("header"))
            {
                obj.Header = jobj["header"].ToObject<CommonResponseHeader>();
            }
            if (jobj.ContainsKey("payload"))
            {
                var list = new List<Card>();
                var plist = jobj.SelectToken("payload.cardList");
                if (plist is JArray)
                {
                    foreach (var jt in plist as JArray)
                    {
                        // SelectToken returns null for a missing path, so the ?. chain moves on to
                        // the next lookup. A card with only settlementInfo.creditCard.cardType
                        // uses that value, and a card with neither path becomes unknown.
                        var cardType = jt.SelectToken("userInfo.creditCard.cardType")?.ToObject<string>()?.ParseEnum<eCreditCardType>()
                            ?? jt.SelectToken("settlementInfo.creditCard.cardType")?.ToObject<string>()?.ParseEnum<eCreditCardType>()
                            ?? eCreditCardType.unknown;
                        // A value absent in both places becomes false, so a caller cannot tell a
                        // missing value from an explicit false.
                        var requireSecurityCode = jt.SelectToken("userInfo.creditCard.requireSecurityCode")?.ToObject<bool>()
                            ?? jt.SelectToken("settlementInfo.creditCard.requireSecurityCode")?.ToObject<bool>()
                            ?? false;
                        // Same fallback order as above, reading the status block instead of
                        // creditCard.
                        var threeDSecureAuthStatus = jt.SelectToken("userInfo.status.threeDSecureAuthStatus")?.ToObject<bool>()
                            ?? jt.SelectToken("settlementInfo.status.threeDSecureAuthStatus")?.ToObject<bool>()
                            ?? false;
                        list.Add(new Card(cardType, requireSecurityCode, threeDSecureAuthStatus));
                    }
                }
                obj.CardList = list;
            }
            return obj;
        }
    }
}
