using MobileFenranorNGAPI.Client;
using ReactiveUI;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.RegisterBank;
using Fenranor.Model.Services;
using Fenranor.Model.SearchBank;
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using Fenranor.Model.Transition;

namespace Fenranor.ViewModel.ADSC_10;

/// <summary>
/// Bank-account input screen used when deleting a card. Only the account check is needed before
/// going to the delete confirmation screen.
/// </summary>
public class InputBankAccountInfoWhenDeleteFenranorCardViewModel : InputBankAccountInfoViewModelBase
{
    private readonly IRegisterBankService _registerBankService;

    private readonly ObservableAsPropertyHelper<string> _currentFenranorBankIDm;
    private readonly ObservableAsPropertyHelper<string> _currentFenranorBankCid;

    public InputBankAccountInfoWhenDeleteFenranorCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IWebAPI webAPI,
        IRegisterBankService registerBankService)
        : base(backgroundTaskService, appState, webAPI, registerBankService)
    {
        _registerBankService = registerBankService;

        // The card IDm and Cid come from the register-bank service and are the identifiers sent
        // with the account check.
        _currentFenranorBankIDm = _registerBankService.CurrentFenranorBankIDm
           .ToProperty(this, x => x.CurrentFenranorBankIDm)
           .DisposeWith(_disposeBag);

        _currentFenranorBankCid = _registerBankService.CurrentFenranorBankCid
          .ToProperty(this, x => x.CurrentFenranorBankCid)
          .DisposeWith(_disposeBag);
    }

    //--- Properties
    public string CurrentFenranorBankIDm => _currentFenranorBankIDm.Value;
    public string CurrentFenranorBankCid => _currentFenranorBankCid.Value;

    //--- Implementatation
    protected override async Task CheckAccountImpl()
    {
        bool isValidation = await ValidationCheck();
        if (!isValidation)
        {
            return;
        }

        await ExecuteBackGroundTask(async (CancellationToken cancellationToken) =>
        {
            // Business type 01 is used here, while both pass refund flows use 02.
            var result = await CheckAccountInputAsync(CurrentFenranorBankIDm, CurrentFenranorBankCid, CheckAccountInputBusinessType.BusinessType01);
            // A null result means the account check did not pass, and the user stays on this
            // screen.
            if(result == null)
            {
                return;
            }

            Transition<FenranorCardDeleteConfirmViewModel>();
        });
    }

}
