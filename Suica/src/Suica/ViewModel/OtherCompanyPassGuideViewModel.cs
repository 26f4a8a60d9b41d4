/*
 * Shows a guide screen for passes of another company and, when the footer button is pressed, moves
 * to one of four confirmation screens. Which screen is chosen depends on TransitionParam, so the
 * caller must set it to one of the four constants before the footer command runs. The three
 * caution-link commands do no work of their own; each hands control to the view by awaiting its
 * matching Interaction.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class OtherCompanyPassGuideViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// These four constants are the only TransitionParam values the footer command reacts to.
        /// </summary>
        public const int NewAndHistoryPurhaseOfOtherCompanyPass = 1;

        public const int ContinuousPurhaseOfOtherCompanyPass = 2;

        public const int AddCardOfOtherCompanyPass = 3;

        public const int ChangeSectionOfOtherCompanyPass = 4;

        /// <summary>
        /// Starts at 0, which matches no constant, so pressing the footer before TransitionParam is
        /// set does nothing.
        /// </summary>
        private int _transitionParam;

        #region Commands
        public ReactiveCommand<Unit, Unit> Cmd_FooterButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_CautionLink1 { get; }
        public ReactiveCommand<Unit, Unit> Cmd_CautionLink2 { get; }
        public ReactiveCommand<Unit, Unit> Cmd_CautionLink3 { get; }
        #endregion

        #region Bindable Read-Write Properties
        public int TransitionParam
        {
            get => _transitionParam;
            // RaiseAndSetIfChanged stores the value and raises a change notification only when it
            // differs from the current one.
            set => this.RaiseAndSetIfChanged(ref _transitionParam, value);
        }
        #endregion

        #region Interactions
        /// <summary>
        /// The view registers handlers on these fields; in ReactiveUI, calling Handle with no
        /// handler registered throws UnhandledInteractionException.
        /// </summary>
        public Interaction<Unit, Unit> CautionLink1Interaction = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> CautionLink2Interaction = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> CautionLink3Interaction = new Interaction<Unit, Unit>();
        #endregion

        #region Constructor
        public OtherCompanyPassGuideViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService)
            : base(backgroundTaskService, appStateService, null)
        {
            // The footer command is synchronous because it only picks a screen; the caution links
            // are async because they wait on the view.
            Cmd_FooterButton_Click = CreateMSCommand(Cmd_FooterButton_ClickImpl);

            Cmd_CautionLink1 = CreateMSAsyncCommand(Cmd_CautionLink1Impl);

            Cmd_CautionLink2 = CreateMSAsyncCommand(Cmd_CautionLink2Impl);

            Cmd_CautionLink3 = CreateMSAsyncCommand(Cmd_CautionLink3Impl);
        }
        #endregion

        #region Command Impl
        private void Cmd_FooterButton_ClickImpl()
        {
            // For example, TransitionParam 2 leads to
            // ConfirmPurchaseContinueCommuterPassViewModel, while 0 or 5 matches no case and no
            // transition happens.
            switch (TransitionParam)
            {
                case NewAndHistoryPurhaseOfOtherCompanyPass:
                    Transition<ConfirmPurchaseCommuterPassViewModel>();
                    break;
                case ContinuousPurhaseOfOtherCompanyPass:
                    Transition<ConfirmPurchaseContinueCommuterPassViewModel>();
                    break;
                case AddCardOfOtherCompanyPass:
                    Transition<ConfirmPurchaseCommuterPass_WhenIssueNewSuicaViewModel>();
                    break;
                case ChangeSectionOfOtherCompanyPass:
                    Transition<ChangePassSectionConfirmViewModel>();
                    break;
            }
        }

        private async Task Cmd_CautionLink1Impl()
        {
            // The command stays busy until the view's handler finishes, so the same link cannot
            // run twice at once.
            await CautionLink1Interaction.Handle(Unit.Default);
        }

        private async Task Cmd_CautionLink2Impl()
        {
            await CautionLink2Interaction.Handle(Unit.Default);
        }

        private async Task Cmd_CautionLink3Impl()
        {
            await CautionLink3Interaction.Handle(Unit.Default);
        }
        #endregion
    }
}
