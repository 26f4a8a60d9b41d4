using System;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Constants;
using Suica.Model.RegisterCreditCard;
using System.Reactive.Subjects;

namespace Suica.Model.OneShotCreditCard
{
    /// <summary>
    /// ワンショットクレジットカードサービスインターフェース.
    /// </summary>
    public interface IOneShotCreditCardService
    {
        /// <summary>
        /// 処理完了タイミング.
        /// </summary>
        ReplaySubject<bool> IsCompletedOneShot { get; }

        /// <summary>
        /// SFチャージ処理完了タイミング.
        /// </summary>
        ReplaySubject<bool> IsCompletedOneShotSfCharge { get; }

        /// <summary>
        /// ワンショット利用箇所を示す値.
        /// </summary>
        ReplaySubject<OneShotUseCase?> OneShotUseCaseSubject { get; }

        /// <summary>
        /// ワンショット利用箇所を示す値のObservable.
        /// </summary>
        IObservable<OneShotUseCase?> OneShotUseCaseObservable { get; }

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
        /// 入力されたメールアドレス.
        /// </summary>
        ReplaySubject<string> InputMailAddress { get; }

        /// <summary>
        /// 入力された電話番号.
        /// </summary>
        ReplaySubject<string> InputPhoneNumber { get; }

        /// <summary>
        /// 入力されたセキュリティーコード.
        /// </summary>
        ReplaySubject<string> InputSecurityCode { get; }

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
        /// 購入商品の金額.
        /// </summary>
        ReplaySubject<int?> PurchaseGoodsFare { get; }

        /// <summary>
        /// 購入商品の金額 observable.
        /// </summary>
        IObservable<int?> PurchaseGoodsFareObservable { get; }

        /// <summary>
        /// クレジットカードトークン取得.
        /// </summary>
        /// <returns>クレジットカードトークン取得結果.</returns>
        Task<GetAuthInfoForTokenConvResponse> GetAuthInfoForTokenConvAsync();

        /// <summary>
        /// クレジットカード情報チェック（ワンショットクレジットカード用）.
        /// </summary>
        /// <returns>結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckCreditCardAsync();

        /// <summary>
        /// セキュリティーコードチェック.
        /// </summary>
        /// <returns>セキュリティーコードチェック結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckSecurityCodeAsync();

        /// <summary>
        /// ３ｄｓ認証チェック.
        /// </summary>
        /// <returns>３ｄｓ認証チェック結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureAuthenticationPossibleAsync();

        /// <summary>
        /// 取引認証メソッド情報取得.
        /// </summary>
        /// <returns>処理結果.</returns>
        Task<GetMethodUrlResponse> GetMethodUrlAsync();

        /// <summary>
        /// ３ｄｓ認証結果チェック.
        /// </summary>
        /// <returns>認証結果チェック.</returns>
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
        /// 本処理内で保持したデータの初期化.
        /// </summary>
        public void InitCreditCardInfo();
    }

    /// <summary>
    /// ワンショットの利用箇所.
    /// </summary>
    public enum OneShotUseCase
    {
        /// <summary>
        /// 継続定期決済.
        /// </summary>
        ContinuePass,

        /// <summary>
        /// 履歴定期決済.
        /// </summary>
        HistoryPass,

        /// <summary>
        /// 予約定期決済.
        /// </summary>
        ReservationPass,

        /// <summary>
        /// 予約区間変更.
        /// </summary>
        ReservationChangeSectionPass,

        /// <summary>
        /// SFチャージ.
        /// </summary>
        SfCharge,

        /// <summary>
        /// Choudoチャージ.
        /// </summary>
        ChoudoCharge,
    }
}
