/*
 * Builds the display strings for a refund confirmation screen from application state and the
 * refund manager, and then carries out the refund. The current balance comes from the card
 * property whose Cid matches the current card, formatted with "#,0". For example, 12345 becomes
 * "12,345", and a missing card or balance becomes "0". Bank name and bank number each merge two
 * streams with CombineLatest, so neither has a value until both of its sources have emitted. The
 * main button confirms, registers a bank-account repayment, shows a completion dialog and returns
 * to main. The link button asks whether to cancel and returns to main only on yes.
 */
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NASRRI;
using Newtonsoft.Json;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.SFRefund;
using Suica.Model.SearchBank;
using Suica.Model.Services;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

using Util = Suica.Debug.Utility.Logger;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;

#nullable disable
namespace Suica.ViewModel;

/// <summary>
/// Refund confirmation screen: shows the current balance, the refund amount and the target bank
/// account, then registers a bank-account repayment.
/// </summary>
public class SfRefundConfirmViewModel : SuicaBaseViewModel
{
    #region Private members
    /// <summary>
    /// Supplies repay info, bank and branch, account type and number, and account holder streams,
    /// and performs the repayment request.
    /// </summary>
    private ISFRefundManager _sFRefundManager;
    public ReactiveCommand<Unit, Unit> MainButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> LinkButton_Click { get; private set; }
    
    private ObservableAsPropertyHelper<string> _currentAmount;
    private ObservableAsPropertyHelper<string> _refundAmount;
    private ObservableAsPropertyHelper<string> _bankName;
    private ObservableAsPropertyHelper<string> _bankNumber;
    private ObservableAsPropertyHelper<string> _bankAccountName;
    public string CurrentAmount => _currentAmount.Value;
    public string RefundAmount => _refundAmount.Value;
    public string BankName => _bankName.Value;
    public string BankNumber => _bankNumber.Value;
    public string BankAccountName => _bankAccountName.Value;

    public Interaction<Unit, bool> ShowConfirmDialogWithResultInteraction { get; } = new();
    public Interaction<Unit, bool> CancelRefundDialogInteraction { get; } = new();
    public Interaction<Unit, Unit> ShowCompleteDialogInteraction { get; } = new();
    #endregion

    public SfRefundConfirmViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ISFRefundManager sFRefundManager) : base(backgroundTaskService, appStateService)
    {
        _sFRefundManager = sFRefundManager;
        MainButton_Click = CreateMSAsyncCommand(MainButton_ClickImpl);
        LinkButton_Click = CreateMSAsyncCommand(LinkButton_ClickImpl);
        
        // A null match gives null ?? decimal.Zero, so an unknown Cid displays "0" instead of
        // failing.
        _currentAmount = _appStateService.CurrentSuicaCardCidSubject
            .Select(currentCid => _appStateService.SuicaPassProperties.FirstOrDefault(prop => prop.Cid == currentCid))
            .Select(currentSuica => currentSuica?.TransitBalance ?? decimal.Zero)
            .Select(currentAmmount => currentAmmount.ToString("#,0"))
            .ToProperty(this, x => x.CurrentAmount)
            .DisposeWith(_disposeBag);
        
        // Null infos are dropped before formatting; any emitted info must carry a RefundAmount
        // because .Value is read unchecked, e.g. 3000 shows as "3,000".
        _refundAmount = _sFRefundManager.SfRepayInfo
            .Where(i => i != null)
            .Select(i => i.RefundAmount!.Value.ToString("#,0"))
            .ToProperty(this, x => x.RefundAmount)
            .DisposeWith(_disposeBag);
        
        // A null bank or branch adds an empty string through the ?. concatenation, so bank "A"
        // with no branch gives "A ".
        _bankName = _sFRefundManager.DecideBankInfo
            .CombineLatest(_sFRefundManager.DecideBranchInfo,
                (bank, branch) => bank?.Name + " " + branch?.Name)
            .SubscribeOn(RxApp.MainThreadScheduler)
            .ObserveOn(RxApp.MainThreadScheduler)
            .ToProperty(this, x => x.BankName)
            .DisposeWith(_disposeBag);
        
        // The account type is turned into display text by the converter and joined to the entered
        // number with one space.
        _bankNumber = _sFRefundManager.SelectedAccountType
            .CombineLatest(_sFRefundManager.InputAccountNumber,
                (type, number) => ValueConverters.BankAccountTypeConverter(type) + " " + number)
            .SubscribeOn(RxApp.MainThreadScheduler)
            .ObserveOn(RxApp.MainThreadScheduler)
            .ToProperty(this, x => x.BankNumber)
            .DisposeWith(_disposeBag);
        _bankAccountName = _sFRefundManager.DisplayBankAccountInfo
            .Select(account =>
            {
                // With a first name this gives "Last First"; with a null or empty first name only
                // the last name, and a null account gives null.
                return !String.IsNullOrEmpty(account?.AccountFirstName)
                    ? account?.AccountLastName + " " + account?.AccountFirstName
                    : account?.AccountLastName;
            })
            .ToProperty(this, vm => vm.BankAccountName)
            .DisposeWith(_disposeBag);
    }

    #region MainButton_ClickImpl
    private async Task MainButton_ClickImpl()
    {
        var result = await ShowConfirmDialogWithResultInteraction.Handle(Unit.Default);
        // Declining the confirmation sends no request at all.
        if (!result)
        {
            return;
        }

        bool success = await RefundCommandImpl();
        // A failed request returns silently here, so the completion dialog and navigation only
        // follow success.
        if (!success)
        {
            return;
        }
        // success, go main
        await ShowCompleteDialogInteraction.Handle(Unit.Default);
        await GoMainImpl();
    }

    private async Task<bool> RefundCommandImpl()
    {
        // Captured by the lambda and written inside the background task; it stays false unless the
        // request completes and returns true.
        bool isSuccess = false;
        await ExecuteBackGroundTask(
            async (cancellationToken) =>
            {
                // The repayment type is bank account, matching the bank details shown on this
                // screen.
                isSuccess = await _sFRefundManager.RequestRepayRegisterObservable(RequestRepayRegistRequest.eRepaymentType.bankAccount);
                if (!isSuccess)
                {
                    Util.Debug("Error on RequestRepayRegisterObservable.");
                }
			},
            String.Empty);
        return isSuccess;
    }
    #endregion

    #region LinkButton_ClickImpl

    private async Task LinkButton_ClickImpl()
    {
        var result = await CancelRefundDialogInteraction.Handle(Unit.Default);
        // Only a true answer to the cancel dialog leaves for main; false keeps the user here.
        if (result) await GoMainImpl();
    }

    #endregion
}
