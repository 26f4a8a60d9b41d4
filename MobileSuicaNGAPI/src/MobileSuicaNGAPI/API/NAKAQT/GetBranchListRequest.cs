/*
 * Builds the NAKAQT05 branch-list request. It has the same shape as the bank-list request but
 * carries bankCode and branchName inside the single bankList object. ToJson sets the fixed API ID
 * and business type before serializing.
 */
using System;
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class GetBranchListRequest
    {
        public const string APIID        = "NAKAQT05";
        public const string BusinessType = "00";
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        private List<Object> _cardList = new List<object>();
        

        /// <summary>
        /// Replaces any earlier entry, so only the latest bank code and branch name are sent. A
        /// null argument is omitted from the JSON, so a null branchName leaves only bankCode inside
        /// bankList.
        /// </summary>
        public void SetBranchName(string bankCode ,string branchName){
            _cardList.Clear();
            _cardList.Add(new
            {
                refundInfo=new
                {
                    bankList=new
                    {
                        bankCode,
                        branchName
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
