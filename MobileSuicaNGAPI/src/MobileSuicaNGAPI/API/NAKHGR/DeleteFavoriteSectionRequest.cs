/*
 * Builds the JSON request body that asks for favorite sections to be deleted from one or more
 * cards. AddCard queues one card entry in _cardList per call. ToJson stamps the API ID on Header,
 * then serializes the header and the queued cards with camel-cased names, indentation and null
 * members left out. Cards are only ever appended, so ToJson can be called more than once and each
 * result holds every card added so far.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// よく使う区間削除リクエスト
    /// </summary>
    public class DeleteFavoriteSectionRequest
    {
        public const string APIID = "NAKHGR06";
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
            // The anonymous member name favoriteSecton becomes the JSON key exactly as spelled. A
            // null list drops that key, so greenTicketItems goes out as {}.
            _cardList.Add(new
            { idm, cid, greenTicketItems = new { favoriteSecton = favoriteSection } });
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
            // This overwrites any ApiID the caller set; the other header fields are sent as the
            // caller left them.
            this.Header.ApiID = DeleteFavoriteSectionRequest.APIID;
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

            [JsonProperty(PropertyName = "registeredDateTime")]
            [JsonConverter(typeof(DateTimeConverter))]
            public DateTime? RegisteredDateTime { get; set; }
        }
    }
}
