using System;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Constants;

namespace Suica.Model.RegisterCreditCard
{
    /// <summary>
    /// クレジットカード情報登録サービスインターフェース.
    /// </summary>
    public interface IRegisterCreditCardService
    {
        // トークン化ワンタイムパスワード.
        /// <summary>
        /// ワンタイムパスワード.
        /// </summary>
        ReplaySubject<string> TokenizationOneTimePassword { get; }

        // tdsrトランザクションＩＤ.
        /// <summary>
        /// TDSR取引ID.
        /// </summary>
        ReplaySubject<string?> TdsrTransID { get; }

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
        /// オートチャージ設定案内画面に進んだかどうか.
        /// </summary>
        ReplaySubject<bool> AutoChargeSettingNotice { get; }

        /// <summary>
        /// オートチャージ再設定案内画面に進んだかどうか.
        /// </summary>
        ReplaySubject<bool> AutoChargeReSettingNotice { get; }

        /// <summary>
        /// 登録済みのクレジットカード情報.
        /// </summary>
        IObservable<GetUserInfoDataResponse.CreditCard?> RegisteredCreditCard { get; }

        /// <summary>
        /// その他の登録済みクレジットカード.
        /// </summary>
        ObservableCollection<GetUserInfoDataResponse.OtherCreditCard> OtherCreditCards { get; }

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
        /// クレジットカード情報チェック（チャージ用）.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <param name="selectable">ビジネスタイプ選択可能.</param>
        /// <returns>結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckCreditCardWhenChargeAsync(string? idm, string? cid, IBusinessTypeSelectable selectable);

        /// <summary>
        /// セキュリティーコードチェック（チャージ用）.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <param name="selectable">ビジネスタイプ選択可能.</param>
        /// <returns>判定結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckSecurityCodeWhenChargeAsync(string? idm, string? cid, IBusinessTypeSelectable selectable);

        /// <summary>
        /// 変更情報チェック.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <param name="businessType">業務種別.</param>
        /// <returns>結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckChangingAsync(string? idm, string? cid, string businessType);

        /// <summary>
        /// クレジットカード情報登録（共通）.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <param name="isDiversionRegister">転用登録フラグ.</param>
        /// <param name="creditCard">クレジットカード関係情報.</param>
        /// <returns>結果.</returns>
        Task<RegistCreditCardInfoResponse> RegisterCreditCardAsync(string? idm, string? cid, bool isDiversionRegister, RegistCreditCardInfoRequest.CreditCard? creditCard = null);

        /// <summary>
        /// クレジットカード削除.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <returns>結果.</returns>
        Task<bool> DeleteCreditCardAsync(string? idm, string? cid);

        /// <summary>
        /// 登録情報照会.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <returns>クレカ情報取得結果.</returns>
        Task<GetUserInfoDataResponse> GetRegisteredCreditCards(string? idm, string? cid);

        // ３ｄｓ認証判定.
        /// <summary>
        /// ３ｄｓ認証可能チェック.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <param name="selectable">ビジネスタイプ選択可能.</param>
        /// <returns>判定結果.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureAuthenticationPossibleAsync(string? idm, string? cid, IBusinessTypeSelectable selectable);

        // クレジットカード３Ｄｓ認証前取得.
        /// <summary>
        /// 取引認証メソッド情報取得.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <param name="mailAddress">メールアドレス.</param>
        /// <param name="phoneNumber">電話番号.</param>
        /// <returns>処理結果.</returns>
        Task<GetMethodUrlResponse> GetMethodUrlAsync(string? idm, string? cid, string mailAddress, string phoneNumber);

        // クレジットカード３Ｄｓ認証後結果確認メソッド
        /// <summary>
        /// ３ｄｓ認証結果チェック.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <returns>認証結果チェック.</returns>
        Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureResult(string? idm, string? cid);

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
        /// クレジットカードのセキュリティーコードの変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> SecurityCodeValueObservable { get; }

        /// <summary>
        /// クレジットカードのカード期間の変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> CardPeriodValueObservable { get; }

        /// <summary>
        /// クレジットカードのカード名義人の変更通知オブザーバブル.
        /// </summary>
        IObservable<string?> HolderNameValueObservable { get; }

        /// <summary>
        /// 本処理内で保持したデータの初期化.
        /// </summary>
        public void InitCreditCardInfo();
    }
}
