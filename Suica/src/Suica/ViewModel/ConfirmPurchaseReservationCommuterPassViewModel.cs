/*
 * Confirms and carries out the purchase of a reserved commuter pass, paid by registered credit
 * card with 3-D Secure, by Google Pay, or by a one-shot card. The constructor turns the
 * reservation service's card and flag observables and the purchase ticket face into read-only
 * properties. It also uses the app state card list to decide whether credit card or Google Pay can
 * be offered. Each payment handler may first query ticket gate status and stop with a gate popup.
 * Otherwise it asks for confirmation and, in a background task, requests the purchase, writes the
 * response card's linkage data to the card and checks the result, ending in a shared completion
 * callback registered by name.
 */
using Suica.Model.ChangeCommuterPass;
using Suica.Model.Reservation;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using MobileSuicaNGAPI.API.NAIQCI;
using Suica.Model.ApplicationStates;
using Suica.Model.ApplicationPreferences;
using MobileSuicaNGAPI.Constants;
using System.Collections.ObjectModel;
using MFCCommonLibrary.Interfaces;
using Suica.Model.Utils;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Suica.Model.OneShotCreditCard;
using Suica.Model.SettlementThreeDSecure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Debug.Utility;
using MobileSuicaNGAPI.Util;
using MobileSuicaNGAPI.API.NACMSB;

namespace Suica.ViewModel
{
    /// <summary>
    /// Relies on the base class for popups, ExecuteBackGroundTask, RegisterCallBack, the fare, and
    /// the IDm and Cid used for 3-D Secure, while the purchase itself uses the reservation card's
    /// IDm and Cid held here.
    /// </summary>
    public class ConfirmPurchaseReservationCommuterPassViewModel : ConfirmPurchaseCommuterPassViewModelBase
    {
        /// <summary>
        /// The same service is handed to the base constructor and cast to
        /// ITransitionConfirmationCheckable below, so an implementation without that interface
        /// fails with InvalidCastException while the view model is built.
        /// </summary>
        IReservationCommuterPassService _reservationCommuterPassService;
        private readonly IOneShotCreditCardService _oneShotCreditCardService;
        /// <summary>
        /// These card identifiers come from the reservation service rather than the base class, and
        /// every purchase request and every card lookup in a response matches on them.
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _reservationCardIDm;
        readonly ObservableAsPropertyHelper<string> _reservationCardCid;

        /// <summary>
        /// Filled from each ticket face emitted by CommuterPassPurchasable.PurchaseTicketFace;
        /// until the first emission they hold default values.
        /// </summary>
        readonly ObservableAsPropertyHelper<PassType> _commuterPassType;
        readonly ObservableAsPropertyHelper<string> _viaStations;
        readonly ObservableAsPropertyHelper<int> _period;
        readonly ObservableAsPropertyHelper<DateTime> _periodStartDate;
        readonly ObservableAsPropertyHelper<DateTime> _periodEndDate;
        readonly ObservableAsPropertyHelper<GetPassRouteInfoResponse.RouteList> _routeList;
        readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
        readonly ObservableAsPropertyHelper<bool> _reservationChangeSectionFlag;

        /// <summary>
        /// This is the same collection the constructor searches by Cid to find the reservation
        /// card's credit card details.
        /// </summary>
        public ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Card> CardList => _appStateService.CardList;
        public string ReservationCardIDm => _reservationCardIDm.Value;
        public string ReservationCardCid => _reservationCardCid.Value;
        public PassType CommuterPassType => _commuterPassType.Value;
        public string ViaStations => _viaStations.Value;
        public int Period => _period.Value;
        public DateTime PeriodStartDate => _periodStartDate.Value;
        public DateTime PeriodEndDate => _periodEndDate.Value;
        public GetPassRouteInfoResponse.RouteList RouteList => _routeList.Value;
        public bool TransitionTreatFlag => _transitionTreatFlag.Value;
        public bool ReservationChangeSectionFlag => _reservationChangeSectionFlag.Value;

