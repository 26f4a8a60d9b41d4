using ReactiveUI;
using Fenranor.Model;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.ModelChange;
using Fenranor.Model.Services;
using Fenranor.Model.UserMemberships;

using System.Reactive;

namespace Fenranor.ViewModel
{
    /// <summary>
    /// Whether the old device can still reach the network.
    /// </summary>
    public class ModelChangeDiagnosis3_2ViewModel : FenranorBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> btConnectNetwork_Click { get; }
        public ReactiveCommand<Unit, Unit> btInoperable_Click { get; }
        public ModelChangeDiagnosis3_2ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            // A device that can connect goes to the diagnosis result, one that cannot goes to the
            // migration error screen.
            btConnectNetwork_Click = CreateMSCommand(() => this.Transition<FenranorStatusDiagnosisResultsViewModel>());
            btInoperable_Click = CreateMSCommand(() => this.Transition<AlternateIdMigrationErrorViewModel>());

        }
    }
}
