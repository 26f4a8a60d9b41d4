/*
 * Builds the JSON body for the NAKHTK03 purchase call by collecting cards and serializing them
 * together with the header. Each AddCard call adjusts the settlement and refund inputs, then
 * appends an anonymous object that nests the ticket face, route list, settlement and refund data
 * in the shape the payload expects. ToJson stamps the API ID into the header and writes the header
 * plus payload.cardList with camelCase names, indented output and null members left out. Cards
 * must therefore be added before ToJson is called, and the object can be serialized again after
 * more cards are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    public class RequestPassPurchaseRequest
    {
        /// <summary>
        /// Created along with the instance so callers can fill it in directly; ToJson overwrites
        /// its ApiID on every call.
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds anonymous objects, hence the dynamic element type; AddCard appends to it and
        /// ToJson reads it in insertion order.
        /// </summary>
        private List<dynamic> _cardList = new List<dynamic>();

        public const string APIID = "NAKHTK03";
        public const string BusinessType_01 = "01";
        public const string BusinessType_03 = "03";
        public const string BusinessType_04 = "04";
        public const string BusinessType_05 = "05";
        public const string BusinessType_06 = "06";
        public const string BusinessType_08 = "08";

        public const string AccountType_1 = "1";  // 普通
        public const string AccountType_2 = "2";  // 当座

        /// <summary>
        /// Any argument may be null, and a null value becomes a missing key in the output because
        /// ToJson ignores nulls. The settlementInfo passed in is changed in place, so the caller's
        /// own object also shows the cleared token after this call.
        /// </summary>
        public void AddCard(
            string idm,
            string cid,
            bool? reservationChangeSectionFlag,
            TicketFace ticketFace,
            List<string> passRouteInfoList,
            SettlementInfo settlementInfo,
            RefundInfoContents contents,
            BankAccount bankAccount)
        {
            if (settlementInfo != null)
            {
                // In credit card mode the token is dropped and threeDSecureForPAFlag is forced to
                // true, whatever the caller set; other modes and a null Mode pass through
                // unchanged.
                if (settlementInfo.Mode == eSettlementInfoMode.creditCard)
                {
                    settlementInfo.Token = null;
                    settlementInfo.ThreeDSecureForPAFlag = true;
                }
            }

            // Bank details are sent only for a bank-account refund: when contents is null,
            // RefundType is null or RefundType is any other type, bankAccount is discarded here
            // and then disappears from the JSON.
            if (contents == null ||
                contents.RefundType != eRefundType.BankAccount)
            {
                bankAccount = null;
            }

            // Each route string becomes an object with one passRouteInfo member, so ["A","B"]
            // gives [{"passRouteInfo":"A"},{"passRouteInfo":"B"}]. Select is lazy, so the caller's
            // list is read only when ToJson runs, and changes made to it after AddCard show up in
            // the output.
            var list = passRouteInfoList == null ? null : passRouteInfoList.Select(passRouteInfo => new
            {
                passRouteInfo = passRouteInfo,
            });

            // This nesting fixes the payload shape: condition, ticketFace and the route list sit
            // under requestPassPurchaseCommon, while contents sits under refundInfo.pass, next to
            // bankAccount.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,

                requestPassPurchaseCommon = new
                {
                    condition = new
                    {
                        reservationChangeSectionFlag = reservationChangeSectionFlag,
                    },
                    ticketFace = ticketFace,
                    passRouteInfoList = list,
                },

                settlementInfo = settlementInfo,

                refundInfo = new
                {
                    pass = new
                    {
                        contents = contents,
                    },
                    bankAccount = bankAccount,
                },
            });
        }

        /// <summary>
        /// Returns the request as text and leaves the card list in place, so a repeated call
        /// returns the same cards plus any added since the last call.
        /// </summary>
        public string ToJson()
        {
            var setting = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Set on every call, so the header names this API whatever the caller put in it.
            Header.ApiID = APIID;

            var request = new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                }
            };

            return JsonConvert.SerializeObject(request, setting);
        }

        /// <summary>
        /// The ticket face sent with the request; it carries a smaller set of keys than the one
        /// read back in GetPurchaseRefundPassInfoResponse.
        /// </summary>
        public class TicketFace
        {
            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }

            /// <summary>
            /// 1: 通勤定期
            /// 3: 特殊通勤　など
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }

            /// <summary>
            /// 有効期間
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public int? TermOfValidity { get; set; }

            /// <summary>
            /// 利用開始日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            [JsonConverter(typeof(DateConverter))]
            public DateTime? StartDate { get; set; }

            /// <summary>
            /// 定期券運賃（初回）
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }

            /// <summary>
            /// 継続購入対象券仕様変更フラグ
            /// </summary>
            [JsonProperty(PropertyName = "transitionTreatFlag")]
            public bool? TransitionTreatFlag { get; set; }
        }

        /// <summary>
        /// AddCard overwrites Token and ThreeDSecureForPAFlag whenever Mode is creditCard, so
        /// values the caller sets in those two fields do not reach the JSON in that mode.
        /// </summary>
        public class SettlementInfo
        {
            /// <summary>
            /// 112:クレジットカード
            /// </summary>
            [JsonProperty(PropertyName = "mode")]
            [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public eSettlementInfoMode? Mode { get; set; }

            /// <summary>
            /// クレジットカードトークン
            /// </summary>
            [JsonProperty(PropertyName = "token")]
            public string Token { get; set; }

            /// <summary>
            /// 一回払いフラグ
            /// </summary>
            [JsonProperty(PropertyName = "oneshotKessaiFlag")]
            public bool? OneshotKessaiFlag { get; set; }

            /// <summary>
            /// クレジットカード
            /// </summary>
            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }

            /// <summary>
            /// 3Dセキュア認証有無フラグ
            /// </summary>
            [JsonProperty(PropertyName = "threeDSecureForPAFlag")]
            public bool? ThreeDSecureForPAFlag { get; set; }
        }

        public class CreditCard
        {
            /// <summary>
            /// カードブランドタイプ
            /// </summary>
            [JsonProperty(PropertyName = "brandType")]
            public string BrandType { get; set; }

            /// <summary>
            /// トークン符号化プロトコルバージョン
            /// </summary>
            [JsonProperty(PropertyName = "tokenVersion")]
            public string TokenVersion { get; set; }

            /// <summary>
            /// カード番号
            /// </summary>
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }

            /// <summary>
            /// カード有効期限
            /// </summary>
            [JsonProperty(PropertyName = "cardPeriod")]
            public string CardPeriod { get; set; }

            /// <summary>
            /// 取引ID
            /// </summary>
            [JsonProperty(PropertyName = "tdsrTransID")]
            public string TdsrTransID { get; set; }
        }

        /// <summary>
        /// In AddCard, RefundType decides whether the BankAccount argument is kept; it is written
        /// out as the enum member name by StringEnumConverter.
        /// </summary>
        public class RefundInfoContents
        {
            /// <summary>
            /// 払い戻し料金支払い方法区分
            /// </summary>
            [JsonProperty(PropertyName = "refundType")]
            [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public eRefundType? RefundType { get; set; }

            /// <summary>
            /// 払戻手数料
            /// </summary>
            [JsonProperty(PropertyName = "refundFee")]
            public int? RefundFee { get; set; }

            /// <summary>
            /// 払戻額
            /// </summary>
            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
        }

        /// <summary>
        /// Serialized only when the matching contents has RefundType BankAccount; in every other
        /// case AddCard drops it before the card is stored.
        /// </summary>
        public class BankAccount
        {
            /// <summary>
            /// 銀行コード
            /// </summary>
            [JsonProperty(PropertyName = "bankCode")]
            public string BankCode { get; set; }

            /// <summary>
            /// 支店コード
            /// </summary>
            [JsonProperty(PropertyName = "branchCode")]
            public string BranchCode { get; set; }

            /// <summary>
            /// 口座種別コード
            /// </summary>
            [JsonProperty(PropertyName = "accountType")]
            public string AccountType { get; set; }

            /// <summary>
            /// 口座番号
            /// </summary>
            [JsonProperty(PropertyName = "accountNumber")]
            public string AccountNumber { get; set; }

            /// <summary>
            /// 口座名義人漢字氏姓
            /// </summary>
            [JsonProperty(PropertyName = "accountLastName")]
            public string AccountLastName { get; set; }

            /// <summary>
            /// 口座名義人漢字氏名
            /// </summary>
            [JsonProperty(PropertyName = "accountFirstName")]
            public string AccountFirstName { get; set; }
        }
    }
}
