/*
 * A sealed view model that adds nothing to its base; the constructor forwards both services and
 * passes null as the third base argument.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public sealed class EmptyViewModel : SuicaBaseViewModel
    {
        #region Constructors

        public EmptyViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService) 
            : base(backgroundTaskService, appStateService, null)
        {
        }


        #endregion
    }
}
