/*
 * Reads the user-info response into the common header and a list of Card objects, each carrying
 * nested group, personal, status, credit-card and other-credit-card data. Parse takes the header
 * directly and walks payload.cardList one element at a time, letting Json.NET bind each element
 * through the JsonProperty names declared on the nested classes. The nested classes only hold data
 * and every member is a reference or nullable type, so a key absent from the response leaves its
 * property null, which lets callers tell "not returned" apart from false or an empty string.
 * Enum-valued members are read through converters attached to each property.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    /// <summary>
    /// Result object returned by Parse. Header is null when the response has no header key, and
    /// CardList is null when it has no payload key. Nested values are kept as the server sends
    /// them: Personal.Birthday, CreditCard.CardNumber and CreditCard.CardPeriod stay raw strings
    /// and are not parsed or checked here.
    /// </summary>
    public class GetUserInfoDataResponse
    {
        #region Properties

        //--------------------------------------------------
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        //--------------------------------------------------
        public CommonResponseHeader Header { get; set; }

        //--------------------------------------------------
        /// <summary>
        /// カード一覧
        /// </summary>
        //--------------------------------------------------
        public List<Card> CardList { get; set; }

        #endregion

        #region Constructor

        #endregion

        //--------------------------------------------------
        //--------------------------------------------------
        public static GetUserInfoDataResponse Parse(string json)
        {
            // Starts with both properties null; only the sections present in the JSON are filled
            // in.
            var ret = new GetUserInfoDataResponse();
            // Throws a JsonReaderException for text that is not a JSON object, before any property
            // is set.
            var jo = JObject.Parse(json);

            //  ヘッダ情報
            if (jo.ContainsKey("header"))
                ret.Header = jo["header"].ToObject<CommonResponseHeader>();

            //  ペイロード情報
            if (jo.ContainsKey("payload"))
            {
                // The list is created as soon as a payload exists. A payload without a usable
                // cardList therefore yields an empty list rather than null: {"payload":{}} gives
                // CardList.Count == 0, while a response with no payload key leaves CardList null.
                var cardList = new List<Card>();
                // SelectToken returns null when cardList is missing, and returns a JValue rather
                // than a JArray when cardList holds JSON null or a scalar.
                var jtCardList = jo.SelectToken("payload.cardList");
                // This type test covers a missing key, a JSON null and a non-array value alike; in
                // each case the loop is skipped and the list stays empty.
                if (jtCardList is JArray)
                {
                    // Elements are visited in document order, so CardList keeps the server's
                    // ordering and any duplicate cards.
                    foreach (JToken jt in (jtCardList as JArray))
                    {
                        // ToObject binds each element by the JsonProperty names on Card, UserInfo
                        // and the other nested classes, and ignores keys those classes do not
                        // declare. The eHope members and CreditCard.CardType go through
                        // StringEnumConverter, which matches the JSON string to an enum member
                        // name, such as "hope" or "noHope"; Sex goes through
                        // Converters.GenderConverter. The status flags are bool?, so a flag the
                        // server omits stays null instead of reading as false. A value the
                        // converters cannot read makes ToObject throw, and the whole Parse call
                        // fails.
                        cardList.Add(jt.ToObject<Card>());
                    }
                }
                // Assigned even when empty, so CardList is non-null whenever a payload key was
                // present.
                ret.CardList = cardList;
            }

            // Header and CardList are filled independently; a response with a payload but no
            // header returns cards with Header null.
            return ret;
        }

        #region Class: Card

        //--------------------------------------------------
        /// <summary>
        /// カード情報 
        /// </summary>
        //--------------------------------------------------
        public class Card
        {
            //--------------------------------------------------
            /// <summary>
            /// IDm
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// CID
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// ユーザ情報 
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "userInfo")]
            public UserInfo UserInfo { get; set; }
        }

        #endregion

        #region Class: UserInfo

        //--------------------------------------------------
        /// <summary>
        /// ユーザ情報 
        /// </summary>
        //--------------------------------------------------
        public class UserInfo
        {
            //--------------------------------------------------
            /// <summary>
            /// 群情報
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "group")]
            public Group Group { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// 個人情報
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "personal")]
            public Personal Personal { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// ステータス情報
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "status")]
            public Status Status { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// クレジットカード情報
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// その他クレジット情報
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "otherCreditCardList")]
            public List<OtherCreditCard> OtherCreditCardList { get; set; }
        }

        #endregion

        #region Class: Group

        //--------------------------------------------------
        /// <summary>
        /// 群情報 
        /// </summary>
        //--------------------------------------------------
        public class Group
        {
            //--------------------------------------------------
            /// <summary>
            /// モバイルSuicaカード名称
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "suicaCardName")]
            public string SuicaCardName { get; set; }
        }

        #endregion

        #region Class: Personal

        //--------------------------------------------------
        /// <summary>
        /// 個人情報 
        /// </summary>
        //--------------------------------------------------
        public class Personal
        {
            //--------------------------------------------------
            /// <summary>
            /// カタカナ姓
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// カタカナ名
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// 生年月日: yyyyMMdd
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "birthday")]
            public string Birthday { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// 性別 
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "sex")]
            [JsonConverter(typeof(Converters.GenderConverter))]
            public eGender? Sex { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// 郵便番号
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "zipCode")]
            public string ZipCode { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// 固定電話番号
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "phoneNumber")]
            public string PhoneNumber { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// メールアドレス
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "mailAddress")]
            public string MailAddress { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// 予備メールアドレス
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "mailAddress2")]
            public string MailAddress2 { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// クレジットカードの期限切れメール配信希望
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "creditCardExpiredMail")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eHope? CreditCardExpiredMail { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// モバイル Suica定期券の期限切れメールの
            /// 配信希望
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "passExpiredMail")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eHope? PassExpiredMail { get; set; }
        }

        #endregion

        #region Class: Status

        //--------------------------------------------------
        /// <summary>
        /// ステータス情報 
        /// </summary>
        //--------------------------------------------------
        public class Status
        {
            //--------------------------------------------------
            /// <summary>
            /// 利⽤明細開⽰設定
            /// false : 利⽤明細開⽰未設定
            /// true  : 利⽤明細開⽰設定済
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "generalInfoPermit")]
            public bool? GeneralInfoPermit { get; set; }
            
            //--------------------------------------------------
            /// <summary>
            /// エクスプレスカード表⽰設定
            /// false : エクスプレスカード表⽰未設定
            /// true  : エクスプレスカード表⽰設定済
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "viewExpressStatus")]
            public bool? ViewExpressStatus { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// オートチャージ（突然抜け対策）の状態
            /// false : オートチャージ（突然抜け対策）
            ///         利⽤停⽌
            /// true  : オートチャージ（突然抜け対策）
            ///         利⽤可
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "autoChargeStatus")]
            public bool? AutoChargeStatus { get; set; }


        }

        #endregion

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
            /// クレジットカード表示パターン
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "cardType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eCreditCardType? CardType { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// カード情報バージョン
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "tokenVersion")]
            public string TokenVersion { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// クレジットカードのカード番号下四桁
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
            
            //--------------------------------------------------
            /// <summary>
            /// 有効期限 
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "cardPeriod")]
            public string CardPeriod { get; set; }
        }

        #endregion

        #region Class: OtherCreditCard

        //--------------------------------------------------
        /// <summary>
        /// その他クレジットカード情報 
        /// </summary>
        //--------------------------------------------------
        public class OtherCreditCard
        {
            //--------------------------------------------------
            /// <summary>
            /// その他クレジットカードのモバイルSuicaカード
            /// 名称
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "cardSuicaCardName")]
            public string CardSuicaCardName { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// その他クレジットカード情報
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName ="creditCard")]
            public CreditCard CreditCard { get; set; }
        }

        #endregion

        #region Enums

        //--------------------------------------------------
        /// <summary>
        /// 希望/希望しない
        /// </summary>
        //--------------------------------------------------
        public enum eHope { hope, noHope }

        #endregion
    }
}
