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

namespace MobileSuicaNGAPI.API.NAKHEV
{
    /// <summary>
    /// イベント払戻申込処理
    /// </summary>
    public class RequestEventRefundRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKHEV05";

        /// <summary>
        /// 事業者タイプ（イベント専用カード）
        /// </summary>
        public const string BusinessType = "00";
        /// <summary>
        /// 口座区分（1:普通）
        /// </summary>
        public const string AccountType_1 = "1";
        /// <summary>
        /// 口座区分（2:当座）
        /// </summary>
        public const string AccountType_2 = "2";
        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public MobileSuicaNGAPI.API.Common.CommonRequestHeader Header { get; set; } = new MobileSuicaNGAPI.API.Common.CommonRequestHeader();

        /// <summary>
        /// カード情報
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// イベント払戻申込み：対象カードの追加
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">FinAppでのカード管理ID</param>
        /// <param name="contents">払戻内容</param>
        /// <param name="bankAccount">口座情報</param>
        public void AddCard(string idm, string cid, RequestEventRefundRequest.RefundInfoContents contents, RequestEventRefundRequest.BankAccount bankAccount)
        {
            // The bank account is dropped only when the refund type is something other than
            // BankAccount and a non-zero refund amount is given. RefundType BankAccount keeps it,
            // and another type with RefundAmount 500 clears it. Another type with RefundAmount 0
            // or null keeps it. Null contents also keeps it, since the amount then counts as 0.
            if (contents?.RefundType != Constants.eRefundType.BankAccount && (contents?.RefundAmount ?? 0) != 0)
            {
                // Only the local parameter becomes null, and the caller's BankAccount object is
                // not modified. The null makes ToJson leave bankAccount out of refundInfo.
                bankAccount = null;
            }

            // @event escapes the C# keyword so the key is written as "event". contents sits at
            // refundInfo.event.contents, and bankAccount is its sibling at refundInfo.bankAccount.
            // Each call appends one card.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                refundInfo = new
                {
                    @event = new
                    {
                        contents = contents
                    },
                    bankAccount = bankAccount
                }
            });
        }

        /// <summary>
        /// JSONにシリアライズ
        /// </summary>
        public string ToJson()
        {
            // Null members are skipped and names camel-cased. refundType is written as its enum
            // member name by StringEnumConverter, and AccountType is a string, so values such as
            // AccountType_1 ("1") go out quoted.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            // ApiID becomes "NAKHEV05" and BusinessType "00" on every call, replacing whatever the
            // caller set in Header.
            this.Header.ApiID = RequestEventRefundRequest.APIID;
            this.Header.BusinessType = RequestEventRefundRequest.BusinessType;

            // Body shape:
            // {"header":…,"payload":{"cardList":[{"idm","cid","refundInfo":{"event":{"contents":{…}},"bankAccount":{…}}},…]}}.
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
        /// 払戻内容
        /// </summary>
        public class RefundInfoContents
        {
            /// <summary>
            /// 払戻種別
            /// </summary>
            [JsonProperty(PropertyName = "refundType"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Constants.eRefundType? RefundType { get; set; }
            /// <summary>
            /// 払戻手数料
            /// </summary>
            [JsonProperty(PropertyName = "refundFee")]
            public int? RefundFee { get; set; }

            /// <summary>
            /// 払戻指定額
            /// </summary>
            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
        }

        /// <summary>
        /// 口座情報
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
            /// 預金種別
            /// </summary>
            [JsonProperty(PropertyName = "accountType")]
            public string AccountType { get; set; }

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
    /// イベント払戻申込み処理レスポンス
    /// </summary>
    public class RequestEventRefundResponse
    {
        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        /// <summary>
        /// 指定したJSONから変換
        /// </summary>
        public static RequestEventRefundResponse Parse(string json)
        {
            RequestEventRefundResponse response = new RequestEventRefundResponse();
            // JObject.Parse throws when the text is not valid JSON or its root is not an object.
            var jsonObj = JObject.Parse(json);
            if (jsonObj.ContainsKey("header"))
            {
                // Header stays null when the response has no header member.
                response.Header = jsonObj["header"].ToObject<MobileSuicaNGAPI.API.Common.CommonResponseHeader>();
            }

            // CardList remains null without a payload. It is empty when payload.cardList is
            // missing or is not an array.
            if (jsonObj.ContainsKey("payload"))
            {
                List<Card> list = new List<Card>();
                var cardList = jsonObj.SelectToken("payload.cardList");
                if (cardList is JArray arr)
                {
                    foreach (var item in arr)
                    {
                        // Each value is looked up inside the current card, and businessID and
                        // linkageData come from its own icChipAccess object. Absent or JSON-null
                        // strings fall back to "" and an absent businessID to 0, so {"idm":"X"}
                        // yields Card("X", "", 0, "").
                        string idm = item.SelectToken("idm")?.ToObject<string>() ?? "";
                        string cid = item.SelectToken("cid")?.ToObject<string>() ?? "";
                        int businessID = item.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        string linkageData = item.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        // Cards keep the order of the response array.
                        list.Add(new Card(idm, cid, businessID, linkageData));
                    }
                }
                response.CardList = list;
            }

            return response;
        }

        /// <summary>
        /// カード情報
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm
            /// </summary>
            public string IDm { get; }
            /// <summary>
            /// カード管理ID
            /// </summary>
            public string Cid { get; }
            /// <summary>
            /// 事業者ID
            /// </summary>
            public int BusinessID { get; }
            /// <summary>
            /// 降車データ
            /// </summary>
            public string LinkageData { get; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public Card(string idm, string cid, int businessID, string linkageData)
            {
                // The values are set once here and are read-only afterwards.
                this.IDm = idm;
                this.Cid = cid;
                this.BusinessID = businessID;
                this.LinkageData = linkageData;
            }
        }
    }
}
