/*
 * Turns the new-card issuance reply into a header and a list of cards. Each card has only an idm
 * and a cid. Unlike the other replies, Parse builds each Card by hand from its two keys rather
 * than through attribute mapping.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NATEST
{
    public class IssueNewCardResponse
    {
        /* ヘッダ情報 */
        public CommonResponseHeader? Header { get; set; }

        /* API固有のレスポンスフィールド */
        public List<Card>? CardList { get; set; }
        
        /// <summary>
        /// This class is read-only and filled only through its constructor, which is why Parse
        /// calls new Card instead of ToObject.
        /// </summary>
        public class Card
        {
            public string IDm { get; }
            
            /// <summary>
            /// ショッピング機能の識別子
            /// </summary>
            public string Cid { get; }
            
            public Card(string idm, string cid)
            {
                IDm = idm;
                Cid = cid;
            }
        }

        /// <summary>
        /// CardList stays null without a payload key. It is an empty list when payload has no
        /// cardList array.
        /// </summary>
        public static IssueNewCardResponse Parse(string json)
        {
            IssueNewCardResponse result = new IssueNewCardResponse();
            
            JObject jsonObject = JObject.Parse(json);
            
            // ヘッダ情報
            if (jsonObject.ContainsKey("header"))
            {
                result.Header = jsonObject["header"]!.ToObject<CommonResponseHeader>();
            }
            
            // 固有情報
            if (jsonObject.ContainsKey("payload"))
            {
                List<Card> cardList = new List<Card>();

                JToken? cardListToken = jsonObject.SelectToken("payload.cardList");
                // A cardList that is not an array is skipped without error.
                if (cardListToken is JArray cardListArray) {
                    foreach(JToken child in cardListArray) {
                        // A missing key, or one holding JSON null, becomes "". This means IDm and
                        // Cid are never null, but an empty value cannot be told apart from a
                        // missing one.
                        string idm = child.SelectToken("idm")?.ToObject<string>() ?? "";
                        string cid = child.SelectToken("cid")?.ToObject<string>() ?? "";

                        cardList.Add(new Card(idm, cid));
                    }
                }
                result.CardList = cardList;
            }
            return result;
        }
    }
}
