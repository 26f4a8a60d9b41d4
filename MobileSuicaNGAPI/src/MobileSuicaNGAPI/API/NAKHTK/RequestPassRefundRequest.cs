/*
 * Builds the JSON body for the NAKHTK06 refund call. AddCard decides whether to keep the bank
 * account details and appends an anonymous card object that holds refundInfo.pass.contents and
 * refundInfo.bankAccount. ToJson then fills ApiID and BusinessType on the header and serializes
 * the header and payload.cardList with camelCase names, indentation and null members left out.
 * Cards have to be added before ToJson is called.
 */
using System.Collections.Generic;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    public class RequestPassRefundRequest
    {
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Anonymous card objects kept in the order AddCard was called; ToJson copies them to an
        /// array on each call.
        /// </summary>
        private List<dynamic> _cardList = new List<dynamic>();

        public const string APIID = "NAKHTK06";
        public const string BusinessType = "07";

        public const string AccountType_1 = "1";  // 普通
        public const string AccountType_2 = "2";  // 当座

        public void AddCard(
            string idm,
            string cid,
            RefundInfoContents contents,
            BankAccount bankAccount)
        {
            // Bank details are dropped only when the refund is not a bank-account refund and the
            // amount is not zero. Traced: RefundType BankAccount keeps them; another type with
            // RefundAmount 500 drops them; another type with RefundAmount 0 or null keeps them;
            // contents null gives an amount of 0 and keeps them.
            if (contents == null ||
                contents.RefundType != eRefundType.BankAccount)
            {
                if ((contents?.RefundAmount ?? 0) != 0)
                {
                    bankAccount = null;
                }
            }

            _cardList.Add(new
            {
                idm = idm,
                cid = cid,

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
        /// Serializes every card added so far without clearing the list, so a second call repeats
        /// the same cards.
        /// </summary>
        public string ToJson()
        {
            var setting = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Both header values are forced on every call, overriding anything the caller set in
            // Header.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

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
        /// RefundType and RefundAmount together decide in AddCard whether the bank account is kept,
        /// as traced there.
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
        /// Kept or cleared by AddCard as traced there; when cleared, it is absent from the JSON
        /// because nulls are ignored.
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
