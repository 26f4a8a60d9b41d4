/*
 * Lists the tutorials and gives one command per entry. The two page tutorials set
 * redisplayTutorial on the shared app state and then navigate. The other three raise interactions
 * and wait for the view to show the matching tutorial.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_Main;
using System.Reactive;

namespace Suica.ViewModel;
public class TutorialListViewModel : SuicaBaseViewModel
{
    private readonly IMainViewModelParam _mainViewModelParam;

    /// <summary>
    /// Each interaction needs a handler registered by the view; in ReactiveUI, Handle with no
    /// handler throws instead of completing.
    /// </summary>
    public Interaction<Unit, Unit> ShowCommuterPassTutorialInteraction { get; } = new();
    public Interaction<Unit, Unit> ShowGreenTicketTutorialInteraction { get; } = new();
    public Interaction<Unit, Unit> ShowEventTicketTutorialInteraction { get; } = new();

    public TutorialListViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IMainViewModelParam mainViewModelParam) : base(backgroundTaskService, appStateService, null)
    {
        _mainViewModelParam = mainViewModelParam;

        // Only the app tutorial command is synchronous, because Transition is not awaited; the
        // other four await navigation or an interaction.
        ThisAppTutorialButton_Click = CreateMSCommand(ThisAppTutorialButton_ClickImpl);
        TopPageTutorialButton_Click = CreateMSAsyncCommand(TopPageTutorialButton_ClickImpl);
        CommuterPassTutorialButton_Click = CreateMSAsyncCommand(CommuterPassTutorialButton_ClickImpl);
        GreenTicketTutorialButton_Click = CreateMSAsyncCommand(GreenTicketTutorialButton_ClickImpl);
        EventTicketTutorialButton_Click = CreateMSAsyncCommand(EventTicketTutorialButton_ClickImpl);
    }

    public ReactiveCommand<Unit, Unit> ThisAppTutorialButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> TopPageTutorialButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> CommuterPassTutorialButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> GreenTicketTutorialButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> EventTicketTutorialButton_Click { get; private set; }

    private void ThisAppTutorialButton_ClickImpl()
    {
        // The flag is set before the transition, so it is already true when the welcome page is
        // reached.
        _appStateService.redisplayTutorial = true;
        Transition<WelcomeViewModel>();
    }
    private async Task TopPageTutorialButton_ClickImpl()
    {
        _appStateService.redisplayTutorial = true;
        // The display type is written to the injected parameter object before GoMainImpl is
        // awaited, so it is in place when the main page is reached.
        _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
        await GoMainImpl();
    }

    private async Task CommuterPassTutorialButton_ClickImpl()
    {
        // The command finishes only when the view's handler completes the interaction.
        await ShowCommuterPassTutorialInteraction.Handle(Unit.Default);
    }

    private async Task GreenTicketTutorialButton_ClickImpl()
    {
        await ShowGreenTicketTutorialInteraction.Handle(Unit.Default);
    }

    private async Task EventTicketTutorialButton_ClickImpl()
    {
        await ShowEventTicketTutorialInteraction.Handle(Unit.Default);
    }
}
