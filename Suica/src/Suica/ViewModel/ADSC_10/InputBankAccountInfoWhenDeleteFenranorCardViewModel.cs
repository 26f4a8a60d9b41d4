/*
 * Handles the bank-account step before a Suica card is deleted. It binds the card's IDm and Cid
 * from the register-bank service to properties. On an account check it validates the input and
 * checks the account with business type 01, then opens the deletion confirmation screen only when
 * the check returns a result.
 */
using MobileSuicaNGAPI.Client;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterBank;
using Suica.Model.Services;
using Suica.Model.SearchBank;
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10;

public class InputBankAccountInfoWhenDeleteSuicaCardViewModel : InputBankAccountInfoViewModelBase
{
    private readonly IRegisterBankService _registerBankService;

    private readonly ObservableAsPropertyHelper<string> _currentSuicaBankIDm;
    private readonly ObservableAsPropertyHelper<string> _currentSuicaBankCid;

    public InputBankAccountInfoWhenDeleteSuicaCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IWebAPI webAPI,
        IRegisterBankService registerBankService)
        : base(backgroundTaskService, appState, webAPI, registerBankService)
    {
        _registerBankService = registerBankService;

        // ToProperty exposes the service's latest IDm and Cid through the two properties, and
        // DisposeWith ends both subscriptions when _disposeBag is disposed.
        _currentSuicaBankIDm = _registerBankService.CurrentSuicaBankIDm
           .ToProperty(this, x => x.CurrentSuicaBankIDm)
           .DisposeWith(_disposeBag);

        _currentSuicaBankCid = _registerBankService.CurrentSuicaBankCid
          .ToProperty(this, x => x.CurrentSuicaBankCid)
          .DisposeWith(_disposeBag);
    }

    //--- Properties
    public string CurrentSuicaBankIDm => _currentSuicaBankIDm.Value;
    public string CurrentSuicaBankCid => _currentSuicaBankCid.Value;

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
            // A null result stops here with no transition; unlike the commuter pass variants, no
            // further server request is made before moving on.
            var result = await CheckAccountInputAsync(CurrentSuicaBankIDm, CurrentSuicaBankCid, CheckAccountInputBusinessType.BusinessType01);
            if(result == null)
            {
                return;
            }

            Transition<SuicaCardDeleteConfirmViewModel>();
        });
    }

}
