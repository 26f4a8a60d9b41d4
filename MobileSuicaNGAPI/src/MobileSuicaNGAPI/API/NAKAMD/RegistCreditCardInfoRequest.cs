/*
 * Builds the credit-card registration request. AddCard wraps each idm/cid pair together with a
 * CreditCard object in a userInfo.creditCard envelope, and ToJson serializes the collected entries
 * as payload.cardList beneath the common header. ToJson sets only the API ID, so the caller picks
 * one of the BusinessType_ constants and assigns it to Header.BusinessType first. The nested
 * CreditCard class declares the exact JSON key for each card field, and fields left unset are
 * omitted from the output.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    public class RegistCreditCardInfoRequest
    {
        #region Constants

        /// <summary>
        /// Overwrites Header.ApiID each time ToJson runs.
        /// </summary>
        public const string APIID = "NAKAMD03";

        /// <summary>
        /// Not applied by this class; assign one to Header.BusinessType before calling ToJson.
        /// </summary>
        public const string BusinessType_01 = "01";     //  新規登録。
        public const string BusinessType_02 = "02";     //  更新。(CID未登録クレジットカードの更新)
        public const string BusinessType_11 = "11";     //  デビットカード払い利⽤停⽌。

        #endregion

        #region Properties

        //--------------------------------------------------
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        //--------------------------------------------------
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        #endregion

        #region Fields

        /// <summary>
        /// Holds anonymous objects, so the shape of every entry is fixed by AddCard. Entries are
        /// serialized in insertion order and duplicates are kept.
        /// </summary>
        private List<object> _cardList = new List<object>();

        #endregion

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// </summary>
        //--------------------------------------------------
        public void AddCard(string idm, string cid, CreditCard creditCard)
        {
            // For example AddCard("A", null, new CreditCard { BrandType = "B" }) serializes as
            // {"idm":"A","userInfo":{"creditCard":{"brandType":"B"}}}: the null cid and every
            // unset card field are dropped by NullValueHandling.Ignore. Passing a null creditCard
            // leaves an empty userInfo object.
            _cardList.Add(new { idm = idm, cid = cid, userInfo = new { creditCard = creditCard } });
        }

        //--------------------------------------------------
        /// <summary>
        /// JSON文字列を取得
        /// </summary>
        //--------------------------------------------------
        public string ToJson()
        {
            //  Jsonの生成設定
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,               //  インデント
                NullValueHandling = NullValueHandling.Ignore,   //  Nullは生成しない
                ContractResolver = new CamelCasePropertyNamesContractResolver(),    //  キャメルケース
            };

            //  Jsonを生成
            this.Header.ApiID = APIID;
            // The CreditCard fields are written exactly as given; this method does no formatting
            // or checking of the card number, period or security code, and the payload has no
            // authentication section.
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                },
            },
            Formatting.Indented,
            settings);
        }

        #region Class: CreditCard

        //--------------------------------------------------
        /// <summary>
        /// クレジットカード情報 
        /// </summary>
        //--------------------------------------------------
        public class CreditCard
        {
            //--------------------------------------------------
            /// <summary>
            /// カードブランド
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "brandType")]
            public string BrandType { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// カード情報バージョン
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "tokenVersion")]
            public string TokenVersion { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// クレジットカード番号
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// 有効期限 yyyyMM
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "cardPeriod")]
            public string CardPeriod { get; set; }
            
            //--------------------------------------------------
            /// <summary>
            /// セキュリティコード
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "securityCode")]
            public string SecurityCode { get; set; }
            
            //--------------------------------------------------
            /// <summary>
            /// カード会員認証確認
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "tdsrTransID")]
            public string TdsrTransID { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// カード名義人 
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "cardholderName")]
            public string CardholderName { get; set; }        
        }
        #endregion
    }
}
