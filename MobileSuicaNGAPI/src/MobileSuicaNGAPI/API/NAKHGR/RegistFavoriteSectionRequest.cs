/*
 * Builds the request body that registers favorite sections on a card. Both AddCard overloads queue
 * the same card shape: one takes a prepared list of sections, the other a single departure and
 * arrival pair. ToJson stamps ApiID and BusinessType and serializes every queued card.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// よく使う区間登録リクエスト
    /// </summary>
    public class RegistFavoriteSectionRequest
    {
        public const string APIID = "NAKHGR05";
        public const string BusinessType = "00";

        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// リクエストカード構造
        /// </summary>
        public void AddCard(
            string idm,
            string cid,
            List<FavoriteSection> favoriteSection)
        {
            // The member name favoriteSecton is the JSON key exactly as spelled. The single-pair
            // overload uses the same name, so both overloads produce identical keys.
            _cardList.Add(new
            { idm, cid, greenTicketItems = new { favoriteSecton = favoriteSection } });
        }

        /// <summary>
        /// リクエストカード構造
        /// </summary>
        public void AddCard(
            string idm,
            string cid,
            string departureStation,
            string arrivalStation)
        {
            _cardList.Add(new
            {
                idm,
                cid,
                greenTicketItems = new
                {
                    favoriteSecton = new[] { new { departureStation, arrivalStation } }
                }
            });
        }

        /// <summary>
        /// Jsonヘッダ構造
        /// </summary>
        public string ToJson()
        {
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            this.Header.ApiID = RegistFavoriteSectionRequest.APIID;
            // Both header fields are replaced here, whatever the caller set on Header.
            this.Header.BusinessType = RegistFavoriteSectionRequest.BusinessType;
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new { cardList = _cardList.ToArray() }
            }, settings);
        }

        public class FavoriteSection
        {
            [JsonProperty(PropertyName = "departureStation")]
            public string DepartureStation { get; set; }

            [JsonProperty(PropertyName = "arrivalStation")]
            public string ArrivalStation { get; set; }
        }
    }
}
