/*
 * Starts the model-change flow: the footer button moves to ModelChangeDiagnosis1_1ViewModel, and
 * no state is read or written.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;

using System.Reactive;

namespace Suica.ViewModel
{
    public class ModelChangeExplainViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }
        public ModelChangeExplainViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            FooterButton_Click = CreateMSCommand(() => this.Transition<ModelChangeDiagnosis1_1ViewModel>());
        }

    }
}
