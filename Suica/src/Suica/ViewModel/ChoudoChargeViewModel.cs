/*
 * Drives a screen that charges a card up to a chosen target balance and lets the user pay by GPay,
 * by a registered credit card, or by a one-shot credit card. The target arrives through
 * _chargeService.ChargeAmountAndType and is turned into display properties together with
 * CurrentSFBalance, which Cmd_SetLastJustChargeAmount fills by reading the card through
 * _felicaProvider. Each paying command asks ChargeConfirm first, selects a settlement mode on
 * _chargeService, runs ExecuteCharge in a background task and stores the result in _result. It
 * then registers ChargeCallback, which signals success, returns to the main screen and broadcasts
 * that result on the MessageBus. Credit card registration state is looked up in
 * _appStateService.CardList by the current Cid and refreshed when a
 * CreditCardRegisterCompletedEventArgs message arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHSF;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.OneShotCreditCard;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;
using Suica.ViewModel.Parsers;

namespace Suica.ViewModel
{
    /// <summary>
    /// Uses ExecuteBackGroundTask, RegisterCallBack, CreateMSAsyncCommand and the 3-D Secure
    /// settlement helpers from its base; every subscription made in the constructor is tied to
    /// _disposeBag so it ends with the view model.
    /// </summary>
    public class ChoudoChargeViewModel : SettlementThreeDSecureBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> Cmd_ExecuteGPay { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_ExecuteCreditCard { get; private set; }
        public ReactiveCommand<Unit, Unit> SettlementCreditCardButtonClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> OnetimeCreditCardButtonClicked { get; private set; }

        /// <summary>
        /// The three states of IsVisibleSettlementOntimeCreditCard: VISIBLE shows the one-shot
        /// payment button, INVISIBLE hides it, and GONE is used once a one-shot charge has
        /// completed.
        /// </summary>
        public const int ONETIME_CIREDIT_SETTLEMENT_VISIBLE = 0;
        public const int ONETIME_CIREDIT_SETTLEMENT_INVISIBLE = 1;
        public const int ONETIME_CIREDIT_SETTLEMENT_GONE = 2;

        private readonly IAppProperties _appProperties;
        private readonly IChargeService _chargeService;
        private readonly IPreferencesManager _preferencesManager;
        private readonly IFelicaProvider _felicaProvider;
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;
        private readonly IOneShotCreditCardService _oneShotCreditCardService;

        private readonly ObservableAsPropertyHelper<string> _payByCreditCardButtonDisplay;
        private readonly ObservableAsPropertyHelper<bool> _creditCardAlreadyRegisterd;
        private readonly ObservableAsPropertyHelper<string> _idm;
        private readonly ObservableAsPropertyHelper<string> _cid;

        private readonly ObservableAsPropertyHelper<int> _isVisibleSettlementOntimeCreditCard;
        private readonly ObservableAsPropertyHelper<bool> _isCompletedOneShot;

        private readonly ObservableAsPropertyHelper<bool> _isVisibleRechargeByOnetimeCreditCard;

        /// <summary>
        /// Card balance read in Cmd_SetLastJustChargeAmountImpl; until that read succeeds it is 0,
        /// so ChargeAmount then equals the selected amount alone.
        /// </summary>
        private int _currentSFBalance;
        private bool _creditCardRegistered;
        /// <summary>
        /// Settable so the registration-completed message can update it; Cmd_ExecuteCreditCardImpl
        /// uses it to choose between paying and starting registration.
        /// </summary>
        public bool CreditCardRegistered { get => _creditCardRegistered; set => this.RaiseAndSetIfChanged(ref _creditCardRegistered, value); }

        /// <summary>
        /// 表示用の、クレジットカードの登録済みのカード番号（末尾4桁のみを表示）
        /// </summary>
        private string _registeredCreditCardNumberDisplay;
        /// <summary>
        /// 表示用の、クレジットカードの登録済みのカード番号（末尾4桁のみを表示）
        /// </summary>
        public string RegisteredCreditCardNumberDisplay { get => _registeredCreditCardNumberDisplay; set => this.RaiseAndSetIfChanged(ref _registeredCreditCardNumberDisplay, value); }

        /// <summary>
        /// 表示用の、クレジットカードの登録済みのカード種別
        /// </summary>
        private eCreditCardType? _registeredCreditCardType;
        /// <summary>
        /// 表示用の、クレジットカードの登録済みのカード種別
        /// </summary>
        public eCreditCardType? RegisteredCreditCardType { get => _registeredCreditCardType; set => this.RaiseAndSetIfChanged(ref _registeredCreditCardType, value); }



        /// <summary>
        /// Amount to add for a Just charge; it is 0 when nothing is chosen or the chosen type is
        /// not Just, which is why every check below tests for a value above 0.
        /// </summary>
        private readonly ObservableAsPropertyHelper<int> _selectedChoudoChargeTargetAmount;
        /// <summary>
        /// Balance after charging, that is the target plus the current balance, or 0 when nothing
        /// is selected.
        /// </summary>
        private readonly ObservableAsPropertyHelper<int> _chargeAmount;
        private readonly ObservableAsPropertyHelper<string> _selectedChargeAmountText;
        private readonly ObservableAsPropertyHelper<string> _selectedChoudoChargeTargetAmountText;
        /// <summary>
        /// Copied from app properties at construction; when true the GPay path skips
        /// GooglePaymentInteraction and relies on an existing payment token.
        /// </summary>
        public readonly bool UsePaymentToken;
        /// <summary>
        /// The bool passed in is the one-shot completion state; an answer of false from the view
        /// cancels the flow before any settlement mode is selected or charge is sent.
        /// </summary>
        public Interaction<bool, bool> ChargeConfirm { get; } = new Interaction<bool, bool>();
        public Interaction<Unit, Unit> ChargeSucceededInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ChargeFailedInteraction { get; } = new Interaction<Unit, Unit>();
        /// <summary>
        /// Receives the amount to add as text and returns a token string; a null or empty answer
        /// means no charge is made.
        /// </summary>
        public Interaction<string, string> GooglePaymentInteraction { get; } = new Interaction<string, string>();
        /// <summary>
        /// Written by each paying command and read later by ChargeCallback, so a command must store
        /// it before registering that callback.
        /// </summary>
        private ChargeResultEntity _result;

        private bool _canChargeByGPay;
        public bool CanChargeByGPay { get => _canChargeByGPay; set => this.RaiseAndSetIfChanged(ref _canChargeByGPay, value); }

        /// <summary>
        /// 記名の読み取りで発生。選択する種別によって制限がかかる。
        /// </summary>
        private bool? _currentSchoolPassFlag;
        /// <summary>
        /// 記名の読み取りで発生。選択する種別によって制限がかかる。
        /// </summary>
        public bool? CurrentSchoolPassFlag { get => _currentSchoolPassFlag; set => this.RaiseAndSetIfChanged(ref _currentSchoolPassFlag, value); }



        /// <summary>
        /// The derived properties are built before the commands because the commands' enable
        /// observables read SelectedChoudoChargeTargetAmount, whose helper must already exist.
        /// </summary>
        public ChoudoChargeViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IAppProperties appProperties,
            IPreferencesManager preferencesManager,
            IFelicaProvider felicaProvider,
            IChargeService chargeService,
            ITopMenuSessionProvider topMenuSessionProvider,
            ISettlementThreeDSecureService settlementThreeDSecureService,
            IOneShotCreditCardService oneShotCreditCardService) : base(backgroundTaskService, appStateService, settlementThreeDSecureService)
        {
            _appProperties = appProperties;
            _preferencesManager = preferencesManager;
            _chargeService = chargeService;
            _felicaProvider = felicaProvider;
            _oneShotCreditCardService = oneShotCreditCardService;
            _topMenuSessionProvider = topMenuSessionProvider;

            // Cid is read by every CardList lookup further down, so _cid has to be set up before
            // those lookups or the Cid getter would have no helper to read.
            _idm = _appStateService.CurrentSuicaCardIdmSubject
                .ToProperty(this, x => x.IDm)
                .DisposeWith(_disposeBag);
            _cid = _appStateService.CurrentSuicaCardCidSubject
                .ToProperty(this, x => x.Cid)
                .DisposeWith(_disposeBag);

            // Example: ChargeAmountAndType(1500, Just) gives 1500; the same amount with another
            // type, or a null value, gives 0.
            _selectedChoudoChargeTargetAmount = _chargeService.ChargeAmountAndType
                .Select(x => x != null && x.ChargeType == SelectableChargeType.Just ? x.Amount : 0)
                .ToProperty(this, x => x.SelectedChoudoChargeTargetAmount)
                .DisposeWith(_disposeBag);

            // Example: 1500 becomes "1,500円のチャージ" through the "#,0" format; 0 becomes an empty
            // string.
            _selectedChargeAmountText = this.WhenAnyValue(x => x.SelectedChoudoChargeTargetAmount)
                .Select(chargeAmount => chargeAmount > 0 ? chargeAmount.ToString("#,0") + "円のチャージ" : "")
                .ToProperty(this, x => x.SelectedChargeAmountText)
                .DisposeWith(_disposeBag);

            // Example: target 1500 with a balance of 480 gives 1980; with no target the result
            // stays 0 whatever the balance is.
            _chargeAmount = this.WhenAnyValue(x => x.SelectedChoudoChargeTargetAmount, x => x.CurrentSFBalance,
                    (chargeAmount, current) => chargeAmount != 0 ? chargeAmount + current : 0)
                .ToProperty(this, x => x.ChargeAmount)
                .DisposeWith(_disposeBag);

            // Example: 1980 is shown as "1,980円"; 0 shows the prompt asking the user to choose.
            _selectedChoudoChargeTargetAmountText = this.WhenAnyValue(x => x.ChargeAmount)
               .Select(amount => amount > 0 ? amount.ToString("#,0") + "円" : "選択してください")
               .ToProperty(this, x => x.SelectedChoudoChargeTargetAmountText)
               .DisposeWith(_disposeBag);

            UsePaymentToken = appProperties.UsePaymentToken;
            // With tokens enabled, GPay is offered only when a stored PaymentToken exists;
            // otherwise it is always offered and the token is obtained from
            // GooglePaymentInteraction at payment time.
            if (UsePaymentToken)
            {
                CanChargeByGPay = !string.IsNullOrEmpty(appProperties.PaymentToken);
            }
            else
            {
                CanChargeByGPay = true;
            }

            // A missing card, user info or status all read as not registered.
            CreditCardRegistered = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.Status?.CreditCardRegistered ?? false;

            // The credit card button stays enabled while no card is registered so it can lead to
            // registration; once a card is registered a target above 0 is needed. Example:
            // registered with target 0 gives false, unregistered with target 0 gives true.
            var isEnabledCmd_ExecuteCreditCardObservable = this.WhenAnyValue((vm) => vm.SelectedChoudoChargeTargetAmount, (vm) => vm.CreditCardRegistered,
                (x, y) =>
                {
                    return new { amount = x, registered = y };
                })
                .Select((x) =>
                {
                    return !x.registered || 0 < x.amount;
                });
            // Used only by SettlementCreditCardButtonClicked, which needs a target above 0.
            var isEnabledCmd_ExecuteGPayObservable = this.WhenAnyValue(vm => vm.SelectedChoudoChargeTargetAmount).Select(amount => amount > 0);
            // GPay needs both a target above 0 and CanChargeByGPay.
            var isEnabledCmd_ExecuteGPayObservable2 = this.WhenAnyValue(x => x.SelectedChoudoChargeTargetAmount, x => x.CanChargeByGPay, (selected, canChargeByGpay) =>
            {
                return selected > 0 && canChargeByGpay;
            });
            this.Cmd_ExecuteCreditCard = CreateMSAsyncCommand(Cmd_ExecuteCreditCardImpl, isEnabledCmd_ExecuteCreditCardObservable);
            this.Cmd_ExecuteGPay = CreateMSAsyncCommand(Cmd_ExecuteGPayImpl, isEnabledCmd_ExecuteGPayObservable2);
            this.Cmd_SetLastJustChargeAmount = CreateMSAsyncCommand(Cmd_SetLastJustChargeAmountImpl);
            this.Cmd_AmountButton_Click = CreateMSAsyncCommand(Cmd_AmountButton_ClickImpl);
            this.SettlementCreditCardButtonClicked = CreateMSAsyncCommand(SettlementCreditCardButtonClickedImpl, isEnabledCmd_ExecuteGPayObservable);
            this.OnetimeCreditCardButtonClicked = CreateMSAsyncCommand(OnetimeCreditCardButtonClickedImpl);
            this.Cmd_BackButton_Click = CreateMSAsyncCommand(Cmd_BackButton_ClickImpl);

            // Re-evaluated with each new Cid from the subject, unlike CreditCardRegistered, which
            // is set only here and by the registration message; values are moved to the main
            // thread before the property updates.
            _creditCardAlreadyRegisterd = _appStateService.CurrentSuicaCardCidSubject
                .Select(IsCreditCardRegistered)
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, x => x.CreditCardAlreadyRegistered)
                .DisposeWith(_disposeBag);
            // The card number is looked up again on each change of CreditCardRegistered, so the
            // button text follows the card now registered for the current Cid.
            _payByCreditCardButtonDisplay = this.WhenAnyValue(x => x.CreditCardRegistered)
                .Select(existsRegisteredCreditCard =>
                {
                    // 現在の選択中のCIDの、クレジットカードの情報を取得する
                    var selectedCardNumber = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.CreditCard?.CardNumber;

                    return Suica.ViewModel.Parsers.StringFormatter.GetPayByCreditCardButtonText(CreditCardRegistered, selectedCardNumber);
                })
                .ToProperty(this, x => x.PayByCreditCardButtonDisplay)
                .DisposeWith(_disposeBag);

            // クレジットカードの登録済み表示を取得
            var cardNumber = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.CreditCard?.CardNumber;
            // The registration message below refreshes only the card type; the masked number
            // display is set only here, and stays null when no card number exists.
            var cardType = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo?.CreditCard?.CardType;
            if (!string.IsNullOrEmpty(cardNumber))
            {
                this.RegisteredCreditCardNumberDisplay = "**** " + cardNumber;
                this.RegisteredCreditCardType = cardType;
            }

            // After a credit card registration completes, the current card's user info is looked
            // up again; a missing entry resets the flag to false and the card type to null.
            MessageBus.Current.Listen<CreditCardRegisterCompletedEventArgs>()
                .Select(_ => _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UserInfo)
                .Subscribe(userInfo =>
                {
                    CreditCardRegistered = userInfo?.Status?.CreditCardRegistered ?? false;
                    this.RegisteredCreditCardType = userInfo?.CreditCard?.CardType;
                })
                .DisposeWith(_disposeBag);

            // 現在の選択しているCIDの記名の状態を取得
            this._currentSchoolPassFlag = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)
                ?.CommuterPassInfo?.TicketFace?.CurrentSchoolPassFlag;

            // The field behind CurrentSchoolPassFlag is assigned just above, before these
            // subscriptions, because the visibility selector below reads it each time a completion
            // value arrives; all three one-shot properties follow the same
            // IsCompletedOneShotSfCharge stream.
            _isCompletedOneShot = this._oneShotCreditCardService.IsCompletedOneShotSfCharge
                .ToProperty(this, x => x.IsCompletedOneShot)
                .DisposeWith(_disposeBag);

            // Example: completed gives GONE; not completed with a flag of true gives VISIBLE; not
            // completed with a flag of false or null gives INVISIBLE.
            _isVisibleSettlementOntimeCreditCard = this._oneShotCreditCardService.IsCompletedOneShotSfCharge
                .Select((isCompleted) =>
                {
                    if (isCompleted)
                    {
                        // ワンタイムカードチャージが完了したら、ワンタイムクレジットカード支払いボタンは消える
                        return ONETIME_CIREDIT_SETTLEMENT_GONE;
                    }
                    // 記名ありの場合、ワンタイムカードチャージ完了前でかつ後払い即時商品利用が未完了（未取得）のときだけ表示。それ以外は非表示。
                    if (CurrentSchoolPassFlag is bool v)
                    {
                        if (CurrentSchoolPassFlag == true && !isCompleted)
                        {
                            return ONETIME_CIREDIT_SETTLEMENT_VISIBLE;
                        }
                    }

                    // 記名がない場合。未取得の場合。
                    return ONETIME_CIREDIT_SETTLEMENT_INVISIBLE;
                })
                .ToProperty(this, x => x.IsVisibleSettlementOntimeCreditCard)
                .DisposeWith(_disposeBag);

            // Passes the completion flag through unchanged, so it always equals
            // IsCompletedOneShot.
            _isVisibleRechargeByOnetimeCreditCard = this._oneShotCreditCardService.IsCompletedOneShotSfCharge
                .Select((isCompleted) =>
                {
                    return isCompleted;
                })
                .ToProperty(this, x => x.IsVisibleRechargeByOnetimeCreditCard)
                .DisposeWith(_disposeBag);
        }
        public int IsVisibleSettlementOntimeCreditCard => _isVisibleSettlementOntimeCreditCard.Value;
        public string PayByCreditCardButtonDisplay => _payByCreditCardButtonDisplay.Value;

        public bool CreditCardAlreadyRegistered => _creditCardAlreadyRegisterd.Value;
        public string IDm => _idm.Value;
        public string Cid => _cid.Value;
        public bool IsCompletedOneShot => _isCompletedOneShot.Value;
        public bool IsVisibleRechargeByOnetimeCreditCard => _isVisibleRechargeByOnetimeCreditCard.Value;
        /// <summary>
        /// Setting it raises a change, which recomputes ChargeAmount and its display text.
        /// </summary>
        public int CurrentSFBalance { get => _currentSFBalance; set => this.RaiseAndSetIfChanged(ref _currentSFBalance, value); }

        public int SelectedChoudoChargeTargetAmount => _selectedChoudoChargeTargetAmount.Value;
        public int ChargeAmount => _chargeAmount.Value;
        public string SelectedChargeAmountText => _selectedChargeAmountText.Value;
        public string SelectedChoudoChargeTargetAmountText => _selectedChoudoChargeTargetAmountText.Value;

        public ReactiveCommand<Unit, Unit> Cmd_AmountButton_Click { get; }
        public ReactiveCommand<Unit, Unit> Cmd_SetLastJustChargeAmount { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_BackButton_Click { get; }

        /// <summary>
        /// Reads the card balance and, if no target is chosen yet, restores the last Just charge
        /// saved for this Cid as the new target. Example: a saved after-charge balance of 3000 and
        /// a balance of 1200 publish a target of 1800, provided IsChargeableJustChargeAmount
        /// accepts the pair.
        /// </summary>
        private async Task Cmd_SetLastJustChargeAmountImpl()
        {
            Logger.Debug("try to set last justCharge amount");
            try
            {
                await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    var response = await _felicaProvider.GetCardProperties(new List<string> { Cid });
                    // Only the first response entry is used; the balance is cast to int and feeds
                    // ChargeAmount.
                    CurrentSFBalance = (int)response.First().TransitBalance;
                });

                // The balance is refreshed even when a target already exists, so ChargeAmount
                // reflects the card just read before this early return.
                if (0 < SelectedChoudoChargeTargetAmount)
                {
                    // 選択済みなら戻る
                    return;
                }

                if (_preferencesManager.LastChargeResult is null)
                {
                    return;
                }

                // Entries for other cards are ignored, and only the first entry for this Cid
                // counts.
                var results = _preferencesManager.LastChargeResult
                   .Where(x => x.Cid == Cid);

                if (results.Count() == 0)
                {
                    return;
                }

                var lastChargeAmount = results.First().AfterChargeAmount;
                var lastChargeSelection = results.First().LastSelectedChargeType;

                // Nothing is restored unless the saved after-charge balance is positive and the
                // last selection was Just.
                if (!(0 < lastChargeAmount && lastChargeSelection is SelectableChargeType.Just))
                {
                    Logger.Debug("last justCharge amount not found");
                    return;
                }

                // The published amount is the difference between the saved balance and the current
                // one, so the target again means the amount to add.
                if (ChargeServiceConstants.IsChargeableJustChargeAmount(CurrentSFBalance, lastChargeAmount))
                {
                    _chargeService.ChargeAmountAndType.OnNext(new ChargeAmountAndType(lastChargeAmount - CurrentSFBalance, SelectableChargeType.Just));

                    Logger.Debug($"last justCharge amount set. targetAmount is:{SelectedChoudoChargeTargetAmount}");
                }
            }
            catch (MfiActivateFelicaException)
            {
                // Each card error type in this method gets the same message and a popup action
                // that returns to the splash screen; the message and action are set before
                // ShowCmnPopupToFragment is signalled, and exceptions of any other type are not
                // caught here.
                suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（G014）";

                suicaMessageExecute = CreateMSCommand(async () =>
                {
                    await this.GoSplash();
                });

                ShowCmnPopupToFragment.OnNext(Unit.Default);
            }
            catch (MfiCardNotFoundException)
            {
                suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（G014）";

                suicaMessageExecute = CreateMSCommand(async () =>
                {
                    await this.GoSplash();
                });

                ShowCmnPopupToFragment.OnNext(Unit.Default);
            }
            catch (MfiStartActivityException)
            {
                suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（G014）";

                suicaMessageExecute = CreateMSCommand(async () =>
                {
                    await this.GoSplash();
                });

                ShowCmnPopupToFragment.OnNext(Unit.Default);
            }
            catch (MfiFelicaException)
            {
                suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（G014）";

                suicaMessageExecute = CreateMSCommand(async () =>
                {
                    await this.GoSplash();
                });

                ShowCmnPopupToFragment.OnNext(Unit.Default);
            }
            catch (MfiBaseMfiEventException)
            {
                suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（G014）";

                suicaMessageExecute = CreateMSCommand(async () =>
                {
                    await this.GoSplash();
                });

                ShowCmnPopupToFragment.OnNext(Unit.Default);
            }
            catch (MfiException)
            {
                suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（G014）";

                suicaMessageExecute = CreateMSCommand(async () =>
                {
                    await this.GoSplash();
                });

                ShowCmnPopupToFragment.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// Navigates to SetChoudoChargeAmountViewModel and completes at once, without waiting for
        /// that screen.
        /// </summary>
        private Task Cmd_AmountButton_ClickImpl()
        {
            Transition<SetChoudoChargeAmountViewModel>();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Steps in order: confirm, clear card info on the 3-D Secure service, get a token when no
        /// stored one is used, select GooglePay as settlement, charge, then register
        /// ChargeCallback. A declined confirmation or an empty token returns before any charge.
        /// </summary>
        private async Task Cmd_ExecuteGPayImpl()
        {
            if (!await ChargeConfirm.Handle(false))
            {
                return;
            }

            _settlementThreeDSecureService.InitCreditCardInfo();

            if (!UsePaymentToken)
            {
                // The amount sent to the interaction is the target to add; the returned token is
                // UTF-8 encoded and then Base64 encoded before being published on
                // GooglePayTokenSubject.
                var charge = await _chargeService.ChargeAmountAndType.GetValueOrDefault();
                var googlePayToken = await GooglePaymentInteraction.Handle(charge.Amount.ToString());
                if (string.IsNullOrEmpty(googlePayToken))
                {
                    return;
                }
                _chargeService.GooglePayTokenSubject.OnNext(Convert.ToBase64String(Encoding.UTF8.GetBytes(googlePayToken)));
            }

            _chargeService.SelectSettlementSubject.OnNext(eSettlementInfoMode.GooglePay);
            // false marks a charge that is not one-shot.
            _result = await ExecuteBackGroundTask((token) => ExecuteCharge(false));

            await RegisterCallBack(ChargeCallback, nameof(Cmd_ExecuteGPayImpl));
        }

        /// <summary>
        /// Runs after the command through RegisterCallBack; ShowChargeDialogFlag is cleared before
        /// returning to the main screen, and the stored result is broadcast last, after that
        /// navigation.
        /// </summary>
        private async Task ChargeCallback()
        {
            // メガタッチを出さないでのチャージ成功通知
            await ChargeSucceededInteraction.Handle(Unit.Default);

            _appStateService.ShowChargeDialogFlag = false;
            await GoMainImpl();

            SendChargeResult(_result);
        }

        /// <summary>
        /// A registered card goes through 3-D Secure and charging; otherwise the registration flow
        /// starts instead and this command makes no charge.
        /// </summary>
        private async Task Cmd_ExecuteCreditCardImpl()
        {
            if (CreditCardRegistered)
            {
                // 支払い方選択画面に遷移
                var result = await SelectCreditSettlement();

                // A null result means the confirmation was declined or authentication returned
                // false, so no callback is registered and the screen stays.
                if (result is null)
                {
                    return;
                }
                _result = result;

                await RegisterCallBack(ChargeCallback, nameof(Cmd_ExecuteCreditCardImpl));
            }
            else
            {
                await RegisterCreditCardImpl();
            }
        }

        /// <summary>
        /// 「クレジットカードから買う」ボタン押下→「後払い即時商品利用」「ワンタイムクレジットカード」の支払い画面の遷移に使用
        /// </summary>
        /// <returns></returns>
        private async Task<ChargeResultEntity> SelectCreditSettlement()
        {
            // クレジットカード支払いの選択を表示
            var confirmation = await ChargeConfirm.Handle(false);
            if (!confirmation)
            {
                return null;
            }
            _chargeService.SelectSettlementSubject.OnNext(eSettlementInfoMode.creditCard);
            // 3-D Secure runs for the SF use case with the target amount and with ExecuteCheckMode
            // as its check step; a false result ends the flow with null.
            var ret = await ExecuteBackGroundTask((cancellationToken) =>
                ExecuteSettlementThrreDSecure(IDm, Cid, null,
                                        SettlementTdsUseCase.SF,
                                        SelectedChoudoChargeTargetAmount,
                                        BusinessTypePattern.PurchaseGoods, () => ExecuteCheckMode(), null)
            );
            if (!ret)
            {
                return null;
            }
            // The transaction ID from authentication is attached to the charge request when
            // present; when it is null the charge is sent without a credit card block.
            var transId = _settlementThreeDSecureService.TdsrTransID.Value;
            MobileSuicaNGAPI.API.NAKHSF.RequestSFChargeRequest.CreditCard creditCard = null;
            if (transId != null)
            {
                creditCard = new MobileSuicaNGAPI.API.NAKHSF.RequestSFChargeRequest.CreditCard
                {
                    TdsrTransID = transId
                };
            }
            return await ExecuteBackGroundTask((cancellationToken) => ExecuteCharge(false, creditCard));
        }
      

        /// <summary>
        /// Fetches the other credit cards already registered for this card and chooses the next
        /// screen through a callback: a chooser when such cards exist, number entry otherwise. The
        /// service is requested from _topMenuSessionProvider with true on each call.
        /// </summary>
        private async Task RegisterCreditCardImpl()
        {
            IRegisterCreditCardService _registerCreditCardService = _topMenuSessionProvider.GetRegisterCreditCardService(true);

            // 既に登録されている他社クレジットカードがあったらそれ使うか聞く画面
            var otherCreditCards = (await ExecuteBackGroundTask(async (CancellationToken cancellationToken) =>
            {
                // 他社クレジットカードの一覧を取得する
                return await _registerCreditCardService.GetRegisteredCreditCards(IDm, Cid);
            })).CardList.Where(c => c.Cid == Cid).FirstOrDefault().UserInfo.OtherCreditCardList;

            // Both a null list and an empty list lead to number entry.
            if (otherCreditCards?.Any() == true)
            {
                // 他社クレジットカードが登録済みだったら、「登録済みのクレジットカードを利用するか」の画面を表示する
                RegisterCallBack(ExistRegisteredOtherCreditCardCallback, nameof(RegisterCreditCardImpl));
            }
            else
            {
                RegisterCallBack(NotExistRegisteredOtherCreditCardCallback, nameof(RegisterCreditCardImpl));
            }
        }

        private void ExistRegisteredOtherCreditCardCallback()
        {
            //既に登録されている他社クレジットカードがあったらそれ使うか聞く画面
            Transition<ChooseRegisterCreditCardWhenChargeViewModel>();
        }

        private void NotExistRegisteredOtherCreditCardCallback()
        {
            // クレジットカード番号x入力する画面
            Transition<InputCreditCardNumberWhenChargeViewModel>();
        }

        /// <summary>
        /// Shared by every paying path: sets the linkage flag, charges, re-reads card info from the
        /// chip, clears the flag and saves the target. If the charge or the re-read throws, the
        /// flag stays set and nothing is saved.
        /// </summary>
        private async Task<ChargeResultEntity> ExecuteCharge(bool isOneShotFlag, RequestSFChargeRequest.CreditCard creditCard = null)
        {
            this._isProgressingWithLinkageData = true;

            var result = await _chargeService.ExecuteCharge(isOneShotFlag, creditCard);

            // SFのチャージが終了したら、チャージ後のSF残高をWebAPIで取得し直して表示する
            if (_appStateService.SuicaCardInfoList == null || !_appStateService.SuicaCardInfoList.Any())
            {
                // This check runs after the charge itself, so an empty or missing card list ends
                // with an exception once the charge has already been sent.
                throw new InvalidRequestException(0);
            }
            await _appStateService.GetSuicaCardInfoAsync(isReadChip: true);

            this._isProgressingWithLinkageData = false;

            // The saved value is the amount to add, not the after-charge balance that
            // Cmd_SetLastJustChargeAmountImpl reads from LastChargeResult.
            _preferencesManager.LastChoudoChargeTargetAmount = this.SelectedChoudoChargeTargetAmount;

            return result;
        }


         /// <summary>
         /// Charges with the one-shot card details gathered earlier by the one-shot flow;
         /// ChargeConfirm is told whether that flow has completed.
         /// </summary>
         private async Task OnetimeCreditCardButtonClickedImpl()
        {
            string brandType = null;
            string tokenVersion = null;
            string tokenizedCardNumber = null;
            string cardPeriod = null;
            string tdsrTransID = null;

            var isCompleted = await _oneShotCreditCardService.IsCompletedOneShotSfCharge.GetValueOrDefault();
            var confirmation = await ChargeConfirm.Handle(isCompleted);
            if (!confirmation)
            {
                return;
            }
            _chargeService.SelectSettlementSubject.OnNext(eSettlementInfoMode.creditCard);
             // Awaiting an observable waits for it to complete and yields its last value, so the
             // charge cannot start until all five detail streams have completed.
             brandType= await _oneShotCreditCardService.CardBrandTypeObservable;
             tokenVersion = await _oneShotCreditCardService.TokenVersionObservable;
             tokenizedCardNumber = await _oneShotCreditCardService.TokenedCardNumbereObservable;
             cardPeriod = await _oneShotCreditCardService.CardPeriodValueObservable;
             tdsrTransID = await _oneShotCreditCardService.TdsrTransIDObservable;

            var creditCard = new RequestSFChargeRequest.CreditCard
            {
                BrandType = brandType,
                TokenVersion = tokenVersion,
                CardNumber = tokenizedCardNumber,
                CardPeriod = cardPeriod,
                TdsrTransID = tdsrTransID,
            };
            // The true flag marks this charge as one-shot. The result is kept so that
            // ChargeCallback can broadcast it.
            _result = await ExecuteBackGroundTask((cancellationToken) => this.ExecuteCharge(true, creditCard));

            await RegisterCallBack(ChargeCallback, nameof(OnetimeCreditCardButtonClickedImpl));
        }

        /// <summary>
        /// Prepares the one-shot flow instead of charging: runs the one-shot check mode, clears
        /// earlier one-shot card info, sets ShowChargeDialogFlag and publishes the use case and the
        /// amount. Navigation to card number entry happens only through the registered callback.
        /// </summary>
        private async Task SettlementCreditCardButtonClickedImpl()
        {

            await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                await ExecuteCheckModeOneShot();
            });

            _oneShotCreditCardService.InitCreditCardInfo();

            _appStateService.ShowChargeDialogFlag = true;
            _oneShotCreditCardService.OneShotUseCaseSubject.OnNext(OneShotUseCase.ChoudoCharge);
            var priceAmount = await _chargeService.ChargeAmountAndType.GetValueOrDefault();
            // PurchaseGoodsFare receives the target to add, which this command's enable rule keeps
            // above 0.
            _oneShotCreditCardService.PurchaseGoodsFare.OnNext(priceAmount.Amount);

            RegisterCallBack(() => Transition<InputCreditCardNumberWhenOneShotCreditCardSettlementViewModel>(), nameof(SettlementCreditCardButtonClickedImpl));
        }

        /// <summary>
        /// Check mode with true is used by the one-shot preparation; the variant without arguments
        /// is the check step passed to 3-D Secure for a registered card.
        /// </summary>
        private async Task ExecuteCheckModeOneShot()
        {
            await _chargeService.ExecuteCheckMode(true);
        }

        private async Task ExecuteCheckMode()
        {
            await _chargeService.ExecuteCheckMode();
        }

        /// <summary>
        /// Clears ShowChargeDialogFlag before going to the main screen, as ChargeCallback does.
        /// </summary>
        private async Task Cmd_BackButton_ClickImpl()
        {
            await RegisterCallBack(async () =>
            {
                _appStateService.ShowChargeDialogFlag = false;
                await GoMainImpl();
            }, nameof(Cmd_BackButton_ClickImpl));
        }

        /// <summary>
        /// Listeners for ChargeCompletedEventArgs receive the result after navigation to the main
        /// screen has been awaited.
        /// </summary>
        private void SendChargeResult(ChargeResultEntity result)
        {
            MessageBus.Current.SendMessage(new ChargeCompletedEventArgs(result));
        }

        /// <summary>
        /// Takes the Cid from the subject rather than from the Cid property; no matching card or a
        /// missing status gives false.
        /// </summary>
        private bool IsCreditCardRegistered(string cid)
        {
            var card = _appStateService.CardList.FirstOrDefault(c => c.Cid == cid);
            if (card == null)
            {
                return false;
            }
            return card.UserInfo?.Status?.CreditCardRegistered == true;
        }
    }
}
