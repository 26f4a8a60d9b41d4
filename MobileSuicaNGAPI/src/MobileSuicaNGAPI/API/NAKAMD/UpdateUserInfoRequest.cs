/*
 * Builds the user-info update request, where the header business type selects what the server
 * updates. Each AddCard_xx helper first writes its business type into Header.BusinessType and then
 * queues one card entry carrying only the group or personal fields that type uses; three of them
 * also set the one-time confirmation code. ToJson writes the API ID and serializes header,
 * cardList and authentication. Because every helper overwrites the header's business type and
 * SetOneTimeCode replaces any earlier code, a request built with several helpers goes out with the
 * last helper's type and the last code set, while the card list keeps every entry.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    public class UpdateUserInfoRequest
    {
        #region Constants

        /// <summary>
        /// Assigned to Header.ApiID inside ToJson, so any value the caller set there beforehand is
        /// replaced.
        /// </summary>
        public const string APIID = "NAKAMD02";

        /// <summary>
        /// Each AddCard_xx helper writes its matching constant; the plain AddCard writes none and
        /// leaves the header's current value in place.
        /// </summary>
        public const string BusinessType_01 = "01";     //  カタカナ姓/カタカナ名/生年月日/性別を更新。
        public const string BusinessType_02 = "02";     //  郵便番号/固定電話番号/メールアドレス/予備メールアドレスを更新。
        public const string BusinessType_03 = "03";     //  パスワードを使⽤モードに設定（解除）する。
        public const string BusinessType_04 = "04";     //  6集積回路取引情報参照サービスに登録する。
        public const string BusinessType_05 = "05";     //  群共通利⽤設定移⾏処理を⾏う。
        public const string BusinessType_11 = "11";     //  群処理。モバイルSuicaカード名称を更新。
        public const string BusinessType_21 = "21";     //  メールアドレス、パスワードを更新（①）。
        public const string BusinessType_22 = "22";     //  新規パスワードを更新。
        public const string BusinessType_23 = "23";     //  メールアドレスの割り当てしていないモバイルSuicaID情報の新規パスワードを更新。
        public const string BusinessType_31 = "31";     //  クレジットカードの期限切れメール配信希望およびモバイルSuica定期券の期限切れメールの
                              // 配信希望を設定する。
        public const string BusinessType_41 = "41";     //  メールアドレスの更新（②）
        public const string BusinessType_42 = "42";     //  メールアドレスの割り当てしていないモバイルSuicaID情報のメールアドレスを更新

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
        /// Entries accumulate across all AddCard calls in call order; nothing in this class clears
        /// the list.
        /// </summary>
        private List<object> _cardList = new List<object>();
        /// <summary>
        /// Null until SetOneTimeCode runs, either directly or through AddCard_02, AddCard_41 or
        /// AddCard_42; while it is null the authentication key is left out of the payload.
        /// </summary>
        private object _authentication = null;

        #endregion

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// </summary>
        //--------------------------------------------------
        public void AddCard(string idm, string cid, Group group, Personal personal)
        {
            // userInfo is always created, and null arguments vanish from the entry through
            // NullValueHandling.Ignore. For example AddCard("A", "C", null, null) becomes
            // {"idm":"A","cid":"C","userInfo":{}}.
            _cardList.Add(new { idm = idm, cid = cid, userInfo = new { group = group, personal = personal } });
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 01
        /// カタカナ姓/カタカナ名/生年月日/性別を更新。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_01(string idm, string cid, Personal personal)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_01;
            // The caller's Personal object is passed through as is, so every field set on it is
            // sent, not only the kana names, birthday and sex.
            AddCard(idm, cid, null, personal);
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 02
        /// 郵便番号/固定電話番号/メールアドレス/予備メールアドレスを更新。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_02(string idm, string cid, string mailAddress, string mailAddress2, string oneTimeCode)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_02;
            // Only the two mail addresses are filled in; zip code and phone number stay null and
            // are therefore absent from the entry.
            AddCard(idm, cid, null, new Personal() { MailAddress = mailAddress, MailAddress2 = mailAddress2 });
            // Also sets payload.authentication.confirmCode.oneTimeCode, replacing any code set
            // earlier on this instance.
            this.SetOneTimeCode(oneTimeCode);
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 03
        /// パスワードを使⽤モードに設定（解除）する。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_03(string idm, string cid)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_03;
            // No group or personal data goes with this type, so the entry is
            // {"idm":...,"cid":...,"userInfo":{}}.
            AddCard(idm, cid, null, null);
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 04
        /// 6集積回路取引情報参照サービスに登録する。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_04(string idm, string cid)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_04;
            // Same entry shape as type 03: identifiers plus an empty userInfo object.
            AddCard(idm, cid, null, null);
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 05
        /// 群共通利⽤設定移⾏処理を⾏う。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_05(string idm, string cid)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_05;
            // Same entry shape as types 03 and 04; only the header business type differs.
            AddCard(idm, cid, null, null);
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 11
        /// 群処理。
        /// モバイルSuicaカード名称を更新。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_11(string idm, string cid, string suicaCardName)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_11;
            // Only the group part is sent, giving userInfo {"group":{"suicaCardName":...}} with no
            // personal object.
            AddCard(idm, cid, new Group() { SuicaCardName = suicaCardName }, null);
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 21
        /// メールアドレス、パスワードを更新（①）。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_21(string idm, string cid, string suicaPasswordBefore, string suicaPasswordAfter)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_21;
            // Both the old and the new password go into personal; a null suicaPasswordBefore is
            // omitted from the JSON.
            AddCard(idm, cid, null, new Personal()
            {
                SuicaPasswordBefore = suicaPasswordBefore,
                SuicaPasswordAfter = suicaPasswordAfter
            });
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 22
        /// 新規パスワードを更新。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_22(string idm, string cid, string suicaPasswordAfter)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_22;
            // Only the new password is sent; suicaPasswordBefore stays null and is omitted.
            AddCard(idm, cid, null, new Personal()
            {
                SuicaPasswordAfter = suicaPasswordAfter
            });
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 23
        /// メールアドレスの割り当てしていないモバイルSuicaID
        /// 情報の新規パスワードを更新。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_23(string mailAddress, string suicaPasswordAfter)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_23;
            // The account is identified by mail address instead of card: idm and cid are null and
            // so are missing from the entry, which serializes as
            // {"userInfo":{"personal":{"mailAddress":...,"suicaPasswordAfter":...}}}.
            AddCard(null, null, null, new Personal()
            {
                MailAddress = mailAddress,
                SuicaPasswordAfter = suicaPasswordAfter
            });
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 31
        /// クレジットカードの期限切れメール配信希望および
        /// モバイルSuica定期券の期限切れメールの配信希望を
        /// 設定する。
        /// </summary>
        //--------------------------------------------------
        public void AddCard_31(string idm, string cid, eHope? creditCardExpiredMail, eHope? passExpiredMail)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_31;
            // Either preference may be null and is then left out; a set value is written by
            // StringEnumConverter as its member name, "hope" or "noHope".
            AddCard(idm, cid, null, new Personal()
            {
                CreditCardExpiredMail = creditCardExpiredMail,
                PassExpiredMail = passExpiredMail,
            });
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 41
        /// メールアドレスの更新（②）
        /// </summary>
        //--------------------------------------------------
        public void AddCard_41(string idm, string cid, string suicaPasswordAfter, string oneTimeCode)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_41;
            // The entry carries the new password but no mail address; the confirmation code
            // follows in the authentication section.
            AddCard(idm, cid, null, new Personal()
            {
                SuicaPasswordAfter = suicaPasswordAfter
            });
            // Replaces any code set earlier on this instance.
            this.SetOneTimeCode(oneTimeCode);
        }

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// Business Type 42
        /// メールアドレスの割り当てしていないモバイルSuicaID
        /// 情報のメールアドレスを更新
        /// （⽣パスワード⽤）を更新
        /// </summary>
        //--------------------------------------------------
        public void AddCard_42(string mailAddress, string suicaPasswordAfter, string oneTimeCode)
        {
            Header.BusinessType = UpdateUserInfoRequest.BusinessType_42;
            // Like AddCard_23 this entry has no idm or cid, and it is identified by mail address.
            AddCard(null, null, null, new Personal()
            {
                MailAddress = mailAddress,
                SuicaPasswordAfter = suicaPasswordAfter,
            });
            // Sets the confirmation code, replacing any earlier one.
            this.SetOneTimeCode(oneTimeCode);
        }

        //--------------------------------------------------
        /// <summary>
        /// 確認コードをセット
        /// </summary>
        //--------------------------------------------------
        public void SetOneTimeCode(string oneTimeCode)
        {
            // Replaces any earlier authentication object, so only the last code set before ToJson
            // is sent. A null code leaves an empty object, serialized as
            // "authentication":{"confirmCode":{}}.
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
            // Header.BusinessType is not touched here; it holds whatever the last helper or the
            // caller set.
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
            /// 予備メールアドレス
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "mailAddress2")]
            public string MailAddress2 { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// 生パスワード使⽤時の
            /// 復元処理⽤のパスワード
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "suicaPasswordBefore")]
            public string SuicaPasswordBefore { get; set; }

            //--------------------------------------------------
            /// <summary>
            /// SuicaパスワードAfter
            /// </summary>
            //--------------------------------------------------
            [JsonProperty(PropertyName = "suicaPasswordAfter")]
            public string SuicaPasswordAfter { get; set; }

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
