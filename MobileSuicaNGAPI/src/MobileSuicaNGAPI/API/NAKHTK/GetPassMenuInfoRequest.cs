/*
 * Builds the NAKHTK01 request body. Callers add one idm/cid pair per card with AddCard, then call
 * ToJson, which stamps the fixed APIID and BusinessType into Header and writes the header plus a
 * payload holding every card added so far. The card list is never cleared, so a reused instance
 * sends its earlier cards again.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /// <summary>
    /// FeliCaのリセットモード用API（NAKHTK01）のリクエスト
    /// </summary>
    public class GetPassMenuInfoRequest
    {
        /// <summary>
        /// API識別コード
        /// </summary>
        public const string APIID = "NAKHTK01";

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
            // Each card becomes an object with exactly the properties idm and cid, kept in call
            // order. A null argument is dropped from the JSON rather than written as null.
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
            // The settings produce indented output, leave out null properties and camel-case
            // member names, including the members of Header.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // API種別にあわせてHeaderを自動的に生成する
            Header.ApiID = APIID;
            // Both codes are overwritten on every call, so any ApiID or BusinessType the caller
            // put on Header is replaced.
            Header.BusinessType = BusinessType;

            // With no AddCard calls, cardList is still written, as an empty array.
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
}
