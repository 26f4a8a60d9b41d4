/*
 * Backs the confirmation screen for changing the section of a reserved commuter pass, and then
 * buys the changed pass. The constructor turns the reservation service's streams into bindable
 * properties: ticket faces before and after the change, refund info, bank refund input, fare and
 * flags. It also reads the registered credit card for the current card from the app state card
 * list. Each payment path asks the view to confirm with the new fare, reads the card to see
 * whether it is inside a ticket gate, and stops with a gate message if it is. Otherwise it builds
 * credit and bank refund data, sends the purchase request, writes the returned linkage data to the
 * card, checks the result and registers the completion dialogs.
 */
#nullable disable
namespace Suica.ViewModel.ADSC_06
{
  using MFCCommonLibrary.Interfaces;
  using MFCCommonLibrary.Models;
  using MobileSuicaNGAPI;
  using MobileSuicaNGAPI.API.NACMSB;
  using MobileSuicaNGAPI.API.NAIQCI;
  using MobileSuicaNGAPI.API.NAKAQT;
  using MobileSuicaNGAPI.API.NAKHTK;
  using MobileSuicaNGAPI.Constants;
  using ReactiveUI;
  using Suica.Debug.Utility;
  using Suica.Model;
  using Suica.Model.ApplicationPreferences;
  using Suica.Model.ApplicationStates;
  using Suica.Model.BusinessEntity.Tickets;
  using Suica.Model.ChangeCommuterPass;
  using Suica.Model.CommuterPassPurchase;
  using Suica.Model.OneShotCreditCard;
  using Suica.Model.Reservation;
  using Suica.Model.SearchBank;
  using Suica.Model.Services;
  using Suica.Model.SettlementThreeDSecure;
  using Suica.Model.TextResourceProvider;
  using Suica.Model.Utils;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Reactive;
  using System.Reactive.Concurrency;
  using System.Reactive.Disposables;
  using System.Reactive.Linq;
  using System.Reactive.Subjects;
  using System.Text;
  using System.Threading;
  using System.Threading.Tasks;
  using static Suica.Debug.Utility.Logger;
  using Card = MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card;
  using CommuterPassInfoTicketFace = MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.CommuterPassInfoTicketFace;
  using TicketFace = MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.TicketFace;
  using RefundInfo = MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.RefundInfo;
  using CommuterPassInfo = MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.CommuterPassInfo;
  using RouteList = MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse.RouteList;

  /// <summary>
  /// Relies on the base class for background task execution, callback registration, navigation to
  /// the main and splash screens, the wallet launch confirmation, the 3-D Secure settlement
  /// service, the dispose bag and the linkage-data progress flag.
  /// </summary>
  public class ReservationChangePassSectinConfimViewModel : PurchaseCommuterPassAfterCompletionViewModelBase
  {
    private readonly IReservationCommuterPassService _reservationCommuterPassService;

    private readonly ICurrentCommuterPassProvider _currentCommuterPassProvider;

    private readonly IPreferencesManager _preferencesManager;

    private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;

    private readonly IFelicaProvider _felicaProvider;

    private readonly ITextResourceProvider _textResourceProvider;

    private readonly IOneShotCreditCardService _oneShotCreditCardService;

    /// <summary>
    /// Copied from the app properties at the end of the constructor; when true, the Google Pay path
    /// sends the request without asking the view for a payment token.
    /// </summary>
    public readonly Boolean UsePaymentToken;

    /// <summary>
    /// Kept in the preferences manager rather than in this object, so the value outlives this
    /// screen and is shared with any other reader of the same preference.
    /// </summary>
    public bool WillShowingUseSFOnExpiredCommuterPass
    {
      get
      {
        return this._preferencesManager.WillShowingUseSFOnExpiredCommuterPass;
      }
      set
      {
        this._preferencesManager.WillShowingUseSFOnExpiredCommuterPass = value;
      }
    }

    /// <summary>
    /// Raised through a callback registered in PaymentImpl, OneShotSettlementButton_Click or
    /// SelectSettlementButton_Click when the card reports it is inside a local ticket gate only.
    /// </summary>
    public Interaction<Unit, Unit> ShowInsideLocalGateWhenChangeSection = new Interaction<Unit, Unit>();

    /// <summary>
    /// Raised through a registered callback when the card reports it is inside a bullet train gate,
    /// whether or not it is also inside a local gate.
    /// </summary>
    public Interaction<Unit, Unit> ShowInsideBulletGateWhenChangeSection = new Interaction<Unit, Unit>();

    public ReactiveCommand<Unit, Unit> BackToTop { get; private set; }

    public ReactiveCommand<Unit, Unit> FooterLinkButton_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> PayByGPayButton_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> PayByCreditButton_Click { get; private set; }

    /// <summary>
    /// Built in the constructor; at execution time it checks IsCompletedOneShot to choose between
    /// paying with a one-shot card that has already been entered and opening the settlement choice.
    /// </summary>
    public ReactiveCommand<Unit, Unit> Cmd_oneShotSettlementButton_Click { get; private set; }

    /// <summary>
    /// Fed by the purchase ticket face: its pass type code is converted through
    /// PassTypeExtensions.ConvertCommuterPassType.
    /// </summary>
    private readonly ObservableAsPropertyHelper<PassType?> _passType;
    public Interaction<Unit, Unit> ShowCompleteDialogs { get; } = new Interaction<Unit, Unit>();

    /// <summary>
    /// The view answers true to leave for the main screen; false keeps the user on this screen.
    /// </summary>
    public Interaction<Unit, bool> CancelChangeSectionConfirmation { get; } = new Interaction<Unit, bool>();

    /// <summary>
    /// Receives the new pass fare taken from TicketFaceAfter; a false answer ends the payment
    /// before any gate check or request in PaymentImpl, and before the request in
    /// OneShotSettlementButton_Click.
    /// </summary>
    public Interaction<int, bool> ExecuteChangeSectionConfirmation { get; } = new Interaction<int, bool>();

