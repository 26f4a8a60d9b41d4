/*
 * Builds the upgrade request. AddCard queues idm/cid pairs, each with a Personal object under
 * userInfo.personal, and SetOneTimeCode attaches a confirmation code under
 * authentication.confirmCode. ToJson writes both the fixed API ID and the fixed business type into
 * Header before serializing, so neither can be chosen by the caller. The nested Personal class
 * lists the fields that can be sent, and any left unset are omitted from the output.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    public class UpgradeUserInfoRequest
    {
        #region Constants

        /// <summary>
        /// Copied into Header.ApiID on every ToJson call.
        /// </summary>
        public const string APIID = "NAKAMD06";     //  アップグレード処理。
        /// <summary>
        /// ToJson forces this value over any business type the caller set on Header.
        /// </summary>
        public const string BusinessType = "00";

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
        /// Entries keep call order and duplicates; with no AddCard calls the payload carries an
        /// empty cardList array.
        /// </summary>
        private List<object> _cardList = new List<object>();
        /// <summary>
        /// Null until SetOneTimeCode runs; while it is null the authentication key is omitted.
        /// </summary>
        private object _authentication = null;

        #endregion

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// </summary>
        //--------------------------------------------------
        public void AddCard(string idm, string cid, Personal personal)
        {
            // A null personal leaves an empty userInfo object. For example AddCard("A", "C", new
            // Personal { MailAddress = "m" }) becomes
            // {"idm":"A","cid":"C","userInfo":{"personal":{"mailAddress":"m"}}}.
            _cardList.Add(new { idm = idm, cid = cid, userInfo = new { personal = personal } });
        }

        //--------------------------------------------------
        /// <summary>
        /// 確認コードをセット
        /// </summary>
        //--------------------------------------------------
        public void SetOneTimeCode(string oneTimeCode)
        {
            // Replaces any earlier code; a null code serializes as "confirmCode":{}.
            this._authentication = new
            {
                confirmCode = new
                {
                    oneTimeCode = oneTimeCode
                }
            };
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
            // Overwrites any business type the caller set, so the header always carries this
            // class's constant.
            this.Header.BusinessType = BusinessType;
            // Produces {"header":...,"payload":{"cardList":[...],"authentication":{...}}}, with
            // authentication absent when no code was set.
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                    authentication = _authentication,
                },
            },
            Formatting.Indented,
            settings);
        }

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
            /// 生年月日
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
            /// モバイルSuicaパスワード
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "suicaPasswordAfter")]
            public string SuicaPasswordAfter { get; set; }
        }

        #endregion
    }
}
