/*
 * Builds the request body that registers how a card's balance is repaid. Each card carries a
 * requestKey, a repayment type and, only for bank repayment, the bank account. ToJson writes the
 * fixed API ID and business type into Header and serializes payload.cardList.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Extensions;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.API.NASRRI
{
    public class RequestRepayRegistRequest
    {
        // 固有情報
        // API名
        public const string APIID = "NASRRI02";

        // 業務タイプ
        public const string BusinessType = "00";
        
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds one anonymous object per AddCard call, in call order.
        /// </summary>
        private List<object> _cardList = new List<object>();
        
        /// <summary>
        /// Member order sets the underlying values, bankAccount 0 and none 1. Renaming a member can
        /// change the string that GetName produces for it.
        /// </summary>
        public enum eRepaymentType
        {
            /// <summary>
            /// 銀行口座への返金
            /// </summary>
            bankAccount,
            /// <summary>
            /// 返金しない
            /// </summary>
            none,
        }
        
        /// <summary>
        /// The repayment type decides whether the passed account is used at all. A caller may pass
        /// null for bankAccount when the type is none.
        /// </summary>
        public void AddCard(string idm, string cid, string requestKey, eRepaymentType repaymentType, BankAccount bankAccount)
        {
            // Any type other than bankAccount, which at present means only none, discards the
            // given account so no bank details are sent.
            if (repaymentType != eRepaymentType.bankAccount)
            {
                bankAccount = null;
            }
            
            // When bankAccount is null it is dropped, but the wrapper object stays, so a none
            // entry carries "bankAccountInfo": {}.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                sfRepayInfo = new
                {
                    requestKey = requestKey,
                    repaymentType = repaymentType.GetName(),
                },
                bankAccountInfo = new
                {
                    bankAccount = bankAccount,
                }
            });
        }
        
        /// <summary>
        /// JSON文字列を生成
        /// </summary>
        public string ToJson()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
            };
                
            
            
            // ヘッダ情報を上書き 
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;
            
            // With no cards added, cardList is written as an empty array.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                }
            }, settings);
        }
        
        /// <summary>
        /// Serialized through its JsonProperty names, which take precedence over the camel-case
        /// resolver. A null AccountType or null string field is omitted from the JSON.
        /// </summary>
        public class BankAccount
        {
            /// <summary>
            /// 金融機関コード
            /// </summary>
            [JsonProperty(PropertyName = "bankCode")]
            public string BankCode { get; set; }
            
            /// <summary>
            /// 支店コード
            /// </summary>
            [JsonProperty(PropertyName = "branchCode")]
            public string BranchCode { get; set; }
            
            /// <summary>
            /// 口座種別
            /// </summary>
            [JsonProperty(PropertyName = "accountType")]
            public int? AccountType { get; set; }
            
            /// <summary>
            /// 口座番号
            /// </summary>
            [JsonProperty(PropertyName = "accountNumber")]
            public string AccountNumber { get; set; }
            
            /// <summary>
            /// 口座名義(姓)
            /// </summary>
            [JsonProperty(PropertyName = "accountLastName")]
            public string AccountLastName { get; set; }
            
            /// <summary>
            /// 口座名義(名)
            /// </summary>
            [JsonProperty(PropertyName = "accountFirstName")]
            public string AccountFirstName { get; set; }
        }
    }
}
