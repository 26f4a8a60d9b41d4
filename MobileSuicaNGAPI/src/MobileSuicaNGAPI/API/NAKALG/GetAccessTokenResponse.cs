/*
 * Turns the access-token response JSON into the common header and an AuthenticationLogin holding
 * the access and refresh tokens found under payload.authentication.login. Parse is the only way
 * in: it fills each property only when its section is present, so a missing section leaves that
 * property null rather than failing.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKALG
{
    public class GetAccessTokenResponse
    {
        #region Properties

        //--------------------------------------------------
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        //--------------------------------------------------
        public CommonResponseHeader Header { get; set; }

        //--------------------------------------------------
        /// <summary>
        /// 結果
        /// </summary>
        //--------------------------------------------------
        public AuthenticationLogin Result { get; set; }

        #endregion

        //--------------------------------------------------
        //--------------------------------------------------
        public static GetAccessTokenResponse Parse(string json)
        {
            var ret = new GetAccessTokenResponse();
            // JObject.Parse throws a JsonReaderException when the text is not a JSON object, so
            // malformed input never reaches the checks below.
            var jo = JObject.Parse(json);

            //  ヘッダ情報
            if (jo.ContainsKey("header"))
                ret.Header = jo["header"].ToObject<CommonResponseHeader>();

            //  ペイロード情報
            if (jo.ContainsKey("payload"))
            {
                // SelectToken returns null when any step of the path is missing, so a payload
                // without authentication.login gives Result null instead of an exception.
                ret.Result = jo.SelectToken("payload.authentication.login")?.ToObject<AuthenticationLogin>();
            }

            // Header and Result are filled independently; a body with only a payload still yields
            // tokens with Header null.
            return ret;
        }

        //--------------------------------------------------
        /// <summary>
        /// 認証：ログイン
        /// </summary>
        //--------------------------------------------------
        public class AuthenticationLogin
        {
            /// <summary>
            /// Bound by exact key name; a login object lacking accessToken leaves this null.
            /// </summary>
            [JsonProperty(PropertyName = "accessToken")]
            public string AccessToken { get; set; }

            [JsonProperty(PropertyName = "refreshToken")]
            public string RefreshToken { get; set; }
        }
    }
}
