/*
 * Screen model for an applied view express application: it only keeps the injected service and
 * declares no commands or state of its own.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.ViewExpress;

namespace Suica.ViewModel.ADSC_10;

public class ViewExpressApplicationAppliedViewModel : SuicaBaseViewModel
{
    readonly IViewExpressService _viewExpressService;

    public ViewExpressApplicationAppliedViewModel(
        IBackgroundTaskService backgroundTaskService
        , IAppStateService appStateService
        , IViewExpressService viewExpressService
    ) : base(backgroundTaskService, appStateService)
    {
        _viewExpressService = viewExpressService;
    }
}
