/*
 * Reads only the header of the response JSON. Any payload is ignored, and Header stays null when
 * the header key is absent.
 */
using Newtonsoft.Json.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAEXVI
{
    public class RegistViewExEntryResponse
    {
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// Throws from JObject.Parse when the text is not a JSON object.
        /// </summary>
        public static RegistViewExEntryResponse Parse(string json)
        {
            var obj = new RegistViewExEntryResponse();
            var jobj = JObject.Parse(json);
            if (jobj.ContainsKey("header"))
            {
                obj.Header = jobj["header"].ToObject<CommonResponseHeader>();
            }
            return obj;
        }
    }
}
