/*
 * Builds the NAKAQT07 upload request. AddCard appends one entry per card with its identifiers, a
 * user number under icSpecificReadContents and a transition flag under userInfo.status. ToJson
 * stamps the fixed header fields and serializes the entries under payload.cardList.
 */
using System;
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class GetQuitRefundInfoUploadRequest
    {
        public const string APIID        = "NAKAQT07";
        public const string BusinessType = "01";
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        private List<Object> _cardList = new List<object>();

        /// <summary>
        /// Unlike the NAKAQT02 request, userInfo is always built here. A null transitionTreatFlag
        /// is dropped by the ignore-null setting, leaving userInfo with an empty status object.
        /// userNumber is an int and is always written.
        /// </summary>
        public void AddCard(string idm,string cid,int userNumber,bool? transitionTreatFlag){
            _cardList.Add(new
            {
                idm,
                cid,
                icSpecificReadContents=new
                {
                    number=userNumber,
                },
                userInfo=new
                {
                    status=new
                    {
                        transitionTreatFlag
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
