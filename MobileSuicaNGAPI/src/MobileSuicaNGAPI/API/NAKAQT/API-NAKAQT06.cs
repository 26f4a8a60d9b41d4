/*
 * MobileSuicaNG FinAppAPP API移行時
 *  【レスポンス時にJSON（文字列）→オブジェクトに変換の場合】
 *   Newtonsoft.Json、Newtonsoft.Json.Linq
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAKAQT
{
    /// <summary>
    /// 口座情報入力チェック
    /// </summary>
    public class CheckAccountInputRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKAQT06";

        /// <summary>
        /// 事業者タイプ（都度購入以外を持っているカード）
        /// </summary>
        public const string BusinessType_01 = "01";

        /// <summary>
        /// 事業者タイプ（都度購入を持っているカード）
        /// </summary>
        public const string BusinessType_02 = "02";

        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public MobileSuicaNGAPI.API.Common.CommonRequestHeader Header { get; set; } = new MobileSuicaNGAPI.API.Common.CommonRequestHeader();

        /// <summary>
        /// カード情報
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// 口座情報入力チェック：対象カードの追加
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">FinAppでのカード管理ID</param>
        /// <param name="bankAccount">口座情報</param>
        public void SetBankAccount(string idm, string cid, CheckAccountInputRequest.BankAccount bankAccount)
        {
            // Clearing the list first means the request carries at most one card, so a second
            // SetBankAccount call replaces the earlier card instead of adding to it.
            _cardList.Clear();

            // The account is nested under refundInfo.bankAccount. The BankAccount object is held
            // by reference, so changes made to it after this call but before ToJson still appear
            // in the output.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                refundInfo = new
                {
                    bankAccount = bankAccount
                }
            });
        }

        /// <summary>
        /// JSONにシリアライズ
        /// </summary>
        public string ToJson()
        {
            // Output is indented. Null members, such as an unset AccountType or a null
            // bankAccount, are left out of the JSON instead of being written as null. Camel-casing
            // leaves the already lower-case anonymous names and the attribute names as they are.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // ApiID is overwritten on every call, so any value the caller put there never reaches
            // the JSON. Header.BusinessType is not assigned here and is sent as the caller left
            // it.
            this.Header.ApiID = CheckAccountInputRequest.APIID;

            // The result has the shape
            // {"header":…,"payload":{"cardList":[{"idm","cid","refundInfo":{"bankAccount":{…}}}]}}.
            // If SetBankAccount was never called, cardList is an empty array.
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                }
            }, settings);
        }

        /// <summary>
        /// 口座情報
        /// </summary>
        public class BankAccount
        {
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
            /// 名義（姓）
            /// </summary>
            [JsonProperty(PropertyName = "accountLastName")]
            public string AccountLastName { get; set; }

            /// <summary>
            /// 名義（名）
            /// </summary>
            [JsonProperty(PropertyName = "accountFirstName")]
            public string AccountFirstName { get; set; }

        }
    }

    /// <summary>
    /// 口座情報入力チェックレスポンス
    /// </summary>
    public class CheckAccountInputResponse
    {
        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<BankAccount> BankAccountList { get; set; }

        /// <summary>
        /// 指定したJSONから変換
        /// </summary>
        public static CheckAccountInputResponse Parse(string json)
        {
            CheckAccountInputResponse response = new CheckAccountInputResponse();
            // JObject.Parse throws on malformed JSON or when the root is not an object, so the
            // caller gets an exception rather than an empty response.
            var jsonObj = JObject.Parse(json);
            if (jsonObj.ContainsKey("header"))
            {
                // A missing header member leaves Header null. ToObject uses Newtonsoft's default
                // serializer here, not the camel-case settings used when building requests.
                response.Header = jsonObj["header"].ToObject<MobileSuicaNGAPI.API.Common.CommonResponseHeader>();
            }

            // BankAccountList stays null when payload is absent. It becomes an empty list when
            // payload exists but payload.cardList is missing or is not an array.
            if (jsonObj.ContainsKey("payload"))
            {
                List<BankAccount> list = new List<BankAccount>();
                var cardList = jsonObj.SelectToken("payload.cardList");
                if (cardList is JArray arr)
                {
                    foreach (var item in arr)
                    {
                        // A card without refundInfo.bankAccount still adds a null entry, so index
                        // i of BankAccountList matches index i of cardList. Only the two name
                        // fields are read from each account.
                        BankAccount bankAccount = item.SelectToken("refundInfo.bankAccount")?.ToObject<BankAccount>();
                        list.Add(bankAccount);
                    }
                }
                response.BankAccountList = list;
            }

            return response;
        }

        /// <summary>
        /// 口座情報
        /// </summary>
        public class BankAccount
        {
            /// <summary>
            /// 名義（姓）
            /// </summary>
            [JsonProperty(PropertyName = "accountLastName")]
            public string AccountLastName { get; set; }

            /// <summary>
            /// 名義（名）
            /// </summary>
            [JsonProperty(PropertyName = "accountFirstName")]
            public string AccountFirstName { get; set; }
        }
    }
}
