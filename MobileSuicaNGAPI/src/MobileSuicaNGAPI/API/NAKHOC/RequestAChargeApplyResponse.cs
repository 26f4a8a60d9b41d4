/*
 * Parses the auto-charge application response key by key rather than by attribute mapping. Each
 * payload.cardList entry becomes an immutable Card holding idm, cid, and the businessID and
 * linkageData found under icChipAccess.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHOC
{
    /// <summary>
    /// 自動チャージ申込API
    /// </summary>
    public class RequestAChargeApplyResponse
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
        /// Malformed JSON throws from JObject.Parse. Missing keys fall back to the defaults below.
        /// </summary>
        public static RequestAChargeApplyResponse Parse(string json)
        {
            var r = new RequestAChargeApplyResponse();
            var jobj = JObject.Parse(json);
            if (jobj.ContainsKey("header"))
                r.Header = jobj["header"]?.ToObject<CommonResponseHeader>();
            // No payload leaves CardList null. A payload without a cardList array gives an empty
            // list.
            if (jobj.ContainsKey("payload"))
            {
                var card_list = new List<Card>();
                var token = jobj.SelectToken("payload.cardList");
                if (token is JArray array)
                {
                    foreach (var item in array)
                    {
                        // Both an absent key and a JSON null give "" here, so Card strings are
                        // never null when built by Parse. Example:
                        // {"idm":"X","icChipAccess":{"linkageData":"Y"}} gives Cid "" and
                        // BusinessID 0.
                        var idm = item.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = item.SelectToken("cid")?.ToObject<string>() ?? "";
                        // An absent businessID or icChipAccess gives 0, which cannot be told apart
                        // from a real 0.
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
            /// The properties are get-only, so a Card is fixed once built. The constructor stores
            /// its arguments without checks.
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