    /// <summary>
    /// The returned choice decides in SelectSettlementButton_Click which payment route runs;
    /// choices other than the three handled there do nothing.
    /// </summary>
    public Interaction<Unit, StudentPassSettlement> ShowSelectSettlementPopup { get; } = new Interaction<Unit, StudentPassSettlement>();

    /// <summary>
    /// Receives the fare as a decimal string and returns a payment token; a null or empty token
    /// ends the payment with no request sent.
    /// </summary>
    public Interaction<string, string> GooglePaymentInteraction { get; } = new Interaction<string, string>();

    public PassType? PassType => this._passType.Value;

    private readonly ObservableAsPropertyHelper<CommuterPassInfoTicketFace> _ticketFaceBefore;
    public CommuterPassInfoTicketFace TicketFaceBefore => this._ticketFaceBefore.Value;

    private readonly ObservableAsPropertyHelper<TicketFace> _ticketFaceAfter;
    public TicketFace TicketFaceAfter => this._ticketFaceAfter.Value;

    private readonly ObservableAsPropertyHelper<RefundInfo> _refundInfo;
    public RefundInfo RefundInfo => this._refundInfo.Value;

    private readonly ObservableAsPropertyHelper<string> _currentCardCid;
    public string CurrentCardCid => this._currentCardCid.Value;

    private readonly ObservableAsPropertyHelper<string> _currentCardIdm;
    public string CurrentCardIdm => this._currentCardIdm.Value;

    private readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;
    public DateTime? UsingStartDate => this._usingStartDate.Value;

    private readonly ObservableAsPropertyHelper<int?> _period;
    public int? Period => this._period.Value;

    private readonly ObservableAsPropertyHelper<int?> _fare;
    public int? Fare => this._fare.Value;

    private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
    public bool TransitionTreatFlag => this._transitionTreatFlag.Value;

    private readonly ObservableAsPropertyHelper<RouteList> _reservationRouteList;
    public RouteList ReservationRouteList => this._reservationRouteList.Value;

    private readonly ObservableAsPropertyHelper<BankInfo> _decideBankInfo;
    public BankInfo DecideBankInfo => this._decideBankInfo.Value;

    private readonly ObservableAsPropertyHelper<BankInfo> _decideBranchInfo;
    public BankInfo DecideBranchInfo => this._decideBranchInfo.Value;

    private readonly ObservableAsPropertyHelper<int?> _selectedAccountType;
    public int? SelectedAccountType => this._selectedAccountType.Value;

    private readonly ObservableAsPropertyHelper<string> _inputAccountNumber;
    public string InputAccountNumber => this._inputAccountNumber.Value;

    private readonly ObservableAsPropertyHelper<string> _inputAccountLastName;
    public string InputAccountLastName => this._inputAccountLastName.Value;

    private readonly ObservableAsPropertyHelper<string> _inputAccountFirstName;
    public string InputAccountFirstName => this._inputAccountFirstName.Value;

    private readonly ObservableAsPropertyHelper<string> _displayBankNameInfo;
    public string DisplayBankNameInfo => this._displayBankNameInfo.Value;

    private readonly ObservableAsPropertyHelper<string> _displayBankAccountInfo;
    public string DisplayBankAccountInfo => this._displayBankAccountInfo.Value;
    private readonly ObservableAsPropertyHelper<string> _displayBankOwnerName;
    public string DisplayBankOwnerName => this._displayBankOwnerName.Value;

    private readonly ObservableAsPropertyHelper<BankInfo> _bankInfo;
    public BankInfo BankInfo => this._bankInfo.Value;

    private readonly ObservableAsPropertyHelper<BankInfo> _branchInfo;
    public BankInfo BranchInfo => this._branchInfo.Value;

    private readonly ObservableAsPropertyHelper<string> _accountFirstName;
    public string AccountFirstName => this._accountFirstName.Value;

    private readonly ObservableAsPropertyHelper<string> _accountLastName;

    public string AccountLastName => this._accountLastName.Value;

    private readonly ObservableAsPropertyHelper<int?> _accountType;
    public int? AccountType => this._accountType.Value;

    private readonly ObservableAsPropertyHelper<string> _nameBefore;
    public string NameBefore => this._nameBefore.Value;

    private readonly ObservableAsPropertyHelper<string> _nameAfter;
    public string NameAfter => this._nameAfter.Value;

    /// <summary>
    /// Unlike the helper-backed properties, each read builds a new Select over the service stream,
    /// so every subscriber gets its own pipeline.
    /// </summary>
    public IObservable<string> BankName => this._reservationCommuterPassService.DecideBankInfo.Select(b => b?.Name);

    public IObservable<string> BranchName => this._reservationCommuterPassService.DecideBranchInfo.Select(b => b?.Name);

    private readonly ObservableAsPropertyHelper<eCreditCardType?> _creditCardType;
    public eCreditCardType? CreditCardType => this._creditCardType.Value;

    private readonly ObservableAsPropertyHelper<bool> _creditCardType_Visibility;
    public bool CreditCardType_Visibility => this._creditCardType_Visibility.Value;

    private readonly ObservableAsPropertyHelper<string> _AccountRefundingToCreditCardNumber_Text;
    public string AccountRefundingToCreditCardNumber_Text => this._AccountRefundingToCreditCardNumber_Text.Value;

    private readonly ObservableAsPropertyHelper<bool> _reservationChangeSectionFlag;
    public bool ReservationChangeSectionFlag => this._reservationChangeSectionFlag.Value;

    /// <summary>
    /// Set once in the constructor by writing the field directly, so no change notification is
    /// raised for that first value.
    /// </summary>
    private string _beforePassLastUsageDateDisplay;
    public string BeforePassLastUsageDateDisplay
    {
      get => this._beforePassLastUsageDateDisplay;
      set => this.RaiseAndSetIfChanged(ref this._beforePassLastUsageDateDisplay, value);
    }

    private bool _canPurchaseByCreditCard;
    /// <summary>
    /// Each assigned value is also written to the debug log.
    /// </summary>
    public bool CanPurchaseByCreditCard
    {
      get => this._canPurchaseByCreditCard;
      set
      {
        this.RaiseAndSetIfChanged(ref this._canPurchaseByCreditCard, value);
        Debug(value.ToString());
      }
    }

