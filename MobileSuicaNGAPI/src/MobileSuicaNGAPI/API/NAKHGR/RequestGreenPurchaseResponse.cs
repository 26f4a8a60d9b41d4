/*
 * Reads the green ticket purchase reply into a header and one immutable Card per payload.cardList
 * element. Parse pulls each card's IDm, CID, businessID and linkageData by path. It uses an empty
 * string for a missing text value and 0 for a missing businessID, so cards built here never hold
 * null strings. The header and the list themselves can still be null, as noted at the checks
 * below.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// 購入-グリーン券発売 Response
    /// </summary>
    public class RequestGreenPurchaseResponse
    {
        #region プロパティ

        /// <summary>
        /// ヘッダ部（クライアント情報）
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カード実証情報のリスト
        /// </summary>
        public List<Card> CardList { get; set; }
        #endregion

        #region メソッド
        /// <summary>
        /// Json文字列解析
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static RequestGreenPurchaseResponse Parse(string json)
        {
            RequestGreenPurchaseResponse response = new RequestGreenPurchaseResponse();

            JObject root = JObject.Parse(json);

            // Header stays null if the reply has no header key.
            if (root.ContainsKey("header"))
            {
                response.Header = root["header"].ToObject<CommonResponseHeader>();
            }

            // A reply without payload leaves CardList null. An empty list means payload was
            // present but held no cardList array.
            if (root.ContainsKey("payload"))
            {
                List<Card> list = new List<Card>();
                JToken cardListJToken = root.SelectToken("payload.cardList");
                if (cardListJToken is JArray)
                {
                    foreach (JToken jt in cardListJToken as JArray)
                    {
                        string idm = jt.SelectToken("idm")?.ToObject<string>() ?? "";
                        string cid = jt.SelectToken("cid")?.ToObject<string>() ?? "";
                        // The ?. makes the result an int?, so a missing icChipAccess or businessID
                        // falls back to 0, and a caller cannot tell that apart from a real 0 sent
                        // by the server.
                        int businessID = jt.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        // Both icChipAccess values come from an icChipAccess object nested inside
                        // the card element itself, not from a level above it.
                        string linkageData = jt.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        Card card = new Card(idm, cid, businessID, linkageData);
                        list.Add(card);
                    }
                }
                response.CardList = list;
            }
            return response;
        }

        #endregion

        /// <summary>
        /// カード実証情報
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="businessID"></param>
        /// <param name="linkageData"></param>
        public class Card
        {
            #region プロパティ
            /// <summary>
            /// カードの固有識別情報（本クラスの呼出し引数のIDmが設定されています）
            /// </summary>
            public string IDm { get; }

            /// <summary>
            /// カード契約を特定する識別データ（FeliCa基本契約者コード）
            /// </summary>
            public string Cid { get; }

            /// <summary>
            /// 事業者ID
            /// </summary>
            public int BusinessID { get; }

            /// <summary>
            /// 紐付けデータ
            /// </summary>
            public string LinkageData { get; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="idm"></param>
            /// <param name="cid"></param>
            /// <param name="businessID"></param>
            /// <param name="linkageData"></param>
            public Card(string idm, string cid, int businessID, string linkageData)
            {
                // The get-only properties are set only here, so each Card stays fixed once Parse
                // has built it.
                this.IDm = idm;
                this.Cid = cid;
                this.BusinessID = businessID;
                this.LinkageData = linkageData;
            }

            #endregion

        }
    }
}
