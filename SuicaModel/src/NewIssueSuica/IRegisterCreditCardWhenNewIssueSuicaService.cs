using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Constants;
using Suica.Model.RegisterMembership;
using System;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;
using Suica.Model.RegisterCreditCard;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.Model.NewIssueSuica
{
    /// <summary>
    /// クレジットカード情報登録サービスインターフェース.
    /// </summary>
    public interface IRegisterCreditCardWhenNewIssueSuicaService
    {
        // クレジットカード会社コード.
        /// <summary>
        /// カードブランド種別.
        /// </summary>
        ReplaySubject<string> CardBrandType { get; }

        // トークン作成バージョン.
        /// <summary>
        /// トークンバージョン.
        /// </summary>
        ReplaySubject<string> TokenVersion { get; }

        // ワンタイムパスワード.
        /// <summary>
        /// ワンタイムパスワード.
        /// </summary>
        ReplaySubject<string> TokenizationOneTimePassword { get; }

        // tdsrトランザクションＩＤ.
        /// <summary>
        /// TDSR取引ID.
        /// </summary>
        ReplaySubject<string> TdsrTransID { get; }

        // 第３者提供無効トークン化カードID.
        /// <summary>
        /// 第三者提供無効トークン化カードID.
        /// </summary>
        ReplaySubject<string> TokenedCreditCardNumber { get; }

        /// <summary>
        /// 入力されたカード番号.
        /// </summary>
        ReplaySubject<string> InputCreditCardNumber { get; }

        /// <summary>
        /// 入力されたカード名義人.
        /// </summary>
        ReplaySubject<string> InputCreditHolderName{ get; }

        /// <summary>
        /// 入力されたセキュリティーコード.
        /// </summary>
        ReplaySubject<string> InputSecurityCode { get; }

        /// <summary>
        /// 利用者情報照会処理（新規発行用）で取得したクレジットカードリスト.
        /// </summary>
        ObservableCollection<GetUserInfoDataResponse.CreditCard> CreditCards { get; }

        /// <summary>
        /// カード有効期限.
        /// </summary>
        ReplaySubject<string> CardPeriod { get; }

        /// <summary>
        /// 入力されたカード番号からロジック的に算出したブランド種別.
        /// </summary>
        ReplaySubject<eCreditCardType?> InputCreditCardNetwork { get; }

        /// <summary>
        /// 入力されたカード番号からロジック的に算出したブランド種別 Observable.
        /// </summary>
        IObservable<eCreditCardType?> InputCreditCardNetworkObservable { get; }

        /// <summary>
        /// カード番号妥当性.
        /// </summary>
        IObservable<bool> IsValidCreditCardNumber { get; }

        /// <summary>
        /// クレジットカードトークン取得.
        /// </summary>
        /// <returns>クレジットカードトークン取得結果.</returns>
        Task<GetAuthInfoForTokenConvResponse> GetAuthInfoForTokenConvAsync();

        /// <summary>
        /// クレジットカード情報チェック（新規発行）.
        /// </summary>
        /// <returns>結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckCreditCardAsync();

        /// <summary>
        /// セキュリティコード確認.
        /// </summary>
        /// <returns>チェック結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckSecurityCodeAsync();

        /// <summary>
        /// 登録済クレカ取得.
        /// </summary>
        /// <returns>処理結果.</returns>
        Task<bool> GetRegisteredOtherCreditCards();

        /// <summary>
        /// ３ｄｓ認証可能チェック.
        /// </summary>
        /// <returns>チェック結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureAuthenticationPossibleAsync();

        /// <summary>
        /// 取引認証メソッド情報取得.
        /// </summary>
        /// <param name="mailAddress">メールアドレス.</param>
        /// <param name="phoneNumber">電話番号.</param>
        /// <returns>処理結果.</returns>
        Task<GetMethodUrlResponse> GetMethodUrlAsync(string mailAddress, string phoneNumber);

        /// <summary>
        /// ３ｄｓ認証結果チェック.
        /// </summary>
        /// <returns>チェック結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureResult();

        /// <summary>
        /// クレジットカードのブランドの変更通知オブザーバブル.
        /// </summary>
        IObservable<string> CardBrandTypeObservable { get; }

        /// <summary>
        /// クレジットカードトークンバージョンの変更通知オブザーバブル.
        /// </summary>
        IObservable<string> TokenVersionObservable { get; }

        /// <summary>
        /// クレジットカードのトークン作成後のカード番号の変更通知オブザーバブル.
        /// </summary>
        IObservable<string> TokenedCardNumbereObservable { get; }

        /// <summary>
        /// TDSRトランザクションＩＤの変更通知オブザーバブル.
        /// </summary>
        IObservable<string> TdsrTransIDObservable { get; }

        /// <summary>
        /// クレジットカードのカード番号の変更通知オブザーバブル.
        /// </summary>
        IObservable<string> CardNumberValueObservable { get; }

        /// <summary>
        /// クレジットカードのセキュリティーコードの変更通知オブザーバブル.
        /// </summary>
        IObservable<string> SecurityCodeValueObservable { get; }

        /// <summary>
        /// クレジットカードのカード期間の変更通知オブザーバブル.
        /// </summary>
        IObservable<string> CardPeriodValueObservable { get; }

        /// <summary>
        /// クレジットカードのカード名義人の変更通知オブザーバブル.
        /// </summary>
        IObservable<string> HolderNameValueObservable { get; }

        /// <summary>
        /// SUICA新規発行で使用するクレジットカード情報の取得.
        /// </summary>
        /// <returns>新規発行利用者情報登録処理で使用可能な情報.</returns>
        Task<RegistUserInfoTempProcessRequest.CreditCard> UserInfoCreditCard();

        /// <summary>
        /// 本処理内で保持したデータの初期化.
        /// </summary>
        void InitCreditCardInfo();
    }

    /// <summary>
    /// Suica新規発行の種類.
    /// </summary>
    public enum IssueNewSuicaCardMode
    {
        /// <summary>
        /// マイSUICA.
        /// </summary>
        MySuica,

        /// <summary>
        /// 定期券.
        /// </summary>
        CommuterPass,

        /// <summary>
        /// SUICAカード取込.
        /// </summary>
        ImportCard,
    }
}
