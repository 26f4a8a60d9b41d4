/*
 * Parses the auto-charge inquiry response. Parse reads the header and maps each payload.cardList
 * entry onto Card through its JsonProperty names. A card carries UserInfo.Status.AutoChargeStatus
 * and AutoChargeInfo, which splits into Setting (judgement amount and charge amount), Judgement
 * (min, max and unit for the judgement amount) and Payment (min, max and unit for the charge
 * amount). Judgement and Payment reuse the keys minAmount, maxAmount and chargeUnit, so only the
 * parent key tells which range a value belongs to. Every leaf is nullable, so a field missing from
 * the JSON stays null rather than becoming zero.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHOC
{
    /// <summary>
    /// 自動チャージ判定情報照会API
    /// </summary>
    public class GetAChargeInfoResponse
    {
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonResponseHeader? Header { get; set; }

        /// <summary>
        /// カードリスト情報
        /// </summary>
        public List<Card>? CardList { get; set; }

        #region デシリアライズ処理

        /// <summary>
        /// Throws from JObject.Parse on text that is not a JSON object. Missing sections are left
        /// null rather than causing a failure.
        /// </summary>
        public static GetAChargeInfoResponse Parse(string json)
        {
            var r = new GetAChargeInfoResponse();
            var jobj = JObject.Parse(json);
            // Header is null when the key is absent.
            if (jobj.ContainsKey("header"))
                r.Header = jobj["header"]?.ToObject<CommonResponseHeader>();
            // A payload without a cardList array yields an empty CardList, while no payload leaves
            // CardList null. Callers can tell the two cases apart only by the null check.
            if (jobj.ContainsKey("payload"))
            {
                var card_list = new List<Card>();
                // SelectToken returns null for a missing path, and a value that is not an array
                // also fails the type test; both give an empty list.
                var token = jobj.SelectToken("payload.cardList");
                if (token is JArray array)
                {
                    // Example: {"idm":"A","autoChargeInfo":{"setting":{"chargeAmount":1000}}}
                    // gives null Cid, UserInfo, Judgement and Payment, with
                    // Setting.JudgementAmount null and Setting.ChargeAmount 1000.
                    foreach (var item in array)
                        card_list.Add(item.ToObject<Card>());
                }
                r.CardList = card_list;
            }

            return r;
        }

        #endregion

        /// <summary>
        /// カード情報
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string? IDm { get; set; }

            /// <summary>
            /// 契約CID
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string? Cid { get; set; }
            
            /// <summary>
            /// ユーザー情報
            /// </summary>
            [JsonProperty(PropertyName = "userInfo")]
            public UserInfo? UserInfo { get; set; }

            /// <summary>
            /// 自動チャージ情報
            /// </summary>
            [JsonProperty(PropertyName = "autoChargeInfo")]
            public AutoChargeInfo? AutoChargeInfo { get; set; }
        }

        /// <summary>
        /// ユーザー情報
        /// </summary>
        public class UserInfo
        {
            /// <summary>
            /// ユーザー状態
            /// </summary>
            [JsonProperty(PropertyName = "status")]
            public UserInfoStatus? Status { get; set; }
        }

        /// <summary>
        /// ユーザー状態
        /// </summary>
        public class UserInfoStatus
        {
            /// <summary>
            /// Nullable so that a missing or null autoChargeStatus stays null, which keeps it
            /// distinct from an explicit false.
            /// </summary>
            [JsonProperty(PropertyName = "autoChargeStatus")]
            public bool? AutoChargeStatus { get; set; }

        }

        /// <summary>
        /// 自動チャージ情報
        /// </summary>
        public class AutoChargeInfo
        {
            /// <summary>
            /// 自動チャージ設定情報
            /// </summary>
            [JsonProperty(PropertyName = "setting")]
            public AutoChargeInfoSetting? Setting { get; set; }

            /// <summary>
            /// 自動チャージ判定条件情報
            /// </summary>
            [JsonProperty(PropertyName = "judgement")]
            public AutoChargeInfoJudgement? Judgement { get; set; }

            /// <summary>
            /// 自動チャージ支払条件情報
            /// </summary>
            [JsonProperty(PropertyName = "payment")]
            public AutoChargeInfoPayment? Payment { get; set; }

        }

        /// <summary>
        /// 自動チャージ設定情報
        /// </summary>
        public class AutoChargeInfoSetting
        {
            /// <summary>
            /// 自動チャージ判定額
            /// </summary>
            [JsonProperty(PropertyName = "judgementAmount")]
            public int? JudgementAmount { get; set; }

            /// <summary>
            /// 自動チャージ額
            /// </summary>
            [JsonProperty(PropertyName = "chargeAmount")]
            public int? ChargeAmount { get; set; }


        }

        /// <summary>
        /// 自動チャージ判定条件情報
        /// </summary>
        public class AutoChargeInfoJudgement
        {
            /// <summary>
            /// 判定額下限下限値
            /// </summary>
            [JsonProperty(PropertyName = "minAmount")]
            public int? MinAmount { get; set; }

            /// <summary>
            /// 判定額上限上限値
            /// </summary>
            [JsonProperty(PropertyName = "maxAmount")]
            public int? MaxAmount { get; set; }

            /// <summary>
            /// 充当額単位
            /// </summary>
            [JsonProperty(PropertyName = "chargeUnit")]
            public int? ChargeUnit { get; set; }
        }

        /// <summary>
        /// 自動チャージ支払条件情報
        /// </summary>
        public class AutoChargeInfoPayment
        {
            /// <summary>
            /// チャージ額下限値
            /// </summary>
            [JsonProperty(PropertyName = "minAmount")]
            public int? MinAmount { get; set; }

            /// <summary>
            /// チャージ額上限値
            /// </summary>
            [JsonProperty(PropertyName = "maxAmount")]
            public int? MaxAmount { get; set; }

            /// <summary>
            /// チャージ額単位
            /// </summary>
            [JsonProperty(PropertyName = "chargeUnit")]
            public int? ChargeUnit { get; set; }
        }
    }
}