    /// <summary>
    /// Holds the registered card number behind a masked prefix; it stays null when the card list
    /// has no card number for the current card.
    /// </summary>
    private string _registeredCreditCardNumberDisplay;
    public string RegisteredCreditCardNumberDisplay
    {
      get => this._registeredCreditCardNumberDisplay;
      set => this.RaiseAndSetIfChanged(ref this._registeredCreditCardNumberDisplay, value);
    }

    private eCreditCardType? _registeredCreditCardType;
    public eCreditCardType? RegisteredCreditCardType
    {
      get => this._registeredCreditCardType;
      set => this.RaiseAndSetIfChanged(ref this._registeredCreditCardType, value);
    }

    private readonly ObservableAsPropertyHelper<bool> _isAgreementOffpeak;
    public bool IsAgreementOffpeak => this._isAgreementOffpeak.Value;

    private readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeak;
    public bool IsVisibleOffpeak => this._isVisibleOffpeak.Value;

    private readonly ObservableAsPropertyHelper<string> _isAvailableOffpeakText;
    public string IsAvailableOffpeakText => this._isAvailableOffpeakText.Value;

    private readonly ObservableAsPropertyHelper<bool> _isCompletedOneShot;
    public bool IsCompletedOneShot => this._isCompletedOneShot.Value;

    private readonly ObservableAsPropertyHelper<bool> _isShowGraduationYMDDate;
    public bool IsShowGraduationYMDDate => this._isShowGraduationYMDDate.Value;

    private readonly ObservableAsPropertyHelper<string> _graduationYMDDate;
    public string GraduationYMDDate => this._graduationYMDDate.Value;

    private readonly ObservableAsPropertyHelper<bool> _isShowGraduationYMDate;
    public bool IsShowGraduationYMDate => this._isShowGraduationYMDate.Value;

    private readonly ObservableAsPropertyHelper<string> _graduationYMDate;
    public string GraduationYMDate => this._graduationYMDate.Value;

