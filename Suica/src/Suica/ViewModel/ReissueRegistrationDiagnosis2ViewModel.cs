/*
 * Screen model for the second reissue-registration diagnosis step, whose two commands answer a
 * same-or-different choice. btSameGoogle_Click moves to the status-diagnosis results screen, and
 * btDifferentGoogle_Click moves to the alternate-ID migration error screen. Both use the base
 * class's generic Transition.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;
using ReactiveUI;

namespace Suica.ViewModel
{
    public class ReissueRegistrationDiagnosis2ViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> btSameGoogle_Click { get; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> btDifferentGoogle_Click { get; }


        public ReissueRegistrationDiagnosis2ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState, null)
        {
            btSameGoogle_Click = CreateMSCommand(Transition<SuicaStatusDiagnosisResultsViewModel>);
            btDifferentGoogle_Click = CreateMSCommand(Transition<AlternateIdMigrationErrorViewModel>);
        }
    }
}
