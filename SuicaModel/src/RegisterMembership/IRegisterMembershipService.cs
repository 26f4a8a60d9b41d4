/*
 * Declares the membership-registration facade. Entered values live in subjects that screens push
 * into and read back, and the Task-returning methods carry out the server exchanges, reporting
 * success as a bool. Most input subjects are BehaviorSubjects, so each holds a current value that
 * a new subscriber receives at once. The interface enforces no order between the calls; what each
 * call needs set beforehand is left to the implementation.
 */
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using System.Reactive.Subjects;

namespace Suica.Model.RegisterMembership
{
    /// <summary>
    /// 会員登録の基幹情報送受信サービスの外部公開用ファサードインターフェース
    /// </summary>
    public interface IRegisterMembershipService
    {
        /// <summary>
        /// 入力されたメールアドレス
        /// </summary>
        BehaviorSubject<string> MailAddress { get; }
        /// <summary>
        /// Jreidから返却されたメールアドレスのエラー
        /// </summary>
        WebApiWarningException EvdenexMailAddressError { get; set; }
        /// <summary>
        /// A nullable int, so null can stand for having no number. It is get-only here, so callers
        /// cannot assign it through this interface.
        /// </summary>
        int? UserNumberTemp { get; }
        /// <summary>
        /// 入力された名
        /// </summary>
        BehaviorSubject<string> LastName { get; }
        /// <summary>
        /// 入力された苗字
        /// </summary>
        BehaviorSubject<string> FirstName { get; }

        /// <summary>
        /// A settable flag with no default fixed by the interface; any caller holding the service
        /// can change it.
        /// </summary>
        bool IsSuicaCardImported { get; set; }


        /// <summary>
        /// パスワード入力
        /// </summary>
        BehaviorSubject<string> SuicaPasswordAfter { get; }
        /// <summary>
        /// 誕生日の入力値
        /// </summary>
        BehaviorSubject<string> InputBirthDay { get; }
        /// <summary>
        /// 誕生日（年）
        /// </summary>
        BehaviorSubject<int?> BirthYear { get; }
        /// <summary>
        /// 誕生日（月）
        /// </summary>
        BehaviorSubject<int?> BirthMonth { get; }
        /// <summary>
        /// 誕生日（日）
        /// </summary>
        BehaviorSubject<int?> BirthDay { get; }
        /// <summary>
        /// 性別
        /// </summary>
        BehaviorSubject<eGender?> Gender { get; }
        /// <summary>
        /// 郵便番号
        /// </summary>
        BehaviorSubject<string> ZipCode { get; }

        /// <summary>
        /// ケータイ電話番号
        /// </summary>
        BehaviorSubject<string> CellphoneNumber { get; }


        /// <summary>
        /// Unlike the BehaviorSubject inputs, this ReplaySubject has no initial value, so
        /// subscribers receive nothing until a value is pushed.
        /// </summary>
        ReplaySubject<string> MaskedMailAddress { get; }

        /// <summary>
        /// 認証後に送られてくるセッションデータ
        /// </summary>
        string EvdenexSession { get; set; }

        /// <summary>
        /// 性別が入力されているかどうか
        /// </summary>
        IObservable<bool> IsGenderInput { get; }

        /// <summary>
        /// A read-only stream of the Card type nested in the NAIQCI card-info response; consumers
        /// can only subscribe, not push.
        /// </summary>
        IObservable<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card> ImportedCard { get; }


        /// <summary>
        /// The four Task&lt;bool&gt; calls report only success or failure; any detail has to come
        /// through exceptions or through shared properties such as EvdenexMailAddressError.
        /// </summary>
        Task<bool> GetAuthenticationCodeObservable();
        Task<bool> CheckAuthenticationCodeObservable(string confirmCode);
        /// <summary>
        /// suicaExpiredDate is nullable, so a caller can pass no date; creditCard is the CreditCard
        /// type nested in the registration request.
        /// </summary>
        Task<bool> RegisterUserInfoObservable(RegistUserInfoTempProcessRequest.CreditCard creditCard, string suicaNumber, DateTime? suicaExpiredDate);
        Task<bool> LoginObservable();
        /// <summary>
        /// Returns a plain Task with no value, so its outcome can surface only through shared state
        /// such as EvdenexSession, or through an exception.
        /// </summary>
        Task GetEvdenexMemberInfo(string state);

    }

}
