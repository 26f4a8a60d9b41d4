/*
 * Builds the NAKHTK07 request and reads its reply. AddCard collects idm/cid pairs, and ToJson
 * fixes the header codes and serializes the pairs under payload.cardList. Parse reads only the
 * header, so any payload in the reply is ignored.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /// <summary>
    /// FeliCaのリセットモード用API（NAKHTK07）のリクエスト
    /// </summary>
    public class DeletePassReservationRequest
    {
        /// <summary>
        /// API識別コード
        /// </summary>
        public const string APIID = "NAKHTK07";

        /// <summary>
        /// 事業者種別コード
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// リクエストデータを追加する
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">連携ID</param>
        public void AddCard(string idm, string cid)
        {
            // Cards keep insertion order, and duplicates are not filtered out.
            _cardList.Add(new
                {
                    idm,
                    cid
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
            // The output is indented and null properties are dropped. The resolver camel-cases
            // member names, which also affects the members of Header.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // API種別にあわせてHeaderを自動的に生成する
            Header.ApiID = APIID;
            // Both header codes come from this class's constants and replace whatever the caller
            // set.
            Header.BusinessType = BusinessType;

            // Every card added since construction is serialized. Nothing is removed after sending.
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
    /// FeliCaのリセットモード用API（NAKHTK07）のレスポンス
    /// </summary>
    public class DeletePassReservationResponse
    {
        /// <summary>
        /// ヘッダー
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// JSONをパースします
        /// </summary>
        /// <param name="json">パース対象のJSON</param>
        /// <returns>パース結果</returns>
        public static DeletePassReservationResponse Parse(string json)
        {
            // 結果を格納する変数の初期化
            var model = new DeletePassReservationResponse();

            // JSONをJObjectにパース
            JObject obj = JObject.Parse(json);

            // ヘッダーの処理
            if (obj.ContainsKey("header"))
            {
                // A reply without a header key leaves Header null. JObject.Parse above has already
                // thrown if the text is not a JSON object.
                model.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // The model is returned even when the header was missing, so Header may be null at
            // this point.
            return model;
        }
    }
}
