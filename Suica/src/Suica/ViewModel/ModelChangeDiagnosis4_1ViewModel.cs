/*
 * Offers two answers that both lead to SuicaStatusDiagnosisResultsViewModel. Each records C2 or C3
 * in ScreenId first, so the two choices are told apart only by that value.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;

using System.Reactive;

namespace Suica.ViewModel
{
    public class ModelChangeDiagnosis4_1ViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> btConnectNetwork_Click { get; }
        public ReactiveCommand<Unit, Unit> btInoperable_Click { get; }
        /// <summary>
        /// Stays null until a button is clicked; each handler assigns it before calling Transition.
        /// </summary>
        public string ScreenId { get; set; }
        public ModelChangeDiagnosis4_1ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            btConnectNetwork_Click = CreateMSCommand(btConnectNetwork_ClickImpl);
            btInoperable_Click = CreateMSCommand(btInoperable_ClickImpl);
        }

        public void btConnectNetwork_ClickImpl()
        {
            ScreenId = "C2";
            this.Transition<SuicaStatusDiagnosisResultsViewModel>();
        }

        /// <summary>
        /// Uses C3, the same value that ModelChangeDiagnosis3_1ViewModel sets from its Link1
        /// handler.
        /// </summary>
        public void btInoperable_ClickImpl()
        {
            ScreenId = "C3";
            this.Transition<SuicaStatusDiagnosisResultsViewModel>();
        }

    }
}
