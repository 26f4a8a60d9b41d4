/*
 * Builds the JSON body for the NAVAME01 request. SetPayload stores one nested payload object, then
 * ToJson writes the fixed API ID into the shared Header and serializes header and payload
 * together. Unlike the other request builders, ToJson assigns only ApiID, so the header's
 * BusinessType is sent as the caller left it, for example set to one of the two constants declared
 * here.
 */
using System;
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVAME
{
    /// <summary>
    /// リクエストME変更(APIID:NAVAME01)
    /// </summary>
    public class RequestMEChangeRequest
    {
        /// <summary>
        /// ユースケースIDです。
        /// </summary>
        public const string APIID = "NAVAME01";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType = "01";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType_02 = "02";

        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Stays null until SetPayload runs. Because nulls are ignored, ToJson called earlier sends
        /// no payload key at all.
        /// </summary>
        private object _payload;


        /// <summary>
        /// ペイロードを設定します。
        /// </summary>
        /// <param name="suicaID">スイカID</param>
        /// <param name="endDate">有効期限</param>
        /// <param name="userNumberTemp">ユーザ番号一時</param>
        /// <param name="oneTimeCode">ワンタイムコード</param>
        public void SetPayload(string suicaID, DateTime endDate, int userNumberTemp, string oneTimeCode)
        {
            // Each call replaces the whole payload. endDate keeps only its date part in yyyy-MM-dd
            // form, so any time of day is not sent. suicaID or oneTimeCode given as null are
            // omitted from their nested objects.
            _payload = new
            {
                suicaInfo = new
                {
                    suicaID,
                    endDate = endDate.ToString("yyyy-MM-dd")
                },
                userInfoTemp = new
                {
                    userNumberTemp
                },

                dataChangeInfo = new
                {
                    oneTimeCodeInfo = new
                    {
                        oneTimeCode
                    }
                }
            };
        }


        /// <summary>
        /// 現在のオブジェクトをJSON文字列に変換して返します。
        /// </summary>
        public string ToJson()
        {
            // The serializer settings drop nulls, camel-case property names and indent the output.
            var config = new JsonSerializerSettings();
            config.Formatting = Formatting.Indented;
            config.NullValueHandling = NullValueHandling.Ignore;
            config.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();

            // 埋め込みの設定
            Header.ApiID = APIID;

            // Header.BusinessType is not touched here, so it keeps whatever value it had before
            // ToJson was called.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = _payload
            }, config);
        }
    }
}
