/*
 * Offers two answers: btConnectNetwork_Click leads to SuicaStatusDiagnosisResultsViewModel and
 * btInoperable_Click leads to AlternateIdMigrationErrorViewModel. ModelChangeDiagnosis4_1ViewModel
 * has commands with the same names, but this screen sets no ScreenId and keeps no state.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;

using System.Reactive;

namespace Suica.ViewModel
{
    public class ModelChangeDiagnosis3_2ViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> btConnectNetwork_Click { get; }
        public ReactiveCommand<Unit, Unit> btInoperable_Click { get; }
        public ModelChangeDiagnosis3_2ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            btConnectNetwork_Click = CreateMSCommand(() => this.Transition<SuicaStatusDiagnosisResultsViewModel>());
            btInoperable_Click = CreateMSCommand(() => this.Transition<AlternateIdMigrationErrorViewModel>());

        }
    }
}
