using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Constants;
using Suica.Model.RegisterCreditCard;
using MobileSuicaNGAPI.API.NAKAEN;

namespace Suica.Model.RegisterMembership
{
    /// <summary>
    /// 会員登録時のクレジットカード情報登録サービスインターフェース.
    /// </summary>
    public interface IRegisterCreditCardWhenRegisterMembershipService
    {
        // クレジットカード会社コード.
        /// <summary>
        /// カードブランド種別.
        /// </summary>
        ReplaySubject<string?> CardBrandType { get; }

        // トークン作成バージョン.
        /// <summary>
        /// トークンバージョン.
        /// </summary>
        ReplaySubject<string?> TokenVersion { get; }

        // ワンタイムパスワード.
        /// <summary>
        /// ワンタイムパスワード.
        /// </summary>
        ReplaySubject<string?> TokenizationOneTimePassword { get; }

        // tdsrトランザクションＩＤ.
        /// <summary>
        /// TDSR取引ID.
        /// </summary>
        ReplaySubject<string?> TdsrTransID { get; }

        // 第３者提供無効トークン化カードID.
        /// <summary>
        /// 第三者提供無効トークン化カードID.
        /// </summary>
        ReplaySubject<string?> TokenedCreditCardNumber { get; }

        /// <summary>
        /// 入力されたカード番号.
        /// </summary>
        ReplaySubject<string?> InputCreditCardNumber { get; }

        /// <summary>
        /// 入力されたカード名義人.
        /// </summary>
        ReplaySubject<string?> InputCreditHolderName{ get; }

        /// <summary>
        /// 入力されたセキュリティーコード.
        /// </summary>
        ReplaySubject<string?> InputSecurityCode { get; }

        /// <summary>
        /// カード有効期限.
        /// </summary>
        ReplaySubject<string?> CardPeriod { get; }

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
        ///　クレジットカード情報チェック（会員登録時用）.
        /// </summary>
        /// <param name="personal">個人情報.</param>
        /// <returns>結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckCreditCardWhenRegisterMembershipAsync(CheckCreditCardInfoDataRequest.Personal personal);

        /// <summary>
        /// セキュリティーコード確認.
        /// </summary>
        /// <param name="personal">個人情報.</param>
        /// <returns>確認結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckSecurityCodeWhenRegisterMembershipAsync(CheckCreditCardInfoDataRequest.Personal personal);

        /// <summary>
        /// ３ｄｓ認証可能確認.
        /// </summary>
        /// <param name="personal">個人情報.</param>
        /// <returns>確認結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureAuthenticationPossibleAsync(CheckCreditCardInfoDataRequest.Personal personal);

        /// <summary>
        /// ３ｄｓ認証前取得.
        /// </summary>
        /// <param name="personal">個人情報.</param>
        /// <returns>取得結果.</returns>
        Task<GetMethodUrlResponse> GetMethodUrlAsync(CheckCreditCardInfoDataRequest.Personal personal);

        /// <summary>
        /// ３ｄｓ認証結果確認.
        /// </summary>
        /// <param name="personal">個人情報.</param>
        /// <returns>３ｄｓ認証結果確認.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureResult(CheckCreditCardInfoDataRequest.Personal personal);

        /// <summary>
        /// クレジットカードのブランドの変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> CardBrandTypeObservable { get; }

        /// <summary>
        /// クレジットカードトークンバージョンの変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> TokenVersionObservable { get; }

        /// <summary>
        /// クレジットカードのトークン作成後のカード番号の変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> TokenedCardNumbereObservable { get; }

        /// <summary>
        /// TDSRトランザクションＩＤの変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> TdsrTransIDObservable { get; }

        /// <summary>
        /// クレジットカードのカード番号の変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> CardNumberValueObservable { get; }

        /// <summary>
        /// クレジットカードのカード名義人の変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> HolderNameValueObservable { get; }

        /// <summary>
        /// クレジットカードのセキュリティーコードの変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> SecurityCodeValueObservable { get; }

        /// <summary>
        /// IDmの変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> IdmValueObservable { get; }

        /// <summary>
        /// CIDの変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> CidValueObservable { get; }

        /// <summary>
        /// クレジットカードのカード期間の変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> CardPeriodValueObservable { get; }

        /// <summary>
        /// 新規発行利用者情報登録処理で使用する.
        /// </summary>
        /// <returns>処理に必要なクレジットカード情報.</returns>
        Task<RegistUserInfoTempProcessRequest.CreditCard?> UserInfoCreditCard();

        /// <summary>
        /// 本処理内で保持したデータの初期化.
        /// </summary>
        public void InitCreditCardInfo();
    }
}
