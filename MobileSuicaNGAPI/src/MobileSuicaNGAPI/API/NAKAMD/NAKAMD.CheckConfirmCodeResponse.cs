/*
 * Turns a JSON response string into a CheckConfirmCodeResponse, copying the header object and the
 * one-time code pair found under payload.authentication.confirmCode.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;

using MobileSuicaNGAPI.Constants;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    public class CheckConfirmCodeResponse
    {
        public class AuthenticationConfirmCode
        {
            [JsonProperty(PropertyName = "oneTimeCode")]
            public string OneTimeCode { get; set; }
            [JsonProperty(PropertyName = "oneTimeKey")]
            public string OneTimeKey { get; set; }
        }

        /// <summary>
        /// ヘッダ部
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// ペイロード部
        /// </summary>
        public AuthenticationConfirmCode Result { get; set; }

        /// <summary>
        /// Result stays null when payload exists without authentication.confirmCode, as it does
        /// when payload is absent.
        /// </summary>
        public static CheckConfirmCodeResponse Parse(string json)
        {
            var r = new CheckConfirmCodeResponse();
            // JObject.Parse throws on malformed JSON or a root that is not an object, so callers
            // get an exception rather than an empty response.
            var jd = JObject.Parse(json);

            if (jd.ContainsKey("header"))
            {
                r.Header = jd["header"].ToObject<CommonResponseHeader>();
            }

            if (jd.ContainsKey("payload"))
            {
                // SelectToken returns null when any path segment is missing, and the
                // null-conditional call then skips ToObject.
                r.Result = jd.SelectToken("payload.authentication.confirmCode")?.ToObject<AuthenticationConfirmCode>();
            }

            // Header is null here when the input had no header key.
            return r;
        }
    }
}
