/*
 * Builds the JSON request body for the settlement information lookup. Callers add target filters
 * with AddTarget or SetTarget and cards with AddCard. ToJson then writes the fixed API ID and
 * business type into Header and serializes the header together with a payload that holds the
 * target and cardList arrays.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.API.NASPSE
{
    public class GetSfSettlementInfoRequest
    {
        // 固有情報
        // API名
        public const string APIID = "NASPSE01";

        // 業務タイプ
        public const string BusinessType = "00";
        
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds the wire strings for the filters in the order they were added. Duplicates are
        /// kept, so adding unpaid twice sends "unpaid" twice.
        /// </summary>
        private List<string> _target = new List<string>();
        /// <summary>
        /// Holds anonymous objects with one idm and one cid each, appended by AddCard.
        /// </summary>
        private List<object> _cardList = new List<object>();

        public enum eTarget
        {
            all,
            unpaid,
            paid,
            expired,
        }

        public void AddTarget(eTarget target)
        {
            // The all filter is sent as "*" rather than its name. Any other value sends its enum
            // name, so unpaid becomes "unpaid". The camel-case resolver changes only keys, not
            // these string values.
            if (target == eTarget.all)
            {
                _target.Add("*");
            }
            else
            {
                _target.Add(Enum.GetName(typeof(eTarget), target));
            }
        }

        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid
            });
        }

        public void SetTarget(eTarget[] targets)
        {
            // Clearing first makes this call replace the filters instead of adding to them. The
            // card list is left as it is.
            _target.Clear();
            foreach (var target in targets)
            {
                AddTarget(target);
            }
        }
        
        /// <summary>
        /// JSON文字列を生成
        /// </summary>
        public string ToJson()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
            };
                
            
            
            // ヘッダ情報を上書き 
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;
            
            // Empty lists still serialize as [], because NullValueHandling.Ignore drops only null
            // values and never empty arrays.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    target = _target.ToArray(),
                    cardList = _cardList.ToArray()
                }
            }, settings);
        }
    }
}
