/*
 * A camera-launch screen view model that adds nothing to SuicaBaseViewModel and only passes its
 * two services to the base constructor.
 */
using System.Reactive;
using ReactiveUI;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel
{
    /// <summary>
    /// カメラ起動ViewModel
    /// </summary>
    public class ReadSuicaCardByOCRViewModel : SuicaBaseViewModel
    {
        public ReadSuicaCardByOCRViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState) : base(backgroundTaskService, appState)
        {
        }
    }
}
