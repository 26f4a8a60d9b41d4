/*
 * Reads a deletion reply. JObject.Parse throws unless the text is a JSON object, and Header stays
 * null when the reply has no "header" key, so callers have to check it before use.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// よく使う区間削除レスポンス
    /// </summary>
    public class DeleteFavoriteSectionResponse
    {
        public CommonResponseHeader Header { get; set; }

        public static DeleteFavoriteSectionResponse Parse(string json)
        {
            var response = new DeleteFavoriteSectionResponse();

            var obj = JObject.Parse(json);
            if (obj.ContainsKey("header"))
            {
                response.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            return response;
        }
    }
}
