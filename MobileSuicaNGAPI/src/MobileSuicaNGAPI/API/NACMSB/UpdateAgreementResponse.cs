/*
 * Parses a response into just its common header; any payload in the JSON is ignored.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class UpdateAgreementResponse
    {
        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        public static UpdateAgreementResponse Parse(string json)
        {
            var obj = new UpdateAgreementResponse();
            var json_obj = JObject.Parse(json);
            // Header stays null when the key is absent; invalid JSON throws in JObject.Parse
            // instead.
            if (json_obj.ContainsKey("header"))
            {
                obj.Header = json_obj["header"].ToObject<CommonResponseHeader>();
            }
            return obj;
        }
    }
}
