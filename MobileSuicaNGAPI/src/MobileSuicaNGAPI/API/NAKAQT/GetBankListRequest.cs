/*
 * Builds the NAKAQT04 bank-list request. SetBankName stores a single search entry, and ToJson
 * wraps it with a header carrying the fixed API ID and business type. The payload keeps the
 * cardList/refundInfo nesting, with bankList written as one object holding bankName.
 */
using System;
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class GetBankListRequest
    {
        public const string APIID        = "NAKAQT04";
        public const string BusinessType = "00";
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        private List<Object> _cardList = new List<object>();
        

        /// <summary>
        /// Clears before adding, so the last call wins and cardList holds at most one element.
        /// Without any call, ToJson sends an empty cardList array. A null bankName leaves bankList
        /// as an empty object.
        /// </summary>
        public void SetBankName(string bankName){
            _cardList.Clear();
            _cardList.Add(new
            {
                refundInfo=new
                {
                    bankList=new
                    {
                        bankName
                    }
                }
            });
        }
        
        public string ToJson(){
            var setting = new JsonSerializerSettings()
                {
                    Formatting           = Formatting.Indented,
                    NullValueHandling    = NullValueHandling.Ignore,
                    ContractResolver     = new CamelCasePropertyNamesContractResolver(),
                };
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
