/*
 * Drives the event-ticket refund confirmation screen. It turns the refund info and bank-account
 * entries exposed as streams by the event ticket service into display strings and visibility
 * flags. Nearly every displayed value is an ObservableAsPropertyHelper built in the constructor
 * and disposed through _disposeBag. The refund button asks for confirmation, then reads the card's
 * gate state through the FeliCa provider. If the card is inside a gate it shows a notice and
 * stops; otherwise it sends the refund on a background task and registers a success or failure
 * callback. The link button offers to leave the flow for the main screen.
 */
namespace Suica.ViewModel;

using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.EventTicket;
using Suica.Model.SearchBank;
using Suica.Model.Services;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

/// <summary>
/// イベントのチケット払い戻し・払い戻し確認画面
/// </summary>
public class EventTicketConfirmRefundEventTicketViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// Holds the refund info stream and the bank-account input streams this screen reads, and sends
    /// the refund request itself.
    /// </summary>
    readonly IEventTicketService _eventTicketService;
    readonly IFelicaProvider _felicaProvider;
    
    #region バインディングプロパティ
    public ReactiveCommand<Unit, Unit> Cmd_Footer_LinkButtonClick { get; private set; }
    /// <summary>
    /// The view answers true to abandon the refund, which sends the user to the main screen in
    /// Footer_LinkButtonClick.
    /// </summary>
    public Interaction<Unit, bool> ShowClearDialog { get; } = new();

    public ReactiveCommand<Unit, Unit> Cmd_Footer_MainButtonClick { get; private set; }
    /// <summary>
    /// A false answer ends Footer_MainButtonClick before any card read or API call.
    /// </summary>
    public Interaction<Unit, bool> ShowRefundConfirmDialog { get; } = new();
    public Interaction<Unit, Unit> ShowErrorDialog { get; } = new();
    /// <summary>
    /// Raised in place of the refund when the card is inside a local ticket gate.
    /// </summary>
    public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefund = new();
    /// <summary>
    /// Raised in place of the refund when the card is inside a bullet-train gate, including when it
    /// is inside both kinds.
    /// </summary>
    public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefund = new();
    public Interaction<Unit, Unit> ShowSucceededDialog { get; } = new();

    readonly ObservableAsPropertyHelper<string> _cid;
    public string Cid => _cid.Value;

    readonly ObservableAsPropertyHelper<string> _idm;
    public string IDm => _idm.Value;
    
    /// <summary>
    /// Passes the service stream through unchanged; RefundData holds its latest value, so both
    /// reflect the same source.
    /// </summary>
    public IObservable<GetEventRefundInfoResponse.RefundInfo> RefundInfo => _eventTicketService.RefundInfo;

    readonly ObservableAsPropertyHelper<GetEventRefundInfoResponse.RefundInfo> _refundInfo;
    public GetEventRefundInfoResponse.RefundInfo RefundData => _refundInfo.Value;

    readonly ObservableAsPropertyHelper<GetEventRefundInfoResponse.Contents> _contents;
    public GetEventRefundInfoResponse.Contents Contents => _contents.Value;

    readonly ObservableAsPropertyHelper<string> _startDateYear;
    public string StartDateYear => _startDateYear.Value;

    readonly ObservableAsPropertyHelper<string> _startDateMonth;
    public string StartDateMonth => _startDateMonth.Value;

    readonly ObservableAsPropertyHelper<string> _startDateDay;
    public string StartDateDay => _startDateDay.Value;

    readonly ObservableAsPropertyHelper<string> _ticketFaceAmount;
    public string TicketFaceAmount => _ticketFaceAmount.Value;

    readonly ObservableAsPropertyHelper<string> _amount;
    public string Amount => _amount.Value;

    /// <summary>
    /// Plain settable text, assigned once in the constructor from RefundData rather than bound to a
    /// stream.
    /// </summary>
    string _feeValueText;
    public string FeeValueText { get => _feeValueText; set => this.RaiseAndSetIfChanged(ref _feeValueText, value); }
    
    string _refundingAmountValueText;
    public string RefundingAmountValueText { get => _refundingAmountValueText; set => this.RaiseAndSetIfChanged(ref _refundingAmountValueText, value); }

    readonly ObservableAsPropertyHelper<eCreditCardType?> _creditCardType;
    public eCreditCardType? CreditCardType => _creditCardType.Value;
    
    readonly ObservableAsPropertyHelper<bool> _creditCardType_Visibility;
    public bool CreditCardType_Visibility => _creditCardType_Visibility.Value;
    
    readonly ObservableAsPropertyHelper<string> _AccountRefundingToCreditCardNumber_Text;
    public string AccountRefundingToCreditCardNumber_Text => _AccountRefundingToCreditCardNumber_Text.Value;
    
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

    readonly ObservableAsPropertyHelper<bool> _ClBankAccount_Visibility;
    public bool ClBankAccount_Visibility => _ClBankAccount_Visibility.Value;

    readonly ObservableAsPropertyHelper<bool> _ClCreditCardAccount_Visibility;
    public bool ClCreditCardAccount_Visibility => _ClCreditCardAccount_Visibility.Value;
    #endregion

    public EventTicketConfirmRefundEventTicketViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IFelicaProvider felicaProvider, IEventTicketService eventTicketService)  
        : base(backgroundTaskService, appStateService)
    {
        _eventTicketService = eventTicketService;
        _felicaProvider = felicaProvider;
        
        _cid = _appStateService
            .CurrentSuicaCardCidSubject.ToProperty(this, v => v.Cid)
            .DisposeWith(_disposeBag);

        _idm = _appStateService
            .CurrentSuicaCardIdmSubject.ToProperty(this, v => v.IDm)
            .DisposeWith(_disposeBag);

        // Becomes null when the refund info or its Event is null, and Footer_MainButtonClick then
        // refuses to build a request.
        _contents = RefundInfo.Select(ri => ri?.Event?.Contents)
            .ToProperty(this,  v => v.Contents)
            .DisposeWith(_disposeBag);
            
        _refundInfo = _eventTicketService.RefundInfo
            .ToProperty(this, x => x.RefundData)
            .DisposeWith(_disposeBag);

        // The start date is split into three unpadded strings, so month 3 shows as "3". A missing
        // date at any level yields null.
        _startDateYear = this.WhenAnyValue(vm => vm.RefundData, refundInfo => refundInfo?.Event?.TicketFace?.StartDate?.Year.ToString())
            .ToProperty(this, vm => vm.StartDateYear)
            .DisposeWith(_disposeBag);

        _startDateMonth = this.WhenAnyValue(vm => vm.RefundData, refundInfo => refundInfo?.Event?.TicketFace?.StartDate?.Month.ToString())
            .ToProperty(this, vm => vm.StartDateMonth)
            .DisposeWith(_disposeBag);

        _startDateDay = this.WhenAnyValue(vm => vm.RefundData, refundInfo => refundInfo?.Event?.TicketFace?.StartDate?.Day.ToString())
            .ToProperty(this, vm => vm.StartDateDay)
            .DisposeWith(_disposeBag);

        // Formatted with a thousands separator and a yen suffix, so an amount of 12000 shows as
        // "12,000円".
        _amount = this.WhenAnyValue(vm => vm.RefundData, refundInfo => refundInfo?.Event?.TicketFace)
            .Select(ticket => ticket?.Amount?.ToString("#,0円"))
            .ToProperty(this, vm => vm.Amount)
            .DisposeWith(_disposeBag);

        // Same source as Amount but unformatted, so 12000 stays "12000".
        _ticketFaceAmount = this.WhenAnyValue(vm => vm.RefundData, refundInfo => refundInfo?.Event?.TicketFace)
            .Select(ticket => ticket?.Amount?.ToString())
            .ToProperty(this, vm => vm.TicketFaceAmount)
            .DisposeWith(_disposeBag);

        // True only when the event refunds to a bank transfer account. A null refund info or Event
        // falls back to false.
        _ClBankAccount_Visibility = _eventTicketService.RefundInfo
            .Select(f => f?.Event?.TransferAccountFlg ?? false)
            .ToProperty(this, vm => vm.ClBankAccount_Visibility)
            .DisposeWith(_disposeBag);
            
        _inputAccountFirstName = _eventTicketService
            .InputAccountFirstName.ToProperty(this, vm => vm.InputAccountFirstName)
            .DisposeWith(_disposeBag);
        _inputAccountLastName = _eventTicketService
            .InputAccountLastName.ToProperty(this, vm => vm.InputAccountLastName)
            .DisposeWith(_disposeBag);
        _inputBankAccountNumber = _eventTicketService
            .InputAccountNumber.ToProperty(this, vm => vm.InputBankAccountNumber)
            .DisposeWith(_disposeBag);

        _selectedAccountType = _eventTicketService
            .SelectedAccountType.ToProperty(this, vm => vm.SelectedAccountType)
            .DisposeWith(_disposeBag);

        _selectedBankInfo = _eventTicketService
            .DecideBankInfo.ToProperty(this, vm => vm.SelectedBankInfo)
            .DisposeWith(_disposeBag);
        _selectedBranchInfo = _eventTicketService
            .DecideBranchInfo.ToProperty(this, vm => vm.SelectedBranchInfo)
            .DisposeWith(_disposeBag);
        // CombineLatest emits only after both the bank and the branch streams have produced a
        // value. A null name interpolates as empty, so a bank with no branch gives "Name " with a
        // trailing space.
        _displayBankNameInfo = 
            _eventTicketService
            .DecideBankInfo.Select(bi => bi?.Name).CombineLatest(
                _eventTicketService.DecideBranchInfo.Select(bi => bi?.Name)
              , (x, y) => $"{x} {y}")
            .ToProperty(this, vm => vm.DisplayBankNameInfo)
            .DisposeWith(_disposeBag);

        // Last name comes first. The first name is appended after a space only when present,
        // otherwise just the last name (possibly null) is shown.
        _displayBankOwnerName = _eventTicketService.DisplayBankAccountInfo
            .Select(account => {
                if (!string.IsNullOrEmpty(account?.AccountFirstName))
                    return $"{account?.AccountLastName} {account?.AccountFirstName}";
                else
                    return account?.AccountLastName;
            })
            .ToProperty(this, vm => vm.DisplayBankOwnerName)
            .DisposeWith(_disposeBag);
            
        // The numeric account type is converted to its display label and joined with the entered
        // number by a space, once both streams have emitted.
        _displayBankAccountInfo = _eventTicketService
            .SelectedAccountType
            .Select(type => ValueConverters.BankAccountTypeConverter(type))
            .CombineLatest(
                _eventTicketService
                    .InputAccountNumber
           , (type, number) => $"{type} {number}")
            .ToProperty(this, vm => vm.DisplayBankAccountInfo)
            .DisposeWith(_disposeBag);

        // Inverse of ClBankAccount_Visibility. A null flag stays null after negation and then
        // falls back to false, so both panels are hidden when refund info is missing.
        _ClCreditCardAccount_Visibility = _eventTicketService.RefundInfo
            .Select(f => (!f?.Event?.TransferAccountFlg) ?? false)
            .ToProperty(this, vm => vm.ClCreditCardAccount_Visibility)
            .DisposeWith(_disposeBag);

        // For a credit-card refund, only the card number from the response is shown, after a
        // masked prefix. Any other refund target shows its display name, or an empty string when
        // there is no card data.
        _AccountRefundingToCreditCardNumber_Text = _eventTicketService.RefundInfo
            .Select(rcc => 
                (rcc?.Event?.CreditCard?.RefundName == eRefundName.CreditCard) ?
                $" ************ {rcc?.Event?.CreditCard?.CardNumber}" :
                rcc?.Event?.CreditCard?.RefundName.GetRefundDisplayName() ?? "")
            .ToProperty(this, vm => vm.AccountRefundingToCreditCardNumber_Text)
            .DisposeWith(_disposeBag);

        _creditCardType = _eventTicketService.RefundInfo
            .Select(rcc => rcc?.Event?.CreditCard?.CardType)
            .ToProperty(this, vm => vm.CreditCardType)
            .DisposeWith(_disposeBag);
            
        // The card-type icon shows only for a credit-card refund; null refund info gives false.
        _creditCardType_Visibility = _eventTicketService.RefundInfo
            .Select(f => (f == null) ? false :
                (f.Event?.CreditCard?.RefundName == eRefundName.CreditCard))
            .ToProperty(this, vm => vm.CreditCardType_Visibility)
            .DisposeWith(_disposeBag);

        // Read once at construction. If RefundData is still null, the fee text becomes just "円"
        // because null concatenates as empty, while the refunding amount becomes "".
        FeeValueText = RefundData?.Event?.Contents?.RefundFee?.ToString("#,0") + "円";
        RefundingAmountValueText = RefundData?.Event?.Contents?.RefundAmount?.ToString("#,0") ?? "";
        
        // Both footer actions are wrapped as async commands by the base class helper.
        Cmd_Footer_LinkButtonClick = CreateMSAsyncCommand(Footer_LinkButtonClick);
        Cmd_Footer_MainButtonClick = CreateMSAsyncCommand(Footer_MainButtonClick);
    }

    /// <summary>
    /// Looks up the current card by Cid and reduces its two in-station flags to one of four gate
    /// states.
    /// </summary>
    async Task<TicketGateStatus> GetTicketGateStatus()
    {
        var cards = await _felicaProvider.GetCardProperties(new List<string>{Cid});
        var card = cards.FirstOrDefault();

        if (card.IsInStation && card.IsInBulletTrainStation) return TicketGateStatus.insideBoth;
        if (card.IsInStation && !card.IsInBulletTrainStation) return TicketGateStatus.insideLocal;
        if (!card.IsInStation && card.IsInBulletTrainStation) return TicketGateStatus.insideBullet;
        return TicketGateStatus.outside;
    }

    /// <summary>
    /// A true answer from the clear dialog leaves for the main screen; otherwise the user stays on
    /// this screen.
    /// </summary>
    async Task<Unit> Footer_LinkButtonClick()
    {
        bool cancel = await ShowClearDialog.Handle(Unit.Default);
        if (cancel)
            await GoMainImpl();
        return Unit.Default;
    }
    
    /// <summary>
    /// 「払い戻し」をタップ
    /// </summary>
    async Task Footer_MainButtonClick()
    {
        var refundConfirm = await ShowRefundConfirmDialog.Handle(Unit.Default);
        if (!refundConfirm)
            return;

        // The card read runs through the base class background task helper rather than directly on
        // the command.
        var gateStatus = await ExecuteBackGroundTask(async cancellationToken => await GetTicketGateStatus());

        // Inside a local gate, or inside a bullet-train gate (alone or with local), the refund is
        // blocked and only a notice is shown. The outside state falls through to the refund.
        switch (gateStatus)
        {
            case TicketGateStatus.insideLocal:
                await RegisterCallBack(GetTicketGateStatusInsideLocalCallback);
                return;

            case TicketGateStatus.insideBoth:
            case TicketGateStatus.insideBullet:
                await RegisterCallBack(GetTicketGateStatusInsideBulletCallback);
                return;
        }

        // The request amounts come from Contents, so the refund cannot be built without it.
        if (Contents == null)
        {
            Logger.Debug("Required value Contents is null");
            return;
        }

        // The refund type follows the same TransferAccountFlg that chooses which account panel is
        // visible.
        var refundInfo = new RequestEventRefundRequest.RefundInfoContents
        {
            RefundAmount = Contents.RefundAmount,
            RefundFee = Contents.RefundFee,
            RefundType = RefundData.Event.TransferAccountFlg ? eRefundType.BankAccount : eRefundType.CreditCard
        };

        // Stays null for credit-card refunds. For bank refunds, the account type number is sent as
        // its string form, e.g. 1 becomes "1".
        RequestEventRefundRequest.BankAccount? bankAccount = null;
        if (RefundData.Event.TransferAccountFlg) {
            bankAccount = new RequestEventRefundRequest.BankAccount
                {
                    AccountFirstName = InputAccountFirstName,
                    AccountLastName = InputAccountLastName,
                    AccountNumber = InputBankAccountNumber,
                    AccountType = SelectedAccountType?.ToString(),
                    BankCode = SelectedBankInfo?.Code,
                    BranchCode = SelectedBranchInfo?.Code
            };}

        // Sets _isProgressingWithLinkageData only for the duration of the service call.
        async Task<BusinessResultCode> ExecuteRefundAPI(IEventTicketService service, string idm, RequestEventRefundRequest.RefundInfoContents refundInfo, RequestEventRefundRequest.BankAccount? bankAccount, string cid, CancellationToken token)
        {
            _isProgressingWithLinkageData = true;
            var result = await service.RequestEventRefundAsync(idm, cid, refundInfo, bankAccount);
            _isProgressingWithLinkageData = false;
            return result;
        }

        // The returned business code decides which result callback is registered.
        var resultCode = await ExecuteBackGroundTask(async cancellationToken => await ExecuteRefundAPI(_eventTicketService, IDm, refundInfo, bankAccount, Cid, cancellationToken));

        // Success and failure are both reported through callbacks passed to RegisterCallBack
        // rather than shown inline.
        if (BusinessResultCodeConstants.IsSuccessCode(resultCode))
        {
            await RegisterCallBack(PassRefundCompletedCallback);
        }
        else {
            await RegisterCallBack(PassRefundFailuredCallback);
        }
    }
    
    /// <summary>
    /// Shows the local-gate notice; the refund has not been requested.
    /// </summary>
    async Task GetTicketGateStatusInsideLocalCallback()
    {
        await ShowInsideLocalGateWhenRefund.Handle(Unit.Default);
    }

    /// <summary>
    /// Shows the bullet-gate notice; the refund has not been requested.
    /// </summary>
    async Task GetTicketGateStatusInsideBulletCallback()
    {
        await ShowInsideBulletGateWhenRefund.Handle(Unit.Default);
    }

    /// <summary>
    /// The success dialog must be dismissed before navigating to the main screen.
    /// </summary>
    async Task PassRefundCompletedCallback()
    {
        await ShowSucceededDialog.Handle(Unit.Default);
        await GoMainImpl();
    }

    /// <summary>
    /// Shows the error dialog and leaves the user on this screen so the refund can be tried again.
    /// </summary>
    async Task PassRefundFailuredCallback()
    {
        await ShowErrorDialog.Handle(Unit.Default);
    }

}
