/*
 * Drives the confirmation screen for buying an event ticket. It exposes the current card's
 * identifiers and the ticket face's amount, refund fee and event code as reactive properties, and
 * offers two purchase commands and a cancel link. Each purchase command first asks the view to
 * confirm, then reads the card's gate state through _felicaProvider; if the card is inside a gate,
 * only a popup is queued, otherwise payment goes ahead. The credit card path runs 3-D Secure
 * settlement before calling EventPurchase, while the GPay path gets a token instead. Results and
 * navigation are deferred through RegisterCallBack, and the view answers popups through the
 * Interaction members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading.Tasks;
using DynamicData;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.EventTicket;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.Services;
using static MobileSuicaNGAPI.API.NAKHEV.GetEventPurchaseInfoResponse;

namespace Suica.ViewModel
{
    /// <summary>
    /// The members used here but not declared (_appStateService, _disposeBag,
    /// _settlementThreeDSecureService, _isProgressingWithLinkageData, ExecuteBackGroundTask,
    /// RegisterCallBack, GoMainImpl, GoSplash, CreateMSAsyncCommand) are inherited from
    /// SettlementThreeDSecureBaseViewModel.
    /// </summary>
    public class EventTicketConfirmEventTicketViewModel : SettlementThreeDSecureBaseViewModel
    {
        #region フィールド
        /// <summary>
        /// Asks the view to confirm payment. Both purchase methods do nothing further unless the
        /// handler answers true.
        /// </summary>
        public Interaction<Unit, bool> PaymentConfirmPopup { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// 購入キャンセル確認ポップアップ起動
        /// </summary>
        public Interaction<Unit, bool> CancelPurchaseConfirmation { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// 購入完了ポップアップ起動
        /// </summary>
        public Interaction<Unit, Unit> ShowPurchaseCompletePopup { get; } = new Interaction<Unit, Unit>();
        /// <summary>
        /// エラーポップアップ起動
        /// </summary>
        public Interaction<Unit, Unit> ShowErrorPopup { get; } = new Interaction<Unit, Unit>();
        /// <summary>
        /// 在場ポップアップ起動
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGate = new Interaction<Unit, Unit>();
        /// <summary>
        /// 在場ポップアップ起動
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideBulletGate = new Interaction<Unit, Unit>();
        /// <summary>
        /// ウォレットアプリ起動確認
        /// </summary>
        public Interaction<Unit, bool> LaunchWalletAppConfirmation { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// Google Pay画面
        /// </summary>
        public Interaction<string, string> GooglePaymentInteraction { get; } = new Interaction<string, string>();

        private readonly IEventTicketService _eventTicketService;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IAppProperties _appProperties;

        /// <summary>
        /// Read-only properties fed by app state and ticket service streams. Each subscription is
        /// added to _disposeBag in the constructor.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _idm;
        private readonly ObservableAsPropertyHelper<string> _cid;
        private readonly ObservableAsPropertyHelper<GetEventPurchaseInfoResponse.TicketFace> _ticketFace;

        /// <summary>
        /// Backing fields for settable properties that raise change notifications, so bindings and
        /// the credit command's canExecute see updates.
        /// </summary>
        private bool _canPurchaseByCreditCard;
        private string _registeredCreditCardNumberDisplay;
        private eCreditCardType? _registeredCreditCardType;
        private bool _canPurchaseByGPay;

        private readonly ObservableAsPropertyHelper<int?> _amount;
        private readonly ObservableAsPropertyHelper<string> _refundFee;
        private readonly ObservableAsPropertyHelper<int?> _eventCode;
        #endregion

        #region プロパティ
        /// <summary>
        /// Token sent with a GPay purchase. It is reset to null on each GPay attempt, then either
        /// copied from PaymentToken or built from the GooglePaymentInteraction reply.
        /// </summary>
        public string Token = null;
        /// <summary>
        /// Copied from _appProperties in the constructor. When true, the stored PaymentToken is
        /// used directly and GooglePaymentInteraction is not raised.
        /// </summary>
        public bool UsePaymentToken = false;
        public string PaymentToken = null;

        /// <summary>
        /// クレジットカードで購入
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_payByCreditButton_Click { get; private set; }
        /// <summary>
        /// GPayで購入
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_payByGPayButton_Click { get; private set; }
        /// <summary>
        /// フッターリンク押下
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_footer_LinkTextClick { get; private set; }


        public string IDm => _idm.Value;
        public string Cid => _cid.Value;
        public GetEventPurchaseInfoResponse.TicketFace TicketFace => _ticketFace.Value;
        /// <summary>
        /// Observed through WhenAnyValue as the canExecute of Cmd_payByCreditButton_Click, so
        /// setting it enables or disables that command.
        /// </summary>
        public bool CanPurchaseByCreditCard
        {
            get { return _canPurchaseByCreditCard; }
            set
            {
                this.RaiseAndSetIfChanged(ref _canPurchaseByCreditCard, value);
            }
        }
        public string RegisteredCreditCardNumberDisplay
        {
            get { return _registeredCreditCardNumberDisplay; }
            set
            {
                this.RaiseAndSetIfChanged(ref _registeredCreditCardNumberDisplay, value);
            }
        }

        public eCreditCardType? RegisteredCreditCardType
        {
            get { return _registeredCreditCardType; }
            set
            {
                this.RaiseAndSetIfChanged(ref _registeredCreditCardType, value);
            }
        }

        public bool CanPurchaseByGPay
        {
            get { return _canPurchaseByGPay; }
            set
            {
                this.RaiseAndSetIfChanged(ref _canPurchaseByGPay, value);
            }
        }
        /// <summary>
        /// Null while PurchaseTicketFace holds null. Both purchase paths read Amount.Value, so they
        /// need a ticket face to have arrived first.
        /// </summary>
        public int? Amount => _amount.Value;
        public string RefundFee => _refundFee.Value;
        /// <summary>
        /// The purchase calls pass EventCode.GetValueOrDefault(), so a null event code is sent as
        /// 0.
        /// </summary>
        public int? EventCode => _eventCode.Value;
        #endregion
        public EventTicketConfirmEventTicketViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IAppProperties appProperties, IFelicaProvider felicaProvider, IEventTicketService eventTicketService, ISettlementThreeDSecureService settlementThreeDSecureService) : base(backgroundTaskService, appStateService, settlementThreeDSecureService)
        {
            _eventTicketService = eventTicketService;
            _felicaProvider = felicaProvider;
            _appProperties = appProperties;

            // Cid and IDm follow the current card through the app state subjects. DisposeWith ties
            // each subscription to _disposeBag, so the subscriptions end when the bag is disposed.
            _cid = _appStateService.CurrentSuicaCardCidSubject
                .ToProperty(this, vm => vm.Cid)
                .DisposeWith(_disposeBag);

            _idm = _appStateService.CurrentSuicaCardIdmSubject
                .ToProperty(this, vm => vm.IDm)
                .DisposeWith(_disposeBag);

            // Three properties derive from the same PurchaseTicketFace stream. A null face maps
            // Amount and RefundFee to null through the null-conditional operator.
            _amount = _eventTicketService.PurchaseTicketFace
                .Select(amount => amount?.Amount)
                .ToProperty(this, vm => vm.Amount)
                .DisposeWith(_disposeBag);

            _ticketFace = _eventTicketService.PurchaseTicketFace
                .ToProperty(this, vm => vm.TicketFace)
                .DisposeWith(_disposeBag);

            _refundFee = _eventTicketService.PurchaseTicketFace
             .Select(refundFee => refundFee?.RefundFee)
             .ToProperty(this, vm => vm.RefundFee)
             .DisposeWith(_disposeBag);

            // Event code used by EventPurchase in both payment paths.
            _eventCode = _eventTicketService.EventCode
                .ToProperty(this, vm => vm.EventCode)
                .DisposeWith(_disposeBag);

            // Runs once at construction. It finds the card in CardList whose Cid equals the
            // current Cid value and reads whether a credit card is registered. It yields false
            // when the card, its user info or its status is missing. Cid here is whatever _cid
            // already holds, so the lookup only finds a card if the subject has produced a value
            // by this point.
            CanPurchaseByCreditCard = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.Status?.CreditCardRegistered ?? false;
            var CreditCardNumber = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.CreditCard?.CardNumber;
            var CreditCardType = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.CreditCard?.CardType;
            // Masks the stored number for display. For example, CardNumber "1234" becomes "****
            // 1234". With no number, both the display text and the card type stay unset.
            if (!string.IsNullOrEmpty(CreditCardNumber))
            {
                RegisteredCreditCardNumberDisplay = "**** " + CreditCardNumber;
                RegisteredCreditCardType = CreditCardType;
            }
            // GPay availability depends only on whether a PaymentToken is stored in app
            // properties.
            CanPurchaseByGPay = !string.IsNullOrEmpty(appProperties.PaymentToken);

            // Only the credit command has a canExecute stream. The GPay and footer commands are
            // always enabled from this class's side.
            Cmd_payByCreditButton_Click = CreateMSAsyncCommand(PayByCreditButton_Click, this.WhenAnyValue(x => x.CanPurchaseByCreditCard));
            Cmd_payByGPayButton_Click = CreateMSAsyncCommand(PayByGPayButton_Click);
            Cmd_footer_LinkTextClick = CreateMSAsyncCommand(Footer_LinkTextClick);

            // Snapshot values taken once at construction. Later changes to _appProperties are not
            // seen by this instance.
            this.UsePaymentToken = _appProperties.UsePaymentToken;
            this.PaymentToken = _appProperties.PaymentToken;
        }

        #region private method
        /// <summary>
        /// チケットゲート状態取得
        /// </summary>
        /// <returns></returns>
        protected async Task<TicketGateStatus> GetTicketGateStatus()
        {
            // フェリカを取得する処理
            var felicaList = await _felicaProvider.GetCardProperties(new List<string>() { Cid });
            // Takes the first entry returned for the single requested Cid.
            var felica = felicaList.FirstOrDefault();

            TicketGateStatus returnValue;

            // Maps the two in-station flags to a status. Both true gives insideBoth, only
            // IsInStation gives insideLocal, and only IsInBulletTrainStation gives insideBullet.
            // Any other combination falls through to outside.
            if (felica.IsInStation == true && felica.IsInBulletTrainStation == true)
            {
                returnValue = TicketGateStatus.insideBoth;
            }
            else if (felica.IsInStation == true && felica.IsInBulletTrainStation == false)
            {
                returnValue = TicketGateStatus.insideLocal;
            }
            else if (felica.IsInStation == false && felica.IsInBulletTrainStation == true)
            {
                returnValue = TicketGateStatus.insideBullet;
            }
            else
            {
                returnValue = TicketGateStatus.outside;
            }

            return returnValue;
        }

        /// <summary>
        ///在場ポップアップ起動
        /// </summary>
        /// <returns></returns>
        private async Task GetTicketGateStatusInsideLocalCallback()
        {
            // Awaits the view's handling of the popup, so a callback queued through
            // RegisterCallBack completes only after the popup closes.
            var task = ShowInsideLocalGate.Handle(Unit.Default);
            await task;
        }

        /// <summary>
        ///在場ポップアップ起動
        /// </summary>
        /// <returns></returns>
        private async Task GetTicketGateStatusInsideBulletCallback()
        {
            var task = ShowInsideBulletGate.Handle(Unit.Default);
            await task;
        }

        /// <summary>
        /// クレジット選択時
        /// </summary>
        /// <returns></returns>
        private async Task PayByCreditButton_Click()
        {
            var paymentConfirm = PaymentConfirmPopup.Handle(Unit.Default);

            if (await paymentConfirm)
            {
                // フェリカを取得する処理
                TicketGateStatus status = await GetTicketGateStatus();

                // A card inside any gate cannot buy. A popup is queued and no settlement or
                // purchase call runs. insideBoth is treated like insideBullet.
                switch (status)
                {
                    case TicketGateStatus.insideLocal:
                        await RegisterCallBack(GetTicketGateStatusInsideLocalCallback);
                        break;
                    case TicketGateStatus.insideBullet:
                    case TicketGateStatus.insideBoth:
                        await RegisterCallBack(GetTicketGateStatusInsideBulletCallback);
                        break;
                    default:
                        // Runs 3-D Secure settlement in the background for the event ticket use
                        // case with the ticket amount and no check-mode API. A false result ends
                        // the flow here without any popup from this method.
                        var tds3Result = await ExecuteBackGroundTask(async cancellationToken =>
                        {
                            return await ExecuteSettlementThrreDSecure(IDm,
                                                                       Cid,
                                                                       null,
                                                                       SettlementTdsUseCase.EventTicket,
                                                                       Amount.Value,
                                                                       businessTypePattern: BusinessTypePattern.PurchaseGoods, checkModeApi: null);
                        }, "");
                        if (tds3Result)
                        {
                            // _isProgressingWithLinkageData is true only while EventPurchase runs.
                            // The purchase uses credit card mode, no token, and the TdsrTransID
                            // from the settlement that just ran, so this call must come after a
                            // successful settlement.
                            var purchaseResultCode = await ExecuteBackGroundTask(async cancellationToken =>
                                                                            {
                                                                                _isProgressingWithLinkageData = true;
                                                                                var result = await _eventTicketService.EventPurchase(
                                                                                    this.EventCode.GetValueOrDefault(),
                                                                                    this.Amount.Value,
                                                                                    eSettlementInfoMode.creditCard,
                                                                                    null,
                                                                                    _settlementThreeDSecureService.TdsrTransID.Value);
                                                                                _isProgressingWithLinkageData = false;

                                                                                return result;
                                                                            }, "");
                            // The business result code selects either the completion callback or
                            // the error callback.
                            if (BusinessResultCodeConstants.IsSuccessCode(purchaseResultCode))
                            {
                                await RegisterCallBack(PurchaseCompletedCallback);
                            }
                            else
                            {
                                await RegisterCallBack(PurchaseFailuredCallback);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// GPay選択時
        /// </summary>
        /// <returns></returns>
        private async Task PayByGPayButton_Click()
        {
            var paymentConfirm = PaymentConfirmPopup.Handle(Unit.Default);

            if (await paymentConfirm)
            {
                // Clears stored credit card settlement info before the GPay flow. This path never
                // runs 3-D Secure, so a TdsrTransID is not sent.
                _settlementThreeDSecureService.InitCreditCardInfo();
                // フェリカを取得する処理
                TicketGateStatus status = await GetTicketGateStatus();

                switch (status)
                {
                    case TicketGateStatus.insideLocal:
                        await RegisterCallBack(GetTicketGateStatusInsideLocalCallback);
                        break;
                    case TicketGateStatus.insideBullet:
                    case TicketGateStatus.insideBoth:
                        await RegisterCallBack(GetTicketGateStatusInsideBulletCallback);
                        break;
                    default:
                        // Reset so a token from an earlier attempt cannot carry into this
                        // purchase.
                        Token = null;
                        if (UsePaymentToken)
                        {
                            Token = PaymentToken;
                        }
                        else
                        {
                            // Amount.ToString() on a null Amount gives an empty string. A
                            // non-empty reply is UTF-8 encoded and then Base64 encoded; for
                            // example, "ab" becomes "YWI=".
                            string str = await GooglePaymentInteraction.Handle(Amount.ToString());
                            if (!string.IsNullOrEmpty(str))
                            {
                                Token = Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
                            }
                            else
                            {
                                Token = str;
                            }
                        }

                        if(string.IsNullOrEmpty(Token)) break; // トークンがnullまたは空の場合、以後の処理は行わない（キャンセルと判断する）
                        // Same purchase call as the credit path, but with GooglePay mode, the
                        // token, and a null 3-D Secure transaction ID.
                        var purchaseResultCode = await ExecuteBackGroundTask(async cancellationToken =>
                                                                        {
                                                                            _isProgressingWithLinkageData = true;
                                                                            var result = await _eventTicketService.EventPurchase(
                                                                                this.EventCode.GetValueOrDefault(),
                                                                                this.Amount.Value,
                                                                                eSettlementInfoMode.GooglePay,
                                                                                Token,
                                                                                null);
                                                                            _isProgressingWithLinkageData = false;
                                                                            return result;
                                                                        }, "");

                        // Success queues the completion flow; any other code queues the error
                        // popup.
                        if (BusinessResultCodeConstants.IsSuccessCode(purchaseResultCode))
                        {
                            await RegisterCallBack(PurchaseCompletedCallback);
                        }
                        else
                        {
                            await RegisterCallBack(PurchaseFailuredCallback);
                        }
                        break;
                }
            }
        }
        
        /// <summary>
        /// 購入完了ポップアップ起動
        /// </summary>
        /// <returns></returns>
        private async Task PurchaseCompletedCallback()
        {
            // The completion popup must close before the wallet question is asked. The wallet
            // answer then decides navigation: true goes to GoSplash, false to GoMainImpl.
            var task = ShowPurchaseCompletePopup.Handle(Unit.Default);
            await task;

            // wallet launch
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
        /// エラーポップアップ起動
        /// </summary>
        /// <returns></returns>
        private async Task PurchaseFailuredCallback()
        {

            // Shows only the error popup. No navigation follows here, so the user stays on the
            // confirmation screen.
            var task = ShowErrorPopup.Handle(Unit.Default);
            await task;

        }

        /// <summary>
        /// フッターリンク押下（購入キャンセル確認）
        /// </summary>
        /// <returns></returns>
        private async Task Footer_LinkTextClick()
        {
            // The cancel is handled only on a true answer; a false answer leaves the screen
            // unchanged.
            var cancelConfirm = await CancelPurchaseConfirmation.Handle(Unit.Default);
            if (cancelConfirm)
            {
                await RegisterCallBack(CancelPurchaseConfirmationCallback);
            }
        }

        /// <summary>
        /// 決済キャンセル
        /// </summary>
        /// <returns></returns>
        private async Task CancelPurchaseConfirmationCallback()
        {
            // A confirmed cancel returns to the main screen without any purchase or settlement
            // call.
            await GoMainImpl();
        }
        #endregion

    }

}
