/*
 * Reads the reply to the model-change request: header, and the temporary user number found at
 * payload.userInfoTemp.userNumberTemp.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAVAMC
{
    public class RequestSpModelChgResponse
    {
        /* ヘッダ情報 */
        public CommonResponseHeader? Header { get; set; }

        /* API固有のレスポンスフィールド */
        /// <summary>
        /// 子番号（カード所有者用）
        /// </summary>
        public int? UserNumberTemp { get; set; }
        
        /// <summary>
        /// UserNumberTemp stays null when payload is absent.
        /// </summary>
        public static RequestSpModelChgResponse Parse(string json)
        {
            RequestSpModelChgResponse result = new RequestSpModelChgResponse();
            
            JObject jsonObject = JObject.Parse(json);
            
            // ヘッダ情報
            if (jsonObject.ContainsKey("header"))
            {
                result.Header = jsonObject["header"]!.ToObject<CommonResponseHeader>();
            }
            
            // 固有情報
            if (jsonObject.ContainsKey("payload"))
            {
                // If the path is missing, the null-conditional operator leaves UserNumberTemp
                // null. A present value is converted to int, so a non-numeric one throws.
                result.UserNumberTemp = jsonObject.SelectToken("payload.userInfoTemp.userNumberTemp")?.ToObject<int>();
            }
            return result;
        }
    }
}
