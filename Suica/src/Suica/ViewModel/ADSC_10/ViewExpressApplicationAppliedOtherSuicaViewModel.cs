/*
 * Holds the screen shown when an application was already made with another card. Its only command
 * raises an error-dialog interaction and waits for it to finish. The view supplies the dialog
 * itself.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.ViewExpress;
using ReactiveUI;
using System.Reactive;

namespace Suica.ViewModel.ADSC_10;

public class ViewExpressApplicationAppliedOtherSuicaViewModel : SuicaBaseViewModel
{
    readonly IViewExpressService _viewExpressService;

    public ReactiveCommand<Unit, Unit> Button_Click { get; private set; }

    public Interaction<Unit, Unit> ViewCardApplicationErrorDialogInteraction = new();

    public ViewExpressApplicationAppliedOtherSuicaViewModel(
        IBackgroundTaskService backgroundTaskService
        , IAppStateService appStateService
        , IViewExpressService viewExpressService
    ) : base(backgroundTaskService, appStateService)
    {
        _viewExpressService = viewExpressService;
    
        Button_Click = CreateMSAsyncCommand(Button_ClickImpl);
    }

    async Task<Unit> Button_ClickImpl()
    {
        // Handle waits until the view's registered handler finishes the dialog. ReactiveUI throws
        // if no handler is registered.
        await ViewCardApplicationErrorDialogInteraction.Handle(Unit.Default);
        return Unit.Default;
    }
}
