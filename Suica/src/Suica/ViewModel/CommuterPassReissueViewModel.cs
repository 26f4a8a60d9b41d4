/*
 * Declares a view model that adds no members, relying entirely on its base class.
 */
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System.Reactive;

namespace Suica.ViewModel;

public class CommuterPassReissueViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// Hands both services to the base constructor, with null as its third argument.
    /// </summary>
    public CommuterPassReissueViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService) : base(backgroundTaskService, appStateService, null)
    {
    }
}
