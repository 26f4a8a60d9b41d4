/*
 * Reads the temporary registration reply. Parse copies the header into the shared header type.
 * When a payload exists, it pulls the temporary user number and the one-time code and key from
 * fixed paths. Any path that is absent leaves its property null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKAEN
{
    public class RegistUserInfoTempProcessResponse
    {
        public Common.CommonResponseHeader Header { get; set; }

        public int? UserNumberTemp { get; set; }

        public string OneTimeCode { get; set; }

        public string OneTimeKey { get; set; }

        public static RegistUserInfoTempProcessResponse Parse(string json)
        {
            var response = new RegistUserInfoTempProcessResponse();
            var root = JObject.Parse(json);

            if (root.ContainsKey("header"))
            {
                response.Header = root["header"].ToObject<Common.CommonResponseHeader>();
            }
            if (root.ContainsKey("payload"))
            {
                // SelectToken returns null for a missing path and ?. keeps it null. UserNumberTemp
                // is therefore null, not 0, when userInfoTemp is absent.
                response.UserNumberTemp = root.SelectToken("payload.userInfoTemp.userNumberTemp")?.ToObject<int>();
                response.OneTimeCode = root.SelectToken("payload.authentication.confirmCode.oneTimeCode")?.ToObject<string>();
                response.OneTimeKey = root.SelectToken("payload.authentication.confirmCode.oneTimeKey")?.ToObject<string>();
            }
            return response;
        }
    }
}
