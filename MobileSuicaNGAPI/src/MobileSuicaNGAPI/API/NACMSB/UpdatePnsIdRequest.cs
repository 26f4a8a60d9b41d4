/*
 * Builds the request that links cards to a PNS handle. AddCard appends cards identified by idm
 * alone, and SetPnsHandle stores the handle. ToJson writes the fixed APIID and BusinessType into
 * the header and serializes header and payload as indented JSON, dropping null members.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class UpdatePnsIdRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NACMSB18";
        /// <summary>
        /// 業種コード
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds idm-only entries, appended in call order with no duplicate check.
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// Null until SetPnsHandle runs; until then deviceInformation is omitted from the payload.
        /// </summary>
        private object _deviceInfo;

        /// <summary>
        /// カードを追加
        /// </summary>
        /// <param name="idm"></param>
        public void AddCard(string idm)
        {
            _cardList.Add(new
            {
                idm = idm,
            });
        }

        /// <summary>
        /// PNSハンドルを設定
        /// </summary>
        /// <param name="pnsid"></param>
        public void SetPnsHandle(string pnsid)
        {
            // Replaces any earlier handle, which is sent under the key pnsid, so "h1" gives
            // {"pnsid":"h1"}.
            _deviceInfo = new
            {
                pnsid = pnsid
            };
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
                // Writes to the caller's Header; earlier values of these two fields are lost.
                Header.ApiID = APIID;
                Header.BusinessType = BusinessType;

                // An empty card list still goes out as cardList: [].
                var obj = new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray(),
                        deviceInformation = _deviceInfo
                    }
                };
                return JsonConvert.SerializeObject(obj, setting);
            }

        }


        /// <summary>
        /// デバイス情報
        /// </summary>
        public class DeviceInfo
        {
            /// <summary>
            /// PNSハンドル
            /// </summary>
            [JsonProperty(PropertyName = "pnsid")]
            public string PNS_Hundle { get; set; }
        }

    }
}
