/*
 * Turns a response JSON string into a GetDerFileResponse. The header object becomes a
 * CommonResponseHeader through its JSON constructor, and three strings are read from under
 * payload.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MobileSuicaNGAPI.API.AACMSI
{
    public class GetDerFileResponse
    {
        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// ペイロード：シリアル番号
        /// </summary>
        public string? SerialNumber { get; set; }

        /// <summary>
        /// ペイロード：フィンガープリント
        /// </summary>
        public string? Fingerprint { get; set; }

        /// <summary>
        /// ペイロード：DERファイル
        /// </summary>
        public string? DerFile { get; set; }

        public static GetDerFileResponse Parse(string json)
        {
            var obj = new GetDerFileResponse();
            // Throws if the text is not valid JSON or if its root is not an object.
            var json_obj = JObject.Parse(json);
            if (json_obj.ContainsKey("header"))
            {
                obj.Header = json_obj["header"].ToObject<CommonResponseHeader>();
            }
            // Without a payload key all three strings stay null; with one, each missing field is
            // null on its own.
            if (json_obj.ContainsKey("payload"))
            {
                obj.SerialNumber = (json_obj.SelectToken("payload.serialNumber"))?.ToObject<string>();
                obj.Fingerprint = (json_obj.SelectToken("payload.fingerprint"))?.ToObject<string>();
                obj.DerFile = (json_obj.SelectToken("payload.derFile"))?.ToObject<string>();
            }
            return obj;
        }

    }
}
