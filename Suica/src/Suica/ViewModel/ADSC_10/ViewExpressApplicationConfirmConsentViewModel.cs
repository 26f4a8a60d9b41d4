/*
 * Shows the consent screen before a view express application. Button_Click moves on to PIN entry.
 * LinkButton_Click raises an interaction that the view handles.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.ViewExpress;
using ReactiveUI;
using System.Reactive;

namespace Suica.ViewModel.ADSC_10;

public class ViewExpressApplicationConfirmConsentViewModel : SuicaBaseViewModel
{
    readonly IViewExpressService _viewExpressService;

    public ReactiveCommand<Unit, Unit> Button_Click;
    public ReactiveCommand<Unit, Unit> LinkButton_Click;

    public Interaction<Unit, Unit> LinkButton_ClickInteraction = new();

    public ViewExpressApplicationConfirmConsentViewModel(
        IBackgroundTaskService backgroundTaskService
        , IAppStateService appStateService
        , IViewExpressService viewExpressService
    ) : base(backgroundTaskService, appStateService)
    {
        _viewExpressService = viewExpressService;
        // The transition runs directly as a synchronous command, with no check before it moves on
        // to the PIN input screen.
        Button_Click = CreateMSCommand(this.Transition<ViewExpressApplicationInputPinViewModel>);
        LinkButton_Click = CreateMSAsyncCommand(LinkButton_ClickImpl);
    }

    /// <summary>
    /// The command completes only after the view's handler for the link interaction has finished.
    /// </summary>
    async Task LinkButton_ClickImpl()
    {
        await LinkButton_ClickInteraction.Handle(Unit.Default);
    }
}
