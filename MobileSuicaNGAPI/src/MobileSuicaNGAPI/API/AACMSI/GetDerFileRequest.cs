/*
 * Builds the indented JSON request body for the API named by APIID. ToJson stamps that ID onto
 * Header, wraps Header and the SuicaPermit value in a header/payload envelope, and serializes it
 * with null members dropped.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.AACMSI
{
    public class GetDerFileRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NACMSB19";
        /// <summary>
        /// 業種コード
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Suica発行者証明書
        /// </summary>
        public string SuicaPermit { get; set; }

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
                // This writes into the caller's Header object, so the value stays after the call.
                // Only ApiID is set here; any BusinessType already on Header is sent as it is, or
                // left out when null.
                Header.ApiID = APIID;

                var obj = new
                {
                    header = Header,
                    payload = new
                    {
                        suica_permit = SuicaPermit
                    }
                };
                return JsonConvert.SerializeObject(obj, setting);
            }
        }

    }
}
