/*
 * Holds two commands, one for each platform the old device may run on. The constructor creates
 * both, and each moves straight to a different second diagnosis screen without setting any state.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;

using System.Reactive;

namespace Suica.ViewModel
{
    /// <summary>
    /// First diagnosis step: the old device's platform picks the next question.
    /// </summary>
    public class ModelChangeDiagnosis1_1ViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> AndroiButton_Click { get; }
        public ReactiveCommand<Unit, Unit> IPhoneButton_Click { get; }
        public ModelChangeDiagnosis1_1ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            // Android goes to 2_1, iPhone to 2_2.
            AndroiButton_Click = CreateMSCommand(() => this.Transition<ModelChangeDiagnosis2_1ViewModel>());
            // CreateMSCommand wraps a synchronous call here, because the lambda only calls
            // Transition and has nothing to await.
            IPhoneButton_Click = CreateMSCommand(() => this.Transition<ModelChangeDiagnosis2_2ViewModel>());
        }

    }
}
