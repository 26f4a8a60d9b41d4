/*
 * Parses a response into CommonResponseHeader and a list of immutable Card objects. Each Card is
 * built key by key from a payload.cardList entry, using idm, cid, and the businessID and
 * linkageData under icChipAccess.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /* 定期払い戻し予約API */
    public class RequestPassRefundResponse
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
        /// Malformed JSON throws from JObject.Parse. Missing keys fall back to defaults instead of
        /// failing.
        /// </summary>
        public static RequestPassRefundResponse Parse(string json)
        {
            var r = new RequestPassRefundResponse();
            var jobj = JObject.Parse(json);
            // Header stays null when there is no header key.
            if (jobj.ContainsKey("header"))
                r.Header = jobj["header"]?.ToObject<CommonResponseHeader>();
            // CardList is null without a payload, and empty when the payload has no cardList
            // array.
            if (jobj.ContainsKey("payload"))
            {
                var card_list = new List<Card>();
                var token = jobj.SelectToken("payload.cardList");
                if (token is JArray array)
                {
                    foreach (var item in array)
                    {
                        // Absent or JSON-null strings become "", so every Card string is non-null.
                        var idm = item.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = item.SelectToken("cid")?.ToObject<string>() ?? "";
                        // A missing businessID gives 0, and a value that cannot convert to int
                        // throws. Example: {"idm":"A","cid":"B","icChipAccess":{"businessID":5}}
                        // becomes Card("A","B",5,"").
                        var businessID = item.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        var linkageData = item.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";
                        card_list.Add(new Card(
                            idm,
                            cid,
                            businessID,
                            linkageData
                            ));
                    }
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
            public string IDm { get; }

            /// <summary>
            /// 契約CID
            /// </summary>
            public string Cid { get; }

            /// <summary>
            /// 基幹事業者ID
            /// </summary>
            public int BusinessID { get; }

            /// <summary>
            /// リンケージデータ
            /// </summary>
            public string LinkageData { get; }

            /// <summary>
            /// Stores the values unchecked. The get-only properties make the Card read-only after
            /// construction.
            /// </summary>
            public Card(
                string idm,
                string cid,
                int businessID,
                string linkageData )
            {
                IDm = idm;
                Cid = cid;
                BusinessID = businessID;
                LinkageData = linkageData;
            }
        }
    }
}
