/*
 * Parses the NASPSE01 reply into a header and a list of immutable cards, each carrying idm, cid
 * and the businessID and linkageData found under icChipAccess. Parse fills the header when it is
 * present. It then reads payload.cardList element by element, flattening the nested values and
 * substituting "" or 0 for any that are missing.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NASPSE
{
    /// <summary>
    /// FeliCaのリセットモード用API（NASPSE01）のレスポンス
    /// </summary>
    public class RequestSfSettlementResponse
    {
        /// <summary>
        /// ヘッダー
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        /// <summary>
        /// SuicaエリアReset用認証を取得する
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm
            /// </summary>
            public string IDm { get; }
            /// <summary>
            /// サーバ連携ID
            /// </summary>
            public string Cid { get; }
            /// <summary>
            /// 事業者ID
            /// </summary>
            public int BusinessID { get; }
            /// <summary>
            /// 連結データ
            /// </summary>
            public string LinkageData { get; }

            /// <summary>
            /// Card クラスのコンストラクタ
            /// </summary>
            /// <param name="idm">カードの IDm</param>
            /// <param name="cid">サーバー連携ID</param>
            /// <param name="businessID">事業者コード</param>
            /// <param name="linkageData">連結データ</param>
            public Card(string idm, string cid, int businessID, string linkageData)
            {
                // Values are fixed at construction. Parse builds each Card from the values it
                // extracted.
                IDm = idm;
                Cid = cid;
                BusinessID = businessID;
                LinkageData = linkageData;
            }
        }

        /// <summary>
        /// JSONをパースします
        /// </summary>
        /// <param name="json">パース対象のJSON</param>
        /// <returns>パース結果</returns>
        public static RequestSfSettlementResponse Parse(string json)
        {
            // 結果を格納する変数の初期化
            var model = new RequestSfSettlementResponse();

            // JSONをJObjectにパース
            JObject obj = JObject.Parse(json);

            // ヘッダーの処理
            if (obj.ContainsKey("header"))
            {
                // Header stays null if the reply has no header key. Invalid JSON has already
                // thrown in JObject.Parse.
                model.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // ペイロードの処理
            if (obj.ContainsKey("payload"))
            {
                // An empty list is assigned whenever payload exists, even if cardList is missing
                // or is not an array, since the as cast below then yields null.
                var list = new List<Card>();
                var cardArray = obj.SelectToken("payload.cardList") as JArray;
                if (cardArray != null)
                {
                    foreach (var cardToken in cardArray)
                    {
                        // A missing idm or cid becomes an empty string rather than null.
                        var idm = cardToken.SelectToken("idm")?.ToObject<string>() ?? "";       // IDm
                        var cid = cardToken.SelectToken("cid")?.ToObject<string>() ?? "";       // サーバ連携ID

                        // The icChipAccess paths are read directly, so a reply without that object
                        // gives BusinessID 0 and LinkageData "" rather than an error.
                        var bid = cardToken.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;       // 事業者ID
                        var data = cardToken.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? ""; // 連結データ

                        list.Add(new Card(idm, cid, bid, data));
                    }
                }
                // Any element whose businessID cannot convert to int throws out of Parse before
                // this assignment.
                model.CardList = list;
            }

            // CardList is null only when payload is absent.
            return model;
        }
    }
}
