/*
 * Routes onward from a diagnosis question. The not-deposited and not-understand answers both lead
 * to ModelChangeDiagnosis4_1ViewModel and set nothing. The deposited-card answer and both links go
 * to SuicaStatusDiagnosisResultsViewModel after setting ScreenId.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;

using System.Reactive;

namespace Suica.ViewModel
{
    public class ModelChangeDiagnosis3_1ViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> btNotDeposited_Click { get; }
        public ReactiveCommand<Unit, Unit> btNotUnderstand_Click { get; }
        public ReactiveCommand<Unit, Unit> btDepositedCard_Click { get; }
        public ReactiveCommand<Unit, Unit> Link1_Click { get; }
        public ReactiveCommand<Unit, Unit> Link2_Click { get; }

        /// <summary>
        /// Stays null until one of the three handlers below runs; C1, C3 and C5 are the only values
        /// it receives here, one for each path to the results screen.
        /// </summary>
        public string ScreenId { get; set; }

        public ModelChangeDiagnosis3_1ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            btNotDeposited_Click = CreateMSCommand(() => this.Transition<ModelChangeDiagnosis4_1ViewModel>());
            btNotUnderstand_Click = CreateMSCommand(() => this.Transition<ModelChangeDiagnosis4_1ViewModel>());
            btDepositedCard_Click = CreateMSCommand(btDepositedCard_ClickImpl);
            Link1_Click = CreateMSCommand(Link1_ClickImpl);
            Link2_Click = CreateMSCommand(Link2_ClickImpl);
        }

        /// <summary>
        /// Sets ScreenId before transitioning, so the identifier is in place when the results
        /// screen is reached.
        /// </summary>
        public void btDepositedCard_ClickImpl()
        {
            ScreenId = "C1";
            this.Transition<SuicaStatusDiagnosisResultsViewModel>();
        }

        public void Link1_ClickImpl()
        {
            ScreenId = "C3";
            this.Transition<SuicaStatusDiagnosisResultsViewModel>();
        }

        public void Link2_ClickImpl()
        {
            ScreenId = "C5";
            this.Transition<SuicaStatusDiagnosisResultsViewModel>();
        }
    }
}
