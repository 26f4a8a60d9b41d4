/*
 * Builds the NAKHTK04 request and parses its reply. The request sends per-card pass details: a
 * ticket face, a list of route strings and an optional flag. The reply is turned into typed
 * objects describing conditions, fares, off-peak data and route guidance. The request object
 * accumulates cards through AddCard and serializes them in ToJson. Unlike the sibling requests,
 * ToJson sets only ApiID, so the business type code must already be on Header, for example one of
 * the BusinessType_ constants. Parse takes the header, then deserializes each element of
 * payload.cardList into the nested Card classes through their JsonProperty names.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /// <summary>
    /// FeliCaのリセットモード用API（NAKHTK04）のリクエスト
    /// </summary>
    public class GetPassFareInfoRequest
    {
        /// <summary>
        /// API識別コード
        /// </summary>
        public const string APIID = "NAKHTK04";

        /// <summary>
        /// 事業者種別コード(定期予約)
        /// </summary>
        public const string BusinessType_01 = "01";

        /// <summary>
        /// 事業者種別コード(定期購入・チャージ)
        /// </summary>
        public const string BusinessType_03 = "03";

        /// <summary>
        /// 事業者種別コード(ピーク)
        /// </summary>
        public const string BusinessType_04 = "04";

        /// <summary>
        /// 事業者種別コード(特例)
        /// </summary>
        public const string BusinessType_05 = "05";

        /// <summary>
        /// 事業者種別コード(通勤)
        /// </summary>
        public const string BusinessType_08 = "08";

        /// <summary>
        /// 事業者種別コード(リセットモード完了確認)
        /// </summary>
        public const string BusinessType_10 = "10";

        /// <summary>
        /// 定期券種別(障害者用（36枚）)
        /// </summary>
        public const int PassType_10 = 10;

        /// <summary>
        /// 定期券種別(期割定期券（破格）)
        /// </summary>
        public const int PassType_11 = 11;

        /// <summary>
        /// 券面情報
        /// </summary>
        public class TicketFace
        {
            /// <summary>
            /// 利用区間開始駅名１
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }

            /// <summary>
            /// 利用区間終了駅名１
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }

            /// <summary>
            /// 定期券種別
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }
        }

        /// <summary>
        /// リクエストデータを追加する
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">連携ID</param>
        /// <param name="ticketFace">券面情報</param>
        /// <param name="passRouteInfoList">経路情報イメージのリスト</param>
        /// <param name="transitionConfirmationFlg">迂回経路確認</param>
        public void AddCard(string idm, string cid, TicketFace ticketFace, List<string>passRouteInfoList, bool? transitionConfirmationFlg = null)
        {
            // Each route string is wrapped as an object with one passRouteInfo property, so
            // ["A","B"] becomes [{"passRouteInfo":"A"},{"passRouteInfo":"B"}]. Select is deferred,
            // so the list is only enumerated when ToJson serializes. Changes made to
            // passRouteInfoList after AddCard but before ToJson therefore appear in the JSON. A
            // null list gives a null routeList, which the null-ignoring settings leave out
            // entirely.
            var routeList = passRouteInfoList?.Select(passRouteInfo =>
                new 
                {
                    passRouteInfo
                });

            // The nested shape is idm, cid, then commuterPassInfo holding ticketFace, routeList
            // and condition. A null ticketFace is omitted. Condition, however, is always an
            // object: when transitionConfirmationFlg is null it serializes as an empty {} rather
            // than disappearing, because only null properties are dropped, not empty objects. A
            // null PassType inside ticketFace is likewise left out. The TicketFace JsonProperty
            // names are already camelCase, so the resolver leaves them unchanged.
            _cardList.Add(new
                {
                    idm,
                    cid,
                    commuterPassInfo = new
                    {
                        ticketFace,
                        routeList,
                        condition = new
                        {
                            transitionConfirmationFlg
                        },
                    },
                }
            );
        }

        /// <summary>
        /// リクエストヘッダー
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// JSONを生成する
        /// </summary>
        /// <returns>リクエストJSON</returns>
        public string ToJson()
        {
            // These are the same settings as the sibling requests: indented output, null
            // properties dropped, and names camel-cased by the resolver, including those of
            // Header. They are built fresh on every call, so each ToJson is independent of earlier
            // ones.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // API種別にあわせてHeaderを自動的に生成する
            Header.ApiID = APIID;

            // Only ApiID is forced above. Header.BusinessType goes out exactly as the caller left
            // it. The card list is copied to an array at this point, while each card's routeList
            // is only enumerated during serialization.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                },
            }, settings);
        }


        /// <summary>
        /// リクエストデータのリスト
        /// </summary>
        private List<object> _cardList = new List<object>();
    }


    /// <summary>
    /// FeliCaのリセットモード用API（NAKHTK04）のレスポンス
    /// </summary>
    public class GetPassFareInfoResponse
    {
        /// <summary>
        /// ヘッダー
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        /// <summary>
        /// カードごとの定期情報
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            /// <summary>
            /// サーバ連携ID
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            /// <summary>
            /// 定期情報
            /// </summary>
            [JsonProperty(PropertyName = "commuterPassInfo")]
            public CommuterPassInfo CommuterPassInfo { get; set; }
        }

        /// <summary>
        /// 定期情報
        /// </summary>
        public class CommuterPassInfo
        {
            /// <summary>
            /// 条件フラグ
            /// </summary>
            [JsonProperty(PropertyName = "condition")]
            public Condition Condition { get; set; }

            /// <summary>
            /// 料金情報
            /// </summary>
            [JsonProperty(PropertyName = "fareInfo")]
            public FareInfo FareInfo { get; set; }

            /// <summary>
            /// 経路リスト情報
            /// </summary>
            [JsonProperty(PropertyName = "routeList")]
            public List<RouteList> RouteList { get; set; }
        }

        /// <summary>
        /// 条件フラグ
        /// </summary>
        public class Condition
        {
            /// <summary>
            /// 曜日指定定期フラグ
            /// </summary>
            [JsonProperty(PropertyName = "selectDateOperationFlg")]
            public bool? SelectDateOperationFlg { get; set; }

            /// <summary>
            /// 迂回経路確認
            /// </summary>
            [JsonProperty(PropertyName = "transitionConfirmationFlg")]
            public bool? TransitionConfirmationFlg { get; set; }

            /// <summary>
            /// 学生旅客運賃未認証確認フラグ
            /// </summary>
            [JsonProperty(PropertyName = "reservationSchoolPassUnApprovedFlag")]
            public bool? ReservationSchoolPassUnApprovedFlag { get; set; }

            /// <summary>
            /// 定期券未購入フラグ
            /// </summary>
            [JsonProperty(PropertyName = "reservationNonPurchaseFlag")]
            public bool? ReservationNonPurchaseFlag { get; set; }
        }

        /// <summary>
        /// 料金情報
        /// </summary>
        public class FareInfo
        {
            /// <summary>
            /// 券面情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }

            /// <summary>
            /// 利用開始日
            /// </summary>
            [JsonProperty(PropertyName = "startDateForUsing")]
            public List<DateTime?> StartDateForUsing { get; set; }

            /// <summary>
            /// 料金リスト
            /// </summary>
            [JsonProperty(PropertyName = "fareList")]
            public List<FareList> FareList { get; set; }

            /// <summary>
            /// オフピーク確認有料版料金リスト
            /// </summary>
            [JsonProperty(PropertyName = "offpeakfareList")]
            public List<OffpeakfareList> OffpeakfareList { get; set; }

            /// <summary>
            /// オフピーク定期情報リスト
            /// </summary>
            [JsonProperty(PropertyName = "offpeakInfoList")]
            public OffpeakInfoList OffpeakInfoList { get; set; }

            /// <summary>
            /// オフピーク定期表示使用フラグ
            /// </summary>
            [JsonProperty(PropertyName = "offpeakDisplayFlg")]
            public bool? OffpeakDisplayFlg { get; set; }

            /// <summary>
            /// 期間内オフピーク対象フラグ
            /// </summary>
            [JsonProperty(PropertyName = "offpeakFlg")]
            public bool? OffpeakFlg { get; set; }
        }


        /// <summary>
        /// 券面情報
        /// </summary>
        public class TicketFace
        {
            /// <summary>
            /// 利用区間開始駅名１
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }

            /// <summary>
            /// 利用区間終了駅名１
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }

            /// <summary>
            /// 利用区間開始駅名２
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName2")]
            public string DepartureStationName2 { get; set; }

            /// <summary>
            /// 利用区間終了駅名２
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2")]
            public string ArrivalStationName2 { get; set; }

            /// <summary>
            /// 通しの期間内特例適用区間の開始駅
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationName")]
            public string SpecialSectionDepartureStationName { get; set; }

            /// <summary>
            /// 通しの期間内特例適用区間の終了駅
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationName")]
            public string SpecialSectionArrivalStationName { get; set; }

            /// <summary>
            /// 利用区間開始駅名１（線区名抜き）
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1NoLine")]
            public string DepartureStationName1NoLine { get; set; }

            /// <summary>
            /// 利用区間終了駅名１（線区名抜き）
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1NoLine")]
            public string ArrivalStationName1NoLine { get; set; }

            /// <summary>
            /// 利用区間開始駅名２（線区名抜き）
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName2NoLine")]
            public string DepartureStationName2NoLine { get; set; }

            /// <summary>
            /// 利用区間終了駅名２（線区名抜き）
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2NoLine")]
            public string ArrivalStationName2NoLine { get; set; }

            /// <summary>
            /// 通しの期間内特例適用区間の開始駅（線区名抜き）
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationNameNoLine")]
            public string SpecialSectionDepartureStationNameNoLine { get; set; }

            /// <summary>
            /// 通しの期間内特例適用区間の終了駅（線区名抜き）
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationNameNoLine")]
            public string SpecialSectionArrivalStationNameNoLine { get; set; }

            /// <summary>
            /// 定期券種別
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }

            /// <summary>
            /// 期割日数
            /// </summary>
            [JsonProperty(PropertyName = "adjustmentDayCount")]
            public int? AdjustmentDayCount { get; set; }

            /// <summary>
            /// 定期情報経路まとめ表示
            /// </summary>
            [JsonProperty(PropertyName = "routedStationSummaryDisplay")]
            public string RoutedStationSummaryDisplay { get; set; }

            /// <summary>
            /// 経路表示情報（線区あり）１
            /// </summary>
            [JsonProperty(PropertyName = "routeDisplayInformation1")]
            public string RouteDisplayInformation1 { get; set; }

            /// <summary>
            /// 経路表示情報（線区あり）２
            /// </summary>
            [JsonProperty(PropertyName = "routeDisplayInformation2")]
            public string RouteDisplayInformation2 { get; set; }
        }

        /// <summary>
        /// 料金リスト
        /// </summary>
        public class FareList
        {
            /// <summary>
            /// 効力持続期間
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public string TermOfValidity { get; set; }

            /// <summary>
            /// 普通運賃
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
        }

        /// <summary>
        /// オフピーク確認有料版料金リスト
        /// </summary>
        public class OffpeakfareList
        {
            /// <summary>
            /// 効力持続期間
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public string TermOfValidity { get; set; }

            /// <summary>
            /// 普通運賃
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
        }

        /// <summary>
        /// オフピーク定期情報リスト
        /// </summary>
        public class OffpeakInfoList
        {
            /// <summary>
            /// オフピーク定期_JR
            /// </summary>
            [JsonProperty(PropertyName = "jROffpeak")]
            public string JROffpeak { get; set; }

            /// <summary>
            /// オフピーク定期_Syasen1
            /// </summary>
            [JsonProperty(PropertyName = "syasen1Offpeak")]
            public string Syasen1Offpeak { get; set; }

            /// <summary>
            /// オフピーク定期_Syasen2
            /// </summary>
            [JsonProperty(PropertyName = "syasen2Offpeak")]
            public string Syasen2Offpeak { get; set; }

            /// <summary>
            /// オフピーク定期（詳細情報）_JR
            /// </summary>
            [JsonProperty(PropertyName = "jROffpeakInfo")]
            public string JROffpeakInfo { get; set; }

            /// <summary>
            /// オフピーク定期（詳細情報）_Syasen1
            /// </summary>
            [JsonProperty(PropertyName = "syasen1OffpeakInfo")]
            public string Syasen1OffpeakInfo { get; set; }

            /// <summary>
            /// オフピーク定期（詳細情報）_Syasen2
            /// </summary>
            [JsonProperty(PropertyName = "syasen2OffpeakInfo")]
            public string Syasen2OffpeakInfo { get; set; }
        }

        /// <summary>
        /// 経路リスト情報
        /// </summary>
        public class RouteList
        {
            /// <summary>
            /// 経路案内用駅名（5W）
            /// </summary>
            [JsonProperty(PropertyName = "guideStationName")]
            public List<string> GuideStationName { get; set; }

            /// <summary>
            /// 経路案内用線区名（5W）
            /// </summary>
            [JsonProperty(PropertyName = "guideCompanyLineName")]
            public List<string> GuideCompanyLineName { get; set; }
        }

        /// <summary>
        /// JSONをパースします
        /// </summary>
        /// <param name="json">パース対象のJSON</param>
        /// <returns>パース結果</returns>
        public static GetPassFareInfoResponse Parse(string json)
        {
            // 結果を格納する変数の初期化
            var model = new GetPassFareInfoResponse();

            // JSONをJObjectにパース
            JObject obj = JObject.Parse(json);

            // ヘッダーの処理
            if (obj.ContainsKey("header"))
            {
                // Header is left null when the reply has no header key. A header value that cannot
                // map onto CommonResponseHeader makes ToObject throw out of Parse.
                model.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // ペイロードの処理
            if (obj.ContainsKey("payload"))
            {
                // CardList becomes non-null as soon as payload exists, even if no cards follow. It
                // stays null only when payload itself is absent.
                var cards = new List<Card>();
                // The pattern match covers both a missing cardList and a cardList that is not a
                // JSON array. In either case the loop is skipped and the list stays empty instead
                // of throwing.
                if (obj.SelectToken("payload.cardList") is JArray cardTokens)
                {
                    // Cards keep the order they have in the reply, one Card per array element.
                    foreach (var token in cardTokens)
                    {
                        // Each element is mapped by the JsonProperty names on Card and its nested
                        // types. Keys the classes do not declare are ignored, and absent keys
                        // leave the nullable members null. For example,
                        // {"idm":"X","commuterPassInfo":{"fareInfo":{"fareList":[{"fare":100}]}}}
                        // yields a Card with IDm "X", Cid null and one FareList entry with Fare
                        // 100 and TermOfValidity null. OffpeakInfoList is declared as a single
                        // object, so an array under offpeakInfoList makes ToObject throw.
                        cards.Add(token.ToObject<Card>());
                    }
                }
                // Assignment happens after the loop. If any element fails to convert, the
                // exception leaves Parse and no partial model is returned.
                model.CardList = cards;
            }

            // Header and CardList can each be null independently, depending on which top-level
            // keys the reply contained.
            return model;
        }
    }
}
