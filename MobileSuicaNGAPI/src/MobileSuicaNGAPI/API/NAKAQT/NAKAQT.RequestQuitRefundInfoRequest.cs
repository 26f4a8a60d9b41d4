/*
 * Builds the JSON body for the NAKAQT03 request, which sends per-card refund amounts, an optional
 * bank account and values read from the card's IC chip. RefundInfo and IcChipInfo are flat input
 * holders. AddCard copies their members into a nested shape (refundInfo.sf/pass/green,
 * icChipInfo.sf/cen/grn, icChipAccess), and ToJson wraps the collected cards under payload with
 * the header.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    /// <summary>
    /// NAKAQT03
    /// </summary>
    public class RequestQuitRefundInfoRequest
    {
        public const string APIID = "NAKAQT03";

        public const string BusinessType_01 = "01"; // SFを使った購入
        public const string BusinessType_02 = "02"; // SFを使っていない購入

        /// <summary>
        /// Flat input only; AddCard splits each fee-and-amount pair into the sf, pass and green
        /// groups, and this class itself is never serialized.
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
        /// Serialized unchanged inside refundInfo, so its members appear under their JsonProperty
        /// names.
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
        /// Read only by AddCard, which renames SFBalance to sfBalance and spreads the other members
        /// over the cen and grn groups.
        /// </summary>
        public class IcChipInfo
        {
            public int? SFBalance { get; set; }
            public bool? InOut { get; set; }
            public bool? ShinkansenInOut { get; set; }
            public string GreenSaleInfo { get; set; }
            public bool? GreenPunched { get; set; }
        }

        /// <summary>
        /// ヘッダ部
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Grows with each AddCard call and is never reset, so every ToJson call serializes all the
        /// cards added so far, in order.
        /// </summary>
        List<object> _cardList = new List<object>();
        /// <summary>
        /// カード一枚分の払戻情報を追加します
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="transitionTreatFlag"></param>
        /// <param name="refundInfo"></param>
        /// <param name="bankAccount"></param>
        /// <param name="icChipInfo"></param>
        /// <param name="businessID"></param>
        public void AddCard(string idm, string cid, bool? transitionTreatFlag, RefundInfo refundInfo, BankAccount bankAccount, IcChipInfo icChipInfo, int? businessID = 109)
        {
            // The ?. reads allow a null refundInfo or icChipInfo. Each amount then becomes null
            // and is dropped by ToJson, but the enclosing anonymous objects are not null, so the
            // output still carries empty groups such as "sf": {}. A null bankAccount is left out
            // entirely. businessID defaults to 109; passing null leaves icChipAccess as an empty
            // object.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                userInfo = new
                {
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
                    bankAccount = bankAccount,
                },
                icChipInfo = new
                {
                    sf = new
                    {
                        sfBalance = icChipInfo?.SFBalance,
                    },
                    cen = new
                    {
                        inOut = icChipInfo?.InOut,
                        shinkansenInOut = icChipInfo?.ShinkansenInOut,
                    },
                    grn = new
                    {
                        greenSaleInfo = icChipInfo?.GreenSaleInfo,
                        greenPunched = icChipInfo?.GreenPunched,
                    }
                },
                icChipAccess = new
                {
                    businessID = businessID,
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

            // Only ApiID is set here. The header's BusinessType keeps whatever the caller gave it,
            // because ToJson applies neither BusinessType constant itself.
            Header.ApiID = APIID;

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
