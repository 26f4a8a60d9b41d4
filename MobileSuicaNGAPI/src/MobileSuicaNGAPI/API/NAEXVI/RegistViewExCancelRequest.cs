/*
 * Builds the JSON body of a registration-cancel request for one or more cards, each identified
 * only by idm and cid. ToJson sets the API ID and business type on the header before it serializes
 * the header and payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAEXVI
{
    /// <summary>
    /// ビュアーエクスプレスID登録解除リクエスト
    /// </summary>
    public class RegistViewExCancelRequest
    {
        /// <summary>
        /// ToJson copies this into Header.ApiID, so the header carries this value whatever the
        /// caller set beforehand.
        /// </summary>
        public const string APIID = "NAEXVI03";
        public const string BusinessType = "00";
        //Get/Set
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        // Private
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// ビュアーエクスプレスID登録解除カード追加
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        public void AddCard(string idm, string cid)
        {
            // An anonymous object is used so the JSON keys come out exactly as idm and cid; the
            // order of calls sets the order in cardList.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid
            });
        }
        /// <summary>
        /// ビュアーエクスプレスID登録解除リクエスト
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;
            // The output is indented and camel-cased, with null members left out; a card added
            // with a null cid therefore lacks that key entirely.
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
