/*
 * Builds the NASPPR01 request, which asks for pocket entries of the given cards filtered by target
 * state, and parses the reply into unreceived, received and expired lists per card. The request
 * keeps two independent lists, targets and cards, filled through AddTarget or SetTarget and
 * AddCard in any order. ToJson writes both lists under payload after fixing the header codes.
 * Parse reads the header and maps each payload.cardList element onto Card and its nested list
 * classes.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NASPPR
{
    /// <summary>
    /// FeliCaのリセットモード用API（NASPPR01）のリクエスト
    /// </summary>
    public class GetSuicaPocketInfoRequest
    {
        /// <summary>
        /// API識別コード
        /// </summary>
        public const string APIID = "NASPPR01";

        /// <summary>
        /// 事業者種別コード
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// 取得対象
        /// </summary>
        public enum eTarget
        {
            /// <summary>
            /// 未受取／受取済／期限切れ
            /// </summary>
            all,
            /// <summary>
            /// 未受取
            /// </summary>
            unreceived,
            /// <summary>
            /// 受取済
            /// </summary>
            received,
            /// <summary>
            /// 期限切れ
            /// </summary>
            expired
        }

        /// <summary>
        /// リクエストデータを追加する
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">連携ID</param>
        public void AddCard(string idm, string cid)
        {
            // Cards are appended in call order with no duplicate check. The target list does not
            // depend on them.
            _cardList.Add(new { idm, cid });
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
            // The camelCase resolver does not alter the target strings, since it renames members,
            // not string values.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // API種別にあわせてHeaderを自動的に生成する
            Header.ApiID = APIID;
            // Both codes are set on every call and replace any values the caller put on Header.
            Header.BusinessType = BusinessType;

            // Target is written before cardList in the payload. With no targets added it is an
            // empty array, not omitted. For example, AddTarget(all) then AddTarget(expired)
            // produces "target": ["*", "expired"].
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    target = _target.ToArray(),
                    cardList = _cardList.ToArray(),
                },
            }, settings);
        }


        /// <summary>
        /// 取得対象 追加
        /// </summary>
        /// <param name="target">APIレスポンスの種類</param>
        public void AddTarget(eTarget target)
        {
            // The all member is not sent by name. It is replaced by the wildcard string below.
            if (target == eTarget.all)
            {
                // Adding all does not remove targets already in the list, so all followed by
                // received sends both "*" and "received".
                _target.Add("*");
            }
            else
            {
                // The enum member name is sent as is, so unreceived goes out as "unreceived".
                // Renaming a member changes the JSON that is sent.
                _target.Add(Enum.GetName(typeof(eTarget), target));
            }
        }

        /// <summary>
        /// 取得対象 設定
        /// </summary>
        /// <param name="targets">取得対象配列</param>
        public void SetTarget(eTarget[] targets)
        {
            // Clearing first makes SetTarget replace the targets rather than extend them. An empty
            // array therefore leaves no targets at all.
            _target.Clear();
            // A null array throws here, after the old targets have already been cleared.
            foreach (eTarget target in targets)
            {
                // Going through AddTarget keeps the all-to-"*" mapping in one place. Duplicates in
                // the array are kept.
                this.AddTarget(target);
            }
        }

        /// <summary>
        /// 取得対象のリスト
        /// </summary>
        private List<string> _target = new List<string>();

        /// <summary>
        /// リクエストデータのリスト
        /// </summary>
        private List<object> _cardList = new List<object>();
    }


    /// <summary>
    /// Holds the parsed NASPPR01 reply: a header and, for each card, the three state lists. All of
    /// these are mapped from JSON keys through JsonProperty.
    /// </summary>
    public class GetSuicaPocketInfoResponse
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
        /// カードの種別ごとのスイカポケット情報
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
            /// スイカポケット情報
            /// </summary>
            [JsonProperty(PropertyName = "suicaPocketInfo")]
            public SuicaPocketInfo SuicaPocketInfo { get; set; }
        }

        /// <summary>
        /// スイカポケット情報
        /// </summary>
        public class SuicaPocketInfo
        {
            /// <summary>
            /// “未受取”リスト
            /// </summary>
            [JsonProperty(PropertyName = "unreceivedList")]
            public List<UnreceivedList> UnreceivedList { get; set; }

            /// <summary>
            /// “受取済”リスト
            /// </summary>
            [JsonProperty(PropertyName = "receivedList")]
            public List<ReceivedList> ReceivedList { get; set; }

            /// <summary>
            /// “期限切れ”リスト
            /// </summary>
            [JsonProperty(PropertyName = "expiredList")]
            public List<ExpiredList> ExpiredList { get; set; }
        }

        /// <summary>
        /// “未受取”リスト
        /// </summary>
        public class UnreceivedList
        {
            /// <summary>
            /// スイカポケットID
            /// </summary>
            [JsonProperty(PropertyName = "suicaPocketID")]
            public int? SuicaPocketID { get; set; }

            /// <summary>
            /// リクエストID
            /// </summary>
            [JsonProperty(PropertyName = "requestID")]
            public string RequestID { get; set; }

            /// <summary>
            /// サービス名
            /// </summary>
            [JsonProperty(PropertyName = "serviceName")]
            public string ServiceName { get; set; }

            /// <summary>
            /// 加盟店名
            /// </summary>
            [JsonProperty(PropertyName = "shopName")]
            public string ShopName { get; set; }

            /// <summary>
            /// 金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }

            /// <summary>
            /// 有効期限
            /// </summary>
            [JsonProperty(PropertyName = "limitDate")]
            public DateTime? LimitDate { get; set; }

            /// <summary>
            /// 付加情報
            /// </summary>
            [JsonProperty(PropertyName = "addInfo")]
            public string AddInfo { get; set; }
        }

        /// <summary>
        /// “受取済”リスト
        /// </summary>
        public class ReceivedList
        {
            /// <summary>
            /// スイカポケットID
            /// </summary>
            [JsonProperty(PropertyName = "suicaPocketID")]
            public int? SuicaPocketID { get; set; }

            /// <summary>
            /// リクエストID
            /// </summary>
            [JsonProperty(PropertyName = "requestID")]
            public string RequestID { get; set; }

            /// <summary>
            /// サービス名
            /// </summary>
            [JsonProperty(PropertyName = "serviceName")]
            public string ServiceName { get; set; }

            /// <summary>
            /// 加盟店名
            /// </summary>
            [JsonProperty(PropertyName = "shopName")]
            public string ShopName { get; set; }

            /// <summary>
            /// 金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }

            /// <summary>
            /// 有効期限
            /// </summary>
            [JsonProperty(PropertyName = "limitDate")]
            public DateTime? LimitDate { get; set; }

            /// <summary>
            /// 完了日付
            /// </summary>
            [JsonProperty(PropertyName = "completeDate")]
            public DateTime? CompleteDate { get; set; }

            /// <summary>
            /// 付加情報
            /// </summary>
            [JsonProperty(PropertyName = "addInfo")]
            public string AddInfo { get; set; }
        }

        /// <summary>
        /// “期限切れ”リスト
        /// </summary>
        public class ExpiredList
        {
            /// <summary>
            /// スイカポケットID
            /// </summary>
            [JsonProperty(PropertyName = "suicaPocketID")]
            public int? SuicaPocketID { get; set; }

            /// <summary>
            /// リクエストID
            /// </summary>
            [JsonProperty(PropertyName = "requestID")]
            public string RequestID { get; set; }

            /// <summary>
            /// サービス名
            /// </summary>
            [JsonProperty(PropertyName = "serviceName")]
            public string ServiceName { get; set; }

            /// <summary>
            /// 加盟店名
            /// </summary>
            [JsonProperty(PropertyName = "shopName")]
            public string ShopName { get; set; }

            /// <summary>
            /// 金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }

            /// <summary>
            /// 有効期限
            /// </summary>
            [JsonProperty(PropertyName = "limitDate")]
            public DateTime? LimitDate { get; set; }

            /// <summary>
            /// 付加情報
            /// </summary>
            [JsonProperty(PropertyName = "addInfo")]
            public string AddInfo { get; set; }
        }

        /// <summary>
        /// JSONをパースします
        /// </summary>
        /// <param name="json">パース対象のJSON</param>
        /// <returns>パース結果</returns>
        public static GetSuicaPocketInfoResponse Parse(string json)
        {
            // 結果を格納する変数の初期化
            var model = new GetSuicaPocketInfoResponse();

            // JSONをJObjectにパース
            JObject obj = JObject.Parse(json);

            // ヘッダーの処理
            if (obj.ContainsKey("header"))
            {
                // Header is left null when the reply has no header key.
                model.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // ペイロードの処理
            if (obj.ContainsKey("payload"))
            {
                // The list is created whenever payload exists, so CardList is empty rather than
                // null if cardList is missing.
                var list = new List<Card>();
                // The as cast yields null both when cardList is absent and when it is not an
                // array.
                var cardArray = obj.SelectToken("payload.cardList") as JArray;
                // Without an array the loop is skipped and no error is raised.
                if (cardArray != null)
                {
                    foreach (var cardToken in cardArray)
                    {
                        // Each element is mapped by JsonProperty names. A state list missing from
                        // the element stays null rather than empty. The limitDate and completeDate
                        // values must be readable as dates, or ToObject throws.
                        list.Add(cardToken.ToObject<Card>());
                    }
                }
                // Assignment happens only after every element has converted. A conversion error
                // propagates out of Parse with no partial result.
                model.CardList = list;
            }

            // Header and CardList are each null when their top-level key is missing.
            return model;
        }
    }
}
