/*
 * Builds the NACMSB11 request, which carries only a header. ToJson fixes ApiID and BusinessType
 * "00" on Header and serializes it as {header: ...} with no payload section.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NACMSB
{
    /// <summary>
    /// PayB以外の鍵認証用トークン変換用認証情報取得（サーバ間インターフェース）要求 
    /// 事業者間IF共通仕様(officialWEB決済インターフェース)_21.32.21
    /// </summary>
    public class GetAuthInfoForTokenConvRequest
    {
        public const string APIID = "NACMSB11";
        public const string BusinessType = "00";
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();
        public string ToJson()
        {
            var seting = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Overwrites any ApiID or BusinessType the caller set. The rest of the header keeps
            // the caller's values, and null header fields are left out.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            return JsonConvert.SerializeObject(new
            {
                header = Header,
            }, seting);
        }
    }
}