    public ReservationChangePassSectinConfimViewModel(
      IBackgroundTaskService backgroundTaskService,
      IAppStateService appStateService,
      IPreferencesManager preferencesManager,
      ICurrentCommuterPassProvider currentCommuterPassProvider,
      IJapaneseCharacterConverter japaneseCharacterConverter,
      IReservationCommuterPassService reservationCommuterPassService,
      IFelicaProvider felicaProvider,
      IAppProperties appProperties,
      ITextResourceProvider textResourceProvider,
      IOneShotCreditCardService oneShotCreditCardService,
      ISettlementThreeDSecureService settlementThreeDSecureService)
      : base(backgroundTaskService, appStateService, preferencesManager, settlementThreeDSecureService, null)
    {
      this._currentCommuterPassProvider = currentCommuterPassProvider;
      this._preferencesManager = preferencesManager;
      this._japaneseCharacterConverter = japaneseCharacterConverter;
      this._reservationCommuterPassService = reservationCommuterPassService;
      this._felicaProvider = felicaProvider;
      this._textResourceProvider = textResourceProvider;
      this._oneShotCreditCardService = oneShotCreditCardService;
      this.FooterLinkButton_Click = this.CreateMSAsyncCommand(new Func<Task>(this.FooterLinkButton_ClickImpl));
      this.PayByCreditButton_Click = this.CreateMSAsyncCommand(new Func<Task>(this.PayByCreditButton_ClickImpl));
      this.PayByGPayButton_Click = this.CreateMSAsyncCommand(new Func<Task>(this.PayByGPayButton_ClickImpl));
      // ToProperty is called with deferred subscription off, so each helper subscribes at once and
      // takes any value the service stream has already produced. Every helper is added to the
      // dispose bag, so its subscription ends when the bag is disposed.
      this._accountFirstName = this._reservationCommuterPassService.InputAccountFirstName.ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.AccountFirstName), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._accountLastName = this._reservationCommuterPassService.InputAccountLastName.ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.AccountLastName), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._accountType = this._reservationCommuterPassService.SelectedAccountType.ToProperty<ReservationChangePassSectinConfimViewModel, int?>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, int?>>)(vm => vm.AccountType), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._bankInfo = this._reservationCommuterPassService.DecideBankInfo.ToProperty<ReservationChangePassSectinConfimViewModel, BankInfo>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, BankInfo>>)(vm => vm.BankInfo), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._branchInfo = this._reservationCommuterPassService.DecideBranchInfo.ToProperty<ReservationChangePassSectinConfimViewModel, BankInfo>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, BankInfo>>)(vm => vm.BranchInfo), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // PassType follows the purchase ticket face; the same conversion is repeated for
      // IsVisibleOffpeak and IsAvailableOffpeakText.
      this._passType = this._reservationCommuterPassService.PurchaseTicketFace.Select<TicketFace, PassType?>((Func<TicketFace, PassType?>)(face => PassTypeExtensions.ConvertCommuterPassType(face?.PassType))).ToProperty<ReservationChangePassSectinConfimViewModel, PassType?>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, PassType?>>)(vm => vm.PassType), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // CombineLatest emits only after both the bank stream and the branch stream have produced a
      // value, then again on each later change. For example, bank "A" with branch "B" gives "A B";
      // two null names give a single space.
      this._displayBankNameInfo = Observable.CombineLatest<string, string, string>(this._reservationCommuterPassService.DecideBankInfo.Select<BankInfo, string>((Func<BankInfo, string>)(bi => bi?.Name)), this._reservationCommuterPassService.DecideBranchInfo.Select<BankInfo, string>((Func<BankInfo, string>)(bi => bi?.Name)), (Func<string, string, string>)((x, y) => x + " " + y)).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.DisplayBankNameInfo), false, (IScheduler)null);
      this._displayBankNameInfo.DisposeWith(this._disposeBag);
      // Joins the last and first name with a space only when a first name is present. For example,
      // last "X" with first "Y" gives "X Y", while last "X" with first "" gives "X".
      this._displayBankOwnerName = this._reservationCommuterPassService.DisplayBankAccountInfo.Select<CheckAccountInputResponse.BankAccount, string>((Func<CheckAccountInputResponse.BankAccount, string>)(account =>
      {
        if (!string.IsNullOrEmpty(account?.AccountFirstName))
          return account?.AccountLastName + " " + account?.AccountFirstName;
        return account?.AccountLastName;
      })).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.DisplayBankOwnerName), false, (IScheduler)null);
      this._displayBankOwnerName.DisposeWith(this._disposeBag);
      // The account type number is turned into display text by
      // ValueConverters.BankAccountTypeConverter, then paired with the latest account number as
      // "type number"; nothing shows until both streams have emitted.
      this._displayBankAccountInfo = this._reservationCommuterPassService.SelectedAccountType.Select<int?, string>((Func<int?, string>)(type => ValueConverters.BankAccountTypeConverter(type))).CombineLatest<string, string, string>(this._reservationCommuterPassService.InputAccountNumber, (Func<string, string, string>)((type, number) => type + " " + number)).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.DisplayBankAccountInfo), false, (IScheduler)null);
      this._displayBankAccountInfo.DisposeWith(this._disposeBag);
      // IDm and Cid come through the ITransitionConfirmationCheckable view of the service. The Cid
      // is the key for the card list lookups below, for the gate check and for finding the card in
      // the purchase response.
      this._currentCardIdm = ((ITransitionConfirmationCheckable)this._reservationCommuterPassService).PassIDm.ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.CurrentCardIdm), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._currentCardCid = ((ITransitionConfirmationCheckable)this._reservationCommuterPassService).PassCid.ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.CurrentCardCid), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // The before face comes from the current pass provider and the after face from the purchase
      // side of the reservation service; the screen shows them side by side.
      this._ticketFaceBefore = currentCommuterPassProvider.CurrentCommuterPassTicketFace.ToProperty<ReservationChangePassSectinConfimViewModel, CommuterPassInfoTicketFace>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, CommuterPassInfoTicketFace>>)(vm => vm.TicketFaceBefore), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._ticketFaceAfter = ((ICommuterPassPurchasable)this._reservationCommuterPassService).PurchaseTicketFace.ToProperty<ReservationChangePassSectinConfimViewModel, TicketFace>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, TicketFace>>)(vm => vm.TicketFaceAfter), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // UsingStartDate, Period and Fare mirror the service. Fare is the amount passed to 3-D
      // Secure settlement in PaymentImpl, while the confirmation uses TicketFaceAfter.Fare.
      this._usingStartDate = this._reservationCommuterPassService.UsingStartDate.ToProperty<ReservationChangePassSectinConfimViewModel, DateTime?>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, DateTime?>>)(vm => vm.UsingStartDate), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._period = this._reservationCommuterPassService.Period.ToProperty<ReservationChangePassSectinConfimViewModel, int?>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, int?>>)(vm => vm.Period), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._fare = this._reservationCommuterPassService.Fare.ToProperty<ReservationChangePassSectinConfimViewModel, int?>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, int?>>)(vm => vm.Fare), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._transitionTreatFlag = ((ITransitionConfirmationCheckable)this._reservationCommuterPassService).TransitionTreatFlag.ToProperty<ReservationChangePassSectinConfimViewModel, bool>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, bool>>)(vm => vm.TransitionTreatFlag), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._reservationRouteList = this._reservationCommuterPassService.ReservationRouteList.ToProperty<ReservationChangePassSectinConfimViewModel, RouteList>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, RouteList>>)(vm => vm.ReservationRouteList), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._refundInfo = ((ITransitionConfirmationCheckable)this._reservationCommuterPassService).RefundInfo.ToProperty<ReservationChangePassSectinConfimViewModel, RefundInfo>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, RefundInfo>>)(vm => vm.RefundInfo), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._decideBankInfo = this._reservationCommuterPassService.DecideBankInfo.ToProperty<ReservationChangePassSectinConfimViewModel, BankInfo>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, BankInfo>>)(vm => vm.DecideBankInfo), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._decideBranchInfo = this._reservationCommuterPassService.DecideBranchInfo.ToProperty<ReservationChangePassSectinConfimViewModel, BankInfo>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, BankInfo>>)(vm => vm.DecideBranchInfo), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._selectedAccountType = this._reservationCommuterPassService.SelectedAccountType.ToProperty<ReservationChangePassSectinConfimViewModel, int?>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, int?>>)(vm => vm.SelectedAccountType), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._inputAccountNumber = this._reservationCommuterPassService.InputAccountNumber.ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.InputAccountNumber), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._inputAccountLastName = this._reservationCommuterPassService.InputAccountLastName.ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.InputAccountLastName), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._inputAccountFirstName = this._reservationCommuterPassService.InputAccountFirstName.ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.InputAccountFirstName), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // Converts both kana name parts from full width to half width and joins them with a space; a
      // null face passes null names to the converter.
      this._nameBefore = currentCommuterPassProvider.CurrentCommuterPassTicketFace.Select<CommuterPassInfoTicketFace, string>((Func<CommuterPassInfoTicketFace, string>)(face =>
      {
        string half1 = this._japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.LastNameKana);
        string half2 = this._japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.FirstNameKana);
        return half1 + " " + half2;
      })).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.NameBefore), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._nameAfter = ((ICommuterPassPurchasable)this._reservationCommuterPassService).PurchaseTicketFace.Select<TicketFace, string>((Func<TicketFace, string>)(face =>
      {
        string half1 = this._japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.LastNameKana);
        string half2 = this._japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.FirstNameKana);
        return half1 + " " + half2;
      })).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.NameAfter), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // When the refund goes to a credit card, the card number is shown behind a masked prefix.
      // Otherwise the display name of the refund name is used, or an empty string when any link in
      // the chain is null.
      this._AccountRefundingToCreditCardNumber_Text = ((ITransitionConfirmationCheckable)this._reservationCommuterPassService).RefundInfo.Select<RefundInfo, string>((Func<RefundInfo, string>)(rcc =>
      {
        if (rcc != null && rcc.Pass?.CreditCard?.RefundName == eRefundName.CreditCard)
          return " ************ " + rcc?.Pass?.CreditCard?.CardNumber;
        return rcc?.Pass?.CreditCard?.RefundName.GetRefundDisplayName() ?? "";
      })).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.AccountRefundingToCreditCardNumber_Text), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // Null whenever the refund info, its pass or its credit card part is missing.
      this._creditCardType = ((ITransitionConfirmationCheckable)this._reservationCommuterPassService).RefundInfo.Select<RefundInfo, eCreditCardType?>((Func<RefundInfo, eCreditCardType?>)(rcc => rcc?.Pass?.CreditCard?.CardType)).ToProperty<ReservationChangePassSectinConfimViewModel, eCreditCardType?>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, eCreditCardType?>>)(vm => vm.CreditCardType), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // True only when the refund info exists and its refund name is CreditCard, matching the case
      // where AccountRefundingToCreditCardNumber_Text shows a masked number.
      this._creditCardType_Visibility = ((ITransitionConfirmationCheckable)this._reservationCommuterPassService).RefundInfo.Select<RefundInfo, bool>((Func<RefundInfo, bool>)(f =>
      {
        if (f == null)
          return false;
        return f.Pass?.CreditCard?.RefundName == eRefundName.CreditCard;
      })).ToProperty<ReservationChangePassSectinConfimViewModel, bool>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, bool>>)(vm => vm.CreditCardType_Visibility), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._reservationChangeSectionFlag = ((ITransitionConfirmationCheckable)this._reservationCommuterPassService).ReservationChangeSectionFlag.ToProperty<ReservationChangePassSectinConfimViewModel, bool>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, bool>>)(vm => vm.ReservationChangeSectionFlag), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // Reads CurrentCardCid, which is already set only if PassCid emitted during the ToProperty
      // call above. A missing card, user info or status gives null, which GetValueOrDefault turns
      // into false.
      bool? creditCardRegistered = appStateService.CardList.FirstOrDefault<Card>((Func<Card, bool>)(card => card.Cid == this.CurrentCardCid))?.UserInfo?.Status?.CreditCardRegistered;
      this.CanPurchaseByCreditCard = creditCardRegistered.GetValueOrDefault();
      // The same Cid lookup is run again for the card number and again for the card type; both are
      // null when the card or its credit card info is absent.
      string cardNumber = appStateService.CardList.FirstOrDefault<Card>((Func<Card, bool>)(c => c.Cid == this.CurrentCardCid))?.UserInfo?.CreditCard?.CardNumber;
      eCreditCardType? cardType = appStateService.CardList.FirstOrDefault<Card>((Func<Card, bool>)(c => c.Cid == this.CurrentCardCid))?.UserInfo?.CreditCard?.CardType;
      // The masked number and the card type are set only together, and only when a card number
      // exists, so a type is never shown without a number.
      if (!string.IsNullOrEmpty(cardNumber))
      {
        this.RegisteredCreditCardNumberDisplay = "**** " + cardNumber;
        this.RegisteredCreditCardType = cardType;
      }
      this._isAgreementOffpeak = ((ICommuterPassPurchasable)this._reservationCommuterPassService).IsAgreementOffpeak.ToProperty<ReservationChangePassSectinConfimViewModel, bool>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, bool>>)(vm => vm.IsAgreementOffpeak), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // True for the regular and off-peak single and double section passes; any other type, or a
      // null type, hides the off-peak row.
      this._isVisibleOffpeak = ((ICommuterPassPurchasable)this._reservationCommuterPassService).PurchaseTicketFace.Select<TicketFace, PassType?>((Func<TicketFace, PassType?>)(face => PassTypeExtensions.ConvertCommuterPassType(face?.PassType))).Select<PassType?, bool>((Func<PassType?, bool>)(passType =>
      {
        switch (passType)
        {
          case Suica.Model.CommuterPassPurchase.PassType.CommuterPass:
          case Suica.Model.CommuterPassPurchase.PassType.OffpeakCommuterPass:
          case Suica.Model.CommuterPassPurchase.PassType.CommuterPassDoubleSection:
          case Suica.Model.CommuterPassPurchase.PassType.OffpeakCommuterPassDoubleSection:
            return true;
          default:
            return false;
        }
      })).ToProperty<ReservationChangePassSectinConfimViewModel, bool>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, bool>>)(vm => vm.IsVisibleOffpeak), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._isAvailableOffpeakText = ((ICommuterPassPurchasable)this._reservationCommuterPassService).PurchaseTicketFace.Select<TicketFace, PassType?>((Func<TicketFace, PassType?>)(face => PassTypeExtensions.ConvertCommuterPassType(face?.PassType))).Select<PassType?, string>((Func<PassType?, string>)(passType =>
      {
        // The regular types share one answer, the off-peak types the other, and every other
        // type, or null, gives an empty string.
        if (passType.HasValue)
        {
          switch (passType.GetValueOrDefault())
          {
            case Suica.Model.CommuterPassPurchase.PassType.CommuterPass:
            case Suica.Model.CommuterPassPurchase.PassType.CommuterPassDoubleSection:
              return "しない";
            case Suica.Model.CommuterPassPurchase.PassType.OffpeakCommuterPass:
            case Suica.Model.CommuterPassPurchase.PassType.OffpeakCommuterPassDoubleSection:
              return "する";
          }
        }
        return "";
      })).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.IsAvailableOffpeakText), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // Reads RefundInfo once, at construction, so it uses only a value the stream produced during
      // the ToProperty call. The year, month and day of the last date fill the text resource;
      // without a last date the text is empty.
      string str1 = this.RefundInfo?.Pass?.LastDate.HasValue ?? false ? this._textResourceProvider.GetTextResourceById("ADSC-0605-02", "lastDate2", (object) this.RefundInfo.Pass.LastDate.Value.Year, (object) this.RefundInfo.Pass.LastDate.Value.Month, (object) this.RefundInfo.Pass.LastDate.Value.Day) : "";
      this._beforePassLastUsageDateDisplay = str1;
      this._isCompletedOneShot = this._oneShotCreditCardService.IsCompletedOneShot.ToProperty<ReservationChangePassSectinConfimViewModel, bool>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, bool>>)(vm => vm.IsCompletedOneShot), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // The condition is evaluated each time the command runs, not when it is created.
      this.Cmd_oneShotSettlementButton_Click = this.CreateMSAsyncCommand(new Func<Task>(() => this.IsCompletedOneShot ? this.OneShotSettlementButton_Click() : this.SelectSettlementButton_Click()));
      // Shows the year-month-day graduation row only when the new face has a full graduation date.
      this._isShowGraduationYMDDate = ((ICommuterPassPurchasable)this._reservationCommuterPassService).PurchaseTicketFace.Select<TicketFace, bool>((Func<TicketFace, bool>)(face => face?.GraduationYMD.HasValue ?? false)).ToProperty<ReservationChangePassSectinConfimViewModel, bool>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, bool>>)(vm => vm.IsShowGraduationYMDDate), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // Formats the graduation date with Japanese year, month and day units and no zero padding;
      // an empty string when there is no date.
      this._graduationYMDDate = ((ICommuterPassPurchasable)this._reservationCommuterPassService).PurchaseTicketFace.Select<TicketFace, string>((Func<TicketFace, string>)(face => face?.GraduationYMD.HasValue != true ? "" : face.GraduationYMD.Value.ToString("yyyy年M月d日"))).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.GraduationYMDDate), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // The year-month row is driven separately by GraduationYM, so both graduation rows can be
      // visible at the same time.
      this._isShowGraduationYMDate = ((ICommuterPassPurchasable)this._reservationCommuterPassService).PurchaseTicketFace.Select<TicketFace, bool>((Func<TicketFace, bool>)(face => face?.GraduationYM.HasValue ?? false)).ToProperty<ReservationChangePassSectinConfimViewModel, bool>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, bool>>)(vm => vm.IsShowGraduationYMDate), false, (IScheduler)null).DisposeWith(this._disposeBag);
      this._graduationYMDate = ((ICommuterPassPurchasable)this._reservationCommuterPassService).PurchaseTicketFace.Select<TicketFace, string>((Func<TicketFace, string>)(face => face?.GraduationYM.HasValue != true ? "" : face.GraduationYM.Value.ToString("yyyy年M月"))).ToProperty<ReservationChangePassSectinConfimViewModel, string>(this, (Expression<Func<ReservationChangePassSectinConfimViewModel, string>>)(vm => vm.GraduationYMDate), false, (IScheduler)null).DisposeWith(this._disposeBag);
      // Assigned last; as a readonly field it cannot change after construction.
      this.UsePaymentToken = appProperties.UsePaymentToken;
    }

    /// <summary>
    /// Reads card properties for the current Cid only and maps its two station flags to one of four
    /// states. For example, IsInStation true with IsInBulletTrainStation false gives insideLocal,
    /// and both false gives outside.
    /// </summary>
    private async Task<TicketGateStatus> GetTicketGateStatus()
    {
      List<CardProperty> result = await this._felicaProvider.GetCardProperties(new List<string>()
      {
        this.CurrentCardCid
      });
      CardProperty cardProperty = result.FirstOrDefault<CardProperty>();
      if (cardProperty.IsInStation && cardProperty.IsInBulletTrainStation)
        return TicketGateStatus.insideBoth;
      if (cardProperty.IsInStation && !cardProperty.IsInBulletTrainStation)
        return TicketGateStatus.insideLocal;
      if (!cardProperty.IsInStation && cardProperty.IsInBulletTrainStation)
        return TicketGateStatus.insideBullet;
      return TicketGateStatus.outside;
    }

    /// <summary>
    /// Hides the base member of the same name; it leaves for the main screen only when the view
    /// confirms the cancel.
    /// </summary>
    private new async Task FooterLinkButton_ClickImpl()
    {
      if (await this.CancelChangeSectionConfirmation.Handle(Unit.Default))
        await this.GoMainImpl();
    }

    /// <summary>
    /// Passes true so that PaymentImpl runs its own ticket gate check.
    /// </summary>
    private async Task PayByGPayButton_ClickImpl()
    {
      await this.PaymentImpl(eSettlementInfoMode.GooglePay, true);
    }

    private async Task PayByCreditButton_ClickImpl()
    {
      await this.PaymentImpl(eSettlementInfoMode.creditCard, true);
    }

    /// <summary>
    /// Handed to RegisterCallBack rather than called directly, so the gate message is shown through
    /// the base class callback handling.
    /// </summary>
    private async Task GetTicketGateStatusInsideLocalCallback()
    {
      await this.ShowInsideLocalGateWhenChangeSection.Handle(Unit.Default);
    }

    private async Task GetTicketGateStatusInsideBulet()
    {
      await this.ShowInsideBulletGateWhenChangeSection.Handle(Unit.Default);
    }

    /// <summary>
    /// Order: confirm with the new fare, reset 3-D Secure data, optionally check the ticket gate,
    /// settle or fetch a token, build refund data, purchase in the background, then register the
    /// completion callback. isLachCheck is false when SelectSettlementButton_Click has already done
    /// the gate check.
    /// </summary>
    private async Task PaymentImpl(eSettlementInfoMode eSettlementInfoMode, bool isLachCheck)
    {
      if (!await this.ExecuteChangeSectionConfirmation.Handle(this.TicketFaceAfter.Fare.Value))
        return;
      // Clears card data from any earlier attempt before the gate check or settlement runs.
      this._settlementThreeDSecureService.InitCreditCardInfo();
      if (isLachCheck)
      {
        TicketGateStatus ticketGateStatus = await this.ExecuteBackGroundTask<TicketGateStatus>((Func<CancellationToken, Task<TicketGateStatus>>) (async cancellationToken => await this.GetTicketGateStatus()), "");
        // insideLocal registers the local gate message and insideBullet or insideBoth the bullet
        // gate message, then the method returns with no purchase. Outside falls through to
        // payment.
        switch (ticketGateStatus)
        {
          case TicketGateStatus.insideLocal:
            await this.RegisterCallBack(new Func<Task>(this.GetTicketGateStatusInsideLocalCallback), nameof (PaymentImpl));
            return;
          case TicketGateStatus.insideBullet:
          case TicketGateStatus.insideBoth:
            await this.RegisterCallBack(new Func<Task>(this.GetTicketGateStatusInsideBulet), nameof (PaymentImpl));
            return;
        }
      }
      // Stays null for Google Pay, and for credit card when no 3-D Secure transaction ID is
      // available after settlement.
      MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard credit = null;
      if (eSettlementInfoMode == eSettlementInfoMode.creditCard)
      {
        // Runs 3-D Secure settlement for the commuter pass use case with the Fare property; false
        // ends the payment with no purchase request.
        bool isSettled = await this.ExecuteBackGroundTask<bool>((Func<CancellationToken, Task<bool>>) (async cancellationToken =>
          await this.ExecuteSettlementThrreDSecure(this.CurrentCardIdm, this.CurrentCardCid, null, SettlementTdsUseCase.CommuterPass, this.Fare.Value, BusinessTypePattern.PurchaseGoods, null)), "");
        if (!isSettled)
          return;
        // Takes the transaction ID the settlement service currently holds and sends it to the
        // purchase request.
        string tdsrTransId = this._settlementThreeDSecureService.TdsrTransID.Value;
        if (tdsrTransId != null)
          credit = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard()
          {
            TdsrTransID = tdsrTransId
          };
      }
      // When UsePaymentToken is true this block is skipped and the request goes out with GooglePay
      // mode and no token from this screen.
      if (eSettlementInfoMode == eSettlementInfoMode.GooglePay && !this.UsePaymentToken)
      {
        int? fare = this.TicketFaceAfter.Fare;
        string googlePayToken = await this.GooglePaymentInteraction.Handle(fare.Value.ToString());
        if (string.IsNullOrEmpty(googlePayToken))
          return;
        // Encodes the token's UTF-8 bytes in Base64 before handing it to the service; for example,
        // "ab" becomes "YWI=".
        this._reservationCommuterPassService.GooglePayTokenSubject.OnNext(Convert.ToBase64String(Encoding.UTF8.GetBytes(googlePayToken)));
      }
      MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.BankAccount bankAccount = null;
      // Refund bank data is built only when the refund type is BankAccount; otherwise null is
      // sent. The account type number is sent as its decimal string, for example 1 becomes "1".
      if (this.RefundInfo?.Pass?.Contents?.RefundType == eRefundType.BankAccount)
      {
        MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.BankAccount bankAccount1 = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.BankAccount();
        bankAccount1.BankCode = this.DecideBankInfo?.Code;
        bankAccount1.BranchCode = this.DecideBranchInfo?.Code;
        bankAccount1.AccountType = !this.AccountType.HasValue ? null : this.AccountType.ToString();
        bankAccount1.AccountNumber = this.InputAccountNumber;
        bankAccount1.AccountLastName = this.InputAccountLastName;
        bankAccount1.AccountFirstName = this.InputAccountFirstName;
        bankAccount = bankAccount1;
      }
      // The progress flag is raised for the duration of the request and card write. If the
      // response lacks the current Cid, an exception ends the task before the card is written or
      // the result is checked.
      await this.ExecuteBackGroundTask((Func<CancellationToken, Task>) (async token =>
      {
        this._isProgressingWithLinkageData = true;
        MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseResponse purchaseResevationPass = await this._reservationCommuterPassService.RequestPurchaseResevationPass(this.CurrentCardIdm, this.CurrentCardCid, this.ReservationChangeSectionFlag, this.TransitionTreatFlag, this.IsAgreementOffpeak, new eSettlementInfoMode?(eSettlementInfoMode), null, credit, this.RefundInfo, bankAccount);
        MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseResponse.Card card = purchaseResevationPass.CardList?.FirstOrDefault<MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseResponse.Card>(c => c.Cid == this.CurrentCardCid);
        if (card == null)
        {
          Logger.Debug("Card not found in response");
          throw new InvalidOperationException("Card not found in response");
        }
        // The linkage data from the response is written to the card, then the result is checked
        // with the business ID that the response gives for the same card.
        await this._reservationCommuterPassService.CardAccessAsync(this.CurrentCardCid, card?.LinkageData);
        int businessId = card.BusinessID;
        await this._reservationCommuterPassService.CheckSSSResultProcessAsync(this.CurrentCardIdm, this.CurrentCardCid, new int?(businessId));
        this._isProgressingWithLinkageData = false;
      }), "");
      // Reached only after the background task returns; the completion dialogs are then shown
      // through the registered callback.
      await this.RegisterCallBack(new Func<Task>(this.PurchaseResevationPassCompletedCallback), nameof (PaymentImpl));
    }

    /// <summary>
    /// After the dialogs, a true answer to the wallet launch question goes to the splash screen;
    /// false goes to the main screen.
    /// </summary>
    private async Task PurchaseResevationPassCompletedCallback()
    {
      await this.ShowCompleteDialogs.Handle(Unit.Default);
      if (await this.LaunchWalletAppConfirmation.Handle(Unit.Default))
        await this.GoSplash();
      else
        await this.GoMainImpl();
    }

    /// <summary>
    /// The order differs from PaymentImpl: the ticket gate is checked first and the fare
    /// confirmation comes afterwards.
    /// </summary>
    private async Task OneShotSettlementButton_Click()
    {
      TicketGateStatus ticketGateStatus = await this.ExecuteBackGroundTask<TicketGateStatus>((Func<CancellationToken, Task<TicketGateStatus>>) (async cancellationToken => await this.GetTicketGateStatus()), "");
      switch (ticketGateStatus)
      {
        case TicketGateStatus.insideLocal:
          await this.RegisterCallBack(new Func<Task>(this.GetTicketGateStatusInsideLocalCallback), nameof (OneShotSettlementButton_Click));
          return;
        case TicketGateStatus.insideBullet:
        case TicketGateStatus.insideBoth:
          await this.RegisterCallBack(new Func<Task>(this.GetTicketGateStatusInsideBulet), nameof (OneShotSettlementButton_Click));
          return;
      }
      if (!await this.ExecuteChangeSectionConfirmation.Handle(this.TicketFaceAfter.Fare.Value))
        return;
      MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard credit = null;
      MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.BankAccount bankAccount = null;
      // Built the same way as in PaymentImpl: bank data only for a BankAccount refund type.
      if (this.RefundInfo?.Pass?.Contents?.RefundType == eRefundType.BankAccount)
      {
        MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.BankAccount bankAccount1 = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.BankAccount();
        bankAccount1.BankCode = this.DecideBankInfo?.Code;
        bankAccount1.BranchCode = this.DecideBranchInfo?.Code;
        bankAccount1.AccountType = !this.AccountType.HasValue ? null : this.AccountType.ToString();
        bankAccount1.AccountNumber = this.InputAccountNumber;
        bankAccount1.AccountLastName = this.InputAccountLastName;
        bankAccount1.AccountFirstName = this.InputAccountFirstName;
        bankAccount = bankAccount1;
      }

            // Each one-shot card value is awaited in turn from the one-shot service; awaiting an
            // observable yields its last value once it completes, and that value is copied into
            // the request's credit card data.
            var tempCredit = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard();
            {
                tempCredit.BrandType = await _oneShotCreditCardService.CardBrandTypeObservable;
                tempCredit.TokenVersion = await _oneShotCreditCardService.TokenVersionObservable;
                tempCredit.CardNumber = await _oneShotCreditCardService.TokenedCardNumbereObservable;
                tempCredit.CardPeriod = await _oneShotCreditCardService.CardPeriodValueObservable;
                tempCredit.TdsrTransID = await _oneShotCreditCardService.TdsrTransIDObservable;
                credit = tempCredit;
            }

      // Same purchase sequence as PaymentImpl, but always in creditCard mode, with true in the
      // extra flag argument and the one-shot card data as credit.
      await this.ExecuteBackGroundTask((Func<CancellationToken, Task>) (async token =>
      {
        this._isProgressingWithLinkageData = true;
        MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseResponse respons = await this._reservationCommuterPassService.RequestPurchaseResevationPass(this.CurrentCardIdm, this.CurrentCardCid, this.ReservationChangeSectionFlag, this.TransitionTreatFlag, this.IsAgreementOffpeak, new eSettlementInfoMode?(eSettlementInfoMode.creditCard), new bool?(true), credit, this.RefundInfo, bankAccount);
        MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseResponse.Card card = respons.CardList?.FirstOrDefault<MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseResponse.Card>(c => c.Cid == this.CurrentCardCid);
        if (card == null)
        {
          Logger.Debug("Card not found in response");
          throw new InvalidOperationException("Card not found in response");
        }
        await this._reservationCommuterPassService.CardAccessAsync(this.CurrentCardCid, card?.LinkageData);
        int businessId = card.BusinessID;
        await this._reservationCommuterPassService.CheckSSSResultProcessAsync(this.CurrentCardIdm, this.CurrentCardCid, new int?(businessId));
        this._isProgressingWithLinkageData = false;
      }), "");
      await this.RegisterCallBack(new Func<Task>(this.PurchaseResevationPassCompletedCallback), nameof (OneShotSettlementButton_Click));
    }

    /// <summary>
    /// Checks the ticket gate before showing the settlement choice, which is why the credit and
    /// Google Pay routes call PaymentImpl with false and skip a second check.
    /// </summary>
    private async Task SelectSettlementButton_Click()
    {
      TicketGateStatus ticketGateStatus = await this.ExecuteBackGroundTask<TicketGateStatus>((Func<CancellationToken, Task<TicketGateStatus>>) (async cancellationToken => await this.GetTicketGateStatus()), "");
      switch (ticketGateStatus)
      {
        case TicketGateStatus.insideLocal:
          await this.RegisterCallBack(new Func<Task>(this.GetTicketGateStatusInsideLocalCallback), nameof (SelectSettlementButton_Click));
          return;
        case TicketGateStatus.insideBullet:
        case TicketGateStatus.insideBoth:
          await this.RegisterCallBack(new Func<Task>(this.GetTicketGateStatusInsideBulet), nameof (SelectSettlementButton_Click));
          return;
        default:
          StudentPassSettlement passSettlement = await this.ShowSelectSettlementPopup.Handle(Unit.Default);
          switch (passSettlement)
          {
            case StudentPassSettlement.RegisteredCredit:
              // PaymentImpl still asks for the fare confirmation before settling.
              await this.PaymentImpl(eSettlementInfoMode.creditCard, false);
              break;
            case StudentPassSettlement.GPay:
              await this.PaymentImpl(eSettlementInfoMode.GooglePay, false);
              break;
            case StudentPassSettlement.OneShot:
              // Clears earlier one-shot card data and sets the use case before waiting for the
              // reservation card info.
              this._oneShotCreditCardService.InitCreditCardInfo();
              this._oneShotCreditCardService.OneShotUseCaseSubject.OnNext(new OneShotUseCase?(OneShotUseCase.ReservationChangeSectionPass));
              // Waits with a timeout argument of 1500 for the reservation card info. Without a
              // result, nothing further is done.
              CommuterPassInfo result = await this._reservationCommuterPassService.ReservationCardInfoObservable.GetValueOrDefault<CommuterPassInfo>(1500);
              if (result == null)
                break;
              // The fare comes from the reservation card info's ticket face and is handed to the
              // one-shot service before the move to the card number input screen is registered.
              this._oneShotCreditCardService.PurchaseGoodsFare.OnNext(result.TicketFace.Fare);
              this.RegisterCallBack(this.GoInputOneShotCreditCardNumber, nameof (SelectSettlementButton_Click));
              break;
          }
          break;
      }
    }

    /// <summary>
    /// Registered as a callback in SelectSettlementButton_Click; moves to the screen where the
    /// one-shot credit card number is entered.
    /// </summary>
    private void GoInputOneShotCreditCardNumber()
    {
      this.Transition<InputCreditCardNumberWhenOneShotCreditCardSettlementViewModel>();
    }
  }
}
