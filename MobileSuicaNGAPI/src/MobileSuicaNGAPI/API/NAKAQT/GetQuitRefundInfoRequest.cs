/*
 * Builds the NAKAQT02 request that sends values read from each card's IC chip. AddCard turns the
 * card identifiers, an optional transition flag and an IcChipInfo snapshot into one nested entry.
 * ToJson then stamps the fixed header fields and serializes all entries under payload.cardList.
 */
using System;
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    public class GetQuitRefundInfoRequest
    {
        public const string APIID        = "NAKAQT02";
        public const string BusinessType = "01";
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        private List<Object> _cardList = new List<object>();

        /// <summary>
        /// chipInfo must not be null, since its properties are read unconditionally. Cards
        /// accumulate in call order.
        /// </summary>
        public void AddCard(string idm,string cid,bool? transitionTreatFlag,IcChipInfo chipInfo){
            object t=null;
            // When the flag is null, t stays null and the ignore-null setting drops userInfo
            // entirely, so no empty status object is sent.
            if (transitionTreatFlag != null){
                t = new
                {
                    status=new
                    {
                        transitionTreatFlag
                    }
                };
            }
            _cardList.Add(new
            {
                idm,
                cid,
                userInfo=t,
                icSpecificReadContents=new
                {
                    sf=new
                    {
                        balance=chipInfo.SFBalance,
                    },
                    boardingLog=new
                    {
                        inOut=chipInfo.InOut,
                        shinkansenInOut=chipInfo.ShinkansenInOut,
                    },
                    greenLog=new
                    {
                        sale=chipInfo.GreenSaleInfo,
                        punched=chipInfo.GreenPunched
                    }
                }
            });
        }

        /// <summary>
        /// Carrier for chip values. The value-type fields are always written, so an unset SFBalance
        /// goes out as 0 and unset booleans as false, while a null GreenSaleInfo drops
        /// greenLog.sale.
        /// </summary>
        public class IcChipInfo
        {
            public int SFBalance { get; set; }
            public bool InOut { get; set; }
            public bool ShinkansenInOut { get; set; }

            public string GreenSaleInfo { get; set; }
            public bool GreenPunched { get; set; }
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
