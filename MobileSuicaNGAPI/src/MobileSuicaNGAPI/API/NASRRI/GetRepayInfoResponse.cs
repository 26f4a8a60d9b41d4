/*
 * Turns the refund information reply into a header and a list of cards. Each card carries a refund
 * amount and the text and button settings for the refund screen. Parse reads header and
 * payload.cardList from a JObject and maps each card element through the JsonProperty attributes.
 * That mapping descends from Card to SfRepayInfo to ScreenControl and into its two button classes.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NASRRI
{
    public class GetRepayInfoResponse
    {
        /* ヘッダ情報 */
        public CommonResponseHeader? Header { get; set; }

        /* API固有のレスポンスフィールド */
        public List<Card>? CardList { get; set; }

        /// <summary>
        /// Maps one element of payload.cardList. Its attribute names are the wire keys.
        /// </summary>
        public class Card
        {
            /// <summary>
            /// 運賃機能の識別子
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }
            
            /// <summary>
            /// ショッピング機能の識別子
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }
            
            /// <summary>
            /// カード情報
            /// </summary>
            [JsonProperty(PropertyName = "sfRepayInfo")]
            public SfRepayInfo SfRepayInfo { get; set; }
        }
        
        /// <summary>
        /// RefundAmount is nullable, so a missing amount stays null rather than becoming 0.
        /// </summary>
        public class SfRepayInfo
        {
            /// <summary>
            /// 返金額
            /// </summary>
            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
            
            /// <summary>
            /// 残高払戻画面表示制御情報
            /// </summary>
            [JsonProperty(PropertyName = "screenControl")]
            public ScreenControl ScreenControl { get; set; }
        }
        

        /// <summary>
        /// Carries the display text and the two buttons. Any missing key leaves its property null,
        /// so Title, Notes and each button must be null-checked.
        /// </summary>
        public class ScreenControl
        {
            /// <summary>
            /// 返金タイトル文言
            /// </summary>
            [JsonProperty(PropertyName = "title")]
            public string Title { get; set; }
            
            /// <summary>
            /// 返金ご案内文言
            /// </summary>
            [JsonProperty(PropertyName = "notes")]
            public string Notes { get; set; }
            
            /// <summary>
            /// 振込先の銀行口座を登録して返金ボタン
            /// </summary>
            [JsonProperty(PropertyName = "bankAccountButton")]
            public BankAccountButton BankAccountButton { get; set; }
            
            /// <summary>
            /// 返金を希望しない場合は以下のボタンを選択してください
            /// </summary>
            [JsonProperty(PropertyName = "noRepayButton")]
            public NoRepayButton NoRepayButton { get; set; }
        }
        
        /// <summary>
        /// IsDisplay is a nullable bool, so absent, true and false are three distinct states.
        /// </summary>
        public class BankAccountButton
        {
            /// <summary>
            /// 表示／非表示
            /// </summary>
            [JsonProperty(PropertyName = "isDisplay")]
            public bool? IsDisplay { get; set; }
            
            /// <summary>
            /// 文言
            /// </summary>
            [JsonProperty(PropertyName = "text")]
            public string Text { get; set; }
        }
        
        /// <summary>
        /// Has the same shape as BankAccountButton but is a separate type, so each button can
        /// change independently.
        /// </summary>
        public class NoRepayButton
        {
            /// <summary>
            /// 表示／非表示
            /// </summary>
            [JsonProperty(PropertyName = "isDisplay")]
            public bool? IsDisplay { get; set; }
            
            /// <summary>
            /// 文言
            /// </summary>
            [JsonProperty(PropertyName = "text")]
            public string Text { get; set; }
        }

        /// <summary>
        /// Reads only the keys that are present. When a key is missing, its property stays null.
        /// </summary>
        public static GetRepayInfoResponse Parse(string json)
        {
            GetRepayInfoResponse result = new GetRepayInfoResponse();
            
            // Throws on malformed text or on a top-level value that is not a JSON object.
            JObject jsonObject = JObject.Parse(json);
            
            // ヘッダ情報
            if (jsonObject.ContainsKey("header"))
            {
                result.Header = jsonObject["header"]!.ToObject<CommonResponseHeader>();
            }
            
            // 固有情報
            if (jsonObject.ContainsKey("payload"))
            {
            	// Becomes an empty list when payload exists without a cardList array. CardList
            	// stays null only when payload itself is missing.
            	List<Card> cardList = new List<Card>();
            	JToken? cardListToken = jsonObject.SelectToken("payload.cardList");
            	if (cardListToken is JArray) {
            		foreach(JToken child in (JArray)cardListToken) {
            			// A value that cannot convert, such as a non-boolean isDisplay or a
            			// non-numeric refundAmount, throws and aborts the whole Parse.
            			cardList.Add(child.ToObject<Card>());
            		}
            	}
            	result.CardList = cardList;
            }
            return result;
        }
    }
}
