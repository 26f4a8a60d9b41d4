/*
 * Builds a view model that forwards the background task service and app state service to
 * SuicaBaseViewModel and adds no state or behavior of its own.
 */
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using System.Reactive.Concurrency;

namespace Suica.ViewModel;

public class NotAvailableViewModel : SuicaBaseViewModel
{
    public NotAvailableViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IScheduler? scheduler = null) : base(
            backgroundTaskService: backgroundTaskService,
            appStateService: appState)
    {
    }
}
