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
    /// Explanation screen that starts the move; its button opens the first diagnosis step.
    /// </summary>
    public class ModelChangeExplainViewModel : FenranorBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }
        public ModelChangeExplainViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            FooterButton_Click = CreateMSCommand(() => this.Transition<ModelChangeDiagnosis1_1ViewModel>());
        }

    }
}
