/*
 * Builds the auto-charge stop request. AddCard collects the idm and cid of each card to stop, and
 * ToJson writes the fixed API ID and business type into Header, then serializes {header,
 * payload:{cardList}}.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKHOC
{
    /// <summary>
    /// 自動チャージ停止API
    /// </summary>
    public class RequestAChargeStopRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHOC03";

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
        /// Entries accumulate across calls and are never removed or deduplicated. A null idm or cid
        /// is dropped from the JSON by NullValueHandling.Ignore.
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
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Runs on every ToJson call and replaces whatever the caller set on these header
            // fields.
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
