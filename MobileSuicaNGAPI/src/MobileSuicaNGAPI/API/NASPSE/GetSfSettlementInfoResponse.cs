/*
 * Turns the settlement information reply into a header and a list of cards, each with unpaid, paid
 * and expired settlement entries. Parse loads the text as a JObject and maps header straight to
 * CommonResponseHeader. It then converts each element of payload.cardList to Card through
 * Newtonsoft's JsonProperty mapping, which walks down through SfSettlementInfo into the three
 * entry classes. The nested types only carry data; all reading happens in Parse.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NASPSE
{
    public class GetSfSettlementInfoResponse
    {
        /* ヘッダ情報 */
        public CommonResponseHeader? Header { get; set; }

        /* API固有のレスポンスフィールド */
        public List<Card>? CardList { get; set; }
        
        /// <summary>
        /// Reads each part only if its key is present. A reply with neither header nor payload
        /// therefore yields an object whose Header and CardList are both null.
        /// </summary>
        public static GetSfSettlementInfoResponse Parse(string json)
        {
            GetSfSettlementInfoResponse result = new GetSfSettlementInfoResponse();
            
            // JObject.Parse throws on malformed text, and also when the top-level JSON value is
            // not an object, for example an array.
            JObject jsonObject = JObject.Parse(json);
            
            // ヘッダ情報
            if (jsonObject.ContainsKey("header"))
            {
                result.Header = jsonObject["header"]!.ToObject<CommonResponseHeader>();
            }
            
            // 固有情報
            if (jsonObject.ContainsKey("payload"))
            {
            	// CardList stays null when payload is absent. It becomes an empty list when
            	// payload exists but holds no cardList array. This lets callers tell "no payload"
            	// apart from "no cards".
            	List<Card> cardList = new List<Card>();
            	JToken? cardListToken = jsonObject.SelectToken("payload.cardList");
            	// A cardList that is an object, a string or null fails this type check and is
            	// skipped without error, leaving the list empty.
            	if (cardListToken is JArray) {
            		foreach(JToken child in (JArray)cardListToken) {
            			// Keys missing from an element leave the matching properties null. A value
            			// that cannot convert to the target type, such as a non-numeric amount or
            			// one too large for int, makes ToObject throw and aborts the whole Parse.
            			cardList.Add(child.ToObject<Card>());
            		}
            	}
            	// Assigned only after the loop, so Parse returns either a complete list or throws.
            	result.CardList = cardList;
            }
            return result;
        }
        
        /// <summary>
        /// Maps one element of cardList. The attribute names here are the wire keys, so renaming a
        /// C# property does not change which JSON key it reads.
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
            [JsonProperty(PropertyName = "sfSettlementInfo")]
            public SfSettlementInfo SfSettlementInfo { get; set; }
        }
        
        /// <summary>
        /// Each of the three lists is null when its key is absent from the reply, not empty. Check
        /// for null before iterating.
        /// </summary>
        public class SfSettlementInfo
        {
            /// <summary>
            /// 未決済情報
            /// </summary>
            [JsonProperty(PropertyName = "unpaidList")]
            public List<UnpaidList> UnpaidList { get; set; }
            
            /// <summary>
            /// 決済済み情報
            /// </summary>
            [JsonProperty(PropertyName = "paidList")]
            public List<PaidList> PaidList { get; set; }
            
            /// <summary>
            /// 決済対象外情報
            /// </summary>
            [JsonProperty(PropertyName = "expiredList")]
            public List<ExpiredList> ExpiredList { get; set; }
        }
        
        /// <summary>
        /// Each instance holds one element of unpaidList. LimitDate and the numeric fields are
        /// nullable, so missing keys come through as null rather than as default values.
        /// </summary>
        public class UnpaidList
        {
            /// <summary>
            /// 決済ID
            /// </summary>
            [JsonProperty(PropertyName = "settlementID")]
            public int? SettlementID { get; set; }
            
            /// <summary>
            /// 要求ID
            /// </summary>
            [JsonProperty(PropertyName = "requestID")]
            public string RequestID { get; set; }
            
            /// <summary>
            /// 業務名
            /// </summary>
            [JsonProperty(PropertyName = "serviceName")]
            public string ServiceName { get; set; }
            
            /// <summary>
            /// 店舗名
            /// </summary>
            [JsonProperty(PropertyName = "shopName")]
            public string ShopName { get; set; }
            
            /// <summary>
            /// 請求金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }
            
            /// <summary>
            /// 支払い期限
            /// </summary>
            [JsonProperty(PropertyName = "limitDate")]
            public DateTime? LimitDate { get; set; }
            
            /// <summary>
            /// 追加情報
            /// </summary>
            [JsonProperty(PropertyName = "addInfo")]
            public string AddInfo { get; set; }
        }
        
        /// <summary>
        /// Holds one element of paidList. It has the same fields as UnpaidList plus CompleteDate.
        /// </summary>
        public class PaidList
        {
            /// <summary>
            /// 決済ID
            /// </summary>
            [JsonProperty(PropertyName = "settlementID")]
            public int? SettlementID { get; set; }
            
            /// <summary>
            /// 要求ID
            /// </summary>
            [JsonProperty(PropertyName = "requestID")]
            public string RequestID { get; set; }
            
            /// <summary>
            /// 業務名
            /// </summary>
            [JsonProperty(PropertyName = "serviceName")]
            public string ServiceName { get; set; }
            
            /// <summary>
            /// 店舗名
            /// </summary>
            [JsonProperty(PropertyName = "shopName")]
            public string ShopName { get; set; }
            
            /// <summary>
            /// 請求金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }
            
            /// <summary>
            /// 支払い期限
            /// </summary>
            [JsonProperty(PropertyName = "limitDate")]
            public DateTime? LimitDate { get; set; }
            
            /// <summary>
            /// 決済完了時間
            /// </summary>
            [JsonProperty(PropertyName = "completeDate")]
            public DateTime? CompleteDate { get; set; }
            
            /// <summary>
            /// 追加情報
            /// </summary>
            [JsonProperty(PropertyName = "addInfo")]
            public string AddInfo { get; set; }
        }
        
        /// <summary>
        /// Holds one element of expiredList, with the same field set as UnpaidList. The three item
        /// classes are separate types, so changing one does not affect the others.
        /// </summary>
        public class ExpiredList
        {
            /// <summary>
            /// 決済ID
            /// </summary>
            [JsonProperty(PropertyName = "settlementID")]
            public int? SettlementID { get; set; }
            
            /// <summary>
            /// 要求ID
            /// </summary>
            [JsonProperty(PropertyName = "requestID")]
            public string RequestID { get; set; }
            
            /// <summary>
            /// 業務名
            /// </summary>
            [JsonProperty(PropertyName = "serviceName")]
            public string ServiceName { get; set; }
            
            /// <summary>
            /// 店舗名
            /// </summary>
            [JsonProperty(PropertyName = "shopName")]
            public string ShopName { get; set; }
            
            /// <summary>
            /// 請求金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }
            
            /// <summary>
            /// 支払い期限
            /// </summary>
            [JsonProperty(PropertyName = "limitDate")]
            public DateTime? LimitDate { get; set; }
            
            /// <summary>
            /// 追加情報
            /// </summary>
            [JsonProperty(PropertyName = "addInfo")]
            public string AddInfo { get; set; }
        }

    }
}
