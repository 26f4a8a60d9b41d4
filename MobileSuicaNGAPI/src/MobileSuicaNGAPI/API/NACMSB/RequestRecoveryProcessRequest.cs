/*
 * Gathers cards with two recovery flags and serializes them as an indented header/payload JSON
 * request, with the fixed APIID and BusinessType written into the header.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class RequestRecoveryProcessRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NACMSB01";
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
        /// Appends one entry per call without checking for duplicates; the list is never cleared,
        /// so calling ToJson twice sends the same cards.
        /// </summary>
        public void AddCard(string idm, string cid, bool inOut, bool shinkansenInOut)
        {
            // AddCard("A", "B", true, false) yields
            // {"idm":"A","cid":"B","icChipAccess":{"recoveryInformation":{"inOut":true,"shinkansenInOut":false}}}.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                icChipAccess = new
                {
                    recoveryInformation = new
                    {
                        inOut = inOut,
                        shinkansenInOut = shinkansenInOut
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
            // Output is indented, null members are dropped and names are camel-cased; the
            // anonymous member names are already lower camel case, so they go out unchanged.
            var setting = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            //　パーツを再構成
            {
                // Overwrites ApiID and BusinessType on the caller's Header object, which keeps
                // these values after ToJson returns.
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
