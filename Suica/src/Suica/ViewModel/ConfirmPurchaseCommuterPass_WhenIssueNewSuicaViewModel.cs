/*
 * Drives the confirmation screen for buying a commuter pass while a new card is being issued, then
 * runs the purchase by credit card or by Google Pay. The constructor projects the purchase
 * service's ticket face stream, the charge service's card streams and the issue service's new-card
 * IDs into read-only display properties. The credit card path checks that a card is registered,
 * asks for confirmation, runs 3-D Secure in a background task and then calls PaymentImpl. The
 * Google Pay path asks for confirmation, may fetch a payment token first, and then calls
 * PaymentImpl. On success, PaymentCompletedCallback shows the result, makes the new card current
 * and navigates to splash or to main.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Reactive.Subjects;
using System.Threading;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.Constants;
using static MobileSuicaNGAPI.API.NAKAEN.RegistUserInfoTempProcessRequest;

using ReactiveUI;
using Suica.Model.Utils;
using Suica.Model.NewIssueSuica;

using Suica.Model.ApplicationStates;
using Xamarin.Essentials;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_Main;
using Suica.Debug.Utility;
using Newtonsoft.Json;
using System.Text;
using Suica.Model.LaunchApplication;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.ApplicationPreferences;

namespace Suica.ViewModel
{
    /// <summary>
    /// Inherits the 3-D Secure settlement flow from its base class and drives it through
    /// ExecuteSettlementThrreDSecure, with CheckModeImpl passed in as the step that registers the
    /// temporary user info.
    /// </summary>
    public class ConfirmPurchaseCommuterPass_WhenIssueNewSuicaViewModel : SettlementThreeDSecureBaseViewModel
    {

        private readonly ICommuterPassPurchaseWhenIssueNewSuicaService _commuterPassPurchaseService;

        private readonly INewIssueSuicaChargeService _chargeService;

        private readonly INewCreditCardInfoContainer _newCreditCardInfoContainer;

        private readonly IPreferencesManager _preferencesManager;

        private readonly INewIssueCommuterPassService _newIssueCommuterPassService;

        private readonly IMainViewModelParam _mainViewModelParam;

        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;

        private readonly IAppProperties _appProperties;

        private readonly ILaunchAppService _launchAppService;

        private readonly ObservableAsPropertyHelper<String> _arrivalStation;

        private readonly ObservableAsPropertyHelper<PassType> _commuterPassType;

        private readonly ObservableAsPropertyHelper<String> _departureStation;

        private readonly ObservableAsPropertyHelper<int> _fare;

        private ObservableAsPropertyHelper<List<String>> _passRouteInfo;

        private readonly ObservableAsPropertyHelper<int> _period;

        private readonly ObservableAsPropertyHelper<DateTime> _periodStartDate;

        private readonly ObservableAsPropertyHelper<DateTime> _periodEndDate;

        private readonly ObservableAsPropertyHelper<String> _viaStations;

        /// <summary>
        /// Copied once from app properties in the constructor; when true, the Google Pay path skips
        /// the payment sheet and the token push and goes straight to PaymentImpl.
        /// </summary>
        public readonly bool UsePaymentToken;

        /// <summary>
        /// Holds the user's answer to the wallet app prompt; true sends PaymentCompletedCallback to
        /// splash instead of fetching startup info and going to main.
        /// </summary>
        private bool launchedWalletAppFlag = false;


        #region public properties

        private ObservableAsPropertyHelper<string> _name;

        /// <summary>
        /// Half-width kana last name, a space, then the half-width kana first name, built in the
        /// constructor.
        /// </summary>
        public string Name => _name.Value;

        private ObservableAsPropertyHelper<DateTime?> _publishDate;

        public DateTime? PublishDate => _publishDate.Value;

        private readonly ObservableAsPropertyHelper<bool> _isAgreementOffpeak;

        /// <summary>
        /// Fed from the purchase service and passed on to both PurchaseNew and
        /// RequestRegisterUserInfoTempProcessAsync.
        /// </summary>
        public bool IsAgreementOffpeak => _isAgreementOffpeak.Value;

        private readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeak;

        public bool IsVisibleOffpeak => _isVisibleOffpeak.Value;

        #endregion

        #region Interactions

        /// <summary>
        // 購入確認の結果(キャンセルの場合はfalse)
        /// </summary>
        public Interaction<Unit, bool> PaymentConfirmInteraction
            = new Interaction<Unit, bool>();

        /// <summary>
        /// True means the user confirmed the cancel, and the screen pops back with
        /// CancelNewIssueSuica.
        /// </summary>
        public Interaction<Unit, bool> CancelConfirmInteraction
            = new Interaction<Unit, bool>();

        /// <summary>
        /// Awaited at the start of PaymentCompletedCallback, before the wallet app prompt.
        /// </summary>
        public Interaction<Unit, Unit> PaymentCompleteInteraction
            = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> PaymentFailedInteraction
            = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> NotifyKaistsuSettingInteraction
            = new Interaction<Unit, Unit>();

        /// <summary>
        /// The returned bool is stored in launchedWalletAppFlag and picks the navigation after a
        /// completed purchase.
        /// </summary>
        public Interaction<Unit, bool> NotifyWalletAppSettingInteraction
            = new Interaction<Unit, bool>();

        /// <summary>
        /// Receives the fare as a string and returns the payment result string; a null or empty
        /// answer ends the Google Pay path without purchasing.
        /// </summary>
        public Interaction<String, String> GooglePaymentInteraction { get; }
            = new Interaction<String, String>();

        public ReactiveCommand<Unit, Unit> FooterLinkText_Click { get; }

        public ReactiveCommand<Unit, Unit> GoRegisterCreditCardPage { get; }

        public ReactiveCommand<Unit, Unit> CreditCardButton_Click { get; private set; }

        public ReactiveCommand<Unit, Unit> GPayButton_Click { get; private set; }

        #endregion


        /// <summary>
        /// Builds the commands, then subscribes each display property to its service stream with
        /// ToProperty; every subscription is tied to _disposeBag so it ends when the view model is
        /// disposed.
        /// </summary>
        public ConfirmPurchaseCommuterPass_WhenIssueNewSuicaViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ICommuterPassPurchaseWhenIssueNewSuicaService commuterPassPurchasePurchaseService,
            INewIssueSuicaChargeService chargeService,
            INewCreditCardInfoContainer newCreditCardInfoContainer,
            IPreferencesManager preferencesManager,
            INewIssueCommuterPassService newIssueCommuterPassService,
            IMainViewModelParam mainViewModelParam,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            IAppProperties appProperties,
            Model.SettlementThreeDSecure.ISettlementThreeDSecureService settlementThreeDSecureService,
            ILaunchAppService launchAppService)
            : base(backgroundTaskService, appStateService, settlementThreeDSecureService)
        {
            _commuterPassPurchaseService = commuterPassPurchasePurchaseService;

            _chargeService = chargeService;

            _newCreditCardInfoContainer = newCreditCardInfoContainer;

            _preferencesManager = preferencesManager;

            _newIssueCommuterPassService = newIssueCommuterPassService;
            _mainViewModelParam = mainViewModelParam;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _appProperties = appProperties;
            _launchAppService = launchAppService;

            // フッターリンクのタップイベント
            FooterLinkText_Click =
                CreateMSAsyncCommand(FooterLinkText_ClickImpl);

            // ButtonTapping
            CreditCardButton_Click =
                CreateMSAsyncCommand(CreditCardButton_ClickImpl);

            // Google Payボタンのタップイベント
            GPayButton_Click =
                CreateMSAsyncCommand(GPayButton_ClickImpl);

            // A synchronous command, unlike the other three, which wrap async handlers.
            GoRegisterCreditCardPage =
                CreateMSCommand(this.Transition<SelectRegisterCreditCardNewIssueCommuterPassViewModel>);

            // 通勤定期種別
            _commuterPassType = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.PassType)
                .Select(pt => pt.ConvertCommuterPassType())
                .Where(pt => pt.HasValue)
                .Select(pt => pt.Value)
                .ToProperty(this, nameof(CommuterPassType))
                .DisposeWith(_disposeBag);

            // 出発駅
            _departureStation = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.DepartureStationName1NoLine)
                .ToProperty(this, nameof(DepartureStation))
                .DisposeWith(_disposeBag);

            // 到着駅（{経由線名}{経由駅??}まで）
            _arrivalStation = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.ArrivalStationName1NoLine)
                .ToProperty(this, nameof(ArrivalStation))
                .DisposeWith(_disposeBag);

            // 新幹線利用区間
            _specialSection = _commuterPassPurchaseService.PurchaseTicketFace.Select(face =>
                {
                    // Shinkansen types, single and double section, use the
                    // Shinkansen label. Green types use the green car label. All
                    // remaining types get an empty string.
                    var passType = face.PassType.ConvertCommuterPassType();
                    // 新幹線利用区間の場合
                    if (passType == PassType.BulletPass ||
                        passType == PassType.StudentBulletPass ||
                        passType == PassType.BulletPassDoubleSection ||
                        passType == PassType.StudentBulletPassDoubleSection)
                    {
                        // For a BulletPass with special section stations A and B, this yields
                        // "新幹線利用区間：A⇔B".
                        return $"新幹線利用区間：{face.SpecialSectionDepartureStationNameNoLine}⇔{face.SpecialSectionArrivalStationNameNoLine}";
                    } else if (passType == PassType.GreenPass
                     || passType == PassType.GreenPassDoubleSection)
                    {
                        return $"グリーン車利用区間：{face.SpecialSectionDepartureStationNameNoLine}⇔{face.SpecialSectionArrivalStationNameNoLine}";
                    }
                    return "";
                })
                .ToProperty(this, nameof(SpecialSection))
                .DisposeWith(_disposeBag);

            // True for exactly the six pass types that get a non-empty SpecialSection above, so
            // the label never shows as blank.
            _isSpecialSectionVisible = _commuterPassPurchaseService.PurchaseTicketFace.Select(face =>
                {
                    var passType = face.PassType.ConvertCommuterPassType();
                    // 新幹線利用区間の場合
                    if (passType == PassType.BulletPass ||
                            passType == PassType.StudentBulletPass ||
                            passType == PassType.BulletPassDoubleSection ||
                            passType == PassType.StudentBulletPassDoubleSection
                            || passType == PassType.GreenPass
                            || passType == PassType.GreenPassDoubleSection)
                    {
                        return true;
                    }
                    return false;
                })
                .ToProperty(this, nameof(IsSpecialSectionVisible))
                .DisposeWith(_disposeBag);

            // 経由情報
            _viaStations = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.RoutedStationSummaryDisplay)
                .ToProperty(this, nameof(ViaStations))
                .DisposeWith(_disposeBag);

            // 運賃
            _fare = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.Fare.Value)
                .ToProperty(this, nameof(Fare))
                .DisposeWith(_disposeBag);

            // 期間
            _period = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.TermOfValidity.Value)
                .ToProperty(this, nameof(Period))
                .DisposeWith(_disposeBag);

            // 期間（開始）
            _periodStartDate = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.StartDate.Value)
                .ToProperty(this, nameof(PeriodStartDate))
                .DisposeWith(_disposeBag);



            // 期間（終了）
            _periodEndDate = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.EndDate.Value)
                .ToProperty(this, nameof(PeriodEndDate))
                .DisposeWith(_disposeBag);

            // This list is handed unchanged to PurchaseNew as the route information.
            _passRouteInfo = _commuterPassPurchaseService.PurchasePassRouteInfo
                .ToProperty(this, nameof(PassRouteInfo))
                .DisposeWith(_disposeBag);

            // Uses null-conditional access on face, so a null face passes null names to the
            // converter instead of failing here.
            _name = _commuterPassPurchaseService.PurchaseTicketFace
                .Select(face =>
                {
                    var lastNameKana = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.LastNameKana);
                    var firstNameKana = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.FirstNameKana);
                    return $"{lastNameKana} {firstNameKana}";
                })
                .ToProperty(this, nameof(Name))
                .DisposeWith(_disposeBag);

            _publishDate = _commuterPassPurchaseService.PurchaseTicketFace
                .Select(face => face.OriginalDate)
                .ToProperty(this, nameof(PublishDate))
                .DisposeWith(_disposeBag);

            _creditCardInfo = _chargeService.CreditCardInfoSubject
                .ToProperty(this, nameof(CreditCardInfo))
                .DisposeWith(_disposeBag);

            _registeredCreditCardNumberDisplay = _chargeService.MaskedCreditCardNumberSubject
                .ToProperty(this, nameof(RegisteredCreditCardNumberDisplay))
                .DisposeWith(_disposeBag);
            // Read once at construction and not kept in sync with later card type changes.
            RegisteredCreditCardType = _chargeService.CreditCardCardTypeSubject.FirstOrDefault();

            // Evaluated once, from whatever CreditCardInfo holds right after the subscription
            // above; later card changes do not update it.
            CanPurchaseByCreditCard=false;
            if(CreditCardInfo != null ){
                CanPurchaseByCreditCard=true;
            }

            _departureStation2 = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.DepartureStationName2)
                .ToProperty(this, nameof(DepartureStation2))
                .DisposeWith(_disposeBag);

            _arrivalStation2 = _commuterPassPurchaseService.PurchaseTicketFace.Select(ticketFace => ticketFace.ArrivalStationName2)
                .ToProperty(this, nameof(ArrivalStation2))
                .DisposeWith(_disposeBag);



            // True only when both second-section station names are non-empty; a missing or empty
            // one hides the second section.
            _isVisible2ndSection = this.WhenAnyValue(vm => vm.DepartureStation2, vm => vm.ArrivalStation2, (dep, arr) => {
                if (!string.IsNullOrEmpty(dep) && !string.IsNullOrEmpty(arr))
                {
                    return true;
                }
                return false;
            }).ToProperty(this, nameof(IsVisible2ndSection))
            .DisposeWith(_disposeBag);

            _isAgreementOffpeak = this._commuterPassPurchaseService.IsAgreementOffpeak
                .ToProperty(this, nameof(IsAgreementOffpeak))
                .DisposeWith(_disposeBag);

            // The off-peak option is offered only for the regular and off-peak commuter passes,
            // single and double section. An unknown or null type hides it.
            _isVisibleOffpeak = _commuterPassPurchaseService.PurchaseTicketFace.Select(face => face?.PassType.ConvertCommuterPassType())
                .Select(passType =>
                {
                    // A null pass type equals none of these values, so an unknown type or a null
                    // face falls through to false.
                    if (passType == PassType.CommuterPass
                    || passType == PassType.OffpeakCommuterPass
                    || passType == PassType.CommuterPassDoubleSection
                    || passType == PassType.OffpeakCommuterPassDoubleSection)
                        return true;
                    return false;
                })
                .ToProperty(this, nameof(IsVisibleOffpeak))
                .DisposeWith(_disposeBag);

            // NewCid and NewIdm identify the freshly issued card; setCurrentNewSuica makes them
            // current after a completed purchase.
            _newCid = _newIssueCommuterPassService.IssuedSuicaCardCid
                .ToProperty(this, nameof(NewCid))
                .DisposeWith(_disposeBag);

            _newIdm = _newIssueCommuterPassService.IssuedSuicaCardIdm
                .ToProperty(this, nameof(NewIdm))
                .DisposeWith(_disposeBag);

            UsePaymentToken = appProperties.UsePaymentToken;
        }

        /// <summary>
        /// Each read builds a new published, ref-counted sequence that is true while the container
        /// holds non-null card info; CreditCardButton_ClickImpl awaits one value from it.
        /// </summary>
        public IObservable<bool> IsCreditCardRegistered => _newCreditCardInfoContainer.CreditCardInfoSubject.Select(c => c != null).Publish().RefCount();
        
        /// <summary>
        /// IDm and Cid come from the default card in app state and are what PurchaseNew and the 3-D
        /// Secure check receive, unlike NewIdm and NewCid.
        /// </summary>
        public string IDm => _appStateService.DefaultSuicaCardIdm;

        public string Cid => _appStateService.DefaultSuicaCardCid;

        #region ViewModel Properties

        private readonly ObservableAsPropertyHelper<RegistUserInfoTempProcessRequest.CreditCard> _creditCardInfo;
        public RegistUserInfoTempProcessRequest.CreditCard CreditCardInfo => _creditCardInfo.Value;

        public PassType CommuterPassType => _commuterPassType.Value;

        public string DepartureStation => _departureStation.Value;

        public string ArrivalStation => _arrivalStation.Value;

        private ObservableAsPropertyHelper<string> _specialSection;
        public string SpecialSection => _specialSection.Value;

        private ObservableAsPropertyHelper<bool> _isSpecialSectionVisible;
        public bool IsSpecialSectionVisible => _isSpecialSectionVisible.Value;

        public string ViaStations => _viaStations.Value;

        public int Period => _period.Value;

        public int Fare => _fare.Value;

        public DateTime PeriodStartDate => _periodStartDate.Value;

        public DateTime PeriodEndDate => _periodEndDate.Value;

        private List<String> PassRouteInfo => _passRouteInfo.Value;

        private ObservableAsPropertyHelper<String> _departureStation2;

        public String DepartureStation2 => _departureStation2.Value;

        private ObservableAsPropertyHelper<String> _arrivalStation2;

        public String ArrivalStation2 => _arrivalStation2.Value;

        private ObservableAsPropertyHelper<bool> _isVisible2ndSection;

        public bool IsVisible2ndSection => _isVisible2ndSection.Value;

        private readonly ObservableAsPropertyHelper<String> _registeredCreditCardNumberDisplay;

        public String RegisteredCreditCardNumberDisplay => _registeredCreditCardNumberDisplay.Value;

        private ObservableAsPropertyHelper<String> _newCid;

        public String NewCid => _newCid.Value;

        private ObservableAsPropertyHelper<String> _newIdm;

        public String NewIdm => _newIdm.Value;

        private bool? _canPurchaseByCreditCard;

        /// <summary>
        /// Nullable, so null means not yet decided; the setter also logs each new value.
        /// </summary>
        public bool? CanPurchaseByCreditCard
        {
            get => _canPurchaseByCreditCard;
            set
            {
                this.RaiseAndSetIfChanged(ref _canPurchaseByCreditCard, value);
                Logger.Debug(value.ToString());
            }
        }


        private eCreditCardType? _registeredCreditCardType;
        public eCreditCardType? RegisteredCreditCardType
        {
            get => _registeredCreditCardType;
            set => this.RaiseAndSetIfChanged(ref _registeredCreditCardType, value);
        }

        /// <summary>
        /// Passes straight through to preferences and raises no change notification.
        /// </summary>
        public Boolean WillShowingUseSFOnExpiredCommuterPass
        {
            get => _preferencesManager.WillShowingUseSFOnExpiredCommuterPass;
            set => _preferencesManager.WillShowingUseSFOnExpiredCommuterPass = value;
        }

        #endregion

        #region ViewModel Command Methods

        private async Task FooterLinkText_ClickImpl()
        {
            var flag = await CancelConfirmInteraction.Handle(Unit.Default);
            if (flag)
            {
                // キャンセル
                this.Transition(PopStackKeys.CancelNewIssueSuica);
            }
        }

        /// <summary>
        /// An unregistered card goes to card entry; a registered one needs confirmation, a
        /// successful 3-D Secure run, and then PaymentImpl, whose result picks the completed or
        /// failed callback.
        /// </summary>
        private async Task CreditCardButton_ClickImpl()
        {
            var flag = await IsCreditCardRegistered.GetValueOrDefault(1500);
            if (flag)
            {
                var confirmed = await PaymentConfirmInteraction.Handle(Unit.Default);
                if (confirmed)
                {
                    #region 決済画面へのリンク

                    // The 3-D Secure step runs as a background task, and a false result stops the
                    // flow here with no callback at all.
                    var result = await ExecuteBackGroundTask(cancellationToken =>
                    {
                        return ExecuteThreeDSecureAsync(cancellationToken);

                    });

                    if (result)
                    {
                        var tdsrTransId = _settlementThreeDSecureService.TdsrTransID.Value;
                        // Reuses result, so from here on it holds the purchase outcome rather than
                        // the 3-D Secure outcome.
                        result = await PaymentImpl(eSettlementMode.creditCard);
                        if (result == true)
                        {
                            await RegisterCallBack(PaymentCompletedCallback, nameof(CreditCardButton_ClickImpl));
                        }
                        else
                        {
                            await RegisterCallBack(PaymentFailuredCallback, nameof(CreditCardButton_ClickImpl));
                        }
                    }
                    #endregion
                }
            }
            else
            {
                // With no registered card the user is sent to the card number entry screen.
                RegisterCallBack(InputCreditCardNumberCallback, nameof(CreditCardButton_ClickImpl));
            }
        }

        /// <summary>
        /// Order matters: completion dialog, wallet app prompt, main view reset to Top, new card
        /// made current, then navigation.
        /// </summary>
        private async Task PaymentCompletedCallback()
        {

            // 購入が完了したらダイアログを表示
            await PaymentCompleteInteraction.Handle(Unit.Default);

            bool flag = await NotifyWalletAppSettingInteraction.Handle(Unit.Default);
            launchedWalletAppFlag = flag;
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
            // Runs before either navigation branch, so splash or main both start with the newly
            // issued card as the current card.
            setCurrentNewSuica();

            if (launchedWalletAppFlag)
            {
                await GoSplash();
            }
            else
            {

                // If fetching the startup info throws, the error is logged and the app goes to
                // splash instead of main.
                try
                {
                    await ExecuteBackGroundTask(GetAppStartUpInfoAsync);
                }
                catch (Exception e)
                {

                    Logger.Debug("Error GetAppStartInfo:" + e.ToString());
                    await RegisterCallBack(GoSplashCallback, nameof(PaymentCompletedCallback));
                    return;

                }
                await RegisterCallBack(GoMainCallback, nameof(PaymentCompletedCallback));
            }
        }

        private async Task PaymentFailuredCallback()
        {
            await PaymentFailedInteraction.Handle(Unit.Default);
        }

        private void InputCreditCardNumberCallback()
        {
            this.Transition<InputCreditCardNumberWhenNewIssueSuicaViewModel>();
        }

        /// <summary>
        /// Same confirm-then-purchase shape as the credit card path, but with no 3-D Secure step.
        /// </summary>
        private async Task GPayButton_ClickImpl()
        {
            var flag = await PaymentConfirmInteraction.Handle(Unit.Default);
            if (flag)
            {
                // 購入情報の処理枝分かれ用に情報をセットしておく
                _settlementThreeDSecureService.InitCreditCardInfo();
                if (!UsePaymentToken)
                {
                    // Google Payに送る値（通勤定期券の価格）
                    var fare = await _commuterPassPurchaseService.Fare.GetValueOrDefault(1500);
                    var result = await GooglePaymentInteraction.Handle(fare.ToString());
                    if (String.IsNullOrEmpty(result))
                    {
                        return;
                    }
                    // The payment result string is UTF-8 encoded and Base64 encoded before it is
                    // pushed as the token for the purchase.
                    _newIssueCommuterPassService.GooglePayTokenSubject.OnNext(Convert.ToBase64String(Encoding.UTF8.GetBytes(result)));
                }

                var r = await PaymentImpl(eSettlementMode.googlePay);
                if (r == true)
                {
                    await RegisterCallBack(PaymentCompletedCallback, nameof(GPayButton_ClickImpl));
                }
                else
                {
                    await RegisterCallBack(PaymentFailuredCallback, nameof(GPayButton_ClickImpl));
                }
            }
        }

        #endregion



        /// <summary>
        /// Runs in a background task: publishes the settlement mode, calls PurchaseNew with the
        /// default card's IDs, the route list and the off-peak flag, resets the purchase service,
        /// and returns PurchaseNew's result.
        /// </summary>
        private async Task<bool> PaymentImpl(eSettlementMode settlementInfoMode)
        {
            return await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                _newIssueCommuterPassService.SelectSettlementSubject.OnNext(settlementInfoMode);

                // Marks the PurchaseNew call as in progress for the base class and clears the mark
                // once it returns.
                _isProgressingWithLinkageData = true;
                var result = await _newIssueCommuterPassService.PurchaseNew(IDm, Cid, _passRouteInfo.Value, IsAgreementOffpeak);
                _isProgressingWithLinkageData = false;

                // Runs after every PurchaseNew that returns, whether it succeeded or failed.
                _commuterPassPurchaseService.Initialize(true);

                return result;
            });


        }

        /// <summary>
        /// Passed to the 3-D Secure helper: it fixes the settlement mode to credit card, then
        /// registers the temporary user info with the off-peak flag.
        /// </summary>
        private async Task CheckModeImpl()
        {
            _newIssueCommuterPassService.SelectSettlementSubject.OnNext(eSettlementMode.creditCard);
            await _newIssueCommuterPassService.RequestRegisterUserInfoTempProcessAsync(IsAgreementOffpeak, true);
        }


        /// <summary>
        /// Pushes the issued card's IDs into app state so it becomes the current card.
        /// </summary>
        private void setCurrentNewSuica()
        {
            _appStateService.CurrentSuicaCardCidSubject.OnNext(NewCid);
            _appStateService.CurrentSuicaCardIdmSubject.OnNext(NewIdm);
        }

        



        #region プロセス

        /// <summary>
        /// Copies the brand, token version, number and period of the registered card into a check
        /// request, then runs the base 3-D Secure flow.
        /// </summary>
        private async Task<bool> ExecuteThreeDSecureAsync(CancellationToken cancellationToken)
        {
            // 三次元セキュア認証処理開始
            var cco = await _newCreditCardInfoContainer.CreditCardInfoSubject.GetValueOrDefault(1500);

            var creditCard = new MobileSuicaNGAPI.API.NACMSB.CheckCreditCardInfoDataRequest.CreditCard()
            {
                BrandType = cco.BrandType,
                TokenVersion = cco.TokenVersion,
                CardNumber = cco.CardNumber,
                CardPeriod = cco.CardPeriod,
            };

            // Uses the Fare property as the amount and takes the cardholder name from the charge
            // service's CreditCardInfo, not from the container.
            return await this.ExecuteSettlementThrreDSecure(IDm, Cid, creditCard, Model.SettlementThreeDSecure.SettlementTdsUseCase.CommuterPass, Fare, Model.SettlementThreeDSecure.BusinessTypePattern.PurchaseGoods, CheckModeImpl, CreditCardInfo.CardholderName);
        }

        /// <summary>
        /// Wraps the startup info fetch in the signature that ExecuteBackGroundTask expects; the
        /// token is not used.
        /// </summary>
        private async Task GetAppStartUpInfoAsync(CancellationToken cancellationToken)
        {

            await _launchAppService.GetAppStartUpInfoAsyncAfterIssueCard();
        }

        private async Task GoSplashCallback()
        {
            await GoSplash();
        }

        private async Task GoMainCallback()
        {
            await GoMainImpl();
        }
        #endregion

    }
}
