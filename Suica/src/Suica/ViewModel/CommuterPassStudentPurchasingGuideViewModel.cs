/*
 * Guide screen at the start of a student pass purchase: its one command publishes null as the pass
 * type in the purchase service and then registers the move to the pass type screen, so that screen
 * begins with no type chosen.
 */
using ReactiveUI;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.CommuterPassStudent;
using Suica.Model.SearchStation;
using Suica.ViewModel.Extensions;
using Suica.ViewModel.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    /// <summary>
    /// Purchase guide screen whose only action leads to the pass type choice.
    /// </summary>
    public class CommuterPassStudentPurchasingGuideViewModel : SuicaBaseViewModel
    {
        #region field
        /// <summary>
        /// Only its CommuterPassType stream is used here, and only to reset it.
        /// </summary>
        private readonly ICommuterPassPurchaseService _commuterPassPurchaseService;
        #endregion

        #region property

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ReservateButton_Click { get; private set; }

        #endregion

        #region Constructor
        public CommuterPassStudentPurchasingGuideViewModel(IBackgroundTaskService backgroundTaskService,
                                                           IAppStateService appStateService,
                                                           ICommuterPassPurchaseService commuterPassPurchaseService)
            : base(backgroundTaskService, appStateService)

        {
            _commuterPassPurchaseService = commuterPassPurchaseService;
            // Built without a condition observable, unlike the footer commands of the other
            // screens, so no input gates this button.
            ReservateButton_Click = CreateMSCommand(ReservateButton_ClickImpl);
        }
        #endregion

        #region Method

        private void ReservateButton_ClickImpl()
        {
            // Clears any earlier pass type so the next screen starts with no type chosen.
            _commuterPassPurchaseService.CommuterPassType.OnNext(null);
            // Registered after the reset has been pushed, so the reset always comes before the
            // transition.
            RegisterCallBack(() =>
                {
                    Transition<CommuterPassStudentSelectPassTypeViewModel>();
                }
            );
        }

        #endregion
    }


}
