/*
 * Builds the NAEXFL01 request. Each AddCard call appends an {idm, cid} pair, and ToJson stamps
 * ApiID and BusinessType "00" into the header before serializing the header with payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAEXFL
{
    public class GetExICConnectInfoRequest
    {
        public const string APIID = "NAEXFL01";
        public const string BusinessType = "00";

        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// A null idm or cid is omitted from that entry, so a card with both values null becomes
        /// {}.
        /// </summary>
        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new
            {
                idm,
                cid
            });
        }

        public string ToJson()
        {
            var seting = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Overwritten on every call, so values the caller set for these two header fields do
            // not survive.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),

                },
            }, seting);
        }
    }
}
