/*
 * Builds the reservation request body. AddCard adds a card with ticket face, route list, student
 * card information and student information, while AddCard_20 adds a card with student information
 * only. ToJson stamps the API ID into Header and serializes {header, payload:{cardList}}. ToJson
 * does not set Header.BusinessType; it is sent as the caller left it, and the class offers the
 * codes 01, 03, 04, 05 and 20 as constants. Per-card data sits under a _tags object, and null
 * fields at any depth are omitted.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using static MobileSuicaNGAPI.API.NAKHTK.RequestSchoolPassReservationRequest;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /* 通学定期券予約API */
    public class RequestSchoolPassReservationRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHTK08";
        /// <summary>
        /// 事業種別「鉄道」
        /// </summary>
        public const string BusinessType_01 = "01";
        /// <summary>
        /// 事業種別「ICカード」
        /// </summary>
        public const string BusinessType_03 = "03";
        /// <summary>
        /// 事業種別「物品販売／給品」
        /// </summary>
        public const string BusinessType_04 = "04";
        /// <summary>
        /// 事業種別「マルチユース」
        /// </summary>
        public const string BusinessType_05 = "05";
        /// <summary>
        /// 事業種別「特約店精算」
        /// </summary>
        public const string BusinessType_20 = "20";
        
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds one anonymous object per added card, in call order. Entries are never removed, so
        /// repeated ToJson calls include every card added so far.
        /// </summary>
        private List<object> _cardList = new ();
        
        /// <summary>
        /// カード情報追加（鉄道利用）
        /// </summary>
        public void AddCard(string idm, string cid, TicketFace ticketFace, List<string>? passRouteInfoList, StudentCardInfo studentCardInfo, StudentInfo studentInfo)
        {
            // Each route string is wrapped as its own object; for example, ["A","B"] becomes
            // [{"passRouteInfo":"A"},{"passRouteInfo":"B"}]. A null list stays null and its key is
            // omitted. The Select is lazy, so the caller's list is read at ToJson time and any
            // later edits to it are sent.
            var list = passRouteInfoList?.Select(passRouteInfo => new { passRouteInfo });
            // ticketFace, studentCardInfo and studentInfo are kept by reference, so changes made
            // to them before ToJson appear in the output.
            _cardList.Add(new {idm, cid, _tags = new { ticketFace, passRouteInfoList = list, studentCardInfo, studentInfo }});
        }

        /// <summary>
        /// カード情報追加（特約店精算利用）
        /// </summary>
        public void AddCard_20(string idm, string cid, StudentInfo studentInfo)
        {
            // Only studentInfo is sent under _tags. Ticket face, route and student card data are
            // left out entirely.
            _cardList.Add(new {idm, cid, _tags = new { studentInfo }});
        }
        
        /// <summary>
        /// JSON文字列に変換
        /// </summary>
        public string ToJson()
        {
            // Null values at any depth, such as a null StartDate or Fare in TicketFace, are
            // omitted rather than sent as null.
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Only ApiID is overwritten; BusinessType is left as the caller set it on Header.
            Header.ApiID = APIID;
            
            return JsonConvert.SerializeObject(
                new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray()
                    }
                }, settings );
        }

        /// <summary>
        /// 券面情報
        /// </summary>
        public class TicketFace
        {
            /// <summary>
            /// 乗車区間 発駅
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1")]
            public string? DepartureStationName1 { get; set; }
            /// <summary>
            /// 乗車区間 着駅
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string? ArrivalStationName1 { get; set; }
            /// <summary>
            /// 通学定期種別（通学定期的式別、通学定期区間外試別）
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }
            /// <summary>
            /// 有効期間（月数）
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public int? TermOfValidity { get; set; }
            /// <summary>
            /// 有効開始日
            /// </summary>
            [JsonProperty(PropertyName = "startDate"), JsonConverter(typeof(DateConverter))]
            public DateTime? StartDate { get; set; }
            /// <summary>
            /// 運賃（代金）
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
        }

        /// <summary>
        /// 学割情報
        /// </summary>
        public class StudentCardInfo
        {
            /// <summary>
            /// 学生証情報（表）
            /// </summary>
            [JsonProperty(PropertyName = "studentCardFront")]
            public string? StudentCardFront { get; set; }
            /// <summary>
            /// 学生証情報（裏）
            /// </summary>
            [JsonProperty(PropertyName = "studentCardBack")]
            public string? StudentCardBack { get; set; }
        }

        /// <summary>
        /// Used by both AddCard variants. Null fields, such as a missing graduationYM, are dropped
        /// from the JSON.
        /// </summary>
        public class StudentInfo
        {
            /// <summary>
            /// 学校名
            /// </summary>
            [JsonProperty(PropertyName = "schoolName")]
            public string? SchoolName { get; set; }
            /// <summary>
            /// 学校住所
            /// </summary>
            [JsonProperty(PropertyName = "schoolAddress")]
            public string? SchoolAddress { get; set; }
            /// <summary>
            /// 利用者住所
            /// </summary>
            [JsonProperty(PropertyName = "userAddress")]
            public string? UserAddress { get; set; }
            /// <summary>
            /// 卒業予定年月
            /// </summary>
            [JsonProperty(PropertyName = "graduationYM")]
            public string? GraduationYM { get; set; }
        }
    }
}
