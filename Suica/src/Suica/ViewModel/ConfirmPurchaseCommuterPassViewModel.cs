/*
 * Drives the confirmation screen for buying a commuter pass, with three ways to pay: a registered
 * credit card checked by 3-D Secure, a Google Pay token, or a one-shot card entered for this
 * purchase. The constructor binds the route and business type from the purchase service into
 * properties and reads the current card's credit registration from app state. Before a purchase,
 * the ticket gate status can be checked; if the card is inside a gate, a callback shows a gate
 * popup and no purchase is made. Otherwise PurchaseNew runs in a background task with
 * _isProgressingWithLinkageData set around it, and a completion or failure callback is registered
 * according to the result code.
 */
using static MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest;
using MobileSuicaNGAPI.Constants;
using MFCCommonLibrary.Interfaces;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Enum;
using Suica.Model.OneShotCreditCard;
using Suica.Model.SettlementThreeDSecure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Suica.Model.Utils;
using MobileSuicaNGAPI.API.NAIQCI;
using Suica.Model.Services;
using Suica.Model.ApplicationPreferences;

namespace Suica.ViewModel
{
    public class ConfirmPurchaseCommuterPassViewModel : ConfirmPurchaseCommuterPassViewModelBase
    {
        private readonly ICommuterPassPurchaseService _commuterPassPurchaseService;
        /// <summary>
        /// Supplies the tokenized card fields in OneShotSettlementButton_Click and receives the use
        /// case and fare in SelectSettlementButton_Click.
        /// </summary>
        private readonly IOneShotCreditCardService _oneShotCreditCardService;
        /// <summary>
        /// 定期券 or 学割定期券
        /// </summary>
        public CommuterPassPurchaseBusinessType PurchaseBusinessType => _purchaseBusinessType.Value;
        /// <summary>
        /// Holds the latest value pushed by the purchase service's PurchaseBusinessType observable,
        /// which the PurchaseBusinessType property reads and every PurchaseNew call sends.
        /// </summary>
        private readonly ObservableAsPropertyHelper<CommuterPassPurchaseBusinessType> _purchaseBusinessType;
        /// <summary>
        /// 切符経路情報
        /// </summary>
        public List<string> PassRouteInfo => _passRouteInfo.Value;
        /// <summary>
        /// Holds the latest route list from the service; PassRouteInfo is passed unchanged to every
        /// PurchaseNew call.
        /// </summary>
        private readonly ObservableAsPropertyHelper<List<string>> _passRouteInfo;
        public ConfirmPurchaseCommuterPassViewModel(IBackgroundTaskService backgroundTaskService,
                                                    IAppStateService appStateService,
                                                    IAppProperties appProperties,
                                                    ICommuterPassPurchaseService commuterPassPurchaseService,
                                                    IPreferencesManager preferencesManager,
                                                    IJapaneseCharacterConverter japaneseCharacterConverter,
                                                    IFelicaProvider felicaProvider,
                                                    IOneShotCreditCardService oneShotCreditCardService,
                                                    ISettlementThreeDSecureService settlementThreeDSecureService)
            : base(backgroundTaskService, appStateService, commuterPassPurchaseService, preferencesManager, japaneseCharacterConverter, felicaProvider, appProperties, oneShotCreditCardService, settlementThreeDSecureService)
        {
            _commuterPassPurchaseService = commuterPassPurchaseService;
            _oneShotCreditCardService = oneShotCreditCardService;

            // Both helpers are added to _disposeBag, so their subscriptions to the service
            // observables end when the bag is disposed.
            _passRouteInfo = _commuterPassPurchaseService.PurchasePassRouteInfo.ToProperty(this, vm => vm.PassRouteInfo, scheduler: null).DisposeWith(_disposeBag);
            _purchaseBusinessType = _commuterPassPurchaseService.PurchaseBusinessType.ToProperty(this, x => x.PurchaseBusinessType).DisposeWith(_disposeBag);

            // Looks up the card whose Cid matches this screen's Cid; the null-conditional chain
            // yields false when the card, its user info or its status is missing.
            CanPurchaseByCreditCard = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.Status?.CreditCardRegistered ?? false;

            // The same lookup runs again for each field, so a missing card leaves both values
            // null.
            var cardNumber = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.CreditCard?.CardNumber;
            var cardType = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.CreditCard?.CardType;

            // Only a non-empty number is shown, prefixed by a mask and a space, so "1234" displays
            // as "**** 1234"; otherwise the display and type keep whatever value they already had.
            if (!string.IsNullOrEmpty(cardNumber))
            {
                RegisteredCreditCardNumberDisplay = "****" + " " + cardNumber;
                RegisteredCreditCardType = cardType;
            }

            // Google Pay is offered only when the app already holds a non-empty payment token.
            CanPurchaseByGPay = !string.IsNullOrEmpty(appProperties.PaymentToken);
        }
        /// <summary>
        /// 自局エリア
        /// </summary>
        private async Task GetTicketGateStatusInsideLocalCallback()
        {
            // Awaits the view's handler for the interaction, so this callback finishes only after
            // the local-gate popup is dealt with.
            await ShowInsideLocalGate.Handle(Unit.Default);
        }
        /// <summary>
        /// ブレットエリア
        /// </summary>
        private async Task GetTicketGateStatusInsideBulletCallback()
        {
            await ShowInsideBulletGate.Handle(Unit.Default);
        }
        /// <summary>
        /// 申し込みボタンが押された時の処理
        /// </summary>
        protected override async Task PayByCreditButton_Click(bool isLachCheck)
        {
            // If the user declines the confirmation popup, the method ends without any gate check
            // or payment.
            var result = await PaymentConfirmPopup.Handle(Unit.Default);

            if (result)
            {
                // Callers pass false when the gate status has already been checked, as
                // SelectSettlementButton_Click does.
                if (isLachCheck)
                {
                    var gateStatus = await GetTicketGateStatus();

                    // Any other status falls through to payment; the two inside cases return after
                    // registering the gate popup, so no settlement is attempted.
                    switch (gateStatus)
                    {
                        case TicketGateStatus.insideLocal:
                            await RegisterCallBack(GetTicketGateStatusInsideLocalCallback, nameof(PayByCreditButton_Click));
                            return;

                        case TicketGateStatus.insideBullet:
                        case TicketGateStatus.insideBoth:
                            await RegisterCallBack(GetTicketGateStatusInsideBulletCallback, nameof(PayByCreditButton_Click));
                            return;
                    }
                }

                // The 3-D Secure step runs as a background task for the commuter pass use case and
                // current fare; a false result ends the handler with no purchase and no callback.
                var isThreeDSecureSucceeded = await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    return await ExecuteSettlementThrreDSecure(IDm, Cid, null, SettlementTdsUseCase.CommuterPass, Fare.Value, BusinessTypePattern.PurchaseGoods, null, null);
                }, nameof(PayByCreditButton_Click));

