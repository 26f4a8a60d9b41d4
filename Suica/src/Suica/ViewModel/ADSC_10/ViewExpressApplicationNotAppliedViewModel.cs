/*
 * Backs the ViewExpress not-yet-applied screen. Its single command moves on to
 * ViewExpressApplicationConfirmConsentViewModel through the base class's Transition.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.ViewExpress;
using Suica.Model.Services;
using System.Reactive;

namespace Suica.ViewModel.ADSC_10
{
    public class ViewExpressApplicationNotAppliedViewModel : SuicaBaseViewModel
    {
        public ViewExpressApplicationNotAppliedViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IViewExpressService viewExpressService)
            : base(backgroundTaskService, appStateService)
        {
            _viewExpressService = viewExpressService;
            // The non-async CreateMSCommand wraps the generic Transition method group directly.
            Button_Click = CreateMSCommand(Transition<ViewExpressApplicationConfirmConsentViewModel>);
        }

        #region "プロパティ"
        public ReactiveCommand<Unit, Unit> Button_Click { get; private set; }
        #endregion

        private readonly IViewExpressService _viewExpressService;

    }
}
