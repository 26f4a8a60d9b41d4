/*
 * Builds the JSON request body for the green-ticket purchase-condition check. Callers add one
 * entry per card with AddCard, and ToJson then stamps the fixed API ID and business type into
 * Header and wraps header and cards as {header, payload:{cardList}}.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// グリーン券購入条件判定API
    /// </summary>
    public class CheckGreenConditionRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHGR01";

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
        /// Each call appends one card and nothing deduplicates, so adding the same IDm twice sends
        /// it twice. The flag punched is a plain bool and is always written, false included.
        /// </summary>
        public void AddCard(string idm, string cid, string greenSaleInfo, bool punched)
        {
            _cardList.Add(new {
                idm, cid ,
                saleInfo = new
                {
                    greenSaleInfo,
                    punched
                }
            }
            );
        }

        /// <summary>
        /// JSON文字列に変換
        /// </summary>
        public string ToJson()
        {
            // Null properties are dropped from the output, so a null greenSaleInfo leaves that key
            // out entirely.
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Runs on every ToJson call and replaces whatever the caller put in these two header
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
