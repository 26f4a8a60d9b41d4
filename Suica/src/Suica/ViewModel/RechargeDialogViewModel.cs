/*
 * Backs the recharge dialog, where the user picks a charge amount (a fixed amount, an "other"
 * amount or a just charge) and a way to pay (Google Pay, a registered credit card, or a one-time
 * credit card settlement). The constructor wires reactive properties from the charge, app-state
 * and one-shot services. The chosen amount lives in the charge service's ChargeAmountAndType
 * subject, which both the amount buttons and the pay buttons read. Cmd_GetCurrentBalance must run
 * to load CurrentAmount, which gates every amount button, and on its first run it hooks the pay
 * commands to post a ContinueCharge message. Pay handlers either publish the chosen settlement
 * mode and close the dialog through _dismissStream, or move on to a further screen with
 * Transition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Web;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.Constants;
using Suica.Model.OneShotCreditCard;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;

namespace Suica.ViewModel
{
    /// <summary>
    /// Uses _disposeBag, _dismissStream, Transition, RegisterCallBack, ExecuteBackGroundTask and
    /// the CreateMS command factories from SuicaDialogBaseViewModel, so every subscription made
    /// here is tied to that base disposal.
    /// </summary>
    public class RechargeDialogViewModel : SuicaDialogBaseViewModel
    {
        private readonly IChargeService _chargeService;
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;
        private readonly IPreferencesManager _preferencesManager;
        private readonly IAppProperties _appProperties;
        private readonly IOneShotCreditCardService _oneShotCreditCardService;

        /// <summary>
        /// _idm and _cid mirror the app state's current-card subjects and feed the credit card
        /// lookups and the registration calls made by this view model.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _idm;
        private readonly ObservableAsPropertyHelper<string> _cid;

        /// <summary>
        /// Holds the entered amount only while the selected type is Other, and null otherwise, so
        /// the view can show the custom amount on the Other button alone.
        /// </summary>
        private readonly ObservableAsPropertyHelper<int?> _otherChargeAmountDisplay;
        private string _paymentToken;
        /// <summary>
        /// Read once in the constructor from app properties; when true, Google Pay stays disabled
        /// until PaymentToken is non-empty.
        /// </summary>
        public readonly bool UsePaymentToken;
        private eSettlementInfoMode _settlementInfo;

        /// <summary>
        /// Set by the amount button handlers; any non-null value makes SelectLastChargeAmount skip
        /// restoring the stored previous choice, so a user's pick is never overwritten.
        /// </summary>
        private SelectableChargeType? _selectedChargeType;
        private readonly ObservableAsPropertyHelper<ChargeAmountAndType> _selectedChargeAmount;

        /// <summary>
        /// Taken once from the current card's commuter pass ticket face at construction; it decides
        /// whether the one-time settlement button is visible or invisible.
        /// </summary>
        private bool? _currentSchoolPassFlag;

        public const int ONETIME_CIREDIT_SETTLEMENT_VISIBLE = 0; // Nút Thanh toán bằng thẻ tín dụng one-time hiển thị được
        public const int ONETIME_CIREDIT_SETTLEMENT_INVISIBLE = 1; // Nút Thanh toán bằng thẻ tín dụng one-time TRONG SUỐT
        public const int ONETIME_CIREDIT_SETTLEMENT_GONE = 2; // Nút Thanh toán bằng thẻ tín dụng one-time GONE,

        private readonly ObservableAsPropertyHelper<int> _isVisibleSettlementOntimeCreditCard;
        private readonly ObservableAsPropertyHelper<bool> _isCompletedOneShot;
        private readonly ObservableAsPropertyHelper<bool> _isVisibleRechargeByOnetimeCreditCard;

        private readonly ObservableAsPropertyHelper<bool> _yen1000ButtonSelected;
        private readonly ObservableAsPropertyHelper<bool> _yen2000ButtonSelected;
        private readonly ObservableAsPropertyHelper<bool> _yen3000ButtonSelected;
        private readonly ObservableAsPropertyHelper<bool> _yen5000ButtonSelected;
        private readonly ObservableAsPropertyHelper<bool> _otherChargeButtonSelected;
        /// <summary>
        /// Public field that SelectLastChargeAmount rewrites on each evaluation: it resets to
        /// NotSelected, then takes the stored choice for the current Cid if one is found.
        /// </summary>
        public SelectableChargeType LastChargeType = SelectableChargeType.NotSelected;

        // 存在するカード検索処理が失敗した場合は0を示す
        private int _lastChargeAmount = 0;

        private readonly ObservableAsPropertyHelper<bool> _creditCardAlreadyRegisterd;

        /// <summary>
        /// Keeps only the latest masked card, so a subscriber that joins later still receives the
        /// most recent value that the charge service pushed.
        /// </summary>
        private readonly ReplaySubject<(eCreditCardType?, string)> _maskedCreditCardSubject = new(1);

        private readonly ObservableAsPropertyHelper<(eCreditCardType?, string)>
            _creditCardLivelyRegistered;

        /// <summary>
        /// Stays null until Cmd_GetCurrentBalance runs, and while it is null every amount button's
        /// can-execute observable yields false.
        /// </summary>
        private int? _currentAmount;
        public Interaction<Unit, Unit> ExecuteChargeTransition { get; } = new();

        public RechargeDialogViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ITopMenuSessionProvider topMenuSessionProvider,
            IChargeService chargeService,
            IPreferencesManager preferencesManager,
            IAppProperties appProperties,
            IOneShotCreditCardService oneShotCreditCardService) : base(backgroundTaskService, appStateService, null)
        {
            _topMenuSessionProvider = topMenuSessionProvider;
            _chargeService = chargeService;
            _preferencesManager = preferencesManager;
            _appProperties = appProperties;
            _oneShotCreditCardService = oneShotCreditCardService;

            // Forwards the charge service's masked card into the replay subject so it can be
            // merged with cards registered while the dialog is open.
            _chargeService.MaskedCreditCard
                .Subscribe(x =>
                {
                    _maskedCreditCardSubject.OnNext(x);
                })
                .DisposeWith(_disposeBag);

            _selectedChargeAmount = _chargeService.ChargeAmountAndType
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.SelectedChargeAmount, true)
                .DisposeWith(_disposeBag);

            // Re-evaluated on every CID emission: a card missing from CardList, or one with no
            // UserInfo or Status, counts as not registered.
            var isChargableCreditcartAmount = _appStateService.CurrentSuicaCardCidSubject
                .Select(cid =>
                {
                    var userInfo =
                        _appStateService.CardList.FirstOrDefault(c => c.Cid == cid)
                            ?.UserInfo;
                    if (userInfo == null)
                    {
                        return false;
                    }
                    return userInfo.Status?.CreditCardRegistered == true;
                });

            // Fires when credit card registration finishes elsewhere, letting the dialog refresh
            // its registered state without being reopened.
            var regiseterCreditCardCompleted =
                MessageBus.Current.Listen<CreditCardRegisterCompletedEventArgs>();

            // Looks up the card by the Cid property at the time the message arrives, not the CID
            // the dialog opened with.
            var observableRegisterCCUserInfo =
                regiseterCreditCardCompleted.Select(_ =>
                    _appStateService.CardList
                        .FirstOrDefault(c => c.Cid == Cid)
                        ?.UserInfo);

            // Like the lookup above, a missing card, UserInfo or Status counts as not registered.
            var isChargableNewCreditCardAmount =
                observableRegisterCCUserInfo.Select((GetSuicaCardInfoResponse.UserInfo userInfo) =>
                    userInfo?.Status?.CreditCardRegistered == true);

            // Null UserInfo is filtered out, so a missing card leaves the last masked number in
            // place; otherwise the card number gets asterisks added through
            // AddAsteriskToShortCardNumber.
            var regiseterCreditCardCompletedUserInfo =
                observableRegisterCCUserInfo.Where(userInfo => userInfo != null).Select(
                    (GetSuicaCardInfoResponse.UserInfo userInfo) =>
                    {
                        var generatedString = CreditCardTypeExtensions.AddAsteriskToShortCardNumber(
                            userInfo.CreditCard?.CardNumber, false);
                        return (userInfo.CreditCard?.CardType, generatedString);
                    });

            // Either source can update the displayed card; whichever emits last wins.
            var observableCCNumberChanged = _maskedCreditCardSubject.AsObservable()
                .Merge(regiseterCreditCardCompletedUserInfo);

            _creditCardLivelyRegistered = observableCCNumberChanged
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.CreditCardLivelyRegistered, false)
                .DisposeWith(_disposeBag);

            // Combines the per-CID lookup with the post-registration check; the most recent
            // emission from either one decides CreditCardAlreadyRegistered.
            _creditCardAlreadyRegisterd = isChargableCreditcartAmount.Merge(isChargableNewCreditCardAmount)
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.CreditCardAlreadyRegistered, initialValue: false)
                .DisposeWith(_disposeBag);

            CancelCharge = CreateMSCommand(CancelChargeImpl);
            Cmd_GetCurrentBalance = CreateMSAsyncCommand(Cmd_GetCurrentBalanceImpl, null, null, false);
            // Enabled only while at least 500 more fits under MaxChargeableAmount for the loaded
            // balance, and no one-shot charge has completed.
            JustChargeClicked = CreateMSCommand(() =>
            {
                _appStateService.ShowChargeDialogFlag = true;
                Transition<ChoudoChargeViewModel>();
            }, CreateIsChargeableJustAmountObservable());

            OtherChargeClicked = CreateMSCommand(() =>
            {
                _appStateService.ShowChargeDialogFlag = true;
                // Hands the loaded balance, or 0 if none was loaded, to the charge service before
                // the other-amount screen opens, so that screen can validate its input against it.
                _chargeService.CurrentBalance = CurrentAmount ?? 0;
                Transition<SetOtherChargeAmountViewModel>();
            }, CreateIsChargeableAmountObservable(500));

            // The three pay commands are gated by the CanSelect observables below; the one-time
            // credit card command has no gate.
            GooglePayButtonClicked = CreateMSAsyncCommand(GooglePayButtonClickedImpl, CanSelectGPay);
            CreditCardButtonClicked = CreateMSAsyncCommand(CreditCardButtonClickedImpl, CanSelectCreditCard);
            SettlementCreditCardButtonClicked =
                CreateMSAsyncCommand(SettlementCreditCardButtonClickedImpl, CanSelectSettlementCreditCard);

            OnetimeCreditCardButtonClicked = CreateMSCommand(OnetimeCreditCardButtonClickedImpl);

            _idm = _appStateService.CurrentSuicaCardIdmSubject
                .ToProperty(this, x => x.IDm)
                .DisposeWith(_disposeBag);

            _cid = _appStateService.CurrentSuicaCardCidSubject
                .ToProperty(this, x => x.Cid)
                .DisposeWith(_disposeBag);

            // Worked example: (3000, Other) yields 3000, while (1000, _1000) or a null selection
            // yields null.
            _otherChargeAmountDisplay = this.WhenAnyValue(x => x.SelectedChargeAmount)
                .Select(x => (x == null || x.ChargeType != SelectableChargeType.Other) ? (int?)null : x?.Amount)
                .ToProperty(this, x => x.OtherChargeAmountDisplay)
                .DisposeWith(_disposeBag);

            // The token is copied only when token use is enabled; otherwise PaymentToken stays
            // null, and CanSelectGPay ignores it.
            UsePaymentToken = _appProperties.UsePaymentToken;
            if (UsePaymentToken)
            {
                PaymentToken = _appProperties.PaymentToken;
            }

            // Each fixed button is enabled when IsChargeableAmount accepts that amount against
            // CurrentAmount.
            Yen1000ButtonClicked = CreateMSCommand(Yen1000ButtonClickedImpl, CreateIsChargeableAmountObservable(1000));
            Yen2000ButtonClicked = CreateMSCommand(Yen2000ButtonClickedImpl, CreateIsChargeableAmountObservable(2000));
            Yen3000ButtonClicked = CreateMSCommand(Yen3000ButtonClickedImpl, CreateIsChargeableAmountObservable(3000));
            Yen5000ButtonClicked = CreateMSCommand(Yen5000ButtonClickedImpl, CreateIsChargeableAmountObservable(5000));

            // The five selected flags all come from the same subject and each compares against a
            // different type, so at most one is true for any given value.
            _yen1000ButtonSelected = _chargeService.ChargeAmountAndType.ObserveOn(RxApp.MainThreadScheduler)
                .Select(x => x?.ChargeType == SelectableChargeType._1000)
                .ToProperty(this, x => x.Yen1000ButtonSelected)
                .DisposeWith(_disposeBag);

            _yen2000ButtonSelected = _chargeService.ChargeAmountAndType.ObserveOn(RxApp.MainThreadScheduler)
                .Select(x => x?.ChargeType == SelectableChargeType._2000)
                .ToProperty(this, x => x.Yen2000ButtonSelected)
                .DisposeWith(_disposeBag);

            _yen3000ButtonSelected = _chargeService.ChargeAmountAndType.ObserveOn(RxApp.MainThreadScheduler)
                .Select(x => x?.ChargeType == SelectableChargeType._3000)
                .ToProperty(this, x => x.Yen3000ButtonSelected)
                .DisposeWith(_disposeBag);

            _yen5000ButtonSelected = _chargeService.ChargeAmountAndType.ObserveOn(RxApp.MainThreadScheduler)
                .Select(x => x?.ChargeType == SelectableChargeType._5000)
                .ToProperty(this, x => x.Yen5000ButtonSelected)
                .DisposeWith(_disposeBag);

            _otherChargeButtonSelected = _chargeService.ChargeAmountAndType.ObserveOn(RxApp.MainThreadScheduler)
                .Select(x => x?.ChargeType == SelectableChargeType.Other)
                .ToProperty(this, x => x.OtherChargeButtonSelected)
                .DisposeWith(_disposeBag);

            // Evaluated once at construction; the visibility mapping below reads the
            // CurrentSchoolPassFlag property again on each completion emission.
            _currentSchoolPassFlag =
                _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.CommuterPassInfo?.TicketFace
                    ?.CurrentSchoolPassFlag;

            // OneShotCreditCardService

            _isCompletedOneShot = _oneShotCreditCardService.IsCompletedOneShotSfCharge
                .ToProperty(this, x => x.IsCompletedOneShot)
                .DisposeWith(_disposeBag);

            // Maps completion to the int constants: if completed, GONE (2); if not completed and
            // the school pass flag is true, VISIBLE (0); in every other case, including a null
            // flag, INVISIBLE (1).
            _isVisibleSettlementOntimeCreditCard = _oneShotCreditCardService.IsCompletedOneShotSfCharge
                .Select(isCompleted =>
                {
                    if (isCompleted)
                    {
                        return ONETIME_CIREDIT_SETTLEMENT_GONE;
                    }

                    if (CurrentSchoolPassFlag != null && CurrentSchoolPassFlag == true && !isCompleted)
                    {
                        return ONETIME_CIREDIT_SETTLEMENT_VISIBLE;
                    }

                    return ONETIME_CIREDIT_SETTLEMENT_INVISIBLE;
                })
                .ToProperty(this, x => x.IsVisibleSettlementOntimeCreditCard)
                .DisposeWith(_disposeBag);

            // Mirrors the completion flag; while it is true, the amount button observables report
            // false.
            _isVisibleRechargeByOnetimeCreditCard = _oneShotCreditCardService.IsCompletedOneShotSfCharge
                .Select(isCompleted =>
                {
                    return isCompleted;
                })
                .ToProperty(this, x => x.IsVisibleRechargeByOnetimeCreditCard)
                .DisposeWith(_disposeBag);
        }

        /// <summary>
        /// Each fixed-amount handler pushes its amount and type into the shared charge service
        /// subject, which drives SelectedChargeAmount and the selected flags, then records the type
        /// locally so the last-choice restore is suppressed.
        /// </summary>
        public void Yen1000ButtonClickedImpl()
        {
            var _chargeAmountAndType = new ChargeAmountAndType(1000, SelectableChargeType._1000);
            _chargeService.ChargeAmountAndType.OnNext(_chargeAmountAndType);
            SelectedChargeType = SelectableChargeType._1000;
        }

        public void Yen2000ButtonClickedImpl()
        {
            var _chargeAmountAndType = new ChargeAmountAndType(2000, SelectableChargeType._2000);
            _chargeService.ChargeAmountAndType.OnNext(_chargeAmountAndType);
            SelectedChargeType = SelectableChargeType._2000;
        }

        public void Yen3000ButtonClickedImpl()
        {
            var _chargeAmountAndType = new ChargeAmountAndType(3000, SelectableChargeType._3000);
            _chargeService.ChargeAmountAndType.OnNext(_chargeAmountAndType);
            SelectedChargeType = SelectableChargeType._3000;
        }

        public void Yen5000ButtonClickedImpl()
        {
            var _chargeAmountAndType = new ChargeAmountAndType(5000, SelectableChargeType._5000);
            _chargeService.ChargeAmountAndType.OnNext(_chargeAmountAndType);
            SelectedChargeType = SelectableChargeType._5000;
        }

        /// <summary>
        /// Reuses LastChargeAmount, which SelectLastChargeAmount loads from preferences; if no
        /// stored entry matched, this selects Other with amount 0.
        /// </summary>
        public void OtherButtonSelectImpl()
        {
            var _chargeAmountAndType = new ChargeAmountAndType(LastChargeAmount, SelectableChargeType.Other);
            _chargeService.ChargeAmountAndType.OnNext(_chargeAmountAndType);
            SelectedChargeType = SelectableChargeType.Other;
        }

        public string IDm => _idm.Value;

        public string Cid => _cid.Value;

        public int? OtherChargeAmountDisplay => _otherChargeAmountDisplay.Value;

        /// <summary>
        /// Only the constructor sets this; a change re-runs CanSelectGPay.
        /// </summary>
        public string PaymentToken
        {
            get => _paymentToken;
            private set => this.RaiseAndSetIfChanged(ref _paymentToken, value);
        }

        /// <summary>
        /// A new pipeline is built on each property read; Publish().RefCount() shares it only among
        /// subscribers of that one instance. The type is null whenever no card is registered.
        /// </summary>
        public IObservable<eCreditCardType?> CurrentRegisterdCardType =>
            this.WhenAnyValue(x => x.CreditCardAlreadyRegistered)
                .CombineLatest(this.WhenAnyValue(x => x.CreditCardLivelyRegistered),
                    (x, y) => new { Registered = x, MaskedCreditCard = y })
                .Select(x => x.Registered ? x.MaskedCreditCard.Item1 : null)
                .Publish()
                .RefCount();

        /// <summary>
        /// Like CurrentRegisterdCardType, but it yields the masked number when a card is registered
        /// and a fixed placeholder label otherwise.
        /// </summary>
        public IObservable<string> CurrentRegisteredCardNumber =>
            this.WhenAnyValue(x => x.CreditCardAlreadyRegistered)
                .CombineLatest(this.WhenAnyValue(x => x.CreditCardLivelyRegistered),
                    (x, y) => new { Registered = x, MaskedCreditCard = y })
                .Select(x => x.Registered ? x.MaskedCreditCard.Item2 : "クレジットカード登録")
                .Publish()
                .RefCount();

        public eSettlementInfoMode SettlementInfo
        {
            get => _settlementInfo;
            set => this.RaiseAndSetIfChanged(ref _settlementInfo, value);
        }

        public SelectableChargeType? SelectedChargeType
        {
            get => _selectedChargeType;
            set => this.RaiseAndSetIfChanged(ref _selectedChargeType, value);
        }

        /// <summary>
        /// Public setter raises change notification, but the visibility mapping only re-reads it
        /// when IsCompletedOneShotSfCharge emits.
        /// </summary>
        public bool? CurrentSchoolPassFlag
        {
            get => _currentSchoolPassFlag;
            set => this.RaiseAndSetIfChanged(ref _currentSchoolPassFlag, value);
        }
        public ChargeAmountAndType SelectedChargeAmount => _selectedChargeAmount.Value;
        public int IsVisibleSettlementOntimeCreditCard => _isVisibleSettlementOntimeCreditCard.Value;
        public bool IsCompletedOneShot => _isCompletedOneShot.Value;
        public bool IsVisibleRechargeByOnetimeCreditCard => _isVisibleRechargeByOnetimeCreditCard.Value;

        public ReactiveCommand<Unit, Unit> Yen1000ButtonClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> Yen2000ButtonClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> Yen3000ButtonClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> Yen5000ButtonClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> JustChargeClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> OtherChargeClicked { get; private set; }

        public ReactiveCommand<Unit, Unit> CancelCharge { get; private set; }
        public bool Yen1000ButtonSelected => _yen1000ButtonSelected.Value;
        public bool Yen2000ButtonSelected => _yen2000ButtonSelected.Value;
        public bool Yen3000ButtonSelected => _yen3000ButtonSelected.Value;
        public bool Yen5000ButtonSelected => _yen5000ButtonSelected.Value;
        public bool OtherChargeButtonSelected => _otherChargeButtonSelected.Value;

        /// <summary>
        /// Written only by SelectLastChargeAmount; 0 means no stored entry was used.
        /// </summary>
        public int LastChargeAmount
        {
            get => _lastChargeAmount;
            private set => this.RaiseAndSetIfChanged(ref _lastChargeAmount, value);
        }

        /// <summary>
        /// Proposes the previously used charge for this card each time CurrentAmount changes, and
        /// emits null whenever it should not override anything.
        /// </summary>
        public IObservable<ChargeAmountAndType> SelectLastChargeAmount =>
            this.WhenAnyValue(x => x.CurrentAmount)
                .Select(current =>
                {
                    // 現在の残りの保存額が取得できなかった場合は処理しない
                    if (current == null || current == 0)
                    {
                        return null;
                    }

                    // ユーザーのチャージ可能額の選択状況の判断
                    if (SelectedChargeType != null)
                    {
                        // The user has already picked an amount in this dialog, so it is left
                        // alone.
                        return null;
                    }

                    // The charge service already holds a selection, for example one made on
                    // another screen, so the stored choice is not applied.
                    if (_chargeService.ChargeAmountAndType.Value != null)
                    {
                        return null;
                    }

                    // ローカルに保存してある最後に選択したチャージタイプを取得
                    // LastChargeAmountについては金額が直接入力されていた場合にのみ必要となるため別途取得
                    LastChargeType = SelectableChargeType.NotSelected;
                    // Reset before the lookup so that a failed or ambiguous lookup emits (0,
                    // NotSelected) instead of values from an earlier evaluation.
                    LastChargeAmount = 0;
                    if (_preferencesManager.LastChargeResult != null)
                    {
                        var lastChargeResult = _preferencesManager.LastChargeResult
                            .Where(x => x.Cid == Cid);
                        // Only exactly one entry for this Cid is used; zero or several matches
                        // leave the reset values.
                        if (lastChargeResult.Count() == 1)
                        {
                            LastChargeType = lastChargeResult.First().LastSelectedChargeType ??
                                             SelectableChargeType.NotSelected;
                            LastChargeAmount = lastChargeResult.First().LastChargeAmount;

                            // 現残りが取得している場合には追加の場合のオーバーチャージ額のバリデートを行う
                            if (LastChargeType == SelectableChargeType.Other &&
                                LastChargeAmount + current > ChargeServiceConstants.MaxChargeableAmount)
                            {
                                return null;
                            }
                        }
                    }

                    // Also reached when nothing is stored, emitting amount 0 with type
                    // NotSelected.
                    return new ChargeAmountAndType(LastChargeAmount, LastChargeType);
                })
                .Publish()
                .RefCount();

        public ReactiveCommand<eSettlementInfoMode, Unit> SelectSettlementType { get; private set; }
        public ReactiveCommand<Unit, Unit> GetRegisteredCreditCardsCommand { get; private set; }
        public ReactiveCommand<Unit, Unit> CreditCardButtonClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> GooglePayButtonClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> SettlementCreditCardButtonClicked { get; private set; }
        public ReactiveCommand<Unit, Unit> OnetimeCreditCardButtonClicked { get; private set; }

        public bool CreditCardAlreadyRegistered => _creditCardAlreadyRegisterd.Value;

        public (eCreditCardType?, string) CreditCardLivelyRegistered => _creditCardLivelyRegistered.Value;
        /// <summary>
        /// Worked example: with UsePaymentToken true and an empty token it yields false; with a
        /// token, or with token use disabled, it yields true only when an amount with a chosen type
        /// exists.
        /// </summary>
        private IObservable<bool> CanSelectGPay =>
            this.WhenAnyValue(x => x.PaymentToken, x => x.SelectedChargeAmount,
                (paymentToken, selectedChargeAmount) =>
                {
                    if (UsePaymentToken && !string.IsNullOrEmpty(paymentToken) || !UsePaymentToken)
                    {
                        return selectedChargeAmount != null &&
                               (selectedChargeAmount.ChargeType != SelectableChargeType.NotSelected &&
                                selectedChargeAmount.ChargeType != SelectableChargeType.NotSelected);
                    }

                    return false;
                })
                .ObserveOn(RxApp.MainThreadScheduler)
                .Publish()
                .RefCount();

        /// <summary>
        /// Enabled when no card is registered, so the user can go and register one, or when an
        /// amount with a chosen type is selected.
        /// </summary>
        private IObservable<bool> CanSelectCreditCard =>
            this
                .WhenAnyValue(x => x.CreditCardAlreadyRegistered, x => x.SelectedChargeAmount,
                    (creditCardExists, selectedChargeType) => !creditCardExists ||
                                                              (selectedChargeType != null &&
                                                               (selectedChargeType.ChargeType !=
                                                                SelectableChargeType.NotSelected &&
                                                                selectedChargeType.ChargeType !=
                                                                SelectableChargeType.NotSelected)))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Publish()
                .RefCount();

        /// <summary>
        /// The one-time settlement button needs only a selected amount with a chosen type, whatever
        /// the card registration state.
        /// </summary>
        private IObservable<bool> CanSelectSettlementCreditCard =>
            this.WhenAnyValue(x => x.SelectedChargeAmount,
                    (selectedChargeType) =>
                        selectedChargeType != null &&
                        (selectedChargeType.ChargeType != SelectableChargeType.NotSelected &&
                         selectedChargeType.ChargeType != SelectableChargeType.NotSelected))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Publish()
                .RefCount();

        /// <summary>
        /// Set by Cmd_GetCurrentBalanceImpl; 0 here means either a zero balance or no matching
        /// card.
        /// </summary>
        public int? CurrentAmount
        {
            get => _currentAmount;
            set => this.RaiseAndSetIfChanged(ref _currentAmount, value);
        }

        /// <summary>
        /// A null balance yields false; the one-shot flag is read only when CurrentAmount emits,
        /// not when the flag itself changes.
        /// </summary>
        private IObservable<bool> CreateIsChargeableAmountObservable(int amount)
        {
            return this.WhenAnyValue(x => x.CurrentAmount)
                .Select<int?, bool>(current =>
                    current != null
                        ? !IsVisibleRechargeByOnetimeCreditCard &&
                          ChargeServiceConstants.IsChargeableAmount((int)current, amount)
                        : false);
        }

        /// <summary>
        /// Example: if the balance leaves fewer than 500 below MaxChargeableAmount, the just-charge
        /// button is disabled.
        /// </summary>
        private IObservable<bool> CreateIsChargeableJustAmountObservable()
        {
            return this.WhenAnyValue(x => x.CurrentAmount)
                .Select<int?, bool>(current =>
                    current != null
                        ? !IsVisibleRechargeByOnetimeCreditCard &&
                          ChargeServiceConstants.MaxChargeableAmount - (int)current >= 500
                        : false);
        }

        /// <summary>
        /// Guards the one-time subscriptions in Cmd_GetCurrentBalanceImpl, so repeated balance
        /// loads do not post duplicate ContinueCharge messages.
        /// </summary>
        private bool isRegisterd;

        public ReactiveCommand<Unit, Unit> Cmd_GetCurrentBalance { get; private set; }

        private async Task Cmd_GetCurrentBalanceImpl()
        {
            // Awaits the CID from the membership service's observable rather than using Cid, and
            // then finds the matching pass properties.
            var cid = await _topMenuSessionProvider.GetChangeMembershipService(false).CidValueObsevable;
            // If no pass properties match the CID, or its TransitBalance is null, the balance
            // becomes 0; otherwise it is cast to int.
            CurrentAmount = _appStateService.SuicaPassProperties
                .FirstOrDefault(spp => spp.Cid == cid)?.TransitBalance is {} transitBalance 
                ? (int)transitBalance : 0;
            if (!isRegisterd)
            {
                // Runs after each completed execution; when no card was registered, the command
                // opened a registration screen instead, so no message is sent.
                CreditCardButtonClicked.Subscribe(_ =>
                {
                    if (CreditCardAlreadyRegistered)
                    {
                        MessageBus.Current.SendMessage(new RechargeEventArgs(RechargeResult.ContinueCharge));
                    }
                });

                // Google Pay and the one-time card both always signal that charging should
                // continue once their command completes.
                GooglePayButtonClicked.Subscribe(_ =>
                {
                    MessageBus.Current.SendMessage(new RechargeEventArgs(RechargeResult.ContinueCharge));
                });

                OnetimeCreditCardButtonClicked.Subscribe(_ =>
                {
                    MessageBus.Current.SendMessage(new RechargeEventArgs(RechargeResult.ContinueCharge));
                });
                isRegisterd = true;
            }
        }

        /// <summary>
        /// A registered card selects credit card settlement and closes the dialog. Without one, it
        /// fetches the user's card data in the background and opens either card selection or card
        /// number entry.
        /// </summary>
        private async Task CreditCardButtonClickedImpl()
        {
            if (CreditCardAlreadyRegistered)
            {
                _appStateService.ShowChargeDialogFlag = false;
                _chargeService.SelectSettlementSubject.OnNext(eSettlementInfoMode.creditCard);
                _dismissStream.OnNext(Unit.Default);
                return;
            }
            // Requested with true, unlike the membership service call in
            // Cmd_GetCurrentBalanceImpl, which passes false.
            var registerCreditCardService = _topMenuSessionProvider.GetRegisterCreditCardService(true);
            GetUserInfoDataResponse userInfoDataResponse = await this.ExecuteBackGroundTask(
                async (cancellationToken) =>
                {
                    return await registerCreditCardService.GetRegisteredCreditCards(IDm, Cid);
                });
            // Set after the fetch so the dialog is treated as still in use while the registration
            // screens are open.
            _appStateService.ShowChargeDialogFlag = true;


            // Other credit cards on the current card's entry lead to the chooser; an empty or null
            // list leads straight to number entry.
            if (userInfoDataResponse.CardList.FirstOrDefault(c => c.Cid == Cid).UserInfo.OtherCreditCardList?.Any() ==
                true)
            {
                Transition<ChooseRegisterCreditCardWhenChargeViewModel>();
            }
            else
            {
                Transition<InputCreditCardNumberWhenChargeViewModel>();
            }
        }

        /// <summary>
        /// Same sequence as the registered-card path: clear the flag, publish credit card
        /// settlement, close the dialog.
        /// </summary>
        private void OnetimeCreditCardButtonClickedImpl()
        {
            _appStateService.ShowChargeDialogFlag = false;
            _chargeService.SelectSettlementSubject.OnNext(eSettlementInfoMode.creditCard);
            _dismissStream.OnNext(Unit.Default);
        }

        /// <summary>
        /// Clears the dialog flag before publishing the mode, then closes the dialog.
        /// </summary>
        private async Task GooglePayButtonClickedImpl()
        {
            _appStateService.ShowChargeDialogFlag = false;
            // ここではユーザーの入力したチャージダイアログの選択等のモード等を反映するだけで
            // ロジック部分が含まれていないためbackgroundTaskを挟まなくて良い
            _chargeService.SelectSettlementSubject.OnNext(eSettlementInfoMode.GooglePay);
            _dismissStream.OnNext(Unit.Default);
            await Task.Delay(0);
        }

        /// <summary>
        /// Closes without publishing any settlement mode, so the charge service's subject keeps its
        /// previous value.
        /// </summary>
        private void CancelChargeImpl()
        {
            _appStateService.ShowChargeDialogFlag = false;
            _dismissStream.OnNext(Unit.Default);
        }

        /// <summary>
        /// Order matters: run the check mode in the background first, then reset the one-shot card
        /// info, set the use case, pass the charge amount and only then register the transition.
        /// </summary>
        private async Task SettlementCreditCardButtonClickedImpl()
        {
            await this.ExecuteBackGroundTask(async (cancellationToken) =>
            {
                await ExecuteCheckModeOneShot();
            });
            // Clears one-shot card details before the new use case and fare are pushed, so data
            // from an earlier attempt does not carry over.
            _oneShotCreditCardService.InitCreditCardInfo();
            _appStateService.ShowChargeDialogFlag = true;

            _oneShotCreditCardService.OneShotUseCaseSubject.OnNext(OneShotUseCase.SfCharge);

            // Awaits the current selection from the charge service subject;
            // CanSelectSettlementCreditCard has already required that one with a chosen type
            // exists.
            var charegeAmountAndType = await _chargeService.ChargeAmountAndType.GetValueOrDefault(1500);

            // The selected charge amount becomes the one-shot purchase fare read by the card
            // number screen.
            _oneShotCreditCardService.PurchaseGoodsFare.OnNext(charegeAmountAndType.Amount);

            // メインスレッド上で実行する必要がある
            // これをしないと最初に開いたViewのTransitionを下のViewで担っているような状態になり、Backを推すと下のViewのBackが起動する
            RegisterCallBack(() =>
            {
                Transition<InputCreditCardNumberWhenOneShotCreditCardSettlementViewModel>();
            }, nameof(SettlementCreditCardButtonClickedImpl));
        }

        /// <summary>
        /// Calls the charge service's check mode with true; the settlement handler runs it inside a
        /// background task.
        /// </summary>
        private async Task ExecuteCheckModeOneShot()
        {
            await _chargeService.ExecuteCheckMode(true);
        }
    }
}
