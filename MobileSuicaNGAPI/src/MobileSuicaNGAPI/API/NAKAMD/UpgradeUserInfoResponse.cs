/*
 * Parses the upgrade response, keeping only the common header; any payload in the JSON is ignored.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    public class UpgradeUserInfoResponse
    {
        #region Properties

        //--------------------------------------------------
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        //--------------------------------------------------
        public CommonResponseHeader Header { get; set; }

        #endregion

        #region Constructor

        #endregion

        //--------------------------------------------------
        //--------------------------------------------------
        public static UpgradeUserInfoResponse Parse(string json)
        {
            var ret = new UpgradeUserInfoResponse();
            // Throws a JsonReaderException for text that is not a JSON object.
            var jo = JObject.Parse(json);

            //  ヘッダ情報
            if (jo.ContainsKey("header"))
                ret.Header = jo["header"].ToObject<CommonResponseHeader>();

            // Header is null when the response has no header key.
            return ret;
        }
    }
}
