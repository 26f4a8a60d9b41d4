/*
 * Cancels a view express application. The button asks for confirmation through an interaction. On
 * a yes, it sends a cancel request for the current card as a background task. Only a successful
 * request shows the completion dialog and then returns to the management top screen.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.Utils;
using Suica.Model.ViewExpress;
using ReactiveUI;
using System.Reactive;

namespace Suica.ViewModel.ADSC_10;

public class ViewExpressApplicationCancelViewModel : SuicaBaseViewModel
{
    readonly IViewExpressService _viewExpressService;

    public ReactiveCommand<Unit, Unit> Button_Click { get; private set; }

    public Interaction<Unit, bool> ApplicationCancelConfirmInteraction = new();
    public Interaction<Unit, Unit> ApplicationCancelCompleteInteraction = new();

    public ViewExpressApplicationCancelViewModel(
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
        // A false answer from the confirm dialog ends the command with no request sent.
        if(await ApplicationCancelConfirmInteraction.Handle(Unit.Default))
        {
            // Completion and navigation happen only when the cancel call reports success.
            if (await CancelCommandImpl())
            {
                await ApplicationCancelCompleteInteraction.Handle(Unit.Default);
                await GoSuicaManagementTop();
            }
        }
        return Unit.Default;
    }

    async Task<bool> CancelCommandImpl()
    {
        var isSuccess = false;
        // The request holds one card, built from the service's current Cid and IDm.
        var viewExpressCards = new List<ViewExpressCard>
        {
            new()
            {
                Cid = await _viewExpressService.CurrentViewExpressCid.GetValueOrDefault(),
                IDm = await _viewExpressService.CurrentViewExpressIDm.GetValueOrDefault()
            }
        };
        // isSuccess starts false and is set only inside this delegate. It stays false unless the
        // delegate reaches that assignment.
        await ExecuteBackGroundTask(async (cancellationToken) =>
        {
            isSuccess = await _viewExpressService.RegistViewExCancelObservable(viewExpressCards);
        });
        return isSuccess;
    }
}
