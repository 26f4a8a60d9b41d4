/*
 * Reads a registration reply. JObject.Parse throws unless the text is a JSON object, and Header
 * stays null when the reply has no "header" key, which callers have to check.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// よく使う区間登録レスポンス
    /// </summary>
    public class RegistFavoriteSectionResponse
    {
        public CommonResponseHeader Header { get; set; }

        public static RegistFavoriteSectionResponse Parse(string json)
        {
            var response = new RegistFavoriteSectionResponse();

            var obj = JObject.Parse(json);
            if (obj.ContainsKey("header"))
            {
                response.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            return response;
        }
    }
}
