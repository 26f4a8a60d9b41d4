/*
 * Turns the NAKHEV06 reply into a header and a list of immutable Card records. Parse walks
 * payload.cardList by hand. For each array element it pulls the IDm, the CID and the linkageData
 * nested under icChipAccess, and builds one Card in array order.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHEV
{
    /// <summary>
    /// 取得-イベントICチップ情報 Response
    /// </summary>
    public class GetEventIcChipInfoResponse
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
        public static GetEventIcChipInfoResponse Parse(string json)
        {
            GetEventIcChipInfoResponse response = new GetEventIcChipInfoResponse();

            JObject root = JObject.Parse(json);

            if (root.ContainsKey("header"))
            {
                response.Header = root["header"].ToObject<CommonResponseHeader>();
            }

            // CardList stays null when the reply has no payload key, but becomes an empty list
            // when payload exists and cardList is missing or is not an array.
            if (root.ContainsKey("payload"))
            {
                List<Card> list = new List<Card>();
                JToken cardListJToken = root.SelectToken("payload.cardList");
                if (cardListJToken is JArray)
                {
                    foreach (JToken jt in cardListJToken as JArray)
                    {
                        // A missing key and an explicit JSON null both end as an empty string.
                        // SelectToken returns null for the first case, ToObject<string> returns
                        // null for the second, and ?? replaces either one.
                        string idm = jt.SelectToken("idm")?.ToObject<string>() ?? "";
                        string cid = jt.SelectToken("cid")?.ToObject<string>() ?? "";
                        // The dotted path reads linkageData from an icChipAccess object inside the
                        // card element; if icChipAccess or its linkageData is absent, the result
                        // is an empty string.
                        string linkageData = jt.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        Card card = new Card(idm, cid, linkageData);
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
            /// 紐付けデータ
            /// </summary>
            public string LinkageData { get; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="idm"></param>
            /// <param name="cid"></param>
            /// <param name="linkageData"></param>
            public Card(string idm, string cid, string linkageData)
            {
                // Values are set only here and the properties have no setters, so a Card built by
                // Parse cannot change afterwards.
                this.IDm = idm;
                this.Cid = cid;
                this.LinkageData = linkageData;
            }

            #endregion

        }
    }
}
