/*
 * Passes its services to SuicaBaseViewModel and turns on an inherited flag tied to 3xxx result
 * codes.
 */
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using System.Reactive.Concurrency;

namespace Suica.ViewModel;

public class OsaifuUpdateViewModel : SuicaBaseViewModel
{
    public OsaifuUpdateViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState) : base(
            backgroundTaskService: backgroundTaskService,
            appStateService: appState)
    {
        // Runs after the base constructor, so this true replaces any value set there.
        _flagResultCode3xxxToAppFinish = true;
    }
}
