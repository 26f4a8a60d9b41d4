/*
 * Backs the confirmation screen for changing a commuter pass's section. It shows the old pass, the
 * refund for it and the new pass, and it carries out payment when the user confirms. Nearly every
 * displayed value is a ReactiveUI property bound to a stream from the change-section service and
 * disposed through _disposeBag. A few display strings are computed only once, in the constructor.
 * Both pay commands lead into PaymentImpl, which validates the pass type, asks for confirmation
 * and checks the card's gate status through FeliCa. It then gets 3-D Secure or Google Pay data,
 * sends the purchase with the refund details, writes the returned linkage data to the card and
 * hands off to the completion callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using System.Reactive.Disposables;
using MobileSuicaNGAPI;
using Suica.Model.ApplicationStates;
using Suica.Model.ApplicationPreferences;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using ReactiveUI;
using Suica.Model.BusinessEntity.Tickets;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using Suica.Model;
using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Model.Utils;
using Suica.Model.ChangeCommuterPass;
using MobileSuicaNGAPI.Constants;
using Suica.Model.SearchBank;
using System.Threading.Tasks;
using Suica.Model.TextResourceProvider;
using System.Text;
using Suica.Debug.Utility;
using Suica.Model.SettlementThreeDSecure;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAIQCI;

namespace Suica.ViewModel
{
    /// <summary>
    /// Uses _appStateService, _disposeBag, _settlementThreeDSecureService, ExecuteBackGroundTask,
    /// RegisterCallBack, GoMainImpl, GoSplash and LaunchWalletAppConfirmation, none of which are
    /// declared in this class, so they come from the base class or its helpers.
    /// </summary>
    public class ChangePassSectionConfirmViewModel : PurchaseCommuterPassAfterCompletionViewModelBase
    {
        #region Input

        private readonly IChangePassSectionService _changePassSectionService;
        private readonly ICurrentCommuterPassProvider _currentCommuterPassProvider;
        private readonly IPreferencesManager _preferencesManager;
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        private readonly IFelicaProvider _felicaProvider;
        /// <summary>
        /// Copied from appProperties as the constructor's last step. When it is true, the Google
        /// Pay route skips GooglePaymentInteraction and pushes no token to the service before the
        /// purchase request.
        /// </summary>
        public readonly bool UsePaymentToken;

        /// <summary>
        /// All three commands are built with CreateMSAsyncCommand in the constructor and each runs
        /// one of the private ...Impl methods below.
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterLinkButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> PayByGPayButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> PayByCreditButton_Click { get; private set; }

        /// <summary>
        /// The view answers this; true means the user agreed to abandon the change, which registers
        /// a callback that returns to the main screen.
        /// </summary>
        public Interaction<Unit, bool> CancelChangeSectionConfirmation { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// Receives the new pass fare (TicketFaceAfter.Fare) so the view can show it; a false
        /// answer ends PaymentImpl before any gate check, card access or network call.
        /// </summary>
        public Interaction<int, bool> ExecuteChangeSectionConfirmation { get; } = new Interaction<int, bool>();
        public Interaction<Unit, Unit> ShowCompleteDialogs { get; } = new Interaction<Unit, Unit>();//改札内モーダルを起動する必要がある場合
        /// <summary>
        /// Raised through a registered callback when the card is inside a local gate only; in that
        /// case PaymentImpl sends no purchase.
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGateWhenChangeSection = new Interaction<Unit, Unit>();
        /// <summary>
        /// Raised through a registered callback when the card is inside a bullet-train gate, or
        /// inside both kinds; in those cases no purchase is sent either.
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideBulletGateWhenChangeSection = new Interaction<Unit, Unit>();

        /// <summary>
        /// Input is the fare as a plain decimal string. A null or empty answer cancels the payment;
        /// any other answer is Base64-encoded as UTF-8 and pushed to the service as the Google Pay
        /// token.
        /// </summary>
        public Interaction<string, string> GooglePaymentInteraction { get; } = new Interaction<string, string>();

        #endregion

        #region Output
        /// <summary>
        /// Ticket face of the pass being replaced; OwnerNameDisplayBefore is computed from it once
        /// in the constructor and is not refreshed if this value changes later.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.TicketFaceBefore> _ticketFaceBefore;
        public GetPurchaseRefundPassInfoResponse.TicketFaceBefore TicketFaceBefore => _ticketFaceBefore.Value;

        private string _ownerNameDisplayBefore;
        public string OwnerNameDisplayBefore
        {
            get => _ownerNameDisplayBefore;
            set => this.RaiseAndSetIfChanged(ref _ownerNameDisplayBefore, value);
        }

        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
        public GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;

        private string _beforePassLastUsageDateDisplay;
        public string BeforePassLastUsageDateDisplay
        {
            get => _beforePassLastUsageDateDisplay;
            set => this.RaiseAndSetIfChanged(ref _beforePassLastUsageDateDisplay, value);
        }
        private string _refundPassFareDisplay;
        public string RefundPassFareDisplay
        {
            get => _refundPassFareDisplay;
            set => this.RaiseAndSetIfChanged(ref _refundPassFareDisplay, value);
        }

        private string _refundFeeDisplay;
        public string RefundFeeDisplay
        {
            get => _refundFeeDisplay;
            set => this.RaiseAndSetIfChanged(ref _refundFeeDisplay, value);
        }

        private string _refundAmountDisplay;
        public string RefundAmountDisplay
        {
            get => _refundAmountDisplay;
            set => this.RaiseAndSetIfChanged(ref _refundAmountDisplay, value);
        }
        /// <summary>
        /// True only when the refund type is BankAccount and the refund amount is above zero, so a
        /// zero refund hides bank details even when the type is bank.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isBankAccountRefunding;
        public bool IsBankAccountRefunding => _isBankAccountRefunding.Value;

        /// <summary>
        /// Same rule as IsBankAccountRefunding but for CreditCard refunds; a null RefundInfo at any
        /// level gives false.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isCreditAccountRefunding;
        public bool IsCreditAccountRefunding => _isCreditAccountRefunding.Value;

        private readonly ObservableAsPropertyHelper<string> _refundingBankAccountName;
        public string RefundingBankAccountName => _refundingBankAccountName.Value;

        private readonly ObservableAsPropertyHelper<string> _refundingBankBranchName;
        public string RefundingBankBranchName => _refundingBankBranchName.Value;

        private readonly ObservableAsPropertyHelper<BankInfo> _refundBankInfo;
        public BankInfo RefundBankInfo => _refundBankInfo.Value;

        private readonly ObservableAsPropertyHelper<BankInfo> _refundBranchInfo;
        public BankInfo RefundBranchInfo => _refundBranchInfo.Value;

        private string _refundBankName;
        public string RefundBankName
        {
            get => _refundBankName;
            set => this.RaiseAndSetIfChanged(ref _refundBankName, value);
        }

        private string _refundBranchName;
        public string RefundBranchName
        {
            get => _refundBranchName;
            set => this.RaiseAndSetIfChanged(ref _refundBranchName, value);
        }

        /// <summary>
        /// Account-type label and account number joined by a space; it emits only after both source
        /// streams have produced a value and updates when either one changes.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _displayBankAccountInfo;
        public string DisplayBankAccountInfo => _displayBankAccountInfo.Value;
        private ObservableAsPropertyHelper<string> _displayBankOwnerName;
        public string DisplayBankOwnerName => _displayBankOwnerName.Value;
        private ObservableAsPropertyHelper<eCreditCardType?> _creditCardType;
        public eCreditCardType? CreditCardType => _creditCardType.Value;
        private ObservableAsPropertyHelper<bool> _creditCardType_Visibility;
        public bool CreditCardType_Visibility => _creditCardType_Visibility.Value;
        /// <summary>
        /// A masked card number when the refund goes to a credit card, otherwise the display name
        /// of the refund target, or an empty string when no credit card block exists.
        /// </summary>
        private ObservableAsPropertyHelper<string> _AccountRefundingToCreditCardNumber_Text;
        public string AccountRefundingToCreditCardNumber_Text => _AccountRefundingToCreditCardNumber_Text.Value;

        private string _registeredCreditCardNumberDisplay;
        public string RegisteredCreditCardNumberDisplay
        {
            get => _registeredCreditCardNumberDisplay;
            set => this.RaiseAndSetIfChanged(ref _registeredCreditCardNumberDisplay, value);
        }

        private eCreditCardType? _registeredCreditCardType;
        public eCreditCardType? RegisteredCreditCardType
        {
            get => _registeredCreditCardType;
            set => this.RaiseAndSetIfChanged(ref _registeredCreditCardType, value);
        }

        /// <summary>
        /// Ticket face of the pass being bought; its Fare is what the confirmation dialog and
        /// Google Pay receive, and PaymentImpl reads Fare.Value without a null check.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.TicketFace> _ticketFaceAfter;
        public GetPurchaseRefundPassInfoResponse.TicketFace TicketFaceAfter => _ticketFaceAfter.Value;

        private string _ownerNameDisplayAfter;
        public string OwnerNameDisplayAfter
        {
            get => _ownerNameDisplayAfter;
            set => this.RaiseAndSetIfChanged(ref _ownerNameDisplayAfter, value);
        }

        private string _purchaseTicketFare;
        public string PurchaseTicketFare
        {
            get => _purchaseTicketFare;
            set => this.RaiseAndSetIfChanged(ref _purchaseTicketFare, value);
        }

        private readonly ObservableAsPropertyHelper<string> _purchasePassDeparture;
        public string PurchasePassDeparture => _purchasePassDeparture.Value;

        private readonly ObservableAsPropertyHelper<string> _purchasePassArrival;
        public string PurchasePassArrival => _purchasePassArrival.Value;

        private readonly ObservableAsPropertyHelper<PassType?> _commuterPassType;
        public PassType? CommuterPassType => _commuterPassType.Value;

        private readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;
        public DateTime? UsingStartDate => _usingStartDate.Value;

        private readonly ObservableAsPropertyHelper<int?> _period;
        public int? Period => _period.Value;

        private readonly ObservableAsPropertyHelper<int?> _fare;
        public int? Fare => _fare.Value;

        private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
        public bool TransitionTreatFlag => _transitionTreatFlag.Value;

        private readonly ObservableAsPropertyHelper<GetPassRouteInfoResponse.RouteList> _selectedRouteList;
        public GetPassRouteInfoResponse.RouteList SelectedRouteList => _selectedRouteList.Value;

        private readonly ObservableAsPropertyHelper<BankInfo> _decideBankInfo;
        public BankInfo DecideBankInfo => _decideBankInfo.Value;

        private readonly ObservableAsPropertyHelper<BankInfo> _decideBranchInfo;
        public BankInfo DecideBranchInfo => _decideBranchInfo.Value;

        private readonly ObservableAsPropertyHelper<int?> _selectedAccountType;
        public int? SelectedAccountType => _selectedAccountType.Value;

        private readonly ObservableAsPropertyHelper<string> _inputAccountNumber;
        public string InputAccountNumber => _inputAccountNumber.Value;

        private readonly ObservableAsPropertyHelper<string> _inputAccountLastName;
        public string InputAccountLastName => _inputAccountLastName.Value;

        private readonly ObservableAsPropertyHelper<string> _inputAccountFirstName;
        public string InputAccountFirstName => _inputAccountFirstName.Value;

        /// <summary>
        /// Null when the current card is missing from the card list or has no status; the setter
        /// also writes every assigned value to the debug log.
        /// </summary>
        private bool? _creditCardBtnVisibility;
        public bool? CreditCardBtnVisibility
        {
            get { return _creditCardBtnVisibility; }
            set { this.RaiseAndSetIfChanged(ref _creditCardBtnVisibility, value); Logger.Debug(value.ToString()); }
        }

        /// <summary>
        /// The CID of the pass card; it is the key for every card-list lookup, the FeliCa gate
        /// query and matching the card in the purchase response.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _currentCardCid;
        public string CurrentCardCid => _currentCardCid.Value;

        private readonly ObservableAsPropertyHelper<string> _currentCardIdm;
        public string CurrentCardIdm => _currentCardIdm.Value;

        private readonly ObservableAsPropertyHelper<bool> _isAgreementOffpeak;
        public bool IsAgreementOffpeak => _isAgreementOffpeak.Value;

        /// <summary>
        /// True for the four commuter pass types (single or double section, with or without
        /// off-peak); student and other types, and a null face, give false.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeak;
        public bool IsVisibleOffpeak => _isVisibleOffpeak.Value;

        private readonly ObservableAsPropertyHelper<string> _isAvailableOffpeakText;
        public string IsAvailableOffpeakText => _isAvailableOffpeakText.Value;

        #region  サーバから返却された通勤経路の定期券が記名式か不記名式か
        private readonly ObservableAsPropertyHelper<bool> _isShowGraduationYMDDate;
        public bool IsShowGraduationYMDDate => _isShowGraduationYMDDate.Value;

        private readonly ObservableAsPropertyHelper<string> _graduationYMDDate;
        public string GraduationYMDDate => _graduationYMDDate.Value;
        #endregion

        #region サーバから返却された区間外通学定期券の定期の有効期間(自)
        private readonly ObservableAsPropertyHelper<bool> _isShowGraduationYMDate;
        public bool IsShowGraduationYMDate => _isShowGraduationYMDate.Value;

        private readonly ObservableAsPropertyHelper<string> _graduationYMDate;
        public string GraduationYMDate => _graduationYMDate.Value;
        #endregion
        #endregion




        public ChangePassSectionConfirmViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IPreferencesManager preferencesManager,
            IChangePassSectionService changePassSectionService,
            ICurrentCommuterPassProvider currentCommuterPassProvider,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            IFelicaProvider felicaProvider,
            IAppProperties appProperties,
            ITextResourceProvider textResourceProvider,
            ISettlementThreeDSecureService settlementThreeDSecureService)
            : base(backgroundTaskService, appStateService, preferencesManager, settlementThreeDSecureService)
        {
            _changePassSectionService = changePassSectionService;
            _currentCommuterPassProvider = currentCommuterPassProvider;
            _preferencesManager = preferencesManager;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _felicaProvider = felicaProvider;
            // Bound before anything else because the card-list lookups further down compare
            // against CurrentCardCid.
            _currentCardIdm = _changePassSectionService.PassIDm.ToProperty(this, vm => vm.CurrentCardIdm).DisposeWith(_disposeBag);
            _currentCardCid = _changePassSectionService.PassCid.ToProperty(this, vm => vm.CurrentCardCid).DisposeWith(_disposeBag);

            // Commands are created before the output properties, but they only read those
            // properties when executed, not here.
            FooterLinkButton_Click = CreateMSAsyncCommand(FooterLinkButton_ClickImpl);
            PayByCreditButton_Click = CreateMSAsyncCommand(PayByCreditButton_ClickImpl);
            PayByGPayButton_Click = CreateMSAsyncCommand(PayByGPayButton_ClickImpl);

            _ticketFaceBefore = _changePassSectionService.TicketFaceBefore.ToProperty(this, x => x.TicketFaceBefore).DisposeWith(_disposeBag);
            _displayBankAccountInfo = _changePassSectionService.SelectedAccountType
            .Select(type => ValueConverters.BankAccountTypeConverter(type))
            .CombineLatest(_changePassSectionService.InputAccountNumber, (type, number) =>
                $"{type} {number}")
            .ToProperty(this, vm => vm.DisplayBankAccountInfo)
            .DisposeWith(_disposeBag);

            // Computed once from whatever ticket face is available at this point; for example kana
            // last name L and first name F become their half-width forms joined as "L F".
            OwnerNameDisplayBefore = GetFullNameHalfJagapnese(TicketFaceBefore?.LastNameKana, TicketFaceBefore?.FirstNameKana);

            _refundInfo = changePassSectionService.RefundInfo.ToProperty(this, vm => vm.RefundInfo).DisposeWith(_disposeBag);
            // The last-usage text is set only when the refund pass has a LastDate; otherwise
            // BeforePassLastUsageDateDisplay stays null.
            if (RefundInfo?.Pass?.LastDate != null)
            {
                BeforePassLastUsageDateDisplay = PassTypeExtensions.GetLastUsageDateDisplay(RefundInfo.Pass.LastDate.Value, textResourceProvider);//定期利用終了日
            }

            // The comparison is false when RefundPassFare is null, so the display stays null; zero
            // or any positive value is formatted with 円 appended.
            if (RefundInfo?.Pass?.Contents?.RefundPassFare >= 0)
            {
                RefundPassFareDisplay = $"{RefundInfo.Pass.Contents.RefundPassFare.Value.ToFormattedPriceString()}円";
            }

            RefundFeeDisplay = $"{RefundInfo.Pass.Contents.RefundFee.Value.ToFormattedPriceString()}円";

            // Unlike the fare and fee displays, the refund amount is formatted without the 円
            // suffix; a null amount leaves it null.
            if (RefundInfo?.Pass?.Contents.RefundAmount >= 0)
            {
                RefundAmountDisplay = RefundInfo.Pass.Contents.RefundAmount.Value.ToFormattedPriceString();
            }

            // 返金口座番号
            _refundBankInfo = changePassSectionService.DecideBankInfo.ToProperty(this, x => x.RefundBankInfo).DisposeWith(_disposeBag);
            // Read once, so RefundBankName reflects only the bank chosen before this view model
            // was built; RefundBankInfo itself keeps updating.
            RefundBankName = RefundBankInfo?.Name;
            _refundBranchInfo = changePassSectionService.DecideBranchInfo.ToProperty(this, x => x.RefundBranchInfo).DisposeWith(_disposeBag);
            RefundBranchName = RefundBranchInfo?.Name;

            // Example: RefundType BankAccount with RefundAmount 0 gives false, and with
            // RefundAmount 500 gives true; any null along the chain gives false.
            _isBankAccountRefunding = changePassSectionService.RefundInfo.Select(f =>
            {
                if (f?.Pass?.Contents?.RefundType == eRefundType.BankAccount && f?.Pass?.Contents?.RefundAmount > 0)
                {
                    return true;
                }

                return false;
            })
            .ToProperty(this, vm => vm.IsBankAccountRefunding)
            .DisposeWith(_disposeBag);

            _isCreditAccountRefunding = changePassSectionService.RefundInfo.Select(f =>
            {
                if (f?.Pass?.Contents?.RefundType == eRefundType.CreditCard && f?.Pass?.Contents?.RefundAmount > 0)
                {
                    return true;
                }

                return false;
            })
            .ToProperty(this, vm => vm.IsCreditAccountRefunding)
            .DisposeWith(_disposeBag);

            // A non-empty first name produces "Last First"; an empty or null first name produces
            // only the last name, and a null account produces null.
            _displayBankOwnerName = _changePassSectionService.DisplayBankAccountInfo
                .Select(account =>
                    {
                        if (!string.IsNullOrEmpty(account?.AccountFirstName))
                        {
                            return $"{account?.AccountLastName} {account?.AccountFirstName}";
                        }
                        return account?.AccountLastName;
                    })
                .ToProperty(this, vm => vm.DisplayBankOwnerName)
                .DisposeWith(_disposeBag);

            // 返金口座の名義・銀行支店名（予約の区間変更確認画面と同じく銀行名と支店名を空白でつなぐ）
            _refundingBankAccountName = this.WhenAnyValue(vm => vm.DisplayBankOwnerName).ToProperty(this, vm => vm.RefundingBankAccountName).DisposeWith(_disposeBag);
            // CombineLatest waits for both bank and branch streams; a null name concatenates as
            // empty, so bank A with no branch yields "A " with a trailing space.
            _refundingBankBranchName = changePassSectionService.DecideBankInfo.Select(bi => bi?.Name)
                .CombineLatest(changePassSectionService.DecideBranchInfo.Select(bi => bi?.Name), (x, y) => x + " " + y)
                .ToProperty(this, vm => vm.RefundingBankBranchName).DisposeWith(_disposeBag);

            _displayBankAccountInfo = _changePassSectionService.SelectedAccountType
               .Select(type => ValueConverters.BankAccountTypeConverter(type))
               .CombineLatest(_changePassSectionService.InputAccountNumber, (type, number) =>
                   $"{type} {number}")
               .ToProperty(this, vm => vm.DisplayBankAccountInfo)
               .DisposeWith(_disposeBag);

            // Only the CreditCard refund target gets the masked prefix followed by CardNumber; any
            // other RefundName is mapped through GetRefundDisplayName.
            _AccountRefundingToCreditCardNumber_Text = changePassSectionService.RefundInfo
            .Select(rcc =>
            {
                if (rcc?.Pass?.CreditCard?.RefundName == eRefundName.CreditCard)
                {
                    return $" ************ {rcc?.Pass?.CreditCard?.CardNumber}";
                }
                return rcc?.Pass?.CreditCard?.RefundName.GetRefundDisplayName() ?? "";
            })
            .ToProperty(this, vm => vm.AccountRefundingToCreditCardNumber_Text)
            .DisposeWith(_disposeBag);

            _creditCardType = changePassSectionService.RefundInfo
                .Select(rcc => rcc?.Pass?.CreditCard?.CardType)
                .ToProperty(this, vm => vm.CreditCardType)
                .DisposeWith(_disposeBag);

            // Uses the same test as the masked-number branch above, so the card-type icon shows
            // exactly when the masked number is shown.
            _creditCardType_Visibility = changePassSectionService.RefundInfo.Select(f =>
            {
                return f?.Pass?.CreditCard?.RefundName == eRefundName.CreditCard;
            })
            .ToProperty(this, vm => vm.CreditCardType_Visibility)
            .DisposeWith(_disposeBag);


            // 商品情報
            var cardNumber = _appStateService.CardList.FirstOrDefault(c => c.Cid == CurrentCardCid)?.UserInfo?.CreditCard?.CardNumber;
            var creditCardType = _appStateService.CardList.FirstOrDefault(c => c.Cid == CurrentCardCid)?.UserInfo?.CreditCard?.CardType;
            // Both registered-card values are set only when the card list holds a non-empty card
            // number for CurrentCardCid; otherwise both stay null.
            if (!string.IsNullOrEmpty(cardNumber))
            {
                RegisteredCreditCardNumberDisplay = $"**** {cardNumber}";
                RegisteredCreditCardType = creditCardType;
            }

            // PurchaseTicketFace feeds this property and also CommuterPassType, the off-peak flags
            // and both graduation-date pairs below.
            _ticketFaceAfter = _changePassSectionService.PurchaseTicketFace.ToProperty(this, x => x.TicketFaceAfter).DisposeWith(_disposeBag);

            // Built once, in the same way as OwnerNameDisplayBefore, from the new pass's kana
            // names.
            OwnerNameDisplayAfter = GetFullNameHalfJagapnese(TicketFaceAfter?.LastNameKana, TicketFaceAfter?.FirstNameKana);

            // Set once without a 円 suffix; a null Fare leaves PurchaseTicketFare null.
            if (TicketFaceAfter?.Fare != null)
            {
                PurchaseTicketFare = TicketFaceAfter.Fare.Value.ToFormattedPriceString();
            }

            // The formal station names are what PaymentImpl sends as DepartureStationName1 and
            // ArrivalStationName1.
            _purchasePassDeparture = changePassSectionService.PurchasePassDepartureFormal.ToProperty(this, vm => vm.PurchasePassDeparture).DisposeWith(_disposeBag);
            _purchasePassArrival = changePassSectionService.PurchasePassArrivalFormal.ToProperty(this, vm => vm.PurchasePassArrival).DisposeWith(_disposeBag);
            // The server's pass type code is converted to PassType here; PaymentImpl converts it
            // back with TryParse and throws when that fails.
            _commuterPassType = _changePassSectionService.PurchaseTicketFace
                .Select(ticketFace => ticketFace?.PassType.ConvertCommuterPassType())
                .ToProperty(this, vm => vm.CommuterPassType)
                .DisposeWith(_disposeBag);
            // This block mirrors service streams one-to-one; PaymentImpl reads these properties to
            // build the ticket face, the route list and the refund bank account.
            _usingStartDate = changePassSectionService.UsingStartDate.ToProperty(this, vm => vm.UsingStartDate).DisposeWith(_disposeBag);
            _period = changePassSectionService.Period.ToProperty(this, vm => vm.Period).DisposeWith(_disposeBag);
            _fare = changePassSectionService.Fare.ToProperty(this, vm => vm.Fare).DisposeWith(_disposeBag);
            _transitionTreatFlag = changePassSectionService.TransitionTreatFlag.ToProperty(this, vm => vm.TransitionTreatFlag).DisposeWith(_disposeBag);
            _selectedRouteList = changePassSectionService.SelectedRouteList.ToProperty(this, vm => vm.SelectedRouteList).DisposeWith(_disposeBag);
            _decideBankInfo = changePassSectionService.DecideBankInfo.ToProperty(this, vm => vm.DecideBankInfo).DisposeWith(_disposeBag);
            _decideBranchInfo = changePassSectionService.DecideBranchInfo.ToProperty(this, vm => vm.DecideBranchInfo).DisposeWith(_disposeBag);
            _selectedAccountType = changePassSectionService.SelectedAccountType.ToProperty(this, vm => vm.SelectedAccountType).DisposeWith(_disposeBag);
            _inputAccountNumber = changePassSectionService.InputAccountNumber.ToProperty(this, vm => vm.InputAccountNumber).DisposeWith(_disposeBag);
            _inputAccountLastName = changePassSectionService.InputAccountLastName.ToProperty(this, vm => vm.InputAccountLastName).DisposeWith(_disposeBag);
            _inputAccountFirstName = changePassSectionService.InputAccountFirstName.ToProperty(this, vm => vm.InputAccountFirstName).DisposeWith(_disposeBag);

            // When true, PaymentImpl sends the fixed pass type code 15 instead of the converted
            // CommuterPassType.
            _isAgreementOffpeak = changePassSectionService.IsAgreementOffpeak.ToProperty(this, vm => vm.IsAgreementOffpeak).DisposeWith(_disposeBag);
            _isVisibleOffpeak = changePassSectionService.PurchaseTicketFace.Select(face => face?.PassType.ConvertCommuterPassType())
                .Select(passType =>
                {
                    if (passType == PassType.CommuterPass || passType == PassType.OffpeakCommuterPass || passType == PassType.CommuterPassDoubleSection || passType == PassType.OffpeakCommuterPassDoubleSection)
                    {
                        return true;
                    }
                    return false;
                })
                .ToProperty(this, vm => vm.IsVisibleOffpeak)
                .DisposeWith(_disposeBag);

            // Commuter types without off-peak map to "しない" and off-peak types map to "する"; any
            // other type, or a null face, maps to an empty string.
            _isAvailableOffpeakText = changePassSectionService.PurchaseTicketFace.Select(face => face?.PassType.ConvertCommuterPassType())
                .Select(passType =>
                {
                    if (passType.HasValue)
                    {
                        switch (passType)
                        {
                            case PassType.CommuterPass:
                            case PassType.CommuterPassDoubleSection:
                                return "しない";
                            case PassType.OffpeakCommuterPass:
                            case PassType.OffpeakCommuterPassDoubleSection:
                                return "する";
                        }
                    }
                    return "";
                })
                .ToProperty(this, vm => vm.IsAvailableOffpeakText)
                .DisposeWith(_disposeBag);

            #region サーバから返却された通勤経路の定期券が記名式か不記名式か
            // True only when the new ticket face exists and carries a GraduationYMD value.
            _isShowGraduationYMDDate = changePassSectionService.PurchaseTicketFace
                .Select(face => 
                {
                    if(face == null)
                    {
                        return false;
                    }

                    return face.GraduationYMD != null;
                })
                .ToProperty(this, vm => vm.IsShowGraduationYMDDate)
                .DisposeWith(_disposeBag);

            // Formats year, unpadded month and unpadded day with the Japanese unit characters; a
            // missing face or date gives an empty string so bindings never see null.
            _graduationYMDDate = changePassSectionService.PurchaseTicketFace
                .Select(face => 
                {
                    if (face == null || face.GraduationYMD == null)
                    {
                        return "";
                    }

                    return face?.GraduationYMD.Value.ToString("yyyy年M月d日");
                })
                .ToProperty(this, vm => vm.GraduationYMDDate)
                .DisposeWith(_disposeBag);
            #endregion

            #region サーバから返却された区間外通学定期券の定期の有効期間(自)
            // True only when the new ticket face exists and carries a GraduationYM value.
            _isShowGraduationYMDate = changePassSectionService.PurchaseTicketFace
                .Select(face => 
                {
                    if(face == null)
                    {
                        return false;
                    }

                    return face.GraduationYM != null;
                })
                .ToProperty(this, vm => vm.IsShowGraduationYMDate)
                .DisposeWith(_disposeBag);

            // Formats year and two-digit month only; a missing face or value gives an empty
            // string.
            _graduationYMDate = changePassSectionService.PurchaseTicketFace
                .Select(face => 
                {
                        if (face == null || face.GraduationYM == null)
                        {
                            return "";
                        }
                        
                        return face?.GraduationYM.Value.ToString("yyyy年MM月");
                })
                .ToProperty(this, vm => vm.GraduationYMDate)
                .DisposeWith(_disposeBag);
            #endregion
            // Looks up the current card again and uses its CreditCardRegistered status as the
            // credit card button visibility.
            CreditCardBtnVisibility = _appStateService.CardList.FirstOrDefault(card => card.Cid == CurrentCardCid)?.UserInfo?.Status?.CreditCardRegistered;
            UsePaymentToken = appProperties.UsePaymentToken;
        }

        /// <summary>
        /// The callback is registered only when the user confirms the cancellation; a false answer
        /// leaves the screen unchanged.
        /// </summary>
        private async Task FooterLinkButton_ClickImpl()
        {
            if (await CancelChangeSectionConfirmation.Handle(Unit.Default))
            {
                await this.RegisterCallBack(CancelChangeSectionConfirmationCallback, nameof(FooterLinkButton_ClickImpl));
            }
        }

        /// <summary>
        /// Registered by FooterLinkButton_ClickImpl rather than awaited directly, and it only
        /// returns to the main screen.
        /// </summary>
        private async Task CancelChangeSectionConfirmationCallback()
        {
            await GoMainImpl();
        }

        /// <summary>
        /// Google Pay route; the only difference from the credit route is the settlement mode
        /// passed to PaymentImpl.
        /// </summary>
        private async Task PayByGPayButton_ClickImpl()
        {
            await PaymentImpl(eSettlementInfoMode.GooglePay);
        }

        /// <summary>
        /// Credit card route, which runs 3-D Secure inside PaymentImpl before the purchase request.
        /// </summary>
        private async Task PayByCreditButton_ClickImpl()
        {
            await PaymentImpl(eSettlementInfoMode.creditCard);
        }

        /// <summary>
        /// Registered by PaymentImpl when the card is inside a local gate only.
        /// </summary>
        private async Task GetTicketGateStatusInsideLocalCallback()
        {
            await ShowInsideLocalGateWhenChangeSection.Handle(Unit.Default);
        }
        /// <summary>
        /// Registered by PaymentImpl for both insideBullet and insideBoth.
        /// </summary>
        private async Task GetTicketGateStatusInsideBulletCallback()
        {
            await ShowInsideBulletGateWhenChangeSection.Handle(Unit.Default);
        }

        /// <summary>
        /// Maps the two FeliCa flags of the first returned card to a status. For example
        /// IsInStation true and IsInBulletTrainStation false gives insideLocal; both false gives
        /// outside.
        /// </summary>
        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
            // Queries properties for the current CID only, so the first entry is taken as the
            // current card.
            var cards = await _felicaProvider.GetCardProperties(new List<string> { CurrentCardCid }, false);
            CardProperty card = cards.FirstOrDefault();
            if (card.IsInStation && card.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBoth;
            }
            else if (card.IsInStation && !card.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideLocal;
            }
            else if (!card.IsInStation && card.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBullet;
            }
            return TicketGateStatus.outside;
        }

        /// <summary>
        /// Runs every payment step in order: pass type validation, user confirmation, gate check,
        /// settlement data, purchase request, card write and completion callback. Any break inside
        /// the switch stops the flow without sending a purchase.
        /// </summary>
        private async Task PaymentImpl(eSettlementInfoMode eSettlementInfoMode)
        {
            MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.TicketFace ticketFace = null;
            MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.Contents refundContents = null;
            MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.BankAccount bankAccount = null;
            MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard credit = null;
            int convertedCommuterPassType;

            // Validation happens before any dialog, so an unconvertible pass type throws before
            // the user is asked to confirm.
            if (!PassTypeExtensions.TryParse(CommuterPassType, out convertedCommuterPassType))
            {
                throw new Exception($"Invalid value CommuterPassType:{CommuterPassType}");
            }

            int reCommuterPassType;
            // The off-peak agreement overrides the converted type; otherwise the value
            // round-tripped from CommuterPassType is sent.
            if (IsAgreementOffpeak)
            {
                reCommuterPassType = 15;
            }
            else
            {
                reCommuterPassType = convertedCommuterPassType;
            }

            // Nothing below runs unless the user confirms the shown fare.
            if (await ExecuteChangeSectionConfirmation.Handle(TicketFaceAfter.Fare.Value))
            {
                // Called on every confirmed attempt before the gate check, including attempts that
                // the gate check then stops.
                _settlementThreeDSecureService.InitCreditCardInfo();
                // The gate check runs as a background task, and its result decides whether payment
                // may continue at all.
                var ticketGateStatus = await ExecuteBackGroundTask(cancellationToken => GetTicketGateStatus(), "");
                // Only the outside status reaches the payment steps; every inside status registers
                // a gate callback and ends here.
                switch (ticketGateStatus)
                {
                    case TicketGateStatus.insideLocal:
                        await RegisterCallBack(GetTicketGateStatusInsideLocalCallback, nameof(PaymentImpl));
                        break;
                    case TicketGateStatus.insideBullet:
                    case TicketGateStatus.insideBoth:
                        await RegisterCallBack(GetTicketGateStatusInsideBulletCallback, nameof(PaymentImpl));
                        break;
                    default:
                        // Stays null for Google Pay, and for credit when 3-D Secure succeeds
                        // without a transaction ID, so the request is then sent with no credit
                        // card block.
                        credit = null;
                        if (eSettlementInfoMode == eSettlementInfoMode.creditCard)
                        {
                            // 3-D Secure is run with the new pass Fare and the current card's IDm
                            // and CID; a false result breaks out of the switch and no purchase is
                            // sent.
                            if (await ExecuteBackGroundTask(cancellationToken => ExecuteSettlementThrreDSecure(CurrentCardIdm, CurrentCardCid, null, SettlementTdsUseCase.CommuterPass, Fare.Value, BusinessTypePattern.PurchaseGoods, null, null), ""))
                            {
                                // The transaction ID is read from the shared 3-D Secure service
                                // after the settlement call, not from that call's return value.
                                var id = _settlementThreeDSecureService.TdsrTransID.Value;
                                if (id != null)
                                {
                                    credit = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard
                                    {
                                        TdsrTransID = id
                                    };
                                }
                            }
                            else
                            {
                                break;
                            }
                        }

                        // When UsePaymentToken is true this block is skipped entirely, and the
                        // purchase goes ahead with whatever the service already holds.
                        if (eSettlementInfoMode == eSettlementInfoMode.GooglePay && !UsePaymentToken)
                        {
                            var result = await GooglePaymentInteraction.Handle(TicketFaceAfter.Fare.Value.ToString());
                            if (!string.IsNullOrEmpty(result))
                            {
                                // The result is UTF-8 encoded and then Base64-encoded; for example
                                // "abc" is pushed as "YWJj".
                                _changePassSectionService.GooglePayTokenSubject.OnNext(Convert.ToBase64String(Encoding.UTF8.GetBytes(result)));
                            }
                            else
                            {
                                break;
                            }
                        }

                        // Only the first departure and arrival pair is filled in, and PassType is
                        // the code chosen above rather than the raw CommuterPassType.
                        ticketFace = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.TicketFace
                        {
                            DepartureStationName1 = PurchasePassDeparture,
                            ArrivalStationName1 = PurchasePassArrival,
                            PassType = reCommuterPassType,
                            StartDate = UsingStartDate,
                            TermOfValidity = Period,
                            Fare = Fare,
                            TransitionTreatFlag = TransitionTreatFlag,
                        };

                        // Read here and dereferenced on the next check and in the request body, so
                        // the refund info must already be loaded.
                        refundContents = RefundInfo?.Pass?.Contents;
                        bankAccount = null;
                        // The bank account is attached whenever the refund type is BankAccount,
                        // even when the amount is zero, unlike IsBankAccountRefunding; the account
                        // type is sent as its integer text.
                        if (refundContents.RefundType == eRefundType.BankAccount)
                        {
                            bankAccount = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.BankAccount
                            {
                                BankCode = DecideBankInfo?.Code,
                                BranchCode = DecideBranchInfo?.Code,
                                AccountType = SelectedAccountType?.ToString(),
                                AccountNumber = InputAccountNumber,
                                AccountLastName = InputAccountLastName,
                                AccountFirstName = InputAccountFirstName,
                            };
                        }

                        // The linkage-data flag is set for the duration of the request and card
                        // write, and cleared after both have finished.
                        await this.ExecuteBackGroundTask(async token =>
                        {
                            _isProgressingWithLinkageData = true;
                            // Sends the selected route as a one-element list and copies the type,
                            // amount and fee from the refund contents into the request's refund
                            // block.
                            var res = await _changePassSectionService.RequestPassPurchase(CurrentCardIdm, CurrentCardCid, null, ticketFace, new List<string> { SelectedRouteList.PassRouteInfo },
                                eSettlementInfoMode, new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.RefundInfoContents
                                {
                                    RefundType = refundContents.RefundType,
                                    RefundAmount = refundContents.RefundAmount,
                                    RefundFee = refundContents.RefundFee
                                }, bankAccount, creditCard: credit);
                            // The response may list several cards; only the one whose CID matches
                            // the current card is used, and a missing match throws so the card is
                            // never written.
                            var card = res.CardList?.FirstOrDefault(card => card.Cid == CurrentCardCid);
                            if (card == null)
                            {
                                Logger.Debug("Card not found in response");
                                throw new InvalidOperationException("Card not found in response");
                            }
                            // The linkage data is written to the card first, and only then is the
                            // server-side result checked using the card's BusinessID.
                            await _changePassSectionService.CardAccessAsync(CurrentCardCid, card?.LinkageData);
                            await _changePassSectionService.CheckSSSResultProcessAsync(CurrentCardIdm, CurrentCardCid, card.BusinessID);
                            _isProgressingWithLinkageData = false;
                        }, "");

                        // Reached only after the background task completes; the callback then
                        // shows the completion dialogs and navigates on.
                        await this.RegisterCallBack(PassPurchaseCallback, nameof(PaymentImpl));
                        break;
                }
            }
        }

        /// <summary>
        /// Converts each full-width kana name to half-width and joins them with a single space, so
        /// the result always contains that space.
        /// </summary>
        private string GetFullNameHalfJagapnese(string lastNameKana, string firstNameKana)
        {
            var HalfLastNameKana = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(lastNameKana);
            var HalfFirstNameKana = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(firstNameKana);
            return HalfLastNameKana + " " + HalfFirstNameKana;
        }

        /// <summary>
        /// Shows the completion dialogs first. Confirming the wallet-app launch then goes to the
        /// splash screen, and declining returns to the main screen.
        /// </summary>
        private async Task PassPurchaseCallback()
        {
            await ShowCompleteDialogs.Handle(Unit.Default);
            if (await LaunchWalletAppConfirmation.Handle(Unit.Default))
            {
                await GoSplash();
            }
            else
            {
                await GoMainImpl();
            }
        }
    }
}
