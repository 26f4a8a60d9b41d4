/*
 * Reads the confirmation-code response into the common header and an AuthenticationConfirmCode
 * built from payload.authentication.confirmCode, which carries the mail addresses and the one-time
 * code. Parse fills each property only when its section exists in the JSON, leaving the others
 * null.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    public class GetConfirmCodeResponse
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
        public AuthenticationConfirmCode Result { get; set; }

        #endregion

        //--------------------------------------------------
        //--------------------------------------------------
        public static GetConfirmCodeResponse Parse(string json)
        {
            var ret = new GetConfirmCodeResponse();
            // Throws a JsonReaderException for text that is not a JSON object, before any property
            // is set.
            var jo = JObject.Parse(json);

            //  ヘッダ情報
            if (jo.ContainsKey("header"))
                ret.Header = jo["header"].ToObject<CommonResponseHeader>();

            //  ペイロード情報
            if (jo.ContainsKey("payload"))
            {
                // A payload without authentication.confirmCode makes SelectToken return null, so
                // Result stays null rather than throwing.
                ret.Result = jo.SelectToken("payload.authentication.confirmCode")?.ToObject<AuthenticationConfirmCode>();
            }

            // Callers must null-check both Header and Result, since either can be absent
            // independently.
            return ret;
        }

        //--------------------------------------------------
        /// <summary>
        /// 認証：確認コード
        /// </summary>
        //--------------------------------------------------
        public class AuthenticationConfirmCode
        {
            /// <summary>
            /// Each of these three keys binds separately; one missing from confirmCode leaves only
            /// its own property null.
            /// </summary>
            [JsonProperty(PropertyName = "mailAddress")]
            public string MailAddress { get; set; }
            [JsonProperty(PropertyName = "subMailAddress")]
            public string SubMailAddress { get; set; }
            [JsonProperty(PropertyName = "oneTimeCode")]
            public string OneTimeCode { get; set;}
        }
    }
}
