/*
 * Holds the current page index of an event-ticket tutorial dialog and raises a change notification
 * on each change, so a bound pager view and this model stay in step.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System.Reactive;

namespace Suica.ViewModel;

public class EventTicketTutorialViewModel : SuicaDialogBaseViewModel
{
    private int _selectPage;

    public int PageIndex
    {
        get => _selectPage;
        set => this.RaiseAndSetIfChanged(ref _selectPage, value);
    }

    public EventTicketTutorialViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService)
            : base(backgroundTaskService, appStateService)
    {

    }
}
