/*
 * Builds the request body for the refund information lookup. Each card is sent with its idm and
 * cid and a requestKey nested under sfRepayInfo. ToJson writes the fixed API ID and business type
 * into Header before serializing the header and payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.API.NASRRI
{
    public class GetRepayInfoRequest
    {
        // 固有情報
        // API名
        public const string APIID = "NASRRI01";

        // 業務タイプ
        public const string BusinessType = "00";
        
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds one anonymous object per AddCard call, in call order.
        /// </summary>
        private List<object> _cardList = new List<object>();


        /// <summary>
        /// A null requestKey is dropped by NullValueHandling.Ignore, which leaves that card's
        /// sfRepayInfo as an empty object {} rather than removing it.
        /// </summary>
        public void AddCard(string idm, string cid, string requestKey)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                sfRepayInfo = new
                {
                    requestKey = requestKey,
                }
            });
        }
        
        /// <summary>
        /// JSON文字列を生成
        /// </summary>
        public string ToJson()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
            };
                
            
            
            // ヘッダ情報を上書き 
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;
            
            // Header is changed in place here, so any ApiID or BusinessType the caller set on it
            // is replaced each time ToJson runs.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                }
            }, settings);
        }
    }
}
