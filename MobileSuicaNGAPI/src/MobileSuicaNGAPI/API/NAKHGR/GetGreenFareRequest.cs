/*
 * Builds the request body for looking up the green-ticket fare of a section. Each AddCard call
 * queues a card with its departure and arrival stations and an optional present number. ToJson
 * writes the header with this API ID, followed by all queued cards.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// グリーン券発売額取得リクエスト
    /// </summary>
    public class GetGreenFareRequest
    {
        public const string APIID = "NAKHGR03";
        /// <summary>
        /// ToJson fills only ApiID, so the caller has to set a business type, such as one of these
        /// four, on Header.
        /// </summary>
        public const string BusinessType_01 = "01";
        public const string BusinessType_02 = "02";
        public const string BusinessType_03 = "03";
        public const string BusinessType_04 = "04";

        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// リクエストカード構造
        /// </summary>
        public void AddCard(
            string idm,
            string cid,
            string departureStation,
            string arrivalStation,
            string presentNumber)
        {
            _cardList.Add(new
            {
                idm,
                cid,
                greenTicketItems = new
                {
                    section = new { departureStation, arrivalStation },
                    reason = new { presentNumber }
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
            this.Header.ApiID = GetGreenFareRequest.APIID;
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new { cardList = _cardList.ToArray() }
            }, settings);
        }
    }
}
