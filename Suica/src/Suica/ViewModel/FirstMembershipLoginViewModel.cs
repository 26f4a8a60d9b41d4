/*
 * Runs a login screen that checks a mail address and password, logs in through the model-change
 * service, loads the importable card list, and then picks the next screen from that list and the
 * login reply. The mail and password setters push every value into the service's streams, so the
 * service holds the latest input. Two pull-down commands expand or collapse panels, and a further
 * command starts a login in an external browser. Each path that leaves the screen sets both panel
 * flags back to false.
 */
namespace Suica.ViewModel
{
    using MobileSuicaNGAPI.API.NAKALG;
    using MobileSuicaNGAPI.API.NAVAMC;
    using ReactiveUI;
    using Suica.Model.ApplicationStates;
    using Suica.Model.Evdenex;
    using Suica.Model.LaunchApplication;
    using Suica.Model.ModelChange;
    using Suica.Model.Services;
    using System;
    using System.Linq;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Threading.Tasks;

    public class FirstMembershipLoginViewModel : SuicaBaseViewModel
    {
        private readonly IEvdenexService _evdenexService;
        private IModelChangeService _modelChangeService;
        private readonly ILaunchAppService _launchAppService;
        public Interaction<MSValidationCheckResult, Unit> MailAddressInputErrorInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();
        public Interaction<MSValidationCheckResult, Unit> PasswordInputErrorInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();
        public Interaction<Unit, Unit> LoginErrorInteraction = new Interaction<Unit, Unit>();
        public Interaction<Unit, bool> PasswordPolicyErrorInteraction = new Interaction<Unit, bool>();
        public Interaction<Unit, Unit> HideSoftInputInteraction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// Only the MailAddress setter drives this flag; typing a password never changes it, so the
        /// button can be enabled while the password is empty, and the password is checked on click
        /// instead.
        /// </summary>
        private bool _buttonEnable;
        public bool ButtonEnable
        {
            get => _buttonEnable;
            set => this.RaiseAndSetIfChanged(ref _buttonEnable, value);
        }


        private string _mailAddress;
        public string MailAddress
        {
            get
            {
                return _mailAddress;
            }
            // The value goes to the service stream before RaiseAndSetIfChanged, so it is published
            // even when unchanged; a null or empty address disables the login button, for example
            // clearing the field to "" sets ButtonEnable to false.
            set
            {
                _modelChangeService.AccountMailAddress.OnNext(value);
                this.RaiseAndSetIfChanged(ref _mailAddress, value);
                ButtonEnable = !string.IsNullOrEmpty(value);
            }
        }

        private string _password;
        public string Password
        {
            get
            {
                return _password;
            }
            // As with MailAddress, the stream receives every assignment, including repeats and the
            // empty string set by the forgot-password command.
            set
            {
                _modelChangeService.AccountPassword.OnNext(value);
                this.RaiseAndSetIfChanged(ref _password, value);
            }
        }

        private bool _isLoginModeMSMember;
        public bool IsLoginModeMSMember
        {
            get => _isLoginModeMSMember;
            set => this.RaiseAndSetIfChanged(ref _isLoginModeMSMember, value);
        }
        public ReactiveCommand<Unit, Unit> LoginButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ForgotPassword_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> PullDownButton1_Click { get; private set; }

        private bool _isLoginModeMSMember2;
        public bool IsLoginModeMSMember2
        {
            get => _isLoginModeMSMember2;
            set => this.RaiseAndSetIfChanged(ref _isLoginModeMSMember2, value);
        }
        public ReactiveCommand<Unit, Unit> PullDownButton2_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ExternalBrowsersButton_Click { get; private set; }

        public FirstMembershipLoginViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            ILaunchAppService launchAppService,
            IModelChangeService modelChangeService,
            IEvdenexService evdenexService
            )
            : base(
                backgroundTaskService,
                appState)
        {
            _modelChangeService = modelChangeService;
            _launchAppService = launchAppService;
            _evdenexService = evdenexService;

            // Commands that await an interaction or background work use CreateMSAsyncCommand; the
            // two that only set properties or navigate use CreateMSCommand.
            LoginButton_Click = CreateMSAsyncCommand(LoginButton_ClickImpl);
            ForgotPassword_Click = CreateMSCommand(ForgetPassword_ClickImpl);
            PullDownButton1_Click = CreateMSAsyncCommand(PullDownButton1_ClickImpl);
            PullDownButton2_Click = CreateMSCommand(PullDownButton2_ClickImpl);
            ExternalBrowsersButton_Click = CreateMSAsyncCommand(ExternalBrowsersButton_ClickImpl);

            _flagResultCode3xxxToAppFinish = true;
        }

