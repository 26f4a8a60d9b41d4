/*
 * Parses only the header of the reservation response; any payload in the JSON is ignored.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /* 通学定期券予約API */
    public class RequestSchoolPassReservationResponse
    {
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonResponseHeader? Header { get; set; }

        #region デシリアライズ処理

        /// <summary>
        /// Malformed JSON throws from JObject.Parse. Without a header key, the returned object has
        /// a null Header.
        /// </summary>
        public static RequestSchoolPassReservationResponse Parse(string json)
        {
            var r = new RequestSchoolPassReservationResponse();
            var jobj = JObject.Parse(json);
            if (jobj.ContainsKey("header"))
                r.Header = jobj["header"]?.ToObject<CommonResponseHeader>();

            return r;
        }

        #endregion
    }
}
