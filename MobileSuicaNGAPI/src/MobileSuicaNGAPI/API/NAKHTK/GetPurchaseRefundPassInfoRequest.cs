/*
 * Builds the JSON request body that pairs a requested pass state with refund details. Callers add
 * cards through three AddCard overloads, which all funnel into the seven-argument version, then
 * call ToJson to stamp the API identifier and serialize. Each card entry nests an "after" block
 * (condition flag, ticket face, route list) and a "refund" block (refund type and optional bank
 * account). Cards accumulate in _cardList and are never cleared.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /// <summary>
    /// APIID: NAKHTK02 (APIバージョン: 0400 / 0500 / 0600) のリクエストを表すクラス
    /// </summary>
    public class GetPurchaseRefundPassInfoRequest
    {
        #region 定数

        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHTK02";

        /// <summary>
        /// 業務種別：定期積増購入
        /// </summary>
        public const string BusinessType_01 = "01";

        /// <summary>
        /// 業務種別：積増再購入
        /// </summary>
        public const string BusinessType_03 = "03";

        /// <summary>
        /// 業務種別：定期新規発売
        /// </summary>
        public const string BusinessType_04 = "04";

        /// <summary>
        /// 業務種別：定期出場回数券充当
        /// </summary>
        public const string BusinessType_05 = "05";

        /// <summary>
        /// 業務種別：現金通勤定期購入
        /// </summary>
        public const string BusinessType_06 = "06";

        /// <summary>
        /// 業務種別：再出力
        /// </summary>
        public const string BusinessType_07 = "07";

        /// <summary>
        /// 業務種別：払戻旅客運賃計算
        /// </summary>
        public const string BusinessType_08 = "08";

        /// <summary>
        /// 業務種別：期間外情報照会
        /// </summary>
        public const string BusinessType_10 = "10";

        #endregion

        #region プロパティ

        /// <summary>
        /// リクエストヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds anonymous objects whose member names are the JSON keys. Entries are kept in the
        /// order AddCard was called.
        /// </summary>
        private List<object> _cardList = new List<object>();

        #endregion

        #region メソッド

        /// <summary>
        /// カードを追加
        /// </summary>
        /// <param name="idm">IDm（本人認証ID)</param>
        /// <param name="cid">CID(サムコード）</param>
        /// <param name="reservationChangeSectionFlag">次回予約：線区変更判定結果</param>
        /// <param name="ticketFace">定期券券面情報</param>
        /// <param name="passRouteInfoList">（任意）旅客運賃経路情報</param>
        public void AddCard(String idm, String cid, Boolean? reservationChangeSectionFlag, TicketFace ticketFace, List<String> passRouteInfoList)
        {
            // Passes null for both refundType and bankAccount, so the card's refundMethod is sent
            // as an empty object and no bankAccount key appears.
            this.AddCard(idm, cid, reservationChangeSectionFlag, ticketFace, passRouteInfoList, null, null);
        }

        /// <summary>
        /// カードを追加
        /// </summary>
        /// <param name="idm">IDm（本人認証ID)</param>
        /// <param name="cid">CID(サムコード）</param>
        /// <param name="reservationChangeSectionFlag">次回予約：線区変更判定結果</param>
        /// <param name="ticketFace">定期券券面情報</param>
        /// <param name="passRouteInfoList">（任意）旅客運賃経路情報</param>
        /// <param name="bankAccount">（任意）銀行口座</param>
        public void AddCard(String idm, String cid, Boolean? reservationChangeSectionFlag, TicketFace ticketFace, List<String> passRouteInfoList, BankAccount bankAccount)
        {
            // Fixes refundType to "bankAccount", the one value for which the seven-argument
            // overload keeps the bank account.
            this.AddCard(idm, cid, reservationChangeSectionFlag, ticketFace, passRouteInfoList, "bankAccount", bankAccount);
        }

        /// <summary>
        /// カードを追加
        /// </summary>
        /// <param name="idm">IDm（本人認証ID)</param>
        /// <param name="cid">CID(サムコード）</param>
        /// <param name="reservationChangeSectionFlag">次回予約：線区変更判定結果</param>
        /// <param name="ticketFace">定期券券面情報</param>
        /// <param name="passRouteInfoList">（任意）旅客運賃経路情報</param>
        /// <param name="refundType">払戻区分</param>
        /// <param name="bankAccount">（任意）銀行口座</param>
        public void AddCard(String idm, String cid, Boolean? reservationChangeSectionFlag, TicketFace ticketFace, List<String> passRouteInfoList, String refundType, BankAccount bankAccount)
        {
            // String.Compare treats null as less than any string, so a null refundType also takes
            // this branch.
            if (String.Compare(refundType, "bankAccount") != 0)
            {
                // Drops the bank details for any other refund type. For example, refundType null
                // with a BankAccount given still sends no bankAccount key.
                bankAccount = null;
            }

            // Wraps each route string in its own object, so ["A", "B"] becomes
            // [{"passRouteInfo":"A"},{"passRouteInfo":"B"}]. The Select is lazy and runs only when
            // ToJson serializes, so later edits to the caller's list show up in the output. A null
            // list stays null and is omitted.
            var passRouteInfo = passRouteInfoList == null ? null : passRouteInfoList.Select(passRouteInfo => new { passRouteInfo = passRouteInfo });

            // The nested anonymous objects are never null, so when their inner values are null
            // they serialize as empty objects. For example, condition becomes {} when
            // reservationChangeSectionFlag is null.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                after = new
                {
                    condition = new
                    {
                        reservationChangeSectionFlag = reservationChangeSectionFlag,
                    },
                    ticketFace = ticketFace,
                    passRouteInfoList = passRouteInfo,
                },
                refund = new
                {
                    refundInfo = new
                    {
                        refundMethod = new
                        {
                            refundType = refundType,
                        },
                    },
                    bankAccount = bankAccount,
                },
            });
        }

        /// <summary>
        /// JSON形式文字列を返す
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            // Null members are left out and names are camel-cased. The explicit JsonProperty names
            // are already camelCase, so they come out unchanged.
            var jsonSetting = new JsonSerializerSettings()
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Set just before serializing, so the header always names this request's API and
            // replaces any value the caller assigned.
            this.Header.ApiID = APIID;

            // Produces {"header": ..., "payload": {"cardList": [...]}}. Each card's deferred route
            // projection runs at this point.
            return JsonConvert.SerializeObject(new { header = this.Header, payload = new { cardList = _cardList.ToArray() } }, jsonSetting);
        }
        #endregion

        #region 型定義（必要に応じて項目を増やしてください）

        /// <summary>
        /// Ticket face values requested for the pass. StartDate is written through DateConverter
        /// instead of Json.NET's default date format, and null properties are omitted.
        /// </summary>
        public class TicketFace
        {
            #region JSONプロパティ

            /// <summary>
            /// （任意）乗車（首都圏）線区指定
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }

            /// <summary>
            /// （任意）降車（首都圏）線区指定
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }

            /// <summary>
            /// （任意）代理購入使用券 券種
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }

            /// <summary>
            /// （任意）代理購入使用券 有効期間
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public int? TermOfValidity { get; set; }

            /// <summary>
            /// （任意）有効開始年月日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            [JsonConverter(typeof(DateConverter))]
            public DateTime? StartDate { get; set; }

            /// <summary>
            /// （任意）定期価格（支払義務なしの場合は0とする）
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }

            /// <summary>
            /// 継続発行対応券の受け継ぎ有無フラグ
            /// </summary>
            [JsonProperty(PropertyName = "transitionTreatFlag")]
            public bool? TransitionTreatFlag { get; set; }

            #endregion
        }

        /// <summary>
        /// Bank details for a refund. They stay in the request only when refundType is
        /// "bankAccount"; otherwise AddCard discards them.
        /// </summary>
        public class BankAccount
        {
            /// <summary>
            /// （任意）銀行コード
            /// </summary>
            [JsonProperty(PropertyName = "bankCode")]
            public string BankCode { get; set; }

            /// <summary>
            /// （任意）支店コード
            /// </summary>
            [JsonProperty(PropertyName = "branchCode")]
            public string BranchCode { get; set; }
        }

        #endregion

    }
}
