/*
 * Passes its two services to SuicaBaseViewModel and adds no state or commands of its own for the
 * student pass info screen.
 */
using Suica.Model.Services;
using System.Reactive.Disposables;
using System.Runtime.Serialization.DataContracts;
using ReactiveUI;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel
{
    public class StudentCommuterPassInfoViewModel : SuicaBaseViewModel
    {
        public StudentCommuterPassInfoViewModel(
           IBackgroundTaskService backgroundTaskService, IAppStateService appStateService) : base(backgroundTaskService, appStateService)
        {
        }
    }
}
