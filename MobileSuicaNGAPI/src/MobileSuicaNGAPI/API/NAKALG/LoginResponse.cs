/*
 * Reads the login reply. Parse copies the header into the shared header type and maps
 * payload.authentication.login onto AuthenticationLogin, which holds the tokens and login flags.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKALG
{
    public class LoginResponse
    {
        public Common.CommonResponseHeader Header { get; set; }

        public AuthenticationLogin Result { get; set; }

        public static LoginResponse Parse(string json)
        {
            var response = new LoginResponse();
            var root = JObject.Parse(json);

            if (root.ContainsKey("header"))
            {
                response.Header = root["header"].ToObject<Common.CommonResponseHeader>();
            }
            if (root.ContainsKey("payload"))
            {
                // Result stays null when the payload or payload.authentication.login is absent.
                // All of its fields are nullable, so keys missing inside the login object also
                // come back as null.
                response.Result = root.SelectToken("payload.authentication.login")?.ToObject<AuthenticationLogin>();
            }

            return response;
        }

        public class AuthenticationLogin
        {
            [JsonProperty(PropertyName = "resultCheckPolicy")]
            public int? ResultCheckPolicy { get; set; }
            [JsonProperty(PropertyName = "groupUserNumber")]
            public int? GroupUserNumber { get; set; }
            [JsonProperty(PropertyName = "nonPasswordFlg")]
            public bool? NonPasswordFlg { get; set; }
            [JsonProperty(PropertyName = "accessToken")]
            public string AccessToken { get; set; }
            [JsonProperty(PropertyName = "refreshToken")]
            public string RefreshToken { get; set; }
        }
    }
}
