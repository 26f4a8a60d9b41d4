/*
 * Builds the JSON body of a card state check request. Callers add cards one at a time. ToJson then
 * puts the fixed API ID and business type into the shared header and places the cards under
 * payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAEXVI
{
    /// <summary>
    /// ビュアーエクスプレス状態確認リクエスト
    /// </summary>
    public class CheckViewExStateRequest
    {
        /// <summary>
        /// ToJson writes this into Header.ApiID on every call, replacing any value the caller set.
        /// </summary>
        public const string APIID = "NAEXVI01";
        public const string BusinessType = "00";
        //Get/Set
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Keeps cards in call order; nothing removes or deduplicates entries, so adding the same
        /// card twice sends it twice.
        /// </summary>
        private List<object> _cardList = new List<object>();
        /// <summary>
        /// ビュアーエクスプレス状態確認カード追加
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid
            });
        }
        /// <summary>
        /// Can be called more than once; each call reads the current card list, so cards added
        /// afterwards appear in the next result.
        /// </summary>
        public string ToJson()
        {
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;
            // Null header fields are dropped from the output, but an empty card list is still
            // written as an empty array.
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
            object obj = new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                }
            };
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj, settings);
        }
    }
}
