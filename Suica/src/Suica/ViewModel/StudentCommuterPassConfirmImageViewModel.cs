/*
 * View model for the student pass confirm-image screen that adds no state or commands, only
 * passing its two services to SuicaBaseViewModel.
 */
using Suica.Model.Services;
using System.Reactive.Disposables;
using System.Runtime.Serialization.DataContracts;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;

namespace Suica.ViewModel
{
    public class StudentCommuterPassConfirmImageViewModel : SuicaBaseViewModel
    {
        public StudentCommuterPassConfirmImageViewModel(
           IBackgroundTaskService backgroundTaskService, IAppStateService appStateService) : base(backgroundTaskService, appStateService)
        {
        } 
    }
}
