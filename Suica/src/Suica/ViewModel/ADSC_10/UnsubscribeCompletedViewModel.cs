/*
 * Shows the unsubscribe-completed screen, whose RestartApp command clears the stored refresh token
 * and then returns to the splash screen.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using ReactiveUI;
using System.Reactive;

namespace Suica.ViewModel.ADSC_10;

public class UnsubscribeCompletedViewModel : SuicaBaseViewModel
{
   public UnsubscribeCompletedViewModel(
        IBackgroundTaskService backgroundTaskService
        , IAppStateService appState
    ) : base(backgroundTaskService, appState)
    {
        RestartApp = CreateMSAsyncCommand(RestartAppImpl);
    }

   public ReactiveCommand<Unit, Unit> RestartApp { get; private set; }

    async Task RestartAppImpl()
    {
        // The token is cleared before GoSplash is awaited, so it is already gone when navigation
        // starts.
        _appStateService.ClearRefreshToken();
        await GoSplash();
    }
}
