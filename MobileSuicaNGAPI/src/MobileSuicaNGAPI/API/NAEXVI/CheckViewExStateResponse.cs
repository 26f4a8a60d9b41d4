/*
 * Turns a card state check response into objects. Parse reads the header and payload.cardList
 * separately and maps each array element onto Card, whose ViewExpressInfo holds the nullable
 * state, eligibility flag and reason.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAEXVI
{
    public class CheckViewExStateResponse
    {
        // enum
        /// <summary>
        /// 申込可否理由
        /// </summary>
        public enum eAppliableReason
        {
            /// <summary>
            /// AppliableReason is read through StringEnumConverter, so these members must keep the
            /// exact strings the server sends; an unknown string makes deserialization throw.
            /// </summary>
            applied, 				        // 申込済
            appliedByOtherCard      // 他のカードで申込済
        }
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カード情報リスト
        /// </summary>
        public List<Card> CardList { get; set; }
        /// <summary>
        /// Throws if json is malformed or its root is not a JSON object; a missing header or
        /// payload key leaves that property null instead of failing.
        /// </summary>
        public static CheckViewExStateResponse Parse(string json)
        {
            CheckViewExStateResponse res = new CheckViewExStateResponse();
            JObject obj = JObject.Parse(json);

            // ヘッダ
            if (obj.ContainsKey("header"))
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            // ペイロード
            if (obj.ContainsKey("payload"))
            {
                // Created only when payload exists, so CardList is null without a payload but an
                // empty list when payload has no usable cardList.
                List<Card> cardList = new List<Card>();

                // SelectToken returns null when either part of the path is absent; the JArray test
                // also skips a cardList that is an object or a scalar.
                JToken cards = obj.SelectToken("payload.cardList");
                if (cards is JArray)
                {
                    // Elements keep their array order, and each one is deserialized on its own, so
                    // one card that cannot map to Card makes the whole Parse throw.
                    foreach (JToken card in (cards as JArray))
                        cardList.Add(card.ToObject<Card>());
                }

                res.CardList = cardList;
            }
            return res;
        }
        /// <summary>
        /// カード情報
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }
            /// <summary>
            /// Cid
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }
            /// <summary>
            /// ビュアーエクスプレス情報
            /// </summary>
            [JsonProperty(PropertyName = "viewExpressInfo")]
            public ViewExpressInfo ViewExpressInfo { get; set; }
        }
        /// <summary>
        /// ビュアーエクスプレス情報
        /// </summary>
        public class ViewExpressInfo
        {
            /// <summary>
            /// ビュアーエクスプレス状態
            /// </summary>
            [JsonProperty(PropertyName = "viewExpressStatus")]
            public bool? ViewExpressStatus { get; set; }
            /// <summary>
            /// 申込可否
            /// </summary>
            [JsonProperty(PropertyName = "appliable")]
            public bool? Appliable { get; set; }
            /// <summary>
            /// 申込可否理由
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "appliableReason")]
            public eAppliableReason? AppliableReason { get; set; }
        }
    }
}
