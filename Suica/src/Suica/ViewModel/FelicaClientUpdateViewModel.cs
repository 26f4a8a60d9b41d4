/*
 * Configures the FeliCa client update screen by setting _flagResultCode3xxxToAppFinish to true and
 * leaving every other behaviour to its base.
 */
using Suica.Model.Services;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel
{
    public class FelicaClientUpdateViewModel : SuicaBaseViewModel
    {
        public FelicaClientUpdateViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState) : base(backgroundTaskService, appState)
        {
            _flagResultCode3xxxToAppFinish = true;
        }
    }
}
