/*
 * Turns the green-ticket check response into objects. Parse reads the header into
 * CommonResponseHeader and maps each entry of payload.cardList onto Card, whose
 * GreenTicketInfo.Condition carries a purchase state and a message. The purchase state is read
 * from a JSON string through StringEnumConverter, so it must match one of the three ePurchaseState
 * names or deserialization fails.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// グリーン券購入条件判定API
    /// </summary>
    public class CheckGreenConditionResponse
    {
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonResponseHeader? Header { get; set; }

        /// <summary>
        /// カードリスト情報
        /// </summary>
        public List<Card>? CardList { get; set; }

        #region デシリアライズ処理

        /// <summary>
        /// Throws from JObject.Parse if the text is not a JSON object. Missing sections leave their
        /// properties null instead of failing.
        /// </summary>
        public static CheckGreenConditionResponse Parse(string json)
        {
            var r = new CheckGreenConditionResponse();
            var jobj = JObject.Parse(json);
            // Without a header key, Header stays null.
            if (jobj.ContainsKey("header"))
                r.Header = jobj["header"]?.ToObject<CommonResponseHeader>();
            // The card list is created only when payload exists. No payload means CardList is
            // null, while a payload without a cardList array gives an empty list.
            if (jobj.ContainsKey("payload"))
            {
                var card_list = new List<Card>();
                // SelectToken returns null when the path is missing, which then fails the JArray
                // test below.
                var token = jobj.SelectToken("payload.cardList");
                if (token is JArray array)
                {
                    // Each element is mapped by its JsonProperty names. Keys that Card does not
                    // declare are ignored, and absent ones stay null.
                    foreach (var item in array)
                        card_list.Add(item.ToObject<Card>());
                }
                r.CardList = card_list;
            }

            return r;
        }

        #endregion
        
        /// <summary>
        /// カード情報
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string? IDm { get; set; }
            
            /// <summary>
            /// 契約CID
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string? Cid { get; set; }
            
            /// <summary>
            /// グリーン券情報
            /// </summary>
            [JsonProperty(PropertyName = "greenTicketInfo")]
            public GreenTicketInfo? GreenTicketInfo { get; set; }
        }

        /// <summary>
        /// グリーン券情報
        /// </summary>
        public class GreenTicketInfo
        {
            /// <summary>
            /// 条件
            /// </summary>
            [JsonProperty(PropertyName = "condition")]
            public Condition? Condition { get; set; }
        }

        /// <summary>
        /// 条件
        /// </summary>
        public class Condition
        {
            /// <summary>
            /// グリーン券可否情報
            /// </summary>
            [JsonProperty(PropertyName = "purchaseState"), JsonConverter(typeof(StringEnumConverter))]
            public ePurchaseState? PurchaseState { get; set; }

            /// <summary>
            /// メッセージ
            /// </summary>
            [JsonProperty(PropertyName = "message")]
            public string? Message { get; set; }
        }

        /// <summary>
        /// グリーン券可否情報
        /// </summary>
        public enum ePurchaseState
        {
            /// <summary>
            /// グリーン券を購入できます
            /// </summary>
            purchasable,

            /// <summary>
            /// グリーン券の払戻は事前に予約が必要です
            /// </summary>
            refundReservation,

            /// <summary>
            /// グリーン券（Suicaグリーン券）を購入いただくには、前回のPASMO購入または払戻から一定時間経過する必要があります
            /// </summary>
            lackOfElapsedTime
        }
    }
}