        public ConfirmPurchaseReservationCommuterPassViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IAppProperties appProperties, IReservationCommuterPassService reservationCommuterPassService, IPreferencesManager preferencesManager, IFelicaProvider felicaProvider, IJapaneseCharacterConverter japaneseCharacterConverter, IOneShotCreditCardService oneShotCreditCardService, ISettlementThreeDSecureService settlementThreeDSecureService) : base(backgroundTaskService, appStateService, reservationCommuterPassService, preferencesManager, japaneseCharacterConverter, felicaProvider, appProperties, oneShotCreditCardService, settlementThreeDSecureService)
        {
            _reservationCommuterPassService = reservationCommuterPassService;
            _oneShotCreditCardService = oneShotCreditCardService;
            // ToProperty subscribes at once, so ReservationCardCid already holds whatever PassCid
            // has emitted by the time the card lookups below run; with no emission yet it is null
            // and no card matches.
            _reservationCardIDm = ((ITransitionConfirmationCheckable)_reservationCommuterPassService).PassIDm.ToProperty(this, vm => vm.ReservationCardIDm)
                .DisposeWith(_disposeBag);
            _reservationCardCid = ((ITransitionConfirmationCheckable)_reservationCommuterPassService).PassCid.ToProperty(this, vm => vm.ReservationCardCid)
                .DisposeWith(_disposeBag);

            // The double cast makes ToProperty see an IObservable<bool>; an object not
            // implementing that interface throws at construction.
            _transitionTreatFlag = ((IObservable<bool>)((ITransitionConfirmationCheckable)_reservationCommuterPassService).TransitionTreatFlag).ToProperty(this, vm => vm.TransitionTreatFlag)
                .DisposeWith(_disposeBag);
            _reservationChangeSectionFlag = ((ITransitionConfirmationCheckable)_reservationCommuterPassService).ReservationChangeSectionFlag.ToProperty(this, vm => vm.ReservationChangeSectionFlag)
                .DisposeWith(_disposeBag);

            // 購入する予約定期の券面（種別・経由・期間）：新規発行時の購入確認画面と同じく購入時券面から
            _commuterPassType = CommuterPassPurchasable.PurchaseTicketFace.Select(face => face.PassType.ConvertCommuterPassType()).Where(pt => pt.HasValue).Select(pt => pt.Value)
                .ToProperty(this, vm => vm.CommuterPassType).DisposeWith(_disposeBag);
            _viaStations = CommuterPassPurchasable.PurchaseTicketFace.Select(face => face.RoutedStationSummaryDisplay).ToProperty(this, vm => vm.ViaStations).DisposeWith(_disposeBag);
            // TermOfValidity, StartDate and EndDate are read with .Value, so a face missing one of
            // them makes the selector throw instead of producing a property value.
            _period = CommuterPassPurchasable.PurchaseTicketFace.Select(face => face.TermOfValidity.Value).ToProperty(this, vm => vm.Period).DisposeWith(_disposeBag);
            _periodStartDate = CommuterPassPurchasable.PurchaseTicketFace.Select(face => face.StartDate.Value).ToProperty(this, vm => vm.PeriodStartDate).DisposeWith(_disposeBag);
            _periodEndDate = CommuterPassPurchasable.PurchaseTicketFace.Select(face => face.EndDate.Value).ToProperty(this, vm => vm.PeriodEndDate).DisposeWith(_disposeBag);

            // Looks up the card whose Cid equals ReservationCardCid; no match, or a missing
            // UserInfo, Status or registration flag, leaves credit card purchase disabled.
            CanPurchaseByCreditCard = _appStateService.CardList.FirstOrDefault(c => c.Cid == ReservationCardCid)?.UserInfo?.Status?.CreditCardRegistered ?? false;

            var creditCardNumber = _appStateService.CardList.FirstOrDefault(c => c.Cid == ReservationCardCid)?.UserInfo?.CreditCard?.CardNumber;
            var creditCardType = _appStateService.CardList.FirstOrDefault(c => c.Cid == ReservationCardCid)?.UserInfo?.CreditCard?.CardType;
            // The type is copied only when a number exists, so both display fields keep their base
            // values for a card without one; a number of "1234" displays as "**** 1234".
            if (!string.IsNullOrEmpty(creditCardNumber))
            {
                RegisteredCreditCardNumberDisplay = "**** " + creditCardNumber;
                RegisteredCreditCardType = creditCardType;
            }

            // Google Pay is offered only when a stored payment token is present in the app
            // properties.
            CanPurchaseByGPay = !string.IsNullOrEmpty(appProperties.PaymentToken);
        }

