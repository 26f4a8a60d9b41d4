/*
 * Builds the JSON body for the NAKAQT08 request, which uploads per-card refund amounts and an
 * optional bank account together with a user number. AddCard reshapes each RefundInfo into nested
 * sf, pass and green groups and queues the result. ToJson sets this class's API id and its fixed
 * business type on the header, then wraps the queued cards under payload.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    /// <summary>
    /// NAKAQT08 RequestQuitRefundInfoUploadRequest
    /// </summary>
    public class RequestQuitRefundInfoUploadRequest
    {
        public const string APIID = "NAKAQT08";

        public const string BusinessType = "01";

        /// <summary>
        /// Flat input holder read only by AddCard; this class itself never reaches the JSON.
        /// </summary>
        public class RefundInfo
        {
            public int? SfRefundFee { get; set; }
            public int? SfRefundAmount { get; set; }
            public int? PassRefundFee { get; set; }
            public int? PassRefundAmount { get; set; }
            public int? GreenRefundFee { get; set; }
            public int? GreenRefundAmount { get; set; }
        }
        /// <summary>
        /// Embedded unchanged as refundInfo.bankAccount, so its JsonProperty names are the keys
        /// sent.
        /// </summary>
        public class BankAccount
        {
            [JsonProperty(PropertyName = "bankCode")]
            public string BankCode { get; set; }
            [JsonProperty(PropertyName = "branchCode")]
            public string BranchCode { get; set; }
            [JsonProperty(PropertyName = "accountType")]
            public int? AccountType { get; set; }
            [JsonProperty(PropertyName = "accountNumber")]
            public string AccountNumber { get; set; }
            [JsonProperty(PropertyName = "accountLastName")]
            public string AccountLastName { get; set; }
            [JsonProperty(PropertyName = "accountFirstName")]
            public string AccountFirstName { get; set; }
        }

        /// <summary>
        /// ヘッダ部
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Cards are appended in call order and kept for the life of the instance, so repeated
        /// ToJson calls resend all of them.
        /// </summary>
        List<object> _cardList = new List<object>();
        /// <summary>
        /// カード一枚分の払戻情報をリクエストに追加
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="userNumber"></param>
        /// <param name="transitionTreatFlag"></param>
        /// <param name="refundInfo"></param>
        /// <param name="bankAccount"></param>
        public void AddCard(string idm, string cid,
            int userNumber, bool? transitionTreatFlag, RefundInfo refundInfo, BankAccount bankAccount)
        {
            // userNumber is a plain int and is always written, even when it is 0, while a null
            // transitionTreatFlag is dropped. With refundInfo null, every fee and amount is null
            // and ignored, but sf, pass and green still appear as empty objects. A null
            // bankAccount is left out.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                userInfo = new
                {
                    userNumber = userNumber,
                    transitionTreatFlag = transitionTreatFlag
                },
                refundInfo = new
                {
                    sf = new
                    {
                        refundFee = refundInfo?.SfRefundFee,
                        refundAmount = refundInfo?.SfRefundAmount,
                    },
                    pass = new
                    {
                        refundFee = refundInfo?.PassRefundFee,
                        refundAmount = refundInfo?.PassRefundAmount,
                    },
                    green = new
                    {
                        refundFee = refundInfo?.GreenRefundFee,
                        refundAmount = refundInfo?.GreenRefundAmount,
                    },
                    bankAccount = bankAccount
                }
            }); ;
        }

        public string ToJson()
        {
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Both header values are overwritten on every call, so whatever the caller put in
            // ApiID or BusinessType is replaced with NAKAQT08 and 01.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            return JsonConvert.SerializeObject(
                new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray()
                    },
                },
                settings);
        }
    }
}
