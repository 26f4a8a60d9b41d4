/*
 * Asks a question with two buttons: the first goes on to ModelChangeDiagnosis3_1ViewModel, and the
 * second goes to AlternateIdMigrationErrorViewModel.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;

using System.Reactive;

namespace Suica.ViewModel
{
    public class ModelChangeDiagnosis2_1ViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> btSameGoogle_Click { get; }
        public ReactiveCommand<Unit, Unit> btDifferentGoogle_Click { get; }
        /// <summary>
        /// Each command only transitions, and nothing is written to the model-change service before
        /// this screen is left.
        /// </summary>
        public ModelChangeDiagnosis2_1ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            btSameGoogle_Click = CreateMSCommand(() => this.Transition<ModelChangeDiagnosis3_1ViewModel>());
            btDifferentGoogle_Click = CreateMSCommand(() => this.Transition<AlternateIdMigrationErrorViewModel>());

        }

    }
}
