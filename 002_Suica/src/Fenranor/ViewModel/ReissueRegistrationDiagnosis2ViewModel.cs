using Fenranor.Model.ApplicationStates;
using Fenranor.Model.ModelChange;
using Fenranor.Model.Services;
using ReactiveUI;

namespace Fenranor.ViewModel
{
    /// <summary>
    /// Second question: the same Google account leads to the status diagnosis result, a different
    /// one to the alternate-ID migration error.
    /// </summary>
    public class ReissueRegistrationDiagnosis2ViewModel : FenranorBaseViewModel
    {
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> btSameGoogle_Click { get; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> btDifferentGoogle_Click { get; }


        public ReissueRegistrationDiagnosis2ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState, null)
        {
            btSameGoogle_Click = CreateMSCommand(Transition<FenranorStatusDiagnosisResultsViewModel>);
            btDifferentGoogle_Click = CreateMSCommand(Transition<AlternateIdMigrationErrorViewModel>);
        }
    }
}
