/*
 * Dialog view model that adds no members of its own; it only passes both services and a null third
 * argument to its base.
 */
using Suica.Model.Services;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel;

public class DescriptionDialogViewModel : SuicaDialogBaseViewModel
{
    public DescriptionDialogViewModel(
        IBackgroundTaskService backgroundTaskService, 
        IAppStateService appStateService) : base(backgroundTaskService, appStateService, null)
    {
    }
}
