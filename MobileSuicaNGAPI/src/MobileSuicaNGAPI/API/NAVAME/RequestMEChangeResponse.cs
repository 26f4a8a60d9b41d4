/*
 * Parses a NAVAME01 response into an object that keeps only the header; any payload is ignored.
 * JObject.Parse throws if the text is not a JSON object.
 */
using System;
using Newtonsoft.Json.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVAME
{
    /// <summary>
    /// リクエストME変更(APIID:NAVAME01)
    /// </summary>
    public class RequestMEChangeResponse
    {
        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// JSON文字列を解析して、新しいオブジェクトを生成して返します。
        /// </summary>
        /// <param name="json">JSON文字列</param>
        public static RequestMEChangeResponse Parse(String json)
        {
            var res = new RequestMEChangeResponse();
            var obj = Newtonsoft.Json.Linq.JObject.Parse(json);

            // When there is no header key, Header stays null, so callers must check it before
            // reading result fields.
            if (obj.ContainsKey("header"))
            {
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            return res;
        }
    }
}
