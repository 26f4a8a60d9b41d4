/*
 * Models the NACMSB10 response, which for each card carries the idm, cid and optional completion
 * details for an SF settlement and for a Suica pocket. Parse reads the header and walks
 * payload.cardList. For each card it deserializes sfSettlementInfo.completeInfo and
 * suicaPocketInfo.completeInfo into the two nested info classes through their JsonProperty names.
 * The two info classes have the same members apart from their ID field, and both use
 * eCreateTransactionID for the createTransactionID value.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class CheckSSSResultProcessResponse
    {
        /// <summary>
        /// Values 0 to 2 for createTransactionID. The info classes read it through
        /// StringEnumConverter, which matches the JSON value against these member names.
        /// </summary>
        public enum eCreateTransactionID
        {
            /// <summary>非表示</summary>
            NonDisplay = 0,
            /// <summary>初め（1回）の表示</summary>
            DisplayFirst = 1,
            /// <summary>リマインド表示</summary>
            DisplayReminder = 2,
        }

        /// <summary>
        /// Filled by ToObject from sfSettlementInfo.completeInfo. Every member is nullable, so keys
        /// absent from the JSON stay null instead of becoming 0 or false.
        /// </summary>
        public class SfSettlementCompleteInfo
        {
            /// <summary>
            /// SF決済ID
            /// </summary>
            [JsonProperty(PropertyName = "settlementID")]
            public int? SettlementID { get; set; }
            /// <summary>
            /// 加盟店受付ID
            /// </summary>
            [JsonProperty(PropertyName = "requestID")]
            public string RequestID { get; set; }
            /// <summary>
            /// サービス名
            /// </summary>
            [JsonProperty(PropertyName = "serviceName")]
            public string ServiceName { get; set; }
            /// <summary>
            /// 店名
            /// </summary>
            [JsonProperty(PropertyName = "shopName")]
            public string ShopName { get; set; }
            /// <summary>
            /// 金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }
            /// <summary>
            /// 払い戻し期限
            /// </summary>
            [JsonProperty(PropertyName = "limitDate")]
            public DateTime? LimitDate { get; set; }
            /// <summary>
            /// 完了日時
            /// </summary>
            [JsonProperty(PropertyName = "completeDate")]
            public DateTime? CompleteDate { get; set; }
            /// <summary>
            /// 追加情報
            /// </summary>
            [JsonProperty(PropertyName = "addInfo")]
            public string AddInfo { get; set; }
            /// <summary>
            /// 戻るボタン表示フラグ
            /// </summary>
            [JsonProperty(PropertyName = "isLinkButtonDisplay")]
            public bool? IsLinkButtonDisplay { get; set; }
            /// <summary>
            /// 戻る先URL
            /// </summary>
            [JsonProperty(PropertyName = "returnUrl")]
            public string ReturnUrl { get; set; }
            /// <summary>
            /// 新規トランザクションID作成フラグ
            /// </summary>
            [JsonProperty(PropertyName = "createTransactionID")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eCreateTransactionID? CreateTransactionID { get; set; }
        }

        /// <summary>
        /// Counterpart filled from suicaPocketInfo.completeInfo. It is identical to
        /// SfSettlementCompleteInfo except that suicaPocketID takes the place of settlementID.
        /// </summary>
        public class SuicaPocketCompleteInfo
        {
            /// <summary>
            /// Suicaポケット履歴照会ID
            /// </summary>
            [JsonProperty(PropertyName = "suicaPocketID")]
            public int? SuicaPocketID { get; set; }
            /// <summary>
            /// 加盟店受付ID
            /// </summary>
            [JsonProperty(PropertyName = "requestID")]
            public string RequestID { get; set; }
            /// <summary>
            /// サービス名
            /// </summary>
            [JsonProperty(PropertyName = "serviceName")]
            public string ServiceName { get; set; }
            /// <summary>
            /// 店名
            /// </summary>
            [JsonProperty(PropertyName = "shopName")]
            public string ShopName { get; set; }
            /// <summary>
            /// 金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }
            /// <summary>
            /// 払い戻し期限
            /// </summary>
            [JsonProperty(PropertyName = "limitDate")]
            public DateTime? LimitDate { get; set; }
            /// <summary>
            /// 完了日時
            /// </summary>
            [JsonProperty(PropertyName = "completeDate")]
            public DateTime? CompleteDate { get; set; }
            /// <summary>
            /// 追加情報
            /// </summary>
            [JsonProperty(PropertyName = "addInfo")]
            public string AddInfo { get; set; }
            /// <summary>
            /// 戻るボタン表示フラグ
            /// </summary>
            [JsonProperty(PropertyName = "isLinkButtonDisplay")]
            public bool? IsLinkButtonDisplay { get; set; }
            /// <summary>
            /// 戻る先URL
            /// </summary>
            [JsonProperty(PropertyName = "returnUrl")]
            public string ReturnUrl { get; set; }
            /// <summary>
            /// 新規トランザクションID作成フラグ
            /// </summary>
            [JsonProperty(PropertyName = "createTransactionID")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eCreateTransactionID? CreateTransactionID { get; set; }
        }

        /// <summary>
        /// One parsed cardList element. Either info block can be null when its section is missing
        /// from the response, and both can be null at once.
        /// </summary>
        public class Card
        {
            public string IDm { get; }
            public string Cid { get; }

            public SfSettlementCompleteInfo SfSettlementCompleteInfo { get; }
            public SuicaPocketCompleteInfo SuicaPocketCompleteInfo { get; }

            /// <summary>
            /// The info parameters default to null, so a card can be built with only one of the two
            /// blocks.
            /// </summary>
            public Card(string idm, string cid, SfSettlementCompleteInfo sfSettlementCompleteInfo = null, SuicaPocketCompleteInfo suicaPocketCompleteInfo = null)
            {
                IDm = idm;
                Cid = cid;
                SfSettlementCompleteInfo = sfSettlementCompleteInfo;
                SuicaPocketCompleteInfo = suicaPocketCompleteInfo;
            }
        }

        /// <summary>
        /// Null when the response has no header key.
        /// </summary>
        public CommonResponseHeader Header { get; set; }
        public List<Card> CardList { get; set; }

        /// <summary>
        /// JObject.Parse throws on text that isn't a JSON object. Without a header key Header stays
        /// null, and without payload CardList stays null. A payload lacking a cardList array gives
        /// an empty list.
        /// </summary>
        public static CheckSSSResultProcessResponse Parse(string json)
        {
            var obj = new CheckSSSResultProcessResponse();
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
                        // A missing idm or cid becomes an empty string, while missing info blocks
                        // stay null. Callers therefore test the strings for emptiness and the
                        // blocks for null.
                        var idm = jt.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = jt.SelectToken("cid")?.ToObject<string>() ?? "";
                        // A card carrying only suicaPocketInfo gets a null
                        // SfSettlementCompleteInfo and a filled SuicaPocketCompleteInfo.
                        var sfcompleteinfo = jt.SelectToken("sfSettlementInfo.completeInfo")?.ToObject<SfSettlementCompleteInfo>();
                        var spcompleteinfo = jt.SelectToken("suicaPocketInfo.completeInfo")?.ToObject<SuicaPocketCompleteInfo>();

                        list.Add(new Card(idm, cid, sfcompleteinfo, spcompleteinfo));
                    }
                }
                obj.CardList = list;
            }
            return obj;
        }
    }
}
