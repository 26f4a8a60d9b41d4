/*
 * Backs the confirmation screen for buying a Green ticket on the current Suica card. The
 * constructor binds display properties to streams from the purchase service and app state:
 * stations, validity date, fare, fare type, the saved credit card and which buttons are enabled. A
 * purchase runs in a fixed order. The user confirms the price, then either a Google Pay token is
 * obtained or the credit card goes through 3-D Secure. Only then is the purchase sent to the
 * service, and a success or failure callback is registered from its result code. The view answers
 * the Interaction objects to show dialogs and the Google Pay sheet.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MFCCommonLibrary;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHGR;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.GreenTicket;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.Utils;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class BuyNewGreenTicketConfirmViewModel : SettlementThreeDSecureBaseViewModel
    {
        private const string TAG = nameof(BuyNewGreenTicketConfirmViewModel);

        private readonly IBuyNewGreenTicketService _buyNewGreenTicketService;

        private readonly IAppProperties _appProperties;

        /// <summary>
        /// Follows CurrentSuicaCardCidSubject; the credit card type and number shown on screen are
        /// derived from this property.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetSuicaCardInfoResponse.Card?> _currentCard;
        public GetSuicaCardInfoResponse.Card? CurrentCard => _currentCard.Value;

        private readonly ObservableAsPropertyHelper<string?> _departureStation;
        public string? DepartureStation => _departureStation.Value;


        private readonly ObservableAsPropertyHelper<string?> _arrivalStation;
        public string? ArrivalStation => _arrivalStation.Value;

        private readonly ObservableAsPropertyHelper<string?> _validPeriodYear;
        public string? ValidPeriodYear => _validPeriodYear.Value;

        private readonly ObservableAsPropertyHelper<string?> _validPeriodMonth;
        public string? ValidPeriodMonth => _validPeriodMonth.Value;

        private readonly ObservableAsPropertyHelper<string?> _validPeriodDay;
        public string? ValidPeriodDay => _validPeriodDay.Value;

        private readonly ObservableAsPropertyHelper<int> _price;
        public int Price => _price.Value;

        private readonly ObservableAsPropertyHelper<string?> _priceType;
        public string? PriceType => _priceType.Value;

        private readonly ObservableAsPropertyHelper<eCreditCardType?> _cardType;
        public eCreditCardType? CardType => _cardType.Value;

        private readonly ObservableAsPropertyHelper<string?> _cardNumber;
        public string? CardNumber => _cardNumber.Value;

        private readonly ObservableAsPropertyHelper<bool> _isSwitchButtonEnabled;
        public bool IsSwitchButtonEnabled => _isSwitchButtonEnabled.Value;

        private readonly ObservableAsPropertyHelper<bool> _canSwitchStations;
        public bool CanSwitchStations => _canSwitchStations.Value;

        private readonly ObservableAsPropertyHelper<bool> _canPurchaseByCreditCard;
        public bool CanPurchaseByCreditCard => _canPurchaseByCreditCard.Value;

        private readonly ObservableAsPropertyHelper<bool> _canPurchaseByGPay;
        public bool CanPurchaseByGPay => _canPurchaseByGPay.Value;

        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> PayByCreditButton_Click { get; }
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> PayByGPayButton_Click { get; }

        public ReactiveUI.ReactiveCommand<Unit, Unit> Footer_LinkTextClick { get; }
        public ReactiveUI.ReactiveCommand<Unit, Unit> SwitchStationButton_Click { get; }
        /// <summary>
        /// Platformのメソッドに定義したあと、プリファレンスで保存されているトークンを使用するか
        /// </summary>
        public bool UsePaymentToken;

        /// <summary>
        /// 提供されているGoogleWalletのペイメントのトークン
        /// </summary>
        public string PaymentToken;

        /// <summary>
        /// The view handles these dialogs; PurchaseConfirm receives the price and returns whether
        /// the user agreed, and CancelPurchaseConfirm returns whether to abandon the purchase.
        /// </summary>
        public Interaction<int, bool> PurchaseConfirm = new Interaction<int, bool>();
        public Interaction<Unit, Unit> PurchaseSuccess = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> PurchaseFailed = new Interaction<Unit, Unit>();
        public Interaction<Unit, bool> CancelPurchaseConfirm = new Interaction<Unit, bool>();

        /// <summary>
        /// Input is the price as a string, output is the raw token string from the view; an empty
        /// or null answer stops the purchase.
        /// </summary>
        public Interaction<string, string> GooglePaymentInteraction { get;  } = new Interaction<string, string>();

        public BuyNewGreenTicketConfirmViewModel(IBackgroundTaskService backgroundTaskService,
            IAppStateService appState, 
            IBuyNewGreenTicketService buyNewGreenTicketService,
            IAppProperties appProperties,
            ISettlementThreeDSecureService settlementThreeDSecureService) :
            base(backgroundTaskService, appState, settlementThreeDSecureService)
        {
            _buyNewGreenTicketService = buyNewGreenTicketService;
            _appProperties = appProperties;

            _currentCard = _appStateService.CurrentSuicaCardCidSubject
                .Select(cid =>
                {
                    // If the cid matches no card in CardList, FirstOrDefault yields null, so
                    // CardType is null and CardNumber becomes "**** ".
                    return _appStateService.CardList.FirstOrDefault(card => card.Cid == cid);
                })
                .ToProperty(this, vm => vm.CurrentCard).DisposeWith(_disposeBag);

            //ボタン有効・無効
            _isSwitchButtonEnabled = _buyNewGreenTicketService.PurchaseGreenWay
                .Select(gw => Enum.IsDefined(gw))
                .ToProperty(this, vm => vm.IsSwitchButtonEnabled).DisposeWith(_disposeBag);

            //入鋪出鋪切替表示
            _departureStation = _buyNewGreenTicketService.DecidedDeparture
                .ToProperty(this, vm => vm.DepartureStation).DisposeWith(_disposeBag);
            _arrivalStation = _buyNewGreenTicketService.DecidedArrival
                .ToProperty(this, vm => vm.ArrivalStation).DisposeWith(_disposeBag);

            //有効期限表示
            _validPeriodYear = _buyNewGreenTicketService.TicketFaceSubject
                .Select(ticket => ticket?.PurchaseDate?.Year.ToString())
                .ToProperty(this, vm => vm.ValidPeriodYear).DisposeWith(_disposeBag);
            _validPeriodMonth = _buyNewGreenTicketService.TicketFaceSubject
                .Select(ticket => ticket?.PurchaseDate?.Month.ToString())
                .ToProperty(this, vm => vm.ValidPeriodMonth).DisposeWith(_disposeBag);
            _validPeriodDay = _buyNewGreenTicketService.TicketFaceSubject
                .Select(ticket => ticket?.PurchaseDate?.Day.ToString())
                .ToProperty(this, vm => vm.ValidPeriodDay).DisposeWith(_disposeBag);

            //料金種別・割引名表示
            _price = _buyNewGreenTicketService.TicketFaceSubject
                .Select(ticket => ticket?.Fare ?? 0)
                .ToProperty(this, vm => vm.Price).DisposeWith(_disposeBag);

            _priceType = _buyNewGreenTicketService.TicketFaceSubject
                .Select(ticket => ticket?.FareType?.ToString())
                .Select(ValueConverters.PriceTypeConverter)
                .ToProperty(this, vm => vm.PriceType).DisposeWith(_disposeBag);

            //支払い形態・クレジットカード番号表示
            _cardType = this.WhenAnyValue(vm => vm.CurrentCard)
                .Select(card => card?.UserInfo?.CreditCard?.CardType)
                .ToProperty(this, vm => vm.CardType).DisposeWith(_disposeBag);
            _cardNumber = this.WhenAnyValue(vm => vm.CurrentCard)
                .Select(card => card?.UserInfo?.CreditCard?.CardNumber ?? "")
                .Select(number => "**** " + number)
                .ToProperty(this, vm => vm.CardNumber).DisposeWith(_disposeBag);

            //ボタン有効・無効
            _canPurchaseByCreditCard = _buyNewGreenTicketService.CanPurchaseByCreditCard
                .ToProperty(this, vm =>vm.CanPurchaseByCreditCard).DisposeWith(_disposeBag);

            _canPurchaseByGPay = _buyNewGreenTicketService.CanPurchaseByGPay
                .ToProperty(this, vm => vm.CanPurchaseByGPay).DisposeWith(_disposeBag);

            // SwitchStationButton
            this._canSwitchStations = this.WhenAnyValue(x => x.IsSwitchButtonEnabled)
                .CombineLatest(
                    _buyNewGreenTicketService.ConditionSubject,
                    (x, y) => x == true && y?.IsReversible == true)
                .ToProperty(this, vm => vm.CanSwitchStations).DisposeWith(_disposeBag);

            // Both token settings are copied once at construction, so later changes in app
            // properties are not seen unless these public fields are set again.
            UsePaymentToken = _appProperties.UsePaymentToken;
            PaymentToken = _appProperties.PaymentToken;

            Footer_LinkTextClick = CreateMSAsyncCommand(CancelPurchase);

            // The command can run only while CanSwitchStations is true.
            SwitchStationButton_Click = this.CreateMSAsyncCommand(SwitchStation, this.WhenAnyValue(vm => vm.CanSwitchStations));

            this.PayByCreditButton_Click = this.CreateMSAsyncCommand(
                () => PurchaseGreenTicket(RequestGreenPurchaseRequest.eSettlementInfoMode.creditCard),
                this.WhenAnyValue(vm => vm.CanPurchaseByCreditCard));

            this.PayByGPayButton_Click = this.CreateMSAsyncCommand(
                () => PurchaseGreenTicket(RequestGreenPurchaseRequest.eSettlementInfoMode.googlePay)
                );
        }

        /// <summary>
        /// 購入キャンセル
        /// </summary>
        private async Task<Unit> CancelPurchase()
        {
            // The view decides from a dialog; on false nothing is reset and the user stays on this
            // screen.
            var cancel = await CancelPurchaseConfirm.Handle(Unit.Default).GetAwaiter();
            if (cancel)
            {
                // The service is reset before leaving so the abandoned purchase state is not
                // carried into the main screen.
                _buyNewGreenTicketService.Initialize();
                await GoMainImpl();
            }

            return Unit.Default;
        }

        private async Task<Unit> PurchaseGreenTicket(RequestGreenPurchaseRequest.eSettlementInfoMode eSettlement)
        {
            // 承る前の最終確認
            var isConfirm = await this.PurchaseConfirm.Handle(Price).GetAwaiter();
            if (!isConfirm)
            {
                return Unit.Default;
            }

            // Called before either payment branch, so each attempt starts from reset card info.
            _settlementThreeDSecureService.InitCreditCardInfo();
            string? token = null;

            //GooglePayの決済である場合
            if (eSettlement == RequestGreenPurchaseRequest.eSettlementInfoMode.googlePay)
            {
                //トークンを利用する場合
                if (UsePaymentToken)
                {
                    // A stored token from preferences is used as is, with no Google Pay sheet and
                    // no Base64 step.
                    token = PaymentToken;
                }
                else
                {
                    var tokenStr = await GooglePaymentInteraction.Handle(Price.ToString()).GetAwaiter();

                    // Null or empty answers are kept unchanged so the check below stops the flow;
                    // any other token is UTF-8 encoded and Base64'd, e.g. "abc" becomes "YWJj".
                    token = string.IsNullOrEmpty(tokenStr) ? tokenStr : Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(tokenStr));
                }

                //トークンが取得できなかった場合は取得をやめて終了する
                if (string.IsNullOrEmpty(token))
                {
                    return Unit.Default;
                }
            }

            //クレジットカード決済である場合は3DSecure認証処理を行う
            else if(eSettlement == RequestGreenPurchaseRequest.eSettlementInfoMode.creditCard)
            {
                // Runs inside the base ExecuteBackGroundTask; it publishes the settlement mode
                // first and marks linkage as in progress while the 3-D Secure call is awaited.
                async Task<bool> executeSettlementThrreDSecure(CancellationToken cancellationToken)
                {
                    //グリーン券精算の場合は次回の購入時に情報が必要なので先にSettlementInfoModeに通知する
                    _buyNewGreenTicketService.SettlementInfoMode.OnNext(eSettlement);
                    _isProgressingWithLinkageData = true;

                    // Takes the current ticket face, passing 1500 which is marked as 1.5 seconds;
                    // the fare from it is the amount authenticated.
                    var ticket = await _buyNewGreenTicketService.TicketFaceSubject.GetValueOrDefault(1500 /* 1.5 sec */ );

                    var isSuccess = await ExecuteSettlementThrreDSecure(
                       CurrentCard!.IDm,
                       CurrentCard!.Cid,
                       null,
                       SettlementTdsUseCase.GreenTicket,
                       (int)ticket?.Fare!,
                       BusinessTypePattern.PurchaseGoods,
                       ExecuteCheckMode
                       );

                    _isProgressingWithLinkageData = false;
                    return isSuccess;
                }

                // A false result ends the purchase here, so the purchase API is never called
                // without a passed 3-D Secure step.
                if (!await ExecuteBackGroundTask(executeSettlementThrreDSecure))
                {
                    return Unit.Default;
                }
            }

            // Read once after the payment branch and captured by the local function below,
            // together with the token, which stays null on the credit card path.
            string tdsrTransId = _settlementThreeDSecureService.TdsrTransID!.Value!;

            // Repeats the pattern above: publish the settlement mode, flag linkage progress, then
            // call the service with the token and transaction id and return its result code.
            async Task<Suica.Model.Enum.BusinessResultCode> purchaseGreenTicket(CancellationToken cancellation)
            {
                //グリーン券精算の場合は次回の購入時に情報が必要なので先にSettlementInfoModeに通知する
                _buyNewGreenTicketService.SettlementInfoMode.OnNext(eSettlement);
                _isProgressingWithLinkageData = true;

                var code = await _buyNewGreenTicketService.PurchaseGreenTicket(token, tdsrTransId);

                _isProgressingWithLinkageData = false;
                return code;
            }

            // The purchase runs on the background task service directly, unlike the 3-D Secure step, which
            // uses the base class wrapper.
            var result = await _backgroundTaskService.ExecuteBackGroundTask(purchaseGreenTicket);

            // Only a code the constants class accepts as success leads to the completion callback;
            // every other code goes to the failure callback.
            if (Suica.Model.Enum.BusinessResultCodeConstants.IsSuccessCode(result))
            {
                await RegisterCallBack(PurchaseGreenTicketCompleteCallback);
            }
            else
            {
                await RegisterCallBack(PurchaseGreenTicketFailuredCallback);
            }

            return Unit.Default;
        }

        /// <summary>
        /// Shows the success dialog and waits for it to close before navigating back to the main
        /// screen.
        /// </summary>
        private async Task PurchaseGreenTicketCompleteCallback()
        {
            await this.PurchaseSuccess.Handle(Unit.Default).GetAwaiter();

            await GoMainImpl();

            return;
        }

        /// <summary>
        /// Only reports the failure; no navigation happens, so the user stays on the confirmation
        /// screen.
        /// </summary>
        private async Task PurchaseGreenTicketFailuredCallback()
        {
            await this.PurchaseFailed.Handle(Unit.Default).GetAwaiter();

            return;
        }
        

        /// <summary>
        /// Delegates the swap of the entered stations to the service; the displayed stations update
        /// through DecidedDeparture and DecidedArrival.
        /// </summary>
        private async Task SwitchStation()
        {
            await _buyNewGreenTicketService.SwitchInputtedStationsAsync();
            return;
        }

        /// <summary>
        /// Passed as a delegate into the 3-D Secure call during a credit card purchase.
        /// </summary>
        private async Task ExecuteCheckMode()
        {
            await _buyNewGreenTicketService.CheckModeGreenTicket();
            return;
        }
    }
}
