/*
 * Holds a member's personal details as mutable, nullable fields. Initialize clears every field
 * back to null so the same instance can be reused. ExportPersonal copies part of the fields into
 * the Personal object of a credit card check request.
 */
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Constants;

namespace Suica.Model.MemberShips
{
    /// <summary>
    /// 共通情報
    /// </summary>
    public class PersonalEntity : IPersonalEntity
    {
        /// <summary>
        /// 姓ローマ字
        /// </summary>
        public string? LastName { get; set; }

        /// <summary>
        /// 名ローマ字
        /// </summary>
        public string? FirstName { get; set; }

        /// <summary>
        /// 性別
        /// </summary>
        public eGender? Gender { get; set; }

        /// <summary>
        /// 生年月日
        /// </summary>
        public string? BirthDate { get; set; }

        /// <summary>
        /// 郵便番号
        /// </summary>
        public string? ZipCode { get; set; }

        /// <summary>
        /// 電話番号
        /// </summary>
        public string? PhoneNumber { get; set; }

        /// <summary>
        /// PCメールアドレス
        /// </summary>
        public string? MailAddress { get; set; }

        /// <summary>
        /// モバイルメールアドレス
        /// </summary>
        public string? SubMailAddress { get; set; }

        /// <summary>
        /// Suicaパスワード（変更後）
        /// </summary>
        public string? SuicaPasswordAfter { get; set; }

        /// <summary>
        /// クレジットカード有効期限のメール通知タイミング
        /// </summary>
        public NotifyExpiredMail? CreditCardExpiredMail { get; set; }

        /// <summary>
        /// インスタンス初期化
        /// </summary>
        public void Initialize()
        {
            // All ten properties return to null, including the changed Suica password and the
            // expiry mail timing, so nothing carries over into the next entry.
            LastName = null;
            FirstName = null;
            Gender = null;
            BirthDate = null;
            ZipCode = null;
            PhoneNumber = null;
            MailAddress = null;
            SubMailAddress = null;
            SuicaPasswordAfter = null;
            CreditCardExpiredMail = null;
        }

        /// <summary>
        /// CheckCreditCardInfoDataRequest.Personalプロパティを作成して返す
        /// </summary>
        /// <returns>Personalプロパティ（CheckCreditCardInfoDataRequest内クラス）</returns>
        public CheckCreditCardInfoDataRequest.Personal ExportPersonal()
        {
            // LastName and FirstName are copied into the Kana fields, BirthDate into Birthday, and
            // Gender into Sex. SubMailAddress, SuicaPasswordAfter and CreditCardExpiredMail are
            // not copied into the request.
            var personal = new CheckCreditCardInfoDataRequest.Personal
            {
                LastNameKana = LastName,
                FirstNameKana = FirstName,
                Birthday = BirthDate,
                Sex = Gender,
                ZipCode = ZipCode,
                PhoneNumber = PhoneNumber,
                MailAddress = MailAddress,
            };
            // Each call builds a new Personal object, so changing this entity afterwards does not
            // affect a request already built.
            return personal;
        }
    }
}
