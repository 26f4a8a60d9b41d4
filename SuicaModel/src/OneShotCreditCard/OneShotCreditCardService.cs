/*
 * Keeps the state of a one-shot credit card registration or charge flow in single-value replay
 * subjects, and builds each API request for that flow from the latest values. Callers push card
 * inputs, the fare, the use case and tokenization or 3-D Secure values into the subjects. Each
 * request method awaits the values it needs through the matching Take(1) observable, then reads
 * the current card IDm and CID from the application state service. It fills a card block and sends
 * the request through the web API. Each subject buffers only its last value, so a value must be
 * pushed before the method that reads it is awaited. InitCreditCardInfo sets most subjects back to
 * null or false so a new flow does not see the previous one's values.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.OneShotCreditCard
{
    /// <summary>
    /// ワンショットクレジットカード登録・チャージのサービスを表します。
    /// </summary>
    public class OneShotCreditCardService
        : IOneShotCreditCardService
    {
        /// <summary>
        /// API通信を表します。
        /// </summary>
        private readonly IWebAPI _webAPI;

        /// <summary>
        /// アプリケーション状態サービスを表します。
        /// </summary>
        private readonly IAppStateService _appStateService;

        #region プロパティ

        /// <inheritdoc/>
        public ReplaySubject<bool> IsCompletedOneShot
        { get; } = new ReplaySubject<bool>(1);

        /// <inheritdoc/>
        public ReplaySubject<bool> IsCompletedOneShotSfCharge
        { get; } = new ReplaySubject<bool>(1);

        /// <summary>
        /// ワンショット全体の用途の通知を購読します。
        /// </summary>
        public ReplaySubject<OneShotUseCase?> OneShotUseCaseSubject
        { get; } = new ReplaySubject<OneShotUseCase?>(1);

        /// <inheritdoc/>
        public IObservable<OneShotUseCase?> OneShotUseCaseObservable
            => OneShotUseCaseSubject.Take(1);

        /// <summary>
        /// 認証リクエストに使用するワンタイムパスワードの通知を購読します。
        /// </summary>
        public ReplaySubject<string> TokenizationOneTimePassword
        { get; } = new ReplaySubject<string>(1);

        /// <inheritdoc/>
        public ReplaySubject<string> TdsrTransID
        { get; } = new ReplaySubject<string>(1);

        /// <inheritdoc/>
        public IObservable<string> TdsrTransIDObservable
            => TdsrTransID.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<string> CardBrandType
        { get; private set; } = new ReplaySubject<string>(1);

        /// <inheritdoc/>
        public IObservable<string> CardBrandTypeObservable
            => CardBrandType.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<string> TokenVersion
        { get; } = new ReplaySubject<string>(1);

        /// <inheritdoc/>
        public IObservable<string> TokenVersionObservable
            => TokenVersion.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<string> TokenedCreditCardNumber
        { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// トークン化されたクレジットカード番号の通知を購読します。
        /// </summary>
        public IObservable<string> TokenedCardNumbereObservable
            => TokenedCreditCardNumber.Take(1);


        /// <inheritdoc/>
        public ReplaySubject<string> InputCreditCardNumber
        { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 入力されたクレジットカード番号の通知を購読します。
        /// </summary>
        public IObservable<string> CardNumberValueObservable
            => InputCreditCardNumber.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<string> InputCreditHolderName
        { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 入力されたクレジットカード名義人の通知を購読します。
        /// </summary>
        public IObservable<string> HolderNameValueObservable
            => InputCreditHolderName.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<string> InputMailAddress
         { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// EMailアドレスの通知を購読します。
        /// </summary>
        public IObservable<string> MailAddressValueObservable
            => InputMailAddress.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<string> InputPhoneNumber
         { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 携帯電話番号の通知を購読します。
        /// </summary>
        public IObservable<string> PhoneNumberValueObservable
            => InputPhoneNumber.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<string> InputSecurityCode
        { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 入力されたセキュリティーコードの通知を購読します。
        /// </summary>
        public IObservable<string> SecurityCodeValueObservable
            => InputSecurityCode.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<string> CardPeriod
        { get; private set; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 入力されたクレジットカード有効期限の通知を購読します。
        /// </summary>
        public IObservable<string> CardPeriodValueObservable
            => CardPeriod.Take(1);
        /// <inheritdoc/>
        public ReplaySubject<eCreditCardType?> InputCreditCardNetwork
        { get; private set; } = new ReplaySubject<eCreditCardType?>(1);

        /// <summary>
        /// 入力されたクレジットカードの国際ブランドの通知を購読します。
        /// </summary>
        public IObservable<eCreditCardType?> InputCreditCardNetworkObservable
            => InputCreditCardNetwork.Take(1);

        /// <inheritdoc/>
        public ReplaySubject<int?> PurchaseGoodsFare
        { get; } = new ReplaySubject<int?>(1);

        /// <summary>
        /// 商品金額の通知を購読します。
        /// </summary>
        public IObservable<int?> PurchaseGoodsFareObservable
            => PurchaseGoodsFare.Take(1);


        /// <summary>
        /// クレジットカード番号の正当性を取得する通知を購読します。
        /// </summary>
        public IObservable<bool> IsValidCreditCardNumber
            => InputCreditCardNumber
                .WithLatestFrom(InputCreditCardNetwork, (x, y) => new { Number = x, CardNetwork = y })
                .Select(c => (c.Number?.Length > 0 && c.Number.Length == c.CardNetwork.NumberOfDigits()))
                .StartWith(false)
                .Publish()
                .RefCount();
        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="appStateService">アプリケーション状態サービス</param>
        /// <param name="webAPI">API通信</param>
        public OneShotCreditCardService(IWebAPI webAPI, IAppStateService appStateService)
        {
            // The web API and the application state service are stored before InitCreditCardInfo
            // runs, although the reset itself uses neither of them.
            _webAPI = webAPI;
            _appStateService = appStateService;
            // Seeds most subjects with null or false, so the Take(1) reads in the request methods
            // complete at once instead of waiting. CardBrandType, TokenVersion and
            // InputCreditCardNetwork are not seeded and stay empty until something is pushed into
            // them.
            InitCreditCardInfo();
        }

        /// <inheritdoc/>
        public async Task<GetAuthInfoForTokenConvResponse> GetAuthInfoForTokenConvAsync()
        {
            // Only header fields are set and no subject is awaited, so this call does not depend
            // on any card value having been pushed.
            var request = new GetAuthInfoForTokenConvRequest();
            request.Header.ApiID = "NACMSB11";
            request.Header.BusinessType = "00";

            return await _webAPI.GetAuthInfoForTokenConvAsync(request);
        }

        /// <summary>
        /// Sends a card check built from the brand type, token version, tokenized card number and
        /// expiry. Unlike CheckSecurityCodeAsync, it sends no security code and passes a fifth true
        /// argument to AddCard_OneShot.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckCreditCardAsync()
        {
            var request = new CheckCreditCardInfoDataRequest();
            request.Header.BusinessType = "05";

            // Each await returns the single buffered value of its subject. A null left by
            // InitCreditCardInfo is passed on as null. For brand type and token version, which are
            // never seeded, the await does not finish until a value is pushed.
            string cardBrandType = await CardBrandTypeObservable;
            string tokenVersion = await TokenVersionObservable;
            string tokenedCardNumber = await TokenedCardNumbereObservable;
            string cardPeriod = await CardPeriodValueObservable;

            // The card block holds the tokenized number from TokenedCreditCardNumber, not the raw
            // number from InputCreditCardNumber.
            var creditCard = new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = cardBrandType,
                TokenVersion = tokenVersion,
                CardNumber = tokenedCardNumber,
                CardPeriod = cardPeriod
            };

            // The IDm and CID are read from shared application state after the card fields, so
            // they belong to whichever card is current when this point is reached.
            var suicaCardIdm = await _appStateService
                .CurrentSuicaCardIdmSubject
                .GetValueOrDefault(1500);

            var suicaCardCid = await _appStateService
                .CurrentSuicaCardCidSubject
                .GetValueOrDefault(1500);

            // The card block is attached only after every awaited value has arrived, so a missing
            // value delays the request rather than sending a partial one.
            request.AddCard_OneShot(suicaCardIdm, suicaCardCid, true, creditCard, true);
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// セキュリティ認証のためのOTPをリクエストします。
        /// </summary>
        /// <returns>セキュリティ認証のためのOTP結果。</returns>
        public async Task<CheckCreditCardInfoDataResponse> CheckSecurityCodeAsync()
        {
            // Same flow as CheckCreditCardAsync, but with its own API ID and business type, and
            // with the security code added to the card block.
            var request = new CheckCreditCardInfoDataRequest();
            request.Header.ApiID = "NACMSB12";
            request.Header.BusinessType = "15";
            
            string cardBrandType = await CardBrandTypeObservable;
            string tokenVersion = await TokenVersionObservable;
            string tokenedCardNumber = await TokenedCardNumbereObservable;
            string cardPeriod = await CardPeriodValueObservable;
            // The security code is the one extra value read here. It is null if InitCreditCardInfo
            // ran after the last push to InputSecurityCode.
            string securityCode = await SecurityCodeValueObservable;

            var creditCard = new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = cardBrandType,
                TokenVersion = tokenVersion,
                CardNumber = tokenedCardNumber,
                CardPeriod = cardPeriod,
                SecurityCode = securityCode
            };

            // Despite its name, this variable holds the IDm value, read the same way as in the
            // other methods.
            var suicaCardObservable = await _appStateService
                .CurrentSuicaCardIdmSubject
                .GetValueOrDefault(1500);

            var suicaCardCid = await _appStateService
                .CurrentSuicaCardCidSubject
                .GetValueOrDefault(1500);

            // AddCard_OneShot is called here without the fifth argument that CheckCreditCardAsync
            // passes.
            request.AddCard_OneShot(suicaCardObservable, suicaCardCid, true, creditCard);
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// 3-Dセキュアの認証可否結果を取得します。
        /// </summary>
        /// <returns>3-Dセキュアの認証可否結果。</returns>
        public async Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureAuthenticationPossibleAsync()
        {
            var request = new CheckCreditCardInfoDataRequest();
            request.Header.BusinessType = "35"; // 35 = ワンショット,３Ｄセキュア認証可否結果取得API要求

            string cardBrandType = await CardBrandTypeObservable;
            string tokenVersion = await TokenVersionObservable;
            string tokenedCardNumber = await TokenedCardNumbereObservable;
            string cardPeriod = await CardPeriodValueObservable;
            // The fare is nullable and is passed through as is. It stays null unless a value has
            // been pushed into PurchaseGoodsFare since the last reset.
            int? purchaseGoodsFare = await PurchaseGoodsFareObservable;
            var creditCard = new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = cardBrandType,
                TokenVersion = tokenVersion,
                CardNumber = tokenedCardNumber,
                CardPeriod = cardPeriod,
            };

            var suicaCardIdm = await _appStateService
                .CurrentSuicaCardIdmSubject
                .GetValueOrDefault(1500);

            var suicaCardCid = await _appStateService
                .CurrentSuicaCardCidSubject
                .GetValueOrDefault(1500);

            // The use case is read last and only chooses how the card block is attached. It is
            // null after InitCreditCardInfo until a caller pushes one.
            var oneShotUseCase = await OneShotUseCaseObservable;

            // A null use case adds no card block, so the request is sent with only its header. For
            // SfCharge or ChoudoCharge with a fare of 3000, the transaction type is SfCharge and
            // 3000 follows it directly. Any other use case uses TokenRegistration, passes default
            // in the slot right after the type, and passes 3000 one position later.
            switch (oneShotUseCase)
            {
                case null:
                    break;
                case OneShotUseCase.SfCharge:
                case OneShotUseCase.ChoudoCharge:
                    request.AddCard_SettlementTds(
                        suicaCardIdm,
                        suicaCardCid,
                        true,
                        true,
                        creditCard,
                        (int)RequestTransactionType.SfCharge,
                        purchaseGoodsFare);
                    break;
                default:
                    // The extra default argument moves the fare one parameter later than in the
                    // charge branch, so the same fare reaches a different parameter of
                    // AddCard_SettlementTds.
                    request.AddCard_SettlementTds(
                        suicaCardIdm,
                        suicaCardCid,
                        true,
                        true,
                        creditCard,
                        (int)RequestTransactionType.TokenRegistration,
                        default,
                        purchaseGoodsFare);
                    break;
            }
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// ３Ｄセキュアのメソッド URL 取得要求。
        /// </summary>
        /// <returns>３Ｄセキュアのメソッド URL 取得結果。</returns>
        public async Task<GetMethodUrlResponse> GetMethodUrlAsync()
        {
            // Uses a different request type from the other card methods. Its card block has no
            // token version, but it does carry the holder name, mobile phone number and email
            // address.
            var request = new GetMethodUrlRequest();
            request.Header.BusinessType = "05";

            string cardBrandType = await CardBrandTypeObservable;
            string tokenedCardNumber = await TokenedCardNumbereObservable;
            string cardPeriod = await CardPeriodValueObservable;
            int? purchaseGoodsFare = await PurchaseGoodsFareObservable;
            string holderName = await HolderNameValueObservable;
            string mailAddress = await MailAddressValueObservable;
            // Holder name, email and phone number are seeded with null, so each goes out as null
            // if the caller has not pushed it since the last reset.
            string phoneNumberAddress = await PhoneNumberValueObservable;
            
            var creditCard = new GetMethodUrlRequest.CreditCard
            {
                BrandType = cardBrandType,
                CardNumber = tokenedCardNumber,
                CardPeriod = cardPeriod,
                CardholderName = holderName,
                CardholderMobilePhoneNumber = phoneNumberAddress,
                CardholderEmailAddress = mailAddress,

            };

            // The card IDm and CID are read just as in the other request methods, after all card
            // fields.
            var suicaCardIdm = await _appStateService
               .CurrentSuicaCardIdmSubject
               .GetValueOrDefault(1500);

            var suicaCardCid = await _appStateService
                .CurrentSuicaCardCidSubject
                .GetValueOrDefault(1500);

            var oneShotUseCase = await OneShotUseCaseObservable;

            // The branches mirror CheckThreeDSecureAuthenticationPossibleAsync: null sends no
            // card, and the two charge cases share the SfCharge type. This overload takes no pair
            // of true flags.
            switch (oneShotUseCase)
            {
                case null:
                    break;
                case OneShotUseCase.SfCharge:
                case OneShotUseCase.ChoudoCharge:
                    request.AddCard_SettlementTds(suicaCardIdm, suicaCardCid, creditCard, (int)RequestTransactionType.SfCharge, purchaseGoodsFare);
                    break;
                default:
                    // As in the other registration branches, default fills the slot after the
                    // transaction type and the fare moves one position later.
                    request.AddCard_SettlementTds(suicaCardIdm, suicaCardCid, creditCard, (int)RequestTransactionType.TokenRegistration, default, purchaseGoodsFare);
                    break;
            }
            return await _webAPI.GetMethodUrlAsync(request);
        }

        /// <summary>
        /// ３Ｄセキュア認証結果取得要求。
        /// </summary>
        /// <returns>３Ｄセキュア認証結果取得結果。</returns>
        public async Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureResult()
        {
            // Builds the 3-D Secure result request. It matches the authentication-possible request
            // except for its business type and the transaction ID in the card block.
            var request = new CheckCreditCardInfoDataRequest();
            request.Header.BusinessType = "42";

            string cardBrandType = await CardBrandTypeObservable;
            string tokenVersion = await TokenVersionObservable;
            string tokenedCardNumber = await TokenedCardNumbereObservable;
            string cardPeriod = await CardPeriodValueObservable;
            int? purchaseGoodsFare = await PurchaseGoodsFareObservable;
            // TdsrTransID is seeded with null. If nothing was pushed after the last reset, the
            // request carries a null transaction ID.
            string tdsrTransId = await TdsrTransIDObservable;

            var creditCard = new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = cardBrandType,
                TokenVersion = tokenVersion,
                CardNumber = tokenedCardNumber,
                CardPeriod = cardPeriod,
                TdsrTransID = tdsrTransId,
            };

            var suicaCardIdm = await _appStateService
              .CurrentSuicaCardIdmSubject
              .GetValueOrDefault(1500);

            var suicaCardCid = await _appStateService
                .CurrentSuicaCardCidSubject
                .GetValueOrDefault(1500);

            // Decides which AddCard_SettlementTds arguments are used, with the same three-way
            // split as the other 3-D Secure methods.
            var oneShotUseCase = await OneShotUseCaseObservable;

            switch (oneShotUseCase)
            {
                case null:
                    break;
                case OneShotUseCase.SfCharge:
                case OneShotUseCase.ChoudoCharge:
                    request.AddCard_SettlementTds(
                        suicaCardIdm, 
                        suicaCardCid, 
                        true, 
                        true, 
                        creditCard, 
                        (int)RequestTransactionType.SfCharge, 
                        purchaseGoodsFare);
                    break;
                default:
                    request.AddCard_SettlementTds(
                        suicaCardIdm, 
                        suicaCardCid, 
                        true, 
                        true, 
                        creditCard, 
                        (int)RequestTransactionType.TokenRegistration,
                        default,
                        purchaseGoodsFare);
                    break;
            }

            // The request is sent even when the switch added no card, for example when the use
            // case is null.
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// クレジットカード情報を初期化します。
        /// </summary>
        public void InitCreditCardInfo()
        {
            // OnNext replaces the single buffered value, so later Take(1) reads get null or false.
            // Subscribers already attached to a subject also receive the new value. CardBrandType,
            // TokenVersion and InputCreditCardNetwork are left holding their last values.
            TokenizationOneTimePassword.OnNext(null);
            TdsrTransID.OnNext(null);
            TokenedCreditCardNumber.OnNext(null);
            // Pushing null also makes IsValidCreditCardNumber emit false to current subscribers,
            // once InputCreditCardNetwork has a value. This is because null?.Length > 0 is false,
            // so the length comparison is not reached.
            InputCreditCardNumber.OnNext(null);
            InputSecurityCode.OnNext(null);
            CardPeriod.OnNext(null);
            // The two completion flags are reset to false so that a new flow starts as not
            // completed.
            IsCompletedOneShot.OnNext(false);
            // Resetting the use case to null makes the 3-D Secure methods skip adding a card until
            // a caller sets a use case again.
            OneShotUseCaseSubject.OnNext(null);
            PurchaseGoodsFare.OnNext(null);
            IsCompletedOneShotSfCharge.OnNext(false);
            InputCreditHolderName.OnNext(null);
            InputMailAddress.OnNext(null);
            InputPhoneNumber.OnNext(null);
        }
    }
}
