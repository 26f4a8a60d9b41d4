using ReactiveUI;
using Fenranor.Model.CommuterPassPurchase;
using Fenranor.Model.CommuterPassStudent;
using Fenranor.Model.SearchStation;
using Fenranor.ViewModel.Extensions;
using Fenranor.ViewModel.Utility;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.Services;
using Fenranor.Model.TicketIssue;

namespace Fenranor.ViewModel
{
    /// <summary>
    /// Purchase guide screen whose only action leads to the pass type choice.
    /// </summary>
    public class CommuterPassStudentPurchasingGuideViewModel : FenranorBaseViewModel
    {
        #region field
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
            ReservateButton_Click = CreateMSCommand(ReservateButton_ClickImpl);
        }
        #endregion

        #region Method

        private void ReservateButton_ClickImpl()
        {
            // Clears any earlier pass type so the next screen starts with no type chosen.
            _commuterPassPurchaseService.CommuterPassType.OnNext(null);
            RegisterCallBack(() =>
                {
                    Transition<CommuterPassStudentSelectPassTypeViewModel>();
                }
            );
        }

        #endregion
    }


}
