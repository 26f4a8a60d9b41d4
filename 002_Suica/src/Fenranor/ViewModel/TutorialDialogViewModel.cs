using ReactiveUI;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.Services;

namespace Fenranor.ViewModel;
/// <summary>
/// Dialog view model with no state or commands of its own; behaviour comes from the dialog base
/// class.
/// </summary>
public class TutorialDialogViewModel : FenranorDialogBaseViewModel
{
    public TutorialDialogViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService) : base(backgroundTaskService, appStateService, null)
    {
    }
}
