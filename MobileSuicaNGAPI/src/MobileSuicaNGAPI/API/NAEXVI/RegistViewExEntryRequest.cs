/*
 * Builds the JSON body of a registration request. Each AddCard call records a card's idm and cid,
 * with a pin nested under newViewExpressInfo. ToJson puts the fixed API ID and business type on
 * the header and serializes everything under payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAEXVI
{
    /// <summary>
    /// ビュアーエクスプレスID登録リクエスト
    /// </summary>
    public class RegistViewExEntryRequest
    {
        /// <summary>
        /// ToJson overwrites Header.ApiID with this value on every call.
        /// </summary>
        public const string APIID = "NAEXVI02";
        public const string BusinessType = "00";
        //Get/Set
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        // Private
        private List<object> _cardList = new List<object>();
        /// <summary>
        /// ビュアーエクスプレスID登録カード追加
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="pin"></param>
        public void AddCard(string idm, string cid, string pin)
        {
            // The pin sits one level down, giving for example {idm, cid, newViewExpressInfo:
            // {pin}}. A null pin drops the pin key but still writes an empty newViewExpressInfo
            // object.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                newViewExpressInfo = new
                {
                    pin = pin
                }
            });
        }
        /// <summary>
        /// ビュアーエクスプレスID登録リクエスト
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            // These are set at serialization time, so they stay correct even if the caller
            // replaced Header with a new instance after construction.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;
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
