/*
 * Drives the first-login screen by turning its buttons into commands. It also clears the stored
 * access token and sets _flagResultCode3xxxToAppFinish when it is created. The reissue and
 * model-change buttons transition straight to their view models, and the logo button raises
 * AppInfoPopup for the view. The register button runs the membership flow-limit check as a
 * background task, then passes either the success or the failure callback to RegisterCallBack.
 * Success transitions to EvdenexRegisterCheckViewModel, and failure shows the limit error dialog.
 */
using System.Threading.Tasks;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using System.Reactive;
using ReactiveUI;
using System.Reactive.Linq;
using Suica.Model.LaunchApplication;
using Suica.ViewModel.ADSC_02;
using Suica.Model.RegisterMembership;

namespace Suica.ViewModel
{
    public class FirstLoginViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> RegisterButton_Click { get; }
        public ReactiveCommand<Unit, Unit> ModelChangeButton_Click { get; }
        public ReactiveCommand<Unit, Unit> ReissueRegistrationButton_Click { get; }
        public Interaction<Unit, Unit> AppInfoPopup { get; } = new();
        public ReactiveCommand<Unit, Unit> LogoImageButton_Click { get; }

        private IRegisterMembershipFlowLimitService _registerMembershipLimitService;
        private readonly ILaunchAppService _launchAppService;
        public Interaction<Unit, Unit> ShowLimitErrorDialog { get; } = new();

        public FirstLoginViewModel(IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            ILaunchAppService launchAppService, IRegisterMembershipFlowLimitService registerMembershipLimitService) : base(backgroundTaskService, appState)
        {
            _launchAppService = launchAppService;
            _flagResultCode3xxxToAppFinish = true;
            _registerMembershipLimitService = registerMembershipLimitService;
            this.ReissueRegistrationButton_Click = CreateMSCommand(this.Transition<ReissueRegistrationDiagnosis1ViewModel>, null, null, true);
            this.ModelChangeButton_Click = CreateMSCommand(this.Transition<ModelChangeExplainViewModel>, null, null, true);
            this.RegisterButton_Click = CreateMSAsyncCommand(RegisterButton_ClickImpl, null, null, true, true);
            this.LogoImageButton_Click = CreateMSAsyncCommand(async () =>
            {
                await AppInfoPopup.Handle(Unit.Default);
            }, null, null, true, true);
            // Runs on every construction, before any command can execute, so this screen always
            // starts with no access token.
            appState.ClearAccessToken();
        }


        /// <summary>
        /// 会員登録ボタン押下時処理
        /// </summary>
        private async Task RegisterButton_ClickImpl()
        {
            // The boolean returned by the limit service decides the branch: true continues
            // registration and false shows the limit error.
            if (await ExecuteBackGroundTask(async cancellationToken =>
            {
                return await _registerMembershipLimitService.CheckAndSetRegisterMembershipLimit();
            }, ""))
            {
                await RegisterCallBack(RegisterSuccessCallBack);
            }
            else
            {
                await RegisterCallBack(RegisterFaildCallBack);
            }
        }

        /// <summary>
        /// The transition is synchronous, and returning a completed task lets it share the callback
        /// shape with RegisterFaildCallBack.
        /// </summary>
        private Task RegisterSuccessCallBack()
        {
            base.Transition<EvdenexRegisterCheckViewModel>();
            return Task.CompletedTask;
        }
        /// <summary>
        /// Awaits the view's handling of the dialog, so RegisterCallBack continues only after the
        /// dialog's handler returns.
        /// </summary>
        private async Task RegisterFaildCallBack()
        {
            await ShowLimitErrorDialog.Handle(Unit.Default);
        }
    }

}
