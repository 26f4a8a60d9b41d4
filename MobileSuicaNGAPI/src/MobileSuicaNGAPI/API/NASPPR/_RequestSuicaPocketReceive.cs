/*
 * Builds the NASPPR02 request, which names one pocket entry per card together with the card's
 * sfBalance, and parses a reply carrying per-card businessID and linkageData. Unlike most
 * responses here, Card is immutable and built by hand in Parse. Parse flattens
 * icChipAccess.businessID and icChipAccess.linkageData into top-level properties and substitutes
 * defaults for anything missing.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NASPPR
{
    /// <summary>
    /// FeliCaのリセットモード用API（NASPPR02）のリクエスト
    /// </summary>
    public class RequestSuicaPocketReceiveRequest
    {
        /// <summary>
        /// API識別コード
        /// </summary>
        public const string APIID = "NASPPR02";

        /// <summary>
        /// 事業者種別コード
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// リクエストデータを追加する
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">連携ID</param>
        /// <param name="suicaPocketID">スイカポケットID</param>
        /// <param name="sfBalance">SF残高</param>
        public void AddCard(string idm, string cid, int suicaPocketID, int sfBalance)
        {
            // The values suicaPocketID and sfBalance are plain ints, so they are always written,
            // even when zero. The balance is nested as icChipAccess.linkageData.sfBalance.
            _cardList.Add(new
            {
                idm,
                cid,
                suicaPocketInfo = new
                {
                    suicaPocketID,
                },
                icChipAccess = new
                {
                    linkageData = new
                    {
                        sfBalance,
                    },
                },

            });
        }

        /// <summary>
        /// リクエストヘッダー
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// JSONを生成する
        /// </summary>
        /// <returns>リクエストJSON</returns>
        public string ToJson()
        {
            // The output is indented, null properties are dropped, and member names, including
            // those of Header, are camel-cased.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // API種別にあわせてHeaderを自動的に生成する
            Header.ApiID = APIID;
            // Both codes are fixed here and overwrite caller values on every call.
            Header.BusinessType = BusinessType;

            // Each call re-serializes every card added so far. Nothing is cleared after sending.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                },
            }, settings);
        }


        /// <summary>
        /// リクエストデータのリスト
        /// </summary>
        private List<object> _cardList = new List<object>();
    }


    /// <summary>
    /// FeliCaのリセットモード用API（NASPPR02）のレスポンス
    /// </summary>
    public class RequestSuicaPocketReceiveResponse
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
                // The properties have no setters, so a Card's values are fixed once constructed.
                // Parse creates each Card from values it has already extracted.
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
        public static RequestSuicaPocketReceiveResponse Parse(string json)
        {
            // 結果を格納する変数の初期化
            var model = new RequestSuicaPocketReceiveResponse();

            // JSONをJObjectにパース
            JObject obj = JObject.Parse(json);

            // ヘッダーの処理
            if (obj.ContainsKey("header"))
            {
                // Header is left null if the reply has no header key.
                model.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // ペイロードの処理
            if (obj.ContainsKey("payload"))
            {
                // The list is created once payload exists, so CardList is empty, not null, when
                // cardList is missing or is not an array.
                var list = new List<Card>();
                var cardArray = obj.SelectToken("payload.cardList") as JArray;
                if (cardArray != null)
                {
                    foreach (var cardToken in cardArray)
                    {
                        // A missing idm or cid becomes an empty string, not null.
                        var idm = cardToken.SelectToken("idm")?.ToObject<string>() ?? "";       // IDm
                        var cid = cardToken.SelectToken("cid")?.ToObject<string>() ?? "";       // サーバ連携ID

                        // The values businessID and linkageData are read from the nested
                        // icChipAccess object, and 0 or "" is used when either is absent. For
                        // example, {"idm":"A","icChipAccess":{"businessID":5}} gives Card("A", "",
                        // 5, ""). A businessID that cannot convert to int makes ToObject throw out
                        // of Parse.
                        var bid = cardToken.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;       // 事業者ID
                        var data = cardToken.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? ""; // 連結データ

                        // Because of those defaults, a Card with BusinessID 0 or an empty
                        // LinkageData cannot be told apart from one whose reply lacked that key.
                        list.Add(new Card(idm, cid, bid, data));
                    }
                }
                // Assignment happens only after every element has been read. A thrown conversion
                // leaves no partial list.
                model.CardList = list;
            }

            // CardList is null only when payload is absent.
            return model;
        }
    }
}
