/*
 * Builds the request body for API NACMSB10. The caller adds cards with AddCard, each as {idm, cid,
 * processInfo: {businessID}}. ToJson then stamps the API ID and business type "00" into the header
 * and serializes the header plus payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class CheckSSSResultProcessRequest
    {
        public const string APIID = "NACMSB10";
        public const string BusinessType = "00";

        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// A null businessID leaves processInfo as an empty object {} in the output, because null
        /// values are ignored but the wrapper object is not.
        /// </summary>
        public void AddCard(string idm, string cid, int? businessID)
        {
            _cardList.Add(new
            {
                idm,
                cid,
                processInfo = new
                {
                    businessID = businessID,
                },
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

            // Both header fields are overwritten on every call, so values set on Header beforehand
            // are lost.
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
