/*
 * Handles the bank-account step when a commuter pass is refunded. It mirrors the pass IDm and Cid
 * from the refund service into properties. On an account check it validates the input, checks the
 * account with business type 02, asks the service for refund information using the entered bank
 * and branch codes, then opens the refund confirmation screen.
 */
using MobileSuicaNGAPI.Client;
using ReactiveUI;
using Suica.Model.RefundCommuterPass;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel.ADSC_10;

public class InputBankAccountInfoWhenRefundCommuterPassViewModel : InputBankAccountInfoViewModelBase
{
    private readonly IRefundCommuterPassService _refundCommuterPassService;

    private readonly ObservableAsPropertyHelper<string> _refundPassIDm;
    private readonly ObservableAsPropertyHelper<string> _refundPassCid;

    public InputBankAccountInfoWhenRefundCommuterPassViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IWebAPI webAPI,
        IRefundCommuterPassService refundCommuterPassService)
        : base(backgroundTaskService, appState, webAPI, refundCommuterPassService)
    {
        _refundCommuterPassService = refundCommuterPassService;

        // Both identifiers follow the service's current commuter pass values through ToProperty,
        // and the subscriptions are disposed with _disposeBag.
        _refundPassIDm = _refundCommuterPassService.CurrentCommuterPassIDm
            .ToProperty(this, x => x.RefundPassIDm)
            .DisposeWith(_disposeBag);
        _refundPassCid = _refundCommuterPassService.CurrentCommuterPassCid
            .ToProperty(this, x => x.RefundPassCid)
            .DisposeWith(_disposeBag);
    }

    // Properties
    public string RefundPassIDm => _refundPassIDm.Value;
    public string RefundPassCid => _refundPassCid.Value;

    // Implementatation
    protected override async Task CheckAccountImpl()
    {
        bool isValidation = await ValidationCheck();
        if (!isValidation)
        {
            return;
        }

        await ExecuteBackGroundTask(async (CancellationToken cancellationToken) =>
        {
            // A null check result ends the task before the refund request, so no transition
            // happens.
            var result = await CheckAccountInputAsync(RefundPassIDm, RefundPassCid, CheckAccountInputBusinessType.BusinessType02);
            if (result == null)
            {
                return;
            }

            // BankCode and BranchCode are inherited members; this call is awaited so the
            // confirmation screen opens only after the refund information request completes.
            await _refundCommuterPassService.GetPassRefundInfoAfterBankInputAsync(RefundPassIDm, RefundPassCid, BankCode, BranchCode);

            Transition<ConfirmRefundCommuterPassViewModel>();
        });
    }
}
