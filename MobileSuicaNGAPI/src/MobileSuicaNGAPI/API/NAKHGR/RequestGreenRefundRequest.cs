/*
 * Builds the NAKHGR10 green ticket cancellation request. AddCard wraps each card's refund details,
 * optional bank account and IC chip ticket data into a nested anonymous object. ToJson stamps the
 * API ID and business type onto the header before serializing everything with nulls left out. The
 * nested RefundInfo, BankAccount and GreenCarTicket classes carry their own JsonProperty names and
 * are filled in by the caller.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// 取消-グリーン券取消 Request
    /// </summary>
    public class RequestGreenRefundRequest
    {
        public const string APIID = "NAKHGR10";
        public const string BusinessType = "00";
        /// <summary>
        /// These values are meant for BankAccount.AccountType; nothing in this class checks that
        /// AccountType actually holds one of them.
        /// </summary>
        public const int AccountType_1 = 1; // 1:普通
        public const int AccountType_2 = 2; // 2:当座

        #region プロパティ
        /// <summary>
        /// 共通ヘッダ部
        /// </summary>
        public CommonRequestHeader Header { get; set; }= new CommonRequestHeader();

        /// <summary>
        /// Holds one anonymous object per AddCard call, in call order, with no duplicate check.
        /// </summary>
        private List<object> _cardList = new List<object>();

        #endregion

        #region メソッド
        /// <summary>
        /// カード実証情報取得
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="refundInfo"></param>
        /// <param name="bankAccount"></param>
        /// <param name="greenCarTicket"></param>
        public void AddCard(string idm, string cid, RefundInfo refundInfo, BankAccount bankAccount, GreenCarTicket greenCarTicket)
        {
            // A null refundInfo also counts as "not bank", so the bank account is dropped unless
            // the refund type is explicitly BankAccount.
            if (refundInfo?.RefundType != eRefundType.BankAccount)
            {
                // 「払戻方法」が「1:銀行」以外の場合は、指定不可
                bankAccount = null;
            }

            // The resulting entry has idm, cid, a refund object with payment.refundInfo and
            // bankAccount, and a physicalCard object whose icChipAccess holds the green ticket.
            // Because ToJson drops nulls, a cleared bankAccount simply disappears from refund. For
            // example, a refundInfo with a RefundType other than BankAccount, passed with a filled
            // bankAccount, produces a refund holding only payment. A null greenCarTicket leaves
            // physicalCard as an empty object.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                refund = new
                {
                    payment = new
                    {
                        refundInfo = refundInfo
                    },
                    bankAccount = bankAccount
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
            // The output is indented, null values are left out and names are camel-cased.
            // RefundType is written as its enum name text rather than a number, through the
            // StringEnumConverter on that property. Nullable members such as RefundFee,
            // AccountType or Punched are left out when unset.
            var jsonSetting = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // This overwrites any values the caller put in these header fields, each time ToJson
            // runs.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            // cardList is a snapshot taken now; cards added after this call appear only in a later
            // ToJson result.
            return JsonConvert.SerializeObject(
                new
                {
                    header = Header
                ,
                    payload = new
                    {
                        cardList = _cardList.ToArray()
                    }
                }, jsonSetting);
        }

        #endregion

        #region サブデータ
        /// <summary>
        /// 払戻情報
        /// </summary>
        public class RefundInfo
        {
            #region プロパティ
            /// <summary>
            /// 払戻方法
            /// </summary>
            [JsonProperty(PropertyName = "refundType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eRefundType RefundType { get; set; }
            /// <summary>
            /// 払戻手数料
            /// </summary>
            [JsonProperty(PropertyName = "refundFee")]
            public int? RefundFee { get; set; }
            /// <summary>
            /// 払戻金額
            /// </summary>
            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
            #endregion
        }

        /// <summary>
        /// 銀行口座情報
        /// </summary>
        public class BankAccount
        {
            #region プロパティ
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
            /// 預金種別
            /// </summary>
            [JsonProperty(PropertyName = "accountType")]
            public int? AccountType { get; set; }
            /// <summary>
            /// 口座番号
            /// </summary>
            [JsonProperty(PropertyName = "accountNumber")]
            public string AccountNumber { get; set; }
            /// <summary>
            /// 口座名義（姓）
            /// </summary>
            [JsonProperty(PropertyName = "accountLastName")]
            public string AccountLastName { get; set; }
            /// <summary>
            /// 口座名義（名）
            /// </summary>
            [JsonProperty(PropertyName = "accountFirstName")]
            public string AccountFirstName { get; set; }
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
