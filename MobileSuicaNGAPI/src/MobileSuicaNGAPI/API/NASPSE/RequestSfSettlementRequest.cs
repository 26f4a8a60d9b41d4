/*
 * Builds the request body that asks for settlement of given settlement IDs. Each AddCard call
 * appends one card entry. ToJson writes the fixed API ID and business type into Header and wraps
 * the cards under payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.API.NASPSE
{
    public class RequestSfSettlementRequest
    {
        // 固有情報
        // API名
        public const string APIID = "NASPSE02";

        // 業務タイプ
        public const string BusinessType = "00";
        
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds one anonymous object per AddCard call, in call order, and is never cleared.
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// settlementID and sfBalance are ints, so they are always written, even when 0. A null idm
        /// or cid is dropped from the output.
        /// </summary>
        public void AddCard(string idm, string cid, int settlementID, int sfBalance)
        {
            // The nesting fixes the JSON shape, for example {"idm":…, "cid":…,
            // "settlementInfo":{"settlementID":5}, "sfPayInfo":{"sfInfo":{"sfBalance":1000}}}.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                settlementInfo = new
                {
                    settlementID = settlementID
                },
                sfPayInfo = new
                {
                    sfInfo = new
                    {
                        sfBalance = sfBalance
                    }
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
            
            // With no cards added, the output still carries "cardList": [].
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
