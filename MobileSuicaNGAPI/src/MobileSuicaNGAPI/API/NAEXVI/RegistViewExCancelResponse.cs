/*
 * Reads a registration-cancel reply into its header object alone; Parse leaves Header null when
 * the key is absent.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAEXVI
{
    public class RegistViewExCancelResponse
    {
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        public static RegistViewExCancelResponse Parse(string json)
        {
            RegistViewExCancelResponse res = new RegistViewExCancelResponse();
            // Throws on malformed JSON or on a root that is not an object, before any property is
            // set.
            JObject obj = JObject.Parse(json);

            // ヘッダ
            if (obj.ContainsKey("header"))
                res.Header = obj["header"].ToObject<CommonResponseHeader>();

            // ペイロードは無し
            return res;
        }
    }
}
