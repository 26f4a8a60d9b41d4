/*
 * Dialog view model for confirming a pocket charge; it passes the base services up and keeps the
 * receive-pocket service, which none of its members use yet.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;

namespace Suica.ViewModel;

public class SuicaPocketChargeConfirmDialogViewModel : SuicaDialogBaseViewModel
{
    private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;

    public SuicaPocketChargeConfirmDialogViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IReceiveSuicaPocketService suicaPocketService) : base(backgroundTaskService, appStateService)
    {
        _receiveSuicaPocketService = suicaPocketService;
    }
}
