/*
 * Builds the JSON request body for the card-info call. Callers choose which sections to fetch with
 * AddTarget or SetTarget and add cards by idm and cid. ToJson then stamps the API ID and
 * serializes the header plus a payload of target and cardList. Header.BusinessType is never set
 * here, so it stays whatever the caller put in Header, for example one of the BusinessType
 * constants.
 */
namespace MobileSuicaNGAPI.API.NAIQCI
{
    public class GetSuicaCardInfoRequest
    {
        public enum eTarget
        {
            all,
            user,
            commuterPass,
            greenTicket,
            bannerList
        }

        public const string APIID = "NAIQCI01";

        public const string BusinessType_01 = "01";
        public const string BusinessType_02 = "02";

        public Common.CommonRequestHeader Header { get; set; } = new Common.CommonRequestHeader();

        private List<string> _target = new List<string>();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// Targets are sent as strings. all becomes the wildcard "*" and any other member becomes
        /// its enum name, so commuterPass gives "commuterPass". Duplicates are kept, and a value
        /// not defined in the enum gives a null entry.
        /// </summary>
        public void AddTarget(eTarget target)
        {
            if (target == eTarget.all)
            {
                _target.Add("*");
            }
            else
            {
                _target.Add(Enum.GetName(typeof(eTarget), target));
            }
        }

        /// <summary>
        /// The list is cleared first, so this replaces rather than appends: SetTarget(new[] {
        /// eTarget.user }) after earlier adds leaves just ["user"]. A null array throws after the
        /// clear has already emptied the list.
        /// </summary>
        public void SetTarget(eTarget[] targets)
        {
            _target.Clear();
            foreach (eTarget target in targets)
            {
                AddTarget(target);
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

        /// <summary>
        /// Null properties are dropped from the output. An empty target or card list is not
        /// dropped, because ToArray never returns null, so it is still written as [].
        /// </summary>
        public string ToJson()
        {
            Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings()
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // This overwrites any ApiID the caller set, on every call.
            Header.ApiID = GetSuicaCardInfoRequest.APIID;

            return Newtonsoft.Json.JsonConvert.SerializeObject(new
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
