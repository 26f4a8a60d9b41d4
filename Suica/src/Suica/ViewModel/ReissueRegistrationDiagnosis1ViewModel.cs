/*
 * Screen model for the first reissue-registration diagnosis step. It offers two buttons: the
 * Android one continues to the second diagnosis step, and the iPhone one goes to the alternate-ID
 * migration error screen. Both are plain commands that wrap the base class's generic Transition.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;
using ReactiveUI;

namespace Suica.ViewModel
{
    public class ReissueRegistrationDiagnosis1ViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> AndroiButton_Click { get; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> IPhoneButton_Click { get; }

        public ReissueRegistrationDiagnosis1ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState, null)
        {
            AndroiButton_Click = CreateMSCommand(Transition<ReissueRegistrationDiagnosis2ViewModel>);
            IPhoneButton_Click = CreateMSCommand(Transition<AlternateIdMigrationErrorViewModel>);
        }
    }
}
