/*
 * Builds the JSON body for the stored-value history call. Each AddCard appends an entry whose
 * sfLog array sits under an authentication object. ToJson forces both ApiID and BusinessType
 * before serializing the header and cardList.
 */
namespace MobileSuicaNGAPI.API.NAIQIR
{
    public class GetSuicaSfHistoryRequest
    {
        public const string APIID = "NAIQIR01";

        public const string BusinessType = "00";

        public Common.CommonRequestHeader Header { get; set; } = new Common.CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// sfLog is passed through as given. When it is null, the null-ignoring settings drop the
        /// key and leave "authentication": {} for that card.
        /// </summary>
        public void AddCard(string idm, string cid, string[] sfLog)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                authentication = new
                {
                    sfLog = sfLog
                }
            });
        }

        public string ToJson()
        {
            Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings()
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // Both header fields are forced here, so values set on Header beforehand are replaced
            // at each ToJson.
            Header.ApiID = GetSuicaSfHistoryRequest.APIID;
            Header.BusinessType = GetSuicaSfHistoryRequest.BusinessType;

            return Newtonsoft.Json.JsonConvert.SerializeObject(new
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
