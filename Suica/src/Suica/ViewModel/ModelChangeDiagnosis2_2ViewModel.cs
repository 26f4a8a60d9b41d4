/*
 * Routes the user onward from a diagnosis screen. Two buttons lead to
 * FirstMembershipLoginViewModel, one leads to ModelChangeDiagnosis3_2ViewModel, and two links lead
 * to AlternateIdMigrationErrorViewModel. The links also record a screen identifier in ScreenId
 * before moving.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;

using System.Reactive;

namespace Suica.ViewModel
{
    public class ModelChangeDiagnosis2_2ViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> btInitializeTerminal_Click { get; }
        public ReactiveCommand<Unit, Unit> btSuicaDeleted_Click { get; }
        public ReactiveCommand<Unit, Unit> btNotSuicaDeleted_Click { get; }
        public ReactiveCommand<Unit, Unit> Link1_Click { get; }
        public ReactiveCommand<Unit, Unit> Link2_Click { get; }

        /// <summary>
        /// Stays null until a link is clicked; each link sets its own fixed value, D3 or D2, so the
        /// two paths to the same error screen differ only in this property.
        /// </summary>
        public string ScreenId { get; set; }

        public ModelChangeDiagnosis2_2ViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            btInitializeTerminal_Click = CreateMSCommand(() => this.Transition<FirstMembershipLoginViewModel>());
            btSuicaDeleted_Click = CreateMSCommand(() => this.Transition<FirstMembershipLoginViewModel>());
            btNotSuicaDeleted_Click = CreateMSCommand(() => this.Transition<ModelChangeDiagnosis3_2ViewModel>());
            Link1_Click = CreateMSCommand(Link1_ClickImpl);
            Link2_Click = CreateMSCommand(Link2_ClickImpl);
        }

        public void Link1_ClickImpl()
        {
            // ScreenId is written before the transition, so it already holds the value when
            // navigation starts.
            ScreenId = "D3";
            this.Transition<AlternateIdMigrationErrorViewModel>();
        }

        public void Link2_ClickImpl()
        {
            ScreenId = "D2";
            this.Transition<AlternateIdMigrationErrorViewModel>();
        }
    }
}
