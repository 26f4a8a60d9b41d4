/*
 * Drives the tutorial pager: the view sets PageIndex, IsLastPage follows it, and FinishOnboarding
 * leaves the tutorial by one of two routes depending on whether it was reopened.
 */
using System.Reactive;
using Suica.Model.ApplicationPreferences;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;

namespace Suica.ViewModel;

public class WelcomeViewModel : SuicaBaseViewModel
{
    // MARK: - Constant Declaration

    public const int PAGE_COUNT = 4;

    // MARK: - Dependency Property Declaration

    private readonly IPreferencesManager _preferencesManager;
    private readonly ObservableAsPropertyHelper<bool> _isLastPage;

    // MARK: - Reactive Property Declaration
    private int _pageIndex;

    // MARK: - Command Declaration
    public ReactiveCommand<Unit, Unit> FinishOnboarding { get; }

    // MARK: - Constructor

    public WelcomeViewModel(
        IPreferencesManager preferencesManager,
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState
    ) : base(backgroundTaskService, appState)
    {
        _preferencesManager = preferencesManager;
        _flagResultCode3xxxToAppFinish = true;

        // With PAGE_COUNT at 4, pages are indexed 0 to 3, so IsLastPage becomes true only when
        // PageIndex is 3.
        _isLastPage = this
            .WhenAnyValue(vm => vm.PageIndex)
            .Select(index => index == PAGE_COUNT - 1)
            .ToProperty(this, vm => vm.IsLastPage)
            .DisposeWith(_disposeBag)!;

        FinishOnboarding = CreateMSCommand(TransitionNextPage);
    }

    // MARK: - Private Method

    void TransitionNextPage()
    {
        // A reopened tutorial clears its flag before popping back, so a later finish takes the
        // other branch unless the flag is set again.
        if (_appStateService.redisplayTutorial == true)
        {
            _appStateService.redisplayTutorial = false;
            Transition(PopStackKeys.RedisplayTutoril);
        }
        else
        {
            // First-run finish: the flag is changed before SavePreferences so the saved
            // preferences record the tutorial as seen, and only then is GoSplash called.
            _preferencesManager.IsShowFirstTutorial = false;
            _preferencesManager.SavePreferences();
            GoSplash();
        }
    }


    // MARK: - Reactive Proprties

    public bool IsLastPage
    {
        get => _isLastPage.Value;
    }

    public int PageIndex
    {
        get => _pageIndex;
        set => this.RaiseAndSetIfChanged(ref _pageIndex, value);
    }
}
