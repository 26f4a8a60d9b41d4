/*
 * Parses a NAKAQT04 response. It reads the optional header, then gathers every refundInfo.bankList
 * entry from all payload.cardList elements into one flat BankList of code/name pairs.
 */
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class GetBankListResponse
    {
        public CommonResponseHeader Header { get; set; }
        
        
        public List<Bank> BankList { get; set; }

        public class Bank
        {
            [JsonProperty(PropertyName = "bankCode")]
            public string BankCode { get; set; }
            [JsonProperty(PropertyName = "bankName")]
            public string BankName { get; set; }
        }


        public static GetBankListResponse Parse(string json){
            var response = new GetBankListResponse();
            var jobj     = JObject.Parse(json);
            if (jobj.ContainsKey("header")){
                response.Header = jobj["header"].ToObject<CommonResponseHeader>();
            }
            // BankList stays null without a payload key and is empty when no bank arrays are
            // found.
            if (jobj.ContainsKey("payload")){
                var bankList = new List<Bank>();
                var cardList = jobj.SelectToken("payload.cardList");
                if (cardList is JArray array){
                    // Banks from all card entries are concatenated in order; for example, two
                    // entries with 2 and 3 banks give 5 items. An entry whose bankList is missing
                    // or not an array is skipped.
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
