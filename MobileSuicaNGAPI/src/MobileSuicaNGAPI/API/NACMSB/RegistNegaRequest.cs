/*
 * Gathers cards with a nega-check flag and serializes them as an indented header/payload JSON
 * request, with the fixed APIID and BusinessType written into the header.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class RegistNegaRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NACMSB13";
        /// <summary>
        /// 業種コード
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// Appends one entry per call with no duplicate check, so adding the same idm twice sends
        /// two entries; there is no way to remove one.
        /// </summary>
        public void AddCard(string idm, string cid, bool disabledByNegacheck)
        {
            // AddCard("A", "B", true) yields
            // {"idm":"A","cid":"B","icChipAccess":{"negaCheck":{"disabledByNegacheck":true}}},
            // with the bool written as a JSON true or false.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                icChipAccess = new
                {
                    negaCheck = new
                    {
                        disabledByNegacheck = disabledByNegacheck
                    }
                }
            });
        }

        /// <summary>
        /// JSON化
        /// </summary>
        /// <returns>JSON文字列</returns>
        public string ToJson()
        {
            var setting = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            //　パーツを再構成
            {
                // These assignments change the caller's Header object and overwrite whatever ApiID
                // and BusinessType it held.
                Header.ApiID = APIID;
                Header.BusinessType = BusinessType;

                var obj = new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray()
                    }
                };
                return JsonConvert.SerializeObject(obj, setting);
            }
        }

    }
}
