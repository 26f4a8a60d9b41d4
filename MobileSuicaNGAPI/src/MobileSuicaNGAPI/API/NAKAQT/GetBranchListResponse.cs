/*
 * Parses a NAKAQT05 response the same way as the bank-list response. Every refundInfo.bankList
 * element across all cardList entries is collected into one flat list.
 */
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class GetBranchListResponse
    {
        public CommonResponseHeader Header { get; set; }
        
        
        public List<Bank> BankList { get; set; }

        /// <summary>
        /// Holds a branch's code and name, read from the branchCode and branchName keys of each
        /// bankList element. Keys not present stay null.
        /// </summary>
        public class Bank
        {
            [JsonProperty(PropertyName = "branchCode")]
            public string BranchCode { get; set; }
            [JsonProperty(PropertyName = "branchName")]
            public string BranchName { get; set; }
        }


        public static GetBranchListResponse Parse(string json){
            var response = new GetBranchListResponse();
            var jobj     = JObject.Parse(json);
            if (jobj.ContainsKey("header")){
                response.Header = jobj["header"].ToObject<CommonResponseHeader>();
            }
            // BankList is null when payload is absent and empty when no branch arrays exist. A
            // bankList that is not an array is skipped.
            if (jobj.ContainsKey("payload")){
                var bankList = new List<Bank>();
                var cardList = jobj.SelectToken("payload.cardList");
                if (cardList is JArray array){
                    foreach (var jToken in array){
                        var bankArray = jToken.SelectToken("refundInfo.bankList");
                        if (bankArray is JArray bankListArray){
                            foreach (var jToken1 in bankListArray){
                                bankList.Add(jToken1.ToObject<Bank>());
                            }
                        }
                        
                    }
                }
                response.BankList = bankList;
            }

            return response;
        }
    }
}
