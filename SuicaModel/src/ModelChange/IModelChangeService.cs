using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.API.NAVAMC;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Suica.Model.ModelChange
{
    /// <summary>
    /// The input fields are BehaviorSubjects, so each always has a current value that a new
    /// subscriber gets at once. BusinessType and LatestImportedCardCid have setters, so the subject
    /// instance itself can be replaced, and existing subscriptions stay on the old one.
    /// ImportedCardList is a plain List and raises no change notification.
    /// </summary>
    public interface IModelChangeService
    {
        /// <summary>
        /// アカウントのメールアドレス
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> AccountMailAddress { get; }

        /// <summary>
        /// アカウントのパスワード
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> AccountPassword { get; }

        /// <summary>
        /// メールアドレス
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> MailAddress { get; }

        /// <summary>
        /// メールアドレスマスク
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> MaskedMailAddress { get; }

        /// <summary>
        /// 取込Suica名
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> FirstName { get; }

        /// <summary>
        /// 取込Suica名
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> LastName { get; }

        /// <summary>
        /// The birthday is held both as one string and as three nullable parts. Nothing in this
        /// interface keeps them in step.
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> InputBirthDay { get; }

        /// <summary>
        /// Nullable parts: null is distinct from 0.
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<int?> BirthYear { get; }

        /// <summary>
        /// Month and day are separate, so impossible dates such as month 2 and day 31 can be held
        /// until they are validated.
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<int?> BirthMonth { get; }

        System.Reactive.Subjects.BehaviorSubject<int?> BirthDay { get; }

        /// <summary>
        /// 確認コード
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> ConfirmCode { get; }

        /// <summary>
        ///サービスの種類
        ///Suica_SmartPhoneService   Suicaスマートフォンサービス
        ///Suica_PremiumMemberService  Suica PREMIUM会員
        ///SuicaChargeRegister   Suicaチャージ会員
        ///それ以外  Suica会員モバイル
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> BusinessType { get; set; }

        System.Reactive.Subjects.BehaviorSubject<string> LatestImportedCardCid { get; set; }

        /// <summary>
        /// メールアドレス変更後の仮メールアドレス
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> SuicaPasswordAfter { get; }

        /// <summary>
        /// 取込可能な取込元Suica一覧
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyObservableCollection<GetBeforeChgCardInfoResponse.Card> ImportableCardList { get; }

        /// <summary>
        /// 取り込んだ取込元一覧
        /// </summary>
        System.Collections.Generic.List<GetBeforeChgCardInfoResponse.Card> ImportedCardList { get; }


        void initializeChangeMailAddress();


        /// <summary>
        /// 確認コードをメールアドレス宛に送る？
        /// </summary>
        /// <returns>The authentication code.</returns>
        Task<bool> GetAuthenticationCodeObservable();

        /// <summary>
        /// 確認コードが正しいか確認する
        /// </summary>
        /// <returns>登録できたかどうか</returns>
        /// <param name="confirmCode">Confirm code.</param>
        Task<bool> CheckAuthenticationCodeObservable(string confirmCode);


        /// <returns>登録できたかどうか</returns>
        /// <param name="password">Password.</param>
        Task<bool> UpdatePasswordObservable(string password);


        /// <summary>
        /// 会員メニューログイン
        /// </summary>
        /// <returns>The login observable.</returns>
        /// <param name="mailAddress">Mail address.</param>
        /// <param name="password">Password.</param>
        Task<LoginResponse> ModelChangeLoginAsync(string mailAddress, string password);


        /// <summary>
        /// 取込可能なSuicaを取得します。
        /// </summary>
        /// <returns>The importable suica observable.</returns>
        Task<bool> GetImportableSuicaObservable();

        /// <summary>
        /// 取込可能なSuicaのSuicaカード情報を取得する。
        /// </summary>
        Task<bool> ImportSuicaObservable(GetBeforeChgCardInfoResponse.Card suica);

        /// <summary>
        /// 新会員でログインJREID
        /// </summary>
        /// <returns>The login observable.</returns>
        Task<LoginResponse> ModelChangeEvdenexLoginAsync(string oneTimeKey, string guid);

        void TempStoreAccessToken();
    }

}