        /// <summary>
        /// Validation checks the mail address first, then the password, and returns on the first
        /// failure, so one click shows at most one input error and the login call is never made
        /// with input that failed either check.
        /// </summary>
        private async Task LoginButton_ClickImpl()
        {
            MSValidationCheckResult resultMailAddress = MSValidationCheck.IsRfc5322ExpandedMailAddress(MailAddress);
            if (resultMailAddress != MSValidationCheckResult.Success)
            {
                await MailAddressInputErrorInteraction.Handle(resultMailAddress);
                return;    //入力エラーが発生したので、これ以上の処理はしない
            }

            MSValidationCheckResult resultPassword = MSValidationCheck.JudgeRule4(Password);
            if (resultPassword != MSValidationCheckResult.Success)
            {
                await PasswordInputErrorInteraction.Handle(resultPassword);
                return;    //入力エラーが発生したので、これ以上の処理はしない
            }

            LoginResponse? result = await ExecuteBackGroundTask<LoginResponse?>(async cansellationToken => await _modelChangeService.ModelChangeLoginAsync(MailAddress, Password));
            _launchAppService.IsEvdenexLogin = false;

            // This fetch is awaited before ImportableCardList is read below, so the branch choice
            // waits for it to finish.
            await ExecuteBackGroundTask(async cancellationToken => await _modelChangeService.GetImportableSuicaObservable());

            // Any card already linked to a wallet (status walletLinkage) sends the user to the same-OS
            // migration error screen instead of the import flow.
            if (_modelChangeService.ImportableCardList.Count(x => x.ModelChangeInfo.WalletLinkStatus == GetBeforeChgCardInfoResponse.eWalletLinkStatus.walletLinkage) > 0)   //ImportableCardListにWalletカードがあれば
            {
                // Navigation is handed to RegisterCallBack under this method's name rather than
                // run directly; in this branch the panel flags are reset right away, whereas the
                // other two branches reset them inside their callbacks.
                RegisterCallBack(() => {
                    this.Transition<SameOSMigrationErrorViewModel>();
                }, nameof(LoginButton_ClickImpl));
                IsLoginModeMSMember = false;
                IsLoginModeMSMember2 = false;
            }
            else
            {
                // A true NonPasswordFlg leads to the password-setting screen, which also stores
                // the mail address and access token; false goes straight to the card selection
                // screen.
                if (result.Result.NonPasswordFlg.Value == true)
                {
                    RegisterCallBack(ModelChangeLoginCompletedCallback, nameof(LoginButton_ClickImpl));
                }
                else
                {
                    RegisterCallBack(ModelChangeLoginFailuredCallback, nameof(LoginButton_ClickImpl));
                }
            }
        }

        /// <summary>
        /// Business type, mail address and access token are all handed to the service before the
        /// transition, so they are in place before the next screen is shown.
        /// </summary>
        private void ModelChangeLoginCompletedCallback()
        {
            _modelChangeService.BusinessType.OnNext("23");
            _modelChangeService.MailAddress.OnNext(MailAddress);
            _modelChangeService.TempStoreAccessToken();
            this.Transition<ModelChangeSettingPasswordViewModel>();
            IsLoginModeMSMember = false;
            IsLoginModeMSMember2 = false;
        }

        private void ModelChangeLoginFailuredCallback()
        {
            this.Transition<ModelChangeSelectImportSuicaCardViewModel>();
            IsLoginModeMSMember = false;
            IsLoginModeMSMember2 = false;
        }

        /// <summary>
        /// Clearing goes through the property setters, so the service streams also receive "" and
        /// the login button is disabled; values that are already null or empty are left alone and
        /// not pushed again.
        /// </summary>
        private void ForgetPassword_ClickImpl()
        {
            if (!string.IsNullOrEmpty(Password))
            {
                Password = "";
            }

            if (!string.IsNullOrEmpty(MailAddress))
            {
                MailAddress = "";
            }

            _modelChangeService.initializeChangeMailAddress();

            this.Transition<ModelChangeConfirmCodePublishViewModel>();
            IsLoginModeMSMember = false;
            IsLoginModeMSMember2 = false;
        }

        /// <summary>
        /// The keyboard hide is awaited first, so the panel opens or closes only after the input is
        /// dismissed.
        /// </summary>
        private async Task PullDownButton1_ClickImpl()
        {
            await HideSoftInputInteraction.Handle(Unit.Default);

            if (IsLoginModeMSMember)
            {
                IsLoginModeMSMember = false;
            }
            else
            {
                IsLoginModeMSMember = true;
            }
        }
        /// <summary>
        /// Unlike the first pull-down, this toggle does not hide the keyboard and runs as a
        /// synchronous command.
        /// </summary>
        private void PullDownButton2_ClickImpl()
        {
            if (IsLoginModeMSMember2)
            {
                IsLoginModeMSMember2 = false;
            }
            else
            {
                IsLoginModeMSMember2 = true;
            }
        }

        private async Task ExternalBrowsersButton_ClickImpl()
        {
            // The flag is set before the authentication URL is requested and the browser launched,
            // and this method never resets it.
            _launchAppService.IsMembershipLogin = true;

            //WebView認証用URL取得
            string url = _evdenexService.RequestIdpAuthenticationURL("login");

            //ブラウザ起動
            await LaunchGoogleCustomTabs.Handle(url);

        }
    }
}
