/*
 * A dialog view model that adds no state or commands and only passes its services to the dialog
 * base class.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel;
public class TutorialDialogViewModel : SuicaDialogBaseViewModel
{
    public TutorialDialogViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService) : base(backgroundTaskService, appStateService, null)
    {
    }
}
