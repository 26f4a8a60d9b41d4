/*
 * Drives the screen where the user enters a mail address to receive a confirmation code.
 * MailAddress has no backing field; it reads and writes the service's MailAddress, so the address
 * is held by the service and not by this view model. The footer command is enabled only while the
 * address is non-empty. It checks the format with MSValidationCheck.IsRfc5322MailAddress, requests
 * a code from the service in a background task and, on success, moves to
 * RegisterMembershipConfirmCodeCheckViewModel. The back command transitions with
 * PopStackKeys.ReturnFirstLogin.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// メール認証コードの発行画面のビューモデル
    /// </summary>
    public class RegisterMembershipConfirmCodePublishViewModel : SuicaBaseViewModel
    {
        #region フィールド定義

        /// <summary>
        /// 新規会員登録サービス
        /// </summary>
        private IRegisterMembershipService _registerMembershipService;

        /// <summary>
        /// すべての入力欄にテキストが入っているとTRUE
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isAllInputValid;

        #endregion

        #region プロパティ定義

        /// <summary>
        /// フッターボタンクリックコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        /// <summary>
        /// 戻るボタンクリックコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> BackButton_Click { get; private set; }

        /// <summary>
        /// メールアドレスのバリデーションInteractionDefenition
        /// </summary>
        public Interaction<MSValidationCheckResult, Unit> ValidationInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();
        #endregion

        #region プロパティ

        /// <summary>
        /// メールアドレス
        /// </summary>
        public string MailAddress
        {
            get
            {
                // If TryGetValue fails, the out parameter stays at its default, so the getter
                // returns null, which IsAllInput treats as no input.
                _registerMembershipService.MailAddress.TryGetValue(out string value);
                return value;
            }
            set
            {
                // The value goes to the service first. PropertyChanged is then raised by hand
                // because there is no field for RaiseAndSetIfChanged, and without it WhenAnyValue
                // in IsAllInput would never see the edit.
                _registerMembershipService.MailAddress.OnNext(value);

                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// IsAllInput maps the address through !string.IsNullOrEmpty, so null and "" give false and
        /// "a@b" gives true. This property exposes that value through _isAllInputValid for binding.
        /// </summary>
        public bool IsAllInputValid => _isAllInputValid.Value;

        /// <summary>
        /// 入力コントロールに何か入力されている場合はtrueを返すObservable
        /// </summary>
        private IObservable<bool> IsAllInput =>
            this.WhenAnyValue<RegisterMembershipConfirmCodePublishViewModel, bool, string>(
                x => x.MailAddress,
                x => !string.IsNullOrEmpty(x))
                .Publish().RefCount();

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンドタスクサービス</param>
        /// <param name="appState">アプリケーション状態サービス</param>
        /// <param name="registerMembershipService">新規会員登録サービス</param>
        public RegisterMembershipConfirmCodePublishViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IRegisterMembershipService registerMembershipService)
            : base(backgroundTaskService, appState)
        {
            _flagResultCode3xxxToAppFinish = true;
            _registerMembershipService = registerMembershipService;

            // ToProperty subscribes at once, and WhenAnyValue reads MailAddress, which reads the
            // service, so the service must be assigned before this line.
            _isAllInputValid = IsAllInput.ToProperty(this, vm => vm.IsAllInputValid).DisposeWith(_disposeBag);

            // The command's can-execute is the same non-empty check, so the button is disabled
            // while the address is empty.
            FooterButton_Click
                = CreateMSAsyncCommand(FooterButton_ClickImpl, IsAllInput);

            BackButton_Click
                = CreateMSAsyncCommand(BackButton_ClickImpl);
        }
        #endregion

        #region チャンネル

        /// <summary>
        /// フッターボタン実装
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            await RegisterCallBack(CheckEmailCallback, nameof(FooterButton_ClickImpl));
        }

        /// <summary>
        /// 戻るボタン実装
        /// </summary>
        /// <returns></returns>
        private Task BackButton_ClickImpl()
        {
            // There is no asynchronous work here, so the transition runs synchronously and a
            // completed task satisfies the command's Task signature.
            Transition(PopStackKeys.ReturnFirstLogin);
            return Task.CompletedTask;
        }

        #endregion

        #region コールバック

        /// <summary>
        /// メールアドレスチェック
        /// </summary>
        private async Task CheckEmailCallback()
        {
            // 入力値チェック
            var judge = MSValidationCheck.IsRfc5322MailAddress(MailAddress);
            // Any result other than Success is handed to the interaction so the view can choose
            // its message from it, and no server call is made.
            if (judge != MSValidationCheckResult.Success)
            {
                // エラーダイアログ表示
                await ValidationInteraction.Handle(judge);
            }
            else
            {
                // サーバ側の認証チェック
                if (await ExecuteBackGroundTask(async (cancellationToken)
                        => await _registerMembershipService.GetAuthenticationCodeObservable()))
                {
                    // 画面遷移
                    RegisterCallBack(CheckEmailSuccessCallback, nameof(CheckEmailCallback));
                }
            }
        }

        /// <summary>
        /// メールアドレスチェック成功時の処理
        /// </summary>
        private void CheckEmailSuccessCallback()
        {
            // Moves to the code entry screen, which reads the masked address from the same
            // service.
            Transition<RegisterMembershipConfirmCodeCheckViewModel>();

            return;
        }

        #endregion
    }
}
