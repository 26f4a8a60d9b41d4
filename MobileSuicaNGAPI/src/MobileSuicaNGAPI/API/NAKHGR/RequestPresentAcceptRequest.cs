/*
 * Builds the NAKHGR08 request for accepting a gifted green ticket. AddCard stores, per card, the
 * departure and arrival stations in TicketFace, the gift identifiers in Present and the IC chip
 * ticket data in GreenCarTicket. ToJson sets the header's API ID and business type and writes
 * everything under payload.cardList with null values left out.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// 申込-グリーン券受贈申込[NAKHGR08] Request
    /// </summary>
    public class RequestPresentAcceptRequest
    {
        public const string APIID = "NAKHGR08";
        public const string BusinessType = "00";

        #region プロパティ

        /// <summary>
        /// 共通ヘッダ部
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// One anonymous entry per AddCard call, kept in call order; adding the same card twice
        /// sends it twice.
        /// </summary>
        private List<object> _cardList = new List<object>();

        #endregion

        #region メソッド
        /// <summary>
        /// カード実証情報取得
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="ticketFace"></param>
        /// <param name="present"></param>
        /// <param name="greenCarTicket"></param>
        public void AddCard(string idm, string cid, TicketFace ticketFace, Present present, GreenCarTicket greenCarTicket)
        {
            // Each entry has its own inner payload object holding ticketFace and present, plus
            // physicalCard.icChipAccess for the ticket data. A null present or ticketFace vanishes
            // from the inner payload, and a null greenCarTicket leaves physicalCard as an empty
            // object.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                payload = new
                {
                    ticketFace = ticketFace,
                    present = present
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
            var jsonSetting = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Overwritten on each ToJson call, so caller-set values for these two header fields
            // never reach the output.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            // The list is copied to an array at this point; an empty list still produces an empty
            // cardList array.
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
        /// Both station values are sent as given, and a null station is omitted from the entry's
        /// ticketFace object.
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
        /// PresentNumber is a string and is dropped when null. PresentUserNumber is a plain int, so
        /// it is always written, and it is sent as 0 if the caller never set it.
        /// </summary>
        public class Present
        {
            #region プロパティ
            /// <summary>
            /// 受贈番号
            /// </summary>
            [JsonProperty(PropertyName = "presentNumber")]
            public string PresentNumber { get; set; }
            /// <summary>
            /// 受贈ユーザ番号
            /// </summary>
            [JsonProperty(PropertyName = "presentUserNumber")]
            public int PresentUserNumber { get; set; }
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
