using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.API.NAVAMC
{
    /// <summary>
    /// Builds the payload for API NAVAMC02; cards accumulate through AddCard and are sent in
    /// insertion order.
    /// </summary>
    public class RequestSpModelChgRequest
    {
        // 固有情報
        // API名
        public const string APIID = "NAVAMC02";

        // 業務タイプ
        public const string BusinessType = "00";
        
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Kept as object because each entry is an anonymous type; serialized as-is in ToJson.
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <param name="idm">運賃機能の識別子</param>
        /// <param name="cid">ショッピング機能の識別子</param>
        /// <param name="userNumber">カード所有者情報-Suica利用者番号</param>
        /// <param name="groupUserNumber">グループ情報のSuica利用者番号（グループに入っていない場合は、ヌル）</param>
        /// <param name="optimist">グループ情報の楽天viewsプラス問い合わせ番号</param>
        /// <param name="firstTimeFlg">カード子番号をまだ取得していないか</param>
        /// <param name="cardStatusCode">カード発行ステータスコード</param>
        /// <param name="selectionCardFlg">選択したカードかのフラグ</param>
        public void AddCard(string idm, string cid, int userNumber, int? groupUserNumber, string optimist, bool firstTimeFlg, string cardStatusCode, bool selectionCardFlg)
        {
            // Nested anonymous objects fix the JSON shape; property names here become the wire
            // keys, and int and bool values are always emitted, while nulls (a string, or the
            // group user number of an owner in no group) are dropped by NullValueHandling.Ignore.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                userInfo = new
                {
                    userNumber = userNumber,
                    group = new
                    {
                        userNumber = groupUserNumber,
                        optimist = optimist,
                    }
                },
                modelChangeInfo = new
                {
                    firstTimeFlg = firstTimeFlg,
                    cardStatusCode = cardStatusCode,
                    selectionCardFlg = selectionCardFlg,
                }
            });
        }
        
        /// <summary>
        /// JSON文字列を生成
        /// </summary>
        public string ToJson()
        {
            // NullValueHandling.Ignore drops null members entirely instead of writing null, and
            // the camel-case resolver lowercases the first letter of header property names.
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
            };
                
            
            
            // ヘッダ情報を上書き 
            Header.ApiID = APIID;
            // The header ID and type are forced on every call, overwriting whatever the caller put
            // in Header, so a reused Header object ends up carrying these values.
            Header.BusinessType = BusinessType;
            
            // An empty card list still serializes as "cardList": [] rather than being omitted.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                }
            }, settings);
        }
    }
}
