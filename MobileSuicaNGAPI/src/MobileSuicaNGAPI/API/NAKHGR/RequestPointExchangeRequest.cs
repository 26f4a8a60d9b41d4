/*
 * Builds the NAKHGR09 request for exchanging points for a green ticket. Each AddCard call stores a
 * card entry holding the departure and arrival stations in TicketFace, the exchange service ID in
 * PointExchange, and the IC chip ticket data in GreenCarTicket. ToJson then fills in the header
 * IDs and serializes all entries under payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// 申込-グリーン券引換申込[NAKHGR09] Request
    /// </summary>
    public class RequestPointExchangeRequest
    {
        public const string APIID = "NAKHGR09";
        public const string BusinessType = "00";

        #region プロパティ

        /// <summary>
        /// 共通ヘッダ部
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        #endregion

        #region メソッド
        /// <summary>
        /// カード実証情報取得
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="ticketFace"></param>
        /// <param name="pointExchange"></param>
        /// <param name="greenCarTicket"></param>
        public void AddCard(string idm, string cid, TicketFace ticketFace, PointExchange pointExchange, GreenCarTicket greenCarTicket)
        {
            // Each card entry carries its own inner payload object, separate from the top-level
            // payload that ToJson adds, so the JSON nests payload.cardList[i].payload. A null
            // ticketFace or pointExchange is dropped from that inner object, and a null
            // greenCarTicket leaves physicalCard empty.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                payload = new
                {
                    ticketFace = ticketFace,
                    pointExchange = pointExchange
                },
                physicalCard = new
                {
                    icChipAccess = greenCarTicket
                }
            });
        }

        /// <summary>
        /// JSON文字列取得
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            // The output is indented, nulls are omitted and names are camel-cased; Punched is a
            // bool?, so an unset Punched disappears from icChipAccess.
            var jsonSetting = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Set on every call, replacing anything the caller may have assigned to these two
            // fields.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            // With no cards added, the output still contains an empty cardList array.
            return JsonConvert.SerializeObject(
                new
                {
                    header = Header
                ,
                    payload = new
                    {
                        cardList = _cardList.ToArray()
                    }
                }
            , jsonSetting);
        }

        #endregion

        #region サブデータ
        /// <summary>
        /// Station values are sent exactly as given; a null station is left out of the JSON.
        /// </summary>
        public class TicketFace
        {
            #region プロパティ
            /// <summary>
            /// 出発駅
            /// </summary>
            [JsonProperty(PropertyName = "departureStation")]
            public string DepartureStation { get; set; }
            /// <summary>
            /// 到着駅
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStation")]
            public string ArrivalStation { get; set; }
            #endregion
        }

        /// <summary>
        /// GreenExchangeId is a plain int, so unlike the nullable fields it is always written, and
        /// it is sent as 0 when the caller never set it.
        /// </summary>
        public class PointExchange
        {
            #region プロパティ
            /// <summary>
            /// グリーン券引換サービスID
            /// </summary>
            [JsonProperty(PropertyName = "greenExchangeId")]
            public int GreenExchangeId { get; set; }
            #endregion
        }

        /// <summary>
        /// グリーン券情報
        /// </summary>
        public class GreenCarTicket
        {
            #region プロパティ
            /// <summary>
            /// グリーン券情報
            /// </summary>
            [JsonProperty(PropertyName = "greenSaleInfo")]
            public string GreenSaleInfo { get; set; }
            /// <summary>
            /// 文字パンチが要求されているかどうか
            /// </summary>
            [JsonProperty(PropertyName = "punched")]
            public bool? Punched { get; set; }
            #endregion
        }
        #endregion
    }
}
