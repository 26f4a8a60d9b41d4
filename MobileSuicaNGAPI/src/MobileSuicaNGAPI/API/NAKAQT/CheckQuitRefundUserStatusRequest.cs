/*
 * Builds the NAKAQT01 request body. Callers add cards with AddCard, then ToJson stamps the fixed
 * API ID and business type onto Header and serializes the header plus payload.cardList as indented
 * camel-case JSON. Cards accumulate in call order and are never removed.
 */
using System;
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class CheckQuitRefundUserStatusRequest
    {
        public const string APIID        = "NAKAQT01";
        public const string BusinessType = "01";
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        private List<Object> _cardList = new List<object>();

        /// <summary>
        /// Appends one {idm, cid} entry without checking for duplicates. A null idm or cid drops
        /// that key from the output because null values are ignored.
        /// </summary>
        public void AddCard(string idm,string cid){
            _cardList.Add(new
            {
                idm,
                cid
            });
        }

        public string ToJson(){
            var setting = new JsonSerializerSettings()
                {
                    Formatting           = Formatting.Indented,
                    NullValueHandling    = NullValueHandling.Ignore,
                    ContractResolver     = new CamelCasePropertyNamesContractResolver(),
                };
            // Overwrites whatever the caller put in these two header fields, so on every call they
            // match the constants above.
            Header.ApiID        = APIID;
            Header.BusinessType = BusinessType;
            return JsonConvert.SerializeObject(new
            {
                Header,
                payload = new
                {
                    cardList=_cardList.ToArray()
                }
            },setting);
        }
    }
}
