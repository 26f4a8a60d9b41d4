/*
 * Turns the commuter pass refund state held by the refund service and the app state into read-only
 * display properties for a confirmation screen, and runs the screen's two footer commands. Each
 * derived property is an ObservableAsPropertyHelper built in the constructor from a service
 * observable and tied to _disposeBag. The main button asks for confirmation, reads the card's gate
 * status through the FeliCa provider, and stops with a gate dialog if the card is inside a gate.
 * Otherwise it builds a refund request from Contents and the bank inputs, sends it with Cid and
 * IDm, and then registers a success or failure callback. The link button asks whether to clear
 * and, if confirmed, returns to the main screen.
 */
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Enum;
using Suica.Model.RefundCommuterPass;
using Suica.Model.SearchBank;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// Every subscription created in the constructor is added to _disposeBag, so all of them end
    /// when that bag is disposed.
    /// </summary>
    public class ConfirmRefundCommuterPassViewModel : SuicaBaseViewModel
    {
        public ConfirmRefundCommuterPassViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IRefundCommuterPassService refundCommuterPassService,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            IFelicaProvider felicaProvider,
            ITextResourceProvider textResourceProvider
        )
            : base(backgroundTaskService, appStateService)
        {
            _refundCommuterPassService = refundCommuterPassService;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _felicaProvider = felicaProvider;
            _textResourceProvider = textResourceProvider;

            // Cid and IDm mirror the current card from app state; Cid selects the card for the
            // gate status lookup, and both identify the card in the refund request.
            _cid = _appStateService
                .CurrentSuicaCardCidSubject.ToProperty(this, v => v.Cid)
                .DisposeWith(_disposeBag);

            _idm = _appStateService
                .CurrentSuicaCardIdmSubject.ToProperty(this, v => v.IDm)
                .DisposeWith(_disposeBag);

            // Contents is null when RefundInfo, its Pass or the Contents itself is null; the main
            // button reads refund amount, fee and type from it and stops if it is null.
            _contents = this.RefundInfo
                .Select(ri => ri?.Pass?.Contents)
                .ToProperty(this, v => v.Contents)
                .DisposeWith(_disposeBag);

            // The four input values and the two selected bank records are mirrored straight from
            // the service, and the main button copies them into the bank account part of the
            // request.
            _inputAccountFirstName = this
                ._refundCommuterPassService.InputAccountFirstName.ToProperty(
                    this,
                    vm => vm.InputAccountFirstName
                )
                .DisposeWith(_disposeBag);

            _inputAccountLastName = this
                ._refundCommuterPassService.InputAccountLastName.ToProperty(
                    this,
                    vm => vm.InputAccountLastName
                )
                .DisposeWith(_disposeBag);

            _inputBankAccountNumber = this
                ._refundCommuterPassService.InputAccountNumber.ToProperty(
                    this,
                    vm => vm.InputBankAccountNumber
                )
                .DisposeWith(_disposeBag);

            _selectedAccountType = this
                ._refundCommuterPassService.SelectedAccountType.ToProperty(
                    this,
                    vm => vm.SelectedAccountType
                )
                .DisposeWith(_disposeBag);

            _selectedBankInfo = this
                ._refundCommuterPassService.DecideBankInfo.ToProperty(
                    this,
                    vm => vm.SelectedBankInfo
                )
                .DisposeWith(_disposeBag);

            _selectedBranchInfo = this
                ._refundCommuterPassService.DecideBranchInfo.ToProperty(
                    this,
                    vm => vm.SelectedBranchInfo
                )
                .DisposeWith(_disposeBag);

            // CombineLatest emits only after both the bank and the branch streams have emitted
            // once, and a null name concatenates as empty text, so a null bank with branch "X"
            // gives " X".
            _displayBankNameInfo = this
                ._refundCommuterPassService.DecideBankInfo.Select(bi => bi?.Name)
                .CombineLatest(
                    this._refundCommuterPassService.DecideBranchInfo.Select(bi => bi?.Name),
                    (x, y) => x + " " + y
                )
                .ToProperty(this, vm => vm.DisplayBankNameInfo)
                .DisposeWith(_disposeBag);

            // The owner name is the last name, followed by a space and the first name only when
            // the first name is non-empty; for example, "A" with an empty first name gives "A",
            // and a null account gives null.
            _displayBankOwnerName = this
                ._refundCommuterPassService.DisplayBankAccountInfo.Select(account =>
                {
                    if (!string.IsNullOrEmpty(account?.AccountFirstName))
                    {
                        return account?.AccountLastName + " " + account?.AccountFirstName;
                    }
                    return account?.AccountLastName;
                })
                .ToProperty(this, vm => vm.DisplayBankOwnerName)
                .DisposeWith(_disposeBag);

            // Converts the account type to its display text and joins it to the account number
            // with a space; as with the bank name, nothing appears until both streams have
            // emitted.
            _displayBankAccountInfo = this
                ._refundCommuterPassService.SelectedAccountType.Select(type =>
                    ValueConverters.BankAccountTypeConverter(type)
                )
                .CombineLatest(
                    this._refundCommuterPassService.InputAccountNumber,
                    (type, number) => type + " " + number
                )
                .ToProperty(this, vm => vm.DisplayBankAccountInfo)
                .DisposeWith(_disposeBag);

            _ticketFace = _refundCommuterPassService
                .RefundPassInfoTicketFace.ToProperty(this, vm => vm.TicketFace)
                .DisposeWith(_disposeBag);

            // Converts both kana name parts from full-width to half-width and joins them last name
            // first; a null ticket face yields an empty string rather than null.
            _name = this
                ._refundCommuterPassService.RefundPassInfoTicketFace.Select(face =>
                {
                    if (face == null)
                    {
                        return "";
                    }
                    var lastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(
                        face.LastNameKana
                    );
                    var firstName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(
                        face.FirstNameKana
                    );
                    return lastName + " " + firstName;
                })
                .ToProperty(this, vm => vm.Name)
                .DisposeWith(_disposeBag);

            this._refundInfo = this
                ._refundCommuterPassService.RefundInfo.ToProperty(this, x => x.RefundData)
                .DisposeWith(_disposeBag);

            // "#,0" groups thousands with the current culture's separator, so 12345 becomes
            // "12,345円" where commas are used; if any link in the chain is null, the result is
            // just "円".
            this._RefundPassFare = this
                ._refundCommuterPassService.RefundInfo.Select(info =>
                    info?.Pass?.Contents?.RefundPassFare?.ToString("#,0") + "円"
                )
                .ToProperty(this, vm => vm.RefundPassFare)
                .DisposeWith(_disposeBag);

            this._RefundFee = this
                ._refundCommuterPassService.RefundInfo.Select(info =>
                    info?.Pass?.Contents?.RefundFee?.ToString("#,0") + "円"
                )
                .ToProperty(this, vm => vm.RefundFee)
                .DisposeWith(_disposeBag);

            // Unlike fare and fee, the amount has no yen suffix and falls back to an empty string
            // when any part of the chain is null.
            this._RefundAmount = this
                ._refundCommuterPassService.RefundInfo.Select(info =>
                    info?.Pass?.Contents?.RefundAmount?.ToString("#,0") ?? ""
                )
                .ToProperty(this, vm => vm.RefundAmount)
                .DisposeWith(_disposeBag);

            // A null amount makes the lifted comparison false, so the bank section shows only for
            // a bank refund with an amount above zero.
            this._ClBankAccount_Visibility = this
                ._refundCommuterPassService.RefundInfo.Select(f =>
                    f?.Pass?.Contents?.RefundType == eRefundType.BankAccount
                    && f?.Pass?.Contents?.RefundAmount > 0
                )
                .ToProperty(this, vm => vm.ClBankAccount_Visibility)
                .DisposeWith(_disposeBag);

            this._ClCreditCardAccount_Visibility = this
                ._refundCommuterPassService.RefundInfo.Select(f =>
                    f?.Pass?.Contents?.RefundType == eRefundType.CreditCard
                    && f?.Pass?.Contents?.RefundAmount > 0
                )
                .ToProperty(this, vm => vm.ClCreditCardAccount_Visibility)
                .DisposeWith(_disposeBag);

            // For a credit card refund, a masked prefix is shown in front of CardNumber; otherwise
            // the refund name's display text is used. A null CreditCard short-circuits the whole
            // chain to an empty string.
            this._AccountRefundingToCreditCardNumber_Text = this
                ._refundCommuterPassService.RefundInfo.Select(rcc =>
                    rcc?.Pass?.CreditCard?.RefundName == eRefundName.CreditCard
                        ? " ************ " + rcc?.Pass?.CreditCard?.CardNumber
                        : rcc?.Pass?.CreditCard?.RefundName.GetRefundDisplayName() ?? ""
                )
                .ToProperty(this, vm => vm.AccountRefundingToCreditCardNumber_Text)
                .DisposeWith(_disposeBag);

            this._creditCardType = this._refundCommuterPassService.RefundInfo
                .Select(rcc => rcc?.Pass?.CreditCard?.CardType)
                .ToProperty(this, vm => vm.CreditCardType)
                .DisposeWith(_disposeBag);

            // The card type is shown only when the refund goes to a credit card, which matches the
            // masked-number branch above.
            this._creditCardType_Visibility = this
                ._refundCommuterPassService.RefundInfo.Select(f =>
                    f?.Pass?.CreditCard?.RefundName == eRefundName.CreditCard
                )
                .ToProperty(this, vm => vm.CreditCardType_Visibility)
                .DisposeWith(_disposeBag);

            // Both commands wrap async handlers; their dialogs are raised through the Interaction
            // properties below.
            Cmd_Footer_LinkButtonClick = CreateMSAsyncCommand(
                Footer_LinkButtonClick,
                null,
                null,
                true,
                true
            );

            Cmd_Footer_MainButtonClick = CreateMSAsyncCommand(
                Footer_MainButtonClick,
                null,
                null,
                true,
                true
            );

            // RefundData comes from _refundInfo, so this must run after that helper is created;
            // the text is computed once here and is not recomputed when RefundInfo emits later.
            if (RefundData?.Pass?.LastDate.HasValue == true)
            {
                LastUsageDateText = _textResourceProvider.GetTextResourceById(
                    "ADSC-0604-01",
                    "endDate",
                    RefundData.Pass.LastDate.Value.Year,
                    RefundData.Pass.LastDate.Value.Month,
                    RefundData.Pass.LastDate.Value.Day
                );
            }
            else
            {
                LastUsageDateText = "";
            }
        }

        #region IViewModel Members

        public ReactiveCommand<Unit, Unit> Cmd_Footer_LinkButtonClick { get; private set; }
        /// <summary>
        /// Each Handle call waits for a handler that the view registers; ReactiveUI throws
        /// UnhandledInteractionException if none is registered. The bool answer from the clear
        /// dialog decides whether to go to the main screen.
        /// </summary>
        public Interaction<Unit, bool> ShowClearDialog { get; } = new Interaction<Unit, bool>();

        public ReactiveCommand<Unit, Unit> Cmd_Footer_MainButtonClick { get; private set; }
        /// <summary>
        /// A false answer from this dialog cancels the refund before the card is read.
        /// </summary>
        public Interaction<Unit, bool> ShowRefundConfirmDialog { get; } =
            new Interaction<Unit, bool>();

        /// <summary>
        /// The error and success dialogs are raised from the refund result callbacks, and the two
        /// gate dialogs are raised when the card is found inside a local or bullet train gate.
        /// </summary>
        public Interaction<Unit, Unit> ShowErrorDialog { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowSucceededDialog { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefund = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefund =
            new Interaction<Unit, Unit>();

        readonly ObservableAsPropertyHelper<GetSuicaCardInfoResponse.CommuterPassInfoTicketFace?> _ticketFace;
        public GetSuicaCardInfoResponse.CommuterPassInfoTicketFace? TicketFace =>
            _ticketFace.Value;

        readonly ObservableAsPropertyHelper<string> _RefundPassFare;
        public string RefundPassFare => _RefundPassFare.Value;

        readonly ObservableAsPropertyHelper<string> _RefundFee;
        public string RefundFee => _RefundFee.Value;

        readonly ObservableAsPropertyHelper<string> _RefundAmount;
        public string RefundAmount => _RefundAmount.Value;

        readonly ObservableAsPropertyHelper<bool> _ClBankAccount_Visibility;
        public bool ClBankAccount_Visibility => _ClBankAccount_Visibility.Value;

        readonly ObservableAsPropertyHelper<bool> _ClCreditCardAccount_Visibility;
        public bool ClCreditCardAccount_Visibility => _ClCreditCardAccount_Visibility.Value;

        readonly ObservableAsPropertyHelper<eCreditCardType?> _creditCardType;
        public eCreditCardType? CreditCardType => _creditCardType.Value;

        readonly ObservableAsPropertyHelper<bool> _creditCardType_Visibility;
        public bool CreditCardType_Visibility => _creditCardType_Visibility.Value;

        readonly ObservableAsPropertyHelper<string> _AccountRefundingToCreditCardNumber_Text;
        public string AccountRefundingToCreditCardNumber_Text => _AccountRefundingToCreditCardNumber_Text.Value;

        /// <summary>
        /// default! only silences the nullable warning; the constructor assigns this field in both
        /// branches.
        /// </summary>
        private string _lastUsageDateText = default!;
        public string LastUsageDateText
        {
            get => _lastUsageDateText;
            set => this.RaiseAndSetIfChanged(ref _lastUsageDateText, value);
        }


        #endregion

        #region ITelegramStateModel members

        readonly ObservableAsPropertyHelper<string> _cid;
        public string Cid => _cid.Value;

        readonly ObservableAsPropertyHelper<string> _idm;
        public string IDm => _idm.Value;

        /// <summary>
        /// These pass straight through to the service's observables without caching, so each
        /// subscriber subscribes to the service directly.
        /// </summary>
        public IObservable<GetPurchaseRefundPassInfoResponse.RefundInfo?> RefundInfo =>
            _refundCommuterPassService.RefundInfo;

        public IObservable<GetSuicaCardInfoResponse.CommuterPassInfoTicketFace?> RefundPassInfo =>
            _refundCommuterPassService.RefundPassInfoTicketFace;

        public IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard?> RefundCreditCard =>
            _refundCommuterPassService.RefundCreditCard;

        public IObservable<TicketExpiryState?> PassExpiryState =>
            _refundCommuterPassService.PassExpiryState;

        readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.Contents?> _contents;
        public GetPurchaseRefundPassInfoResponse.Contents? Contents => _contents.Value;

        readonly ObservableAsPropertyHelper<string> _displayBankNameInfo;
        public string DisplayBankNameInfo => _displayBankNameInfo.Value;

        readonly ObservableAsPropertyHelper<string> _displayBankAccountInfo;
        public string DisplayBankAccountInfo => _displayBankAccountInfo.Value;

        readonly ObservableAsPropertyHelper<string> _displayBankOwnerName;
        public string DisplayBankOwnerName => _displayBankOwnerName.Value;

        readonly ObservableAsPropertyHelper<string> _inputAccountFirstName;
        public string InputAccountFirstName => _inputAccountFirstName.Value;

        readonly ObservableAsPropertyHelper<string> _inputAccountLastName;
        public string InputAccountLastName => _inputAccountLastName.Value;

        readonly ObservableAsPropertyHelper<BankInfo?> _selectedBankInfo;
        public BankInfo? SelectedBankInfo => _selectedBankInfo.Value;

        readonly ObservableAsPropertyHelper<string> _inputBankAccountNumber;
        public string InputBankAccountNumber => _inputBankAccountNumber.Value;

        readonly ObservableAsPropertyHelper<BankInfo?> _selectedBranchInfo;
        public BankInfo? SelectedBranchInfo => _selectedBranchInfo.Value;

        readonly ObservableAsPropertyHelper<int?> _selectedAccountType;
        public int? SelectedAccountType => _selectedAccountType.Value;

        readonly ObservableAsPropertyHelper<string> _name;
        public string Name => _name.Value;

        readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo?> _refundInfo;
        public GetPurchaseRefundPassInfoResponse.RefundInfo? RefundData => _refundInfo.Value;

        /// <summary>
        /// Assigned once in the constructor and used by the projections and command handlers for
        /// the life of the view model.
        /// </summary>
        private readonly IRefundCommuterPassService _refundCommuterPassService;
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        private readonly IFelicaProvider _felicaProvider;
        private readonly ITextResourceProvider _textResourceProvider;

        #endregion

        #region ExecuteFelicaCommand

        /// <summary>
        /// Reads card properties for the current Cid only and maps its two flags to a single
        /// status; for example, in-station true with bullet-train false gives insideLocal, and both
        /// false gives outside.
        /// </summary>
        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
            var unit = (await _felicaProvider.GetCardProperties(new List<string> { Cid }, false))
                .FirstOrDefault();
            if (unit.IsInStation && unit.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBoth;
            }

            if (unit.IsInStation && !unit.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideLocal;
            }

            if (!unit.IsInStation && unit.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBullet;
            }

            return TicketGateStatus.outside;
        }

        /// <summary>
        /// Returns to the main screen only when the clear dialog answers true; any other answer
        /// leaves the screen as it is.
        /// </summary>
        private async Task<Unit> Footer_LinkButtonClick()
        {
            var result = await ShowClearDialog.Handle(Unit.Default);
            if (result == true)
            {
                await GoMainImpl();
            }
            return Unit.Default;
        }

        /// <summary>
        /// The order matters: confirm, then check the gate status, then validate Contents, then
        /// send the request. Each check can end the flow before the card's pass is refunded.
        /// </summary>
        private async Task Footer_MainButtonClick()
        {
            var result = await ShowRefundConfirmDialog.Handle(Unit.Default);
            if (result == false)
            {
                return;
            }

            // The card is read inside a background task; the cancellation token it supplies is not
            // passed on to the card read.
            var ticketStatus = await ExecuteBackGroundTask(
                async (cancellationToken) =>
                {
                    return await GetTicketGateStatus();
                }
            );

            // A card inside either kind of gate stops the refund here; insideBoth is treated like
            // insideBullet, so it shows the bullet train gate dialog.
            switch (ticketStatus)
            {
                case TicketGateStatus.insideLocal:
                    await this.RegisterCallBack(GetTicketGateStatusInsideLocalCallback);
                    return;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await this.RegisterCallBack(GetTicketGateStatusInsideBulletCallback);
                    return;
                default:
                    break;
            }

            // Reaching this point with no Contents ends the flow after a debug log and shows no
            // dialog.
            if (Contents == null)
            {
                Logger.Debug("Required value " + nameof(Contents) + " is null");
                return;
            }

            var refundInfo = new RequestPassRefundRequest.RefundInfoContents()
            {
                RefundAmount = Contents.RefundAmount,
                RefundFee = Contents.RefundFee,
                RefundType = Contents.RefundType,
            };

            // Bank details are sent only for a bank refund with a positive amount; for a credit
            // card refund or a zero amount, bankAccount stays null.
            RequestPassRefundRequest.BankAccount? bankAccount = null;
            if (
                refundInfo.RefundAmount > 0
                && Contents.RefundType == eRefundType.BankAccount
            )
            {
                bankAccount = new RequestPassRefundRequest.BankAccount()
                {
                    AccountFirstName = InputAccountFirstName,
                    AccountLastName = InputAccountLastName,
                    AccountNumber = InputBankAccountNumber,
                    AccountType = SelectedAccountType != null
                        ? ((int)SelectedAccountType).ToString()
                        : null,
                    BankCode = SelectedBankInfo?.Code,
                    BranchCode = SelectedBranchInfo?.Code
                };
            }

            // _isProgressingWithLinkageData is true while the refund request is in flight and is
            // set back to false once it returns.
            var result_ = await ExecuteBackGroundTask(
                async token =>
                {
                    _isProgressingWithLinkageData = true;
                    var result = await this._refundCommuterPassService.RequestPassRefundAsync(
                        IDm,
                        Cid,
                        refundInfo,
                        bankAccount
                    );
                    _isProgressingWithLinkageData = false;
                    return result;
                }
            );

            // The outcome is not handled inline; it is passed to RegisterCallBack as a success or
            // failure callback.
            if (result_.IsSuccessCode())
            {
                await RegisterCallBack(PassRefundCompletedCallback);
            }
            else
            {
                await RegisterCallBack(PassRefundFailuredCallback);
            }
        }

        private async Task GetTicketGateStatusInsideLocalCallback()
        {
            await ShowInsideLocalGateWhenRefund.Handle(Unit.Default);
        }

        private async Task GetTicketGateStatusInsideBulletCallback()
        {
            await ShowInsideBulletGateWhenRefund.Handle(Unit.Default);
        }

        /// <summary>
        /// After the success dialog is dismissed, the screen returns to the main screen.
        /// </summary>
        private async Task PassRefundCompletedCallback()
        {
            await ShowSucceededDialog.Handle(Unit.Default);
            await GoMainImpl();
        }

        /// <summary>
        /// On failure, only the error dialog is shown and the screen stays open, so the user can
        /// try again.
        /// </summary>
        private async Task PassRefundFailuredCallback()
        {
            await ShowErrorDialog.Handle(Unit.Default);
        }

        #endregion

        #region utilities
        /// <summary>
        /// Uses the same rule as the Name projection: a null face gives an empty string, and
        /// otherwise the half-width kana names are joined last name first with one space.
        /// </summary>
        private string GetName(GetSuicaCardInfoResponse.CommuterPassInfoTicketFace? face)
        {
            if (face == null)
            {
                return "";
            }

            var lastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(
                face.LastNameKana
            );

            var firstName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(
                face.FirstNameKana
            );

            return lastName + " " + firstName;
        }

        #endregion
    }
}
