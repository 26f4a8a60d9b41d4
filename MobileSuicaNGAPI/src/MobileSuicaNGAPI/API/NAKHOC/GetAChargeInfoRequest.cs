/*
 * Builds the request body for the auto-charge information inquiry. AddCard collects idm and cid
 * pairs, and ToJson fills the fixed API ID and shared business type into Header before emitting
 * {header, payload:{cardList}}.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKHOC
{
    /// <summary>
    /// 自動チャージ判定情報照会API
    /// </summary>
    public class GetAChargeInfoRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHOC01";

        /// <summary>
        /// 事業種別「共用」
        /// </summary>
        public const string BusinessType = "00";
        

        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// カード情報リスト
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// Only idm and cid are sent per card. Entries accumulate across calls and are never
        /// removed.
        /// </summary>
        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new {
                idm, cid
            }
            );
        }

        /// <summary>
        /// JSON文字列に変換
        /// </summary>
        public string ToJson()
        {
            // Output is indented. Null values, such as a null idm, are omitted rather than sent as
            // null.
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // These assignments overwrite any ApiID or BusinessType the caller set on Header, so
            // the values always match this API.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            return JsonConvert.SerializeObject(
                new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray()
                    }
                }, settings );
        }

    }
}