                if (!isThreeDSecureSucceeded)
                {
                    return;
                }

                // The transaction ID left by the 3-D Secure step becomes the card data; when it is
                // null, PurchaseNew receives a null card.
                var tdsrTransID = _settlementThreeDSecureService.TdsrTransID.Value;

                MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard creditcard = null;

                if (tdsrTransID != null)
                {
                    creditcard = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard { TdsrTransID = tdsrTransID };
                }

                var purchaseResult = await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    // The flag is raised only for the duration of the PurchaseNew call and lowered
                    // once it returns.
                    _isProgressingWithLinkageData = true;

                    var retGps = await _commuterPassPurchaseService.PurchaseNew(PurchaseBusinessType, IDm, Cid, PassRouteInfo, eSettlementInfoMode.creditCard, null, IsAgreementOffpeak, null, creditcard);

                    _isProgressingWithLinkageData = false;

                    return retGps;

                }, nameof(PayByCreditButton_Click));

                // The outcome is shown by registering a callback, not by calling the popups
                // directly, using the result code's success test.
                if (BusinessResultCodeConstants.IsSuccessCode(purchaseResult))
                {
                    await RegisterCallBack(PurchaseCompletedCallback, nameof(PayByCreditButton_Click));
                }
                else
                {
                    await RegisterCallBack(PurchaseFailuredCallback, nameof(PayByCreditButton_Click));
                }
            }
        }
        /// <summary>
        /// 定期券の購入が完了した時の処理
        /// </summary>
        private async Task PurchaseCompletedCallback()
        {
            await ShowPurchaseCompletePopup.Handle(Unit.Default);

            // Runs after the completion popup; a true answer from the wallet-launch confirmation
            // goes to the splash screen, any other answer to the main screen.
            var result = await LaunchWalletAppConfirmation.Handle(Unit.Default);

            if (result)
            {
                await GoSplash();
            }
            else
            {
                await GoMainImpl();
            }
        }
        /// <summary>
        /// 定期券の購入が失敗した時の処理
        /// </summary>
        private async Task PurchaseFailuredCallback()
        {
            // Shows the error popup; no retry is made.
            await ShowErrorPopup.Handle(Unit.Default);
        }
        /// <summary>
        /// GPayボタンが押された時の処理
        /// </summary>
        protected override async Task PayByGPayButton_Click(bool isLachCheck)
        {
            var result = await PaymentConfirmPopup.Handle(Unit.Default);

            if (result)
            {
                // Clears the 3-D Secure service's card info right after confirmation, before any
                // gate check, because this path settles without that service.
                _settlementThreeDSecureService.InitCreditCardInfo();

                if (isLachCheck)
                {
                    var gateStatus = await GetTicketGateStatus();

                    switch (gateStatus)
                    {
                        case TicketGateStatus.insideLocal:
                            await RegisterCallBack(GetTicketGateStatusInsideLocalCallback, nameof(PayByGPayButton_Click));
                            return;

                        case TicketGateStatus.insideBullet:
                        case TicketGateStatus.insideBoth:
                            await RegisterCallBack(GetTicketGateStatusInsideBulletCallback, nameof(PayByGPayButton_Click));
                            return;
                    }
                }

                // Token is reset first so a token from an earlier attempt is never reused.
                Token = null;

                // A stored payment token is used as is; otherwise the Google Pay interaction is
                // shown with the fare as text.
                if (UsePaymentToken)
                {
                    Token = PaymentToken;
                }
                else
                {
                    var gPayToken = await GooglePaymentInteraction.Handle(Fare.ToString());

                    // A returned token is UTF-8 encoded and then Base64 encoded, so "ab" becomes
                    // "YWI="; a null or empty result is kept unchanged.
                    if (!string.IsNullOrEmpty(gPayToken))
                    {
                        Token = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(gPayToken));
                    }
                    else
                    {
                        Token = gPayToken;
                    }
                }

                // Without a token the handler ends silently, with neither a purchase nor a result
                // callback.
                if (!string.IsNullOrEmpty(Token))
                {
                    var purchaseResult = await ExecuteBackGroundTask(async (_) =>
                    {
                        _isProgressingWithLinkageData = true;

                        // Passes GooglePay as the settlement mode with the token and no card
                        // object.
                        var retGps = await _commuterPassPurchaseService.PurchaseNew(PurchaseBusinessType, IDm, Cid, PassRouteInfo, eSettlementInfoMode.GooglePay, Token, IsAgreementOffpeak);

                        _isProgressingWithLinkageData = false;

                        return retGps;

                    }, nameof(PurchaseCompletedCallback));

                    if (BusinessResultCodeConstants.IsSuccessCode(purchaseResult))
                    {
                        await RegisterCallBack(PurchaseCompletedCallback, nameof(PayByGPayButton_Click));
                    }
                    else
                    {
                        await RegisterCallBack(PurchaseFailuredCallback, nameof(PayByGPayButton_Click));
                    }

                }
            }
        }
        /// <summary>
        /// ワンタイムカード決済するボタンが押された時の処理
        /// </summary>
        protected override async Task OneShotSettlementButton_Click()
        {
            // Unlike the other pay buttons, the gate status is checked first, inside a background
            // task, and the confirmation popup comes only after it.
            var gateStatus = await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                return await GetTicketGateStatus();
            }, nameof(OneShotSettlementButton_Click));

            switch (gateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(GetTicketGateStatusInsideLocalCallback, nameof(OneShotSettlementButton_Click));
                    break;

                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(GetTicketGateStatusInsideBulletCallback, nameof(OneShotSettlementButton_Click));
                    break;

                default:
                    // Reached for any status other than the three inside cases; declining the
                    // popup ends the method.
                    var result = await PaymentConfirmPopup.Handle(Unit.Default);

                    if (result)
                    {
                        // The card is filled from the one-shot service; awaiting each observable
                        // yields its last value once it completes.
                        MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard creditcard = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard();

                        creditcard.BrandType = await _oneShotCreditCardService.CardBrandTypeObservable;

                        creditcard.TokenVersion = await _oneShotCreditCardService.TokenVersionObservable;

                        creditcard.CardNumber = await _oneShotCreditCardService.TokenedCardNumbereObservable;

                        creditcard.CardPeriod = await _oneShotCreditCardService.CardPeriodValueObservable;

                        creditcard.TdsrTransID = await _oneShotCreditCardService.TdsrTransIDObservable;

                        var innserResult = await ExecuteBackGroundTask(async (cancellationToken) =>
                        {
                            _isProgressingWithLinkageData = true;

                            // Sends the one-shot card with true as the argument after the offpeak
                            // flag, where the registered card path passes null.
                            var retGps = await _commuterPassPurchaseService.PurchaseNew(PurchaseBusinessType, IDm, Cid, PassRouteInfo, eSettlementInfoMode.creditCard, null, IsAgreementOffpeak, true, creditcard);

                            _isProgressingWithLinkageData = false;

                            return retGps;

                        }, nameof(OneShotSettlementButton_Click));

                        if (BusinessResultCodeConstants.IsSuccessCode(innserResult))
                        {
                            await RegisterCallBack(PurchaseCompletedCallback, nameof(OneShotSettlementButton_Click));
                        }
                        else
                        {
                            await RegisterCallBack(PurchaseFailuredCallback, nameof(OneShotSettlementButton_Click));
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 支払い方法を選択するボタンが押された時の処理
        /// </summary>
        protected override async Task SelectSettlementButton_Click()
        {
            // Gate status is checked once here, so the chosen pay method below is called with
            // false to skip a second check.
            var gateStatus = await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                return await GetTicketGateStatus();
            }, nameof(SelectSettlementButton_Click));

            switch (gateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(GetTicketGateStatusInsideLocalCallback, nameof(SelectSettlementButton_Click));
                    break;

                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(GetTicketGateStatusInsideBulletCallback, nameof(SelectSettlementButton_Click));
                    break;

                default:
                    // The popup's result chooses the settlement; any value other than the three
                    // handled ones closes it without action.
                    var result = await ShowSelectSettlementPopup.Handle(Unit.Default);

                    switch (result)
                    {
                        case StudentPassSettlement.RegisteredCredit:
                            await PayByCreditButton_Click(false);
                            break;
                        case StudentPassSettlement.GPay:
                            await PayByGPayButton_Click(false);
                            break;
                        case StudentPassSettlement.OneShot:
                            // Resets the one-shot service's card info before a new card is
                            // entered.
                            _oneShotCreditCardService.InitCreditCardInfo();

                            //カード入力画面を遷移する時、ワンタイムカード決済を表示したい
                            _oneShotCreditCardService.OneShotUseCaseSubject.OnNext(OneShotUseCase.HistoryPass);

                            var oneShotUseCasePurchaseGoodsFareSubject = _oneShotCreditCardService.PurchaseGoodsFare;
                            // The awaited fare, with 1500 given as the default, is pushed to the
                            // one-shot service's PurchaseGoodsFare subject before the card entry
                            // screen opens.
                            oneShotUseCasePurchaseGoodsFareSubject.OnNext((await _commuterPassPurchaseService.Fare.GetValueOrDefault(1500)));

                            // Registers a move to the card number entry view model for one-shot
                            // settlement; the purchase itself is made later through
                            // OneShotSettlementButton_Click.
                            RegisterCallBack(() => Transition<InputCreditCardNumberWhenOneShotCreditCardSettlementViewModel>(), nameof(SelectSettlementButton_Click));
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }
    }
}
