/*
 * Parses the NAKAQT09 response JSON. Parse reads only the header key, and any payload in the
 * response is not read.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;


namespace MobileSuicaNGAPI.API.NAKAQT
{
    /// <summary>
    /// NAKAQT09 RequestQuitRefundInfoUploadResponse
    /// </summary>
    public class RequestQuitRefundInfoUploadResponse
    {
        /// <summary>
        /// Holds an IDm and a CID, each set once through the constructor.
        /// </summary>
        public class Card
        {
            /// <summary>
            /// カードのic識別番号
            /// </summary>
            public string IDm { get; }
            /// <summary>
            /// 会員識別IDメール通知用
            /// </summary>
            public string Cid { get; }

            public Card(string dm, string cid)
            {
                IDm = dm;
                Cid = cid;
            }
        }

        /// <summary>
        /// ヘッダ部
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// JObject.Parse throws on text that is not a JSON object, and Header is left null when the
        /// header key is absent.
        /// </summary>
        public static RequestQuitRefundInfoUploadResponse Parse(string json)
        {
            var r = new RequestQuitRefundInfoUploadResponse();
            var jd = JObject.Parse(json);

            if (jd.ContainsKey("header"))
            {
                r.Header = jd["header"].ToObject<CommonResponseHeader>();
            }
            return r;
        }
    }
}
