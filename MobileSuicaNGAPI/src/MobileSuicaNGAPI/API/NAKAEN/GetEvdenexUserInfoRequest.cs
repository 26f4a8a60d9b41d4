/*
 * Builds the JSON body for the user-info lookup. Cards are appended by idm and cid, and SetState
 * installs an authentication object carrying a state string. ToJson stamps the API ID and
 * serializes header, cardList and authentication. BusinessType is not set here.
 */
namespace MobileSuicaNGAPI.API.NAKAEN
{
    public class GetEvdenexUserInfoRequest
    {
        public const string APIID = "NAKAEN02";

        public const string BusinessType_00 = "00";

        public Common.CommonRequestHeader Header { get; set; } = new Common.CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// This starts as a bare object rather than null. Without SetState, the payload therefore
        /// still carries "authentication": {} instead of omitting the key.
        /// </summary>
        private object _authentication = new object();

        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid
            });
        }

        /// <summary>
        /// This replaces any earlier state, so only the last call is sent.
        /// </summary>
        public void SetState(string state)
        {
            _authentication = new
            {
                state = state
            };
        }

        public string ToJson()
        {
            Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings()
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            Header.ApiID = GetEvdenexUserInfoRequest.APIID;

            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                    authentication = this._authentication
                }
            }, settings);
        }
    }
}
