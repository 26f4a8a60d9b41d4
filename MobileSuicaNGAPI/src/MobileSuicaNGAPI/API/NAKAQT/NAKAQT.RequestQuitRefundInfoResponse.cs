/*
 * Parses the NAKAQT06 response JSON into its header and a list of cards. Each card gives the
 * card's IDm and CID plus a business id and linkage data taken from icChipAccess. Parse reads the
 * whole text as a JObject and builds one read-only Card per element of payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;

using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    /// <summary>
    /// NAKAQT06 RequestQuitRefundInfoResponse
    /// </summary>
    public class RequestQuitRefundInfoResponse
    {
        public class Card
        {
            /// <summary>
            /// カードのic識別番号
            /// </summary>
            public string IDm { get; }
            /// <summary>
            /// 会員識別IDメール通知用
            /// </summary>
            public string Cid { get; }
            /// <summary>
            /// 取引ID
            /// </summary>
            public int BusinessID { get; }
            /// <summary>
            /// 連携情報
            /// </summary>
            public string LinkageData { get; }

            public Card(string idm, string cid, int businessID, string linkageData)
            {
                IDm = idm;
                Cid = cid;
                BusinessID = businessID;
                LinkageData = linkageData;
            }
        }

        /// <summary>
        /// ヘッダ部
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// ペイロード部
        /// </summary>
        public List<Card> CardList { get; set; }

        /// <summary>
        /// Header stays null without a header key, and CardList stays null without payload; a
        /// payload whose cardList is missing or is not an array gives an empty list.
        /// </summary>
        public static RequestQuitRefundInfoResponse Parse(string json)
        {
            var r = new RequestQuitRefundInfoResponse();
            var jd = JObject.Parse(json);

            if (jd.ContainsKey("header"))
            {
                r.Header = jd["header"].ToObject<CommonResponseHeader>();
            }

            if (jd.ContainsKey("payload"))
            {
                List<Card> cards = new List<Card>();
                var jcards = jd.SelectToken("payload.cardList");
                if (jcards is JArray)
                {
                    foreach (var jcard in jcards as JArray)
                    {
                        // Missing members get defaults instead of null: idm, cid and linkageData
                        // become empty strings, and businessID becomes 0.
                        var idm = jcard.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = jcard.SelectToken("cid")?.ToObject<string>() ?? "";
                        // ToObject<int>() yields a plain int, and ?. lifts it to int?, so ?? 0
                        // applies only when the path is absent.
                        var bid = jcard.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        var ld = jcard.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";
                        cards.Add(new Card(idm, cid, bid, ld));
                    }
                }
                r.CardList = cards;
            }

            return r;
        }
    }
}
