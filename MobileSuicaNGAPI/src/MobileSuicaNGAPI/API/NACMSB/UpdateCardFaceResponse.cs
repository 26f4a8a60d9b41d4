using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class UpdateCardFaceResponse
    {
        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// Only the header is read. Header is null when "header" is missing, and any payload is
        /// ignored.
        /// </summary>
        public static UpdateCardFaceResponse Parse(string json)
        {
            var obj = new UpdateCardFaceResponse();
            var json_obj = JObject.Parse(json);
            if (json_obj.ContainsKey("header"))
            {
                obj.Header = json_obj["header"].ToObject<CommonResponseHeader>();
            }
            return obj;
        }
    }
}
