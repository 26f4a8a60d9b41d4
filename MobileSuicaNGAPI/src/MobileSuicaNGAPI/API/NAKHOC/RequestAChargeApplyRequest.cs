/*
 * Builds the auto-charge application request. AddCard records each card with the amounts to apply,
 * and ToJson stamps the fixed API ID and business type into Header before serializing {header,
 * payload:{cardList}}.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKHOC
{
    /// <summary>
    /// 自動チャージ申込API
    /// </summary>
    public class RequestAChargeApplyRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHOC02";

        /// <summary>
        /// 事業種別「共用」
        /// </summary>
        public const string BusinessType = "00";
        

        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// カード情報リスト
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// The amounts are nested as autoChargeInfo.setting.judgementAmount and chargeAmount, the
        /// same shape GetAChargeInfoResponse reads back as Setting. They are sent as given; nothing
        /// here compares them with the ranges that the inquiry reports. Both ints are always
        /// written, zero included.
        /// </summary>
        public void AddCard(string idm, string cid , int judgementAmount , int chargeAmount)
        {
            _cardList.Add(new {
                idm, cid ,
                autoChargeInfo = new {
                    setting = new
                    {
                        judgementAmount,
                        chargeAmount
                    }
                }
            }
            );
        }

        /// <summary>
        /// JSON文字列に変換
        /// </summary>
        public string ToJson()
        {
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Overwrites any header values the caller set, so they always match this API.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            return JsonConvert.SerializeObject(
                new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray()
                    }
                }, settings );
        }

    }
}
