/*
 * Parses the NAEXFL01 response into a header and a single SiteInfo rather than a per-card list.
 * SiteInfo holds the site URL plus a FederationData block, both deserialized from payload.siteInfo
 * through their JsonProperty names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAEXFL
{
    public class GetExICConnectInfoResponse
    {
        public class SiteInfo
        {
            [JsonProperty(PropertyName = "siteURL")]
            public string SiteURL { get; set; }
            [JsonProperty(PropertyName = "federationData")]
            public FederationData FederationData { get; set; }
        }

        /// <summary>
        /// All members are strings taken as they are from payload.siteInfo.federationData; none is
        /// converted or checked here.
        /// </summary>
        public class FederationData
        {
            [JsonProperty(PropertyName = "obfuscatedUserNumber")]
            public string ObfuscatedUserNumber { get; set; }
            [JsonProperty(PropertyName = "obfuscatedIDi")]
            public string ObfuscatedIDi { get; set; }
            [JsonProperty(PropertyName = "obfuscatedCardID")]
            public string ObfuscatedCardID { get; set; }
            [JsonProperty(PropertyName = "userMedia")]
            public string UserMedia { get; set; }
            [JsonProperty(PropertyName = "versionNumber")]
            public string VersionNumber { get; set; }
        }

        public CommonResponseHeader Header { get; set; }
        public SiteInfo Result { get; set; }

        /// <summary>
        /// Result stays null if payload is absent or has no siteInfo, because SelectToken returns
        /// null and ?. skips ToObject. JObject.Parse throws on malformed text.
        /// </summary>
        public static GetExICConnectInfoResponse Parse(string json)
        {
            var obj = new GetExICConnectInfoResponse();
            var jobj = JObject.Parse(json);
            if (jobj.ContainsKey("header"))
            {
                obj.Header = jobj["header"].ToObject<CommonResponseHeader>();
            }
            if (jobj.ContainsKey("payload"))
            {
                obj.Result = jobj.SelectToken("payload.siteInfo")?.ToObject<SiteInfo>();
            }
            return obj;
        }
    }
}
