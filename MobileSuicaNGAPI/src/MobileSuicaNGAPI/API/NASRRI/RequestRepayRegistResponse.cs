/*
 * Reads the reply to the repayment registration. Only header is mapped; any payload in the reply
 * is ignored.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NASRRI
{
    public class RequestRepayRegistResponse
    {
        /* ヘッダ情報 */
        public CommonResponseHeader? Header { get; set; }
        
        /// <summary>
        /// Returns an object with a null Header when the reply has no header key. Throws on
        /// malformed JSON.
        /// </summary>
        public static RequestRepayRegistResponse Parse(string json)
        {
            RequestRepayRegistResponse result = new RequestRepayRegistResponse();
            
            JObject jsonObject = JObject.Parse(json);
            
            // ヘッダ情報
            if (jsonObject.ContainsKey("header"))
            {
                result.Header = jsonObject["header"]!.ToObject<CommonResponseHeader>();
            }
            return result;
        }
    }
}