        /// <summary>
        /// Steps run in a fixed order: confirmation, optional gate check, 3-D Secure, purchase,
        /// card write, result check, then the completion callback; any early return leaves the
        /// purchase unrequested.
        /// </summary>
        protected override async Task PayByCreditButton_Click(bool isLachCheck)
        {
            var confirm = await PaymentConfirmPopup.Handle(Unit.Default);
            // Declining the confirmation stops before the gate check or payment.
            if (confirm is false) { return; }

            // When true, the gate status is checked here; SelectSettlementButton_Click passes
            // false because it has already checked.
            if (isLachCheck)
            {
                var result = await ExecuteBackGroundTask(async cancellationToken => await GetTicketGateStatus());

                // insideLocal, insideBullet or insideBoth registers the matching popup callback
                // and stops; any other status falls through to payment.
                switch (result)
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

            var result3 = await ExecuteBackGroundTask(async cancellationToken =>
            {
                // 3-D Secure runs against the base class IDm and Cid with the fare cast to int; a
                // false result ends the purchase without a request.
                return await ExecuteSettlementThrreDSecure(
                    IDm,
                    Cid,
                    null,
                    SettlementTdsUseCase.CommuterPass,
                    (int)Fare,
                    BusinessTypePattern.PurchaseGoods,
                    null,
                    null);
            });
            if (result3 is false)
            {
                return;
            }

            // The transaction ID is read from the 3-D Secure service after that step; when it is
            // null the purchase is sent with no credit card object at all.
            var tdsrTransId = _settlementThreeDSecureService.TdsrTransID.Value;

            MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard? credit = null;
            if (tdsrTransId is not null)
            {
                credit = new RequestPassPurchaseRequest.CreditCard() { TdsrTransID = tdsrTransId };
            }

            var result2 = await ExecuteBackGroundTask(async token =>
            {
                // Marks that linkage data is being processed for the span of the purchase request,
                // card write and result check, and is cleared at the end of the task.
                _isProgressingWithLinkageData = true;

                var result = await _reservationCommuterPassService.RequestPurchaseResevationPass(
                    ReservationCardIDm,
                    ReservationCardCid,
                    ReservationChangeSectionFlag,
                    TransitionTreatFlag,
                    IsAgreementOffpeak,
                    eSettlementInfoMode.creditCard,
                    null,
                    credit
                );
                // The response card list is searched for the reservation card's Cid; a missing
                // list or no match throws, so no card access is attempted.
                var card = result.CardList?.FirstOrDefault(card => card.Cid == ReservationCardCid);
                if (card == null)
                {
                    throw new InvalidOperationException("Card not found in response");
                }
                // Linkage data from the response is written to the card first, and only then is
                // the result for the card's BusinessID checked.
                await _reservationCommuterPassService.CardAccessAsync(ReservationCardCid, card?.LinkageData);
                await _reservationCommuterPassService.CheckSSSResultProcessAsync(
                    ReservationCardIDm,
                    ReservationCardCid,
                    card.BusinessID
                );

                _isProgressingWithLinkageData = false;

                return result;
            });

            // Registered under this method's name, so completion is handled by
            // PurchaseCompletedCallback.
            await RegisterCallBack(PurchaseCompletedCallback, nameof(PayByCreditButton_Click));
        }

        async Task GetTicketGateStatusInsideLocalCallback()
        {
            await ShowInsideLocalGate.Handle(Unit.Default);
        }

        async Task GetTicketGateStatusInsideBulletCallback()
        {
            await ShowInsideBulletGate.Handle(Unit.Default);
        }

        /// <summary>
        /// After the completion popup, a true answer to the wallet prompt calls GoSplash; false or
        /// null calls GoMainImpl.
        /// </summary>
        async Task PurchaseCompletedCallback()
        {
            await ShowPurchaseCompletePopup.Handle(Unit.Default);

            var confirmToWallet = await LaunchWalletAppConfirmation.Handle(Unit.Default);
            if (confirmToWallet is true)
            {
                await GoSplash();
            }
            else
            {
                await GoMainImpl();
            }
        }

        /// <summary>
        /// Unlike the credit path, the 3-D Secure card info is reset right after confirmation, and
        /// no 3-D Secure step follows.
        /// </summary>
        protected override async Task PayByGPayButton_Click(bool isLachCheck)
        {
            var confirm = await PaymentConfirmPopup.Handle(Unit.Default);
            if (confirm is false) { return; }

            _settlementThreeDSecureService.InitCreditCardInfo();

            if (isLachCheck)
            {
                var result = await ExecuteBackGroundTask(async cancellationToken => await GetTicketGateStatus());

                switch (result)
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

            // Token is cleared first so a token from an earlier attempt is never reused when this
            // one yields none.
            Token = null;

            if (UsePaymentToken)
            {
                Token = PaymentToken;
            }
            else
            {
                // The Google Pay interaction gets the fare as a string; a non-empty reply is
                // Base64-encoded from its UTF-8 bytes, for example "ab" becomes "YWI=".
                var googlePayToken = await GooglePaymentInteraction.Handle(Fare.ToString());

                if (!string.IsNullOrEmpty(googlePayToken))
                {
                    Token = Convert.ToBase64String(Encoding.UTF8.GetBytes(googlePayToken));
                }
                else
                {
                    Token = googlePayToken;
                }
            }

            // A null or empty token, whether stored or from Google Pay, ends the purchase here
            // without any request.
            if (string.IsNullOrEmpty(Token))
            {
                return;
            }

            var result2 = await ExecuteBackGroundTask(async token =>
           {
               // The token goes to the service's GooglePayTokenSubject before the request, which
               // itself carries GooglePay mode and no credit card object.
               _reservationCommuterPassService.GooglePayTokenSubject.OnNext(Token);

               _isProgressingWithLinkageData = true;

               var result = await _reservationCommuterPassService.RequestPurchaseResevationPass(
                    ReservationCardIDm,
                    ReservationCardCid,
                    ReservationChangeSectionFlag,
                    TransitionTreatFlag,
                    IsAgreementOffpeak,
                    eSettlementInfoMode.GooglePay,
                    null,
                    null
               );

               var card = result.CardList?.FirstOrDefault(card => card.Cid == ReservationCardCid);
               if (card == null)
               {
                   throw new InvalidOperationException("Card not found in response");
               }

               await _reservationCommuterPassService.CardAccessAsync(ReservationCardCid, card?.LinkageData);
               await _reservationCommuterPassService.CheckSSSResultProcessAsync(
                    ReservationCardIDm,
                    ReservationCardCid,
                    card.BusinessID
               );

               _isProgressingWithLinkageData = false;

               return result;
           });

            WebApiUtil.Succeeded(result2.Header);

            await RegisterCallBack(PurchaseCompletedCallback, nameof(PayByGPayButton_Click));
        }

        /// <summary>
        /// Always checks the gate first, with no flag; only when the status is none of insideLocal,
        /// insideBullet or insideBoth do confirmation and payment follow.
        /// </summary>
        protected override async Task OneShotSettlementButton_Click()
        {
            var result = await ExecuteBackGroundTask(async cancellationToken => await GetTicketGateStatus());

            switch (result)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(GetTicketGateStatusInsideLocalCallback, nameof(OneShotSettlementButton_Click));
                    break;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(GetTicketGateStatusInsideBulletCallback, nameof(OneShotSettlementButton_Click));
                    break;
                default:

                    var confirm = await PaymentConfirmPopup.Handle(Unit.Default);
                    if (confirm is false) { return; }

                    // Each await on an observable waits for it to complete and yields its last
                    // value, so the five card fields are gathered one after another from the
                    // one-shot service.
                    MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard credit = new()
                    {
                        BrandType = await _oneShotCreditCardService.CardBrandTypeObservable,
                        TokenVersion = await _oneShotCreditCardService.TokenVersionObservable,
                        CardNumber = await _oneShotCreditCardService.TokenedCardNumbereObservable,
                        CardPeriod = await _oneShotCreditCardService.CardPeriodValueObservable,
                        TdsrTransID = await _oneShotCreditCardService.TdsrTransIDObservable
                    };

                    await ExecuteBackGroundTask(async token =>
                    {
                        _isProgressingWithLinkageData = true;

                        // This is the same purchase call as the registered-card path, except the
                        // seventh argument is true instead of null and the credit object carries
                        // the one-shot card fields.
                        var response = await _reservationCommuterPassService.RequestPurchaseResevationPass(
                            ReservationCardIDm,
                            ReservationCardCid,
                            ReservationChangeSectionFlag,
                            TransitionTreatFlag,
                            IsAgreementOffpeak,
                            eSettlementInfoMode.creditCard,
                            true,
                            credit
                        );

                        var card = response.CardList?.FirstOrDefault(card => card.Cid == ReservationCardCid);
                        if (card == null)
                        {
                            throw new InvalidOperationException("Card not found in response");
                        }

                        await _reservationCommuterPassService.CardAccessAsync(ReservationCardCid, card?.LinkageData);
                        await _reservationCommuterPassService.CheckSSSResultProcessAsync(
                            ReservationCardIDm,
                            ReservationCardCid,
                            card.BusinessID
                        );

                        _isProgressingWithLinkageData = false;

                        return response;
                    });

                    await RegisterCallBack(PurchaseCompletedCallback, nameof(OneShotSettlementButton_Click));
                    break;
            }
        }

        /// <summary>
        /// Checks the gate once, then dispatches on the popup choice; the registered card and
        /// Google Pay handlers get false so they skip a second gate check. A choice matching none
        /// of the three cases does nothing.
        /// </summary>
        protected override async Task SelectSettlementButton_Click()
        {
            var result = await ExecuteBackGroundTask(async cancellationToken => await GetTicketGateStatus());

            switch (result)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(GetTicketGateStatusInsideLocalCallback, nameof(SelectSettlementButton_Click));
                    break;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(GetTicketGateStatusInsideBulletCallback, nameof(SelectSettlementButton_Click));
                    break;
                default:
                    var choice = await ShowSelectSettlementPopup.Handle(Unit.Default);
                    switch (choice)
                    {
                        case StudentPassSettlement.RegisteredCredit:
                            await PayByCreditButton_Click(false);
                            break;
                        case StudentPassSettlement.GPay:
                            await PayByGPayButton_Click(false);
                            break;
                        case StudentPassSettlement.OneShot:
                            // The one-shot service is reset and told the use case is
                            // ReservationPass before the fare is looked up.
                            _oneShotCreditCardService.InitCreditCardInfo();
                            _oneShotCreditCardService.OneShotUseCaseSubject.OnNext(OneShotUseCase.ReservationPass);

                            // Waits up to 1500 for the reservation card info. Without a result,
                            // nothing further is done.
                            var goodsResult = await _reservationCommuterPassService.ReservationCardInfoObservable.GetValueOrDefault(1500);
                            if (goodsResult == null)
                                break;

                            // The fare on the reservation's ticket face becomes the one-shot
                            // service's goods fare, and the callback then moves to card number
                            // entry.
                            _oneShotCreditCardService.PurchaseGoodsFare.OnNext(goodsResult.TicketFace.Fare);
                            RegisterCallBack(OneShotSettlementButton_Cick, nameof(SelectSettlementButton_Click));
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Callback registered by the one-shot choice; it transitions to the card number input view
        /// model for one-shot card settlement.
        /// </summary>
        void OneShotSettlementButton_Cick()
        {
            Transition<InputCreditCardNumberWhenOneShotCreditCardSettlementViewModel>();
        }
    }
}
