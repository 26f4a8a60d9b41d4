/*
 * Drives the screen where the user enters the emailed confirmation code. The footer command is
 * enabled only while ConfirmCode is non-empty. Pressing it runs a local check with
 * MSValidationCheck.JudgeRule6 and raises one of two validation interactions if that check fails;
 * otherwise it asks IRegisterMembershipService to check the code in a background task. A passing
 * result moves to RegisterMembershipSettingPasswordViewModel and a failing one raises
 * ShowErrorDialog. The mail address shown here comes from the same service, which the publish
 * screen fills before navigating here.
 */
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// メール認証コードチェック画面のビューモデル
    /// </summary>
    public class RegisterMembershipConfirmCodeCheckViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// 新規会員登録サービス
        /// </summary>
        private readonly IRegisterMembershipService _registerMembershipService;

        /// <summary>
        /// テキストリソースプロバイダ
        /// </summary>
        private readonly ITextResourceProvider _textResourceProvider;

        /// <summary>
        /// 認証コード（変更通知あり）
        /// </summary>
        private string _confirmCode;

        /// <summary>
        /// メールアドレス（変更通知あり）
        /// </summary>
        public ObservableAsPropertyHelper<string> _maskedMailAddress;

        /// <summary>
        /// フッターボタンクリックコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        /// <summary>
        /// 認証コード（変更通知あり）
        /// </summary>
        public string ConfirmCode
        {
            get => _confirmCode;
            // RaiseAndSetIfChanged raises PropertyChanged only when the value differs, and that
            // notification is what feeds IsInputsValid and so the footer button's enabled state.
            set => this.RaiseAndSetIfChanged(ref _confirmCode, value);
        }

        /// <summary>
        /// メールアドレス（変更通知あり）
        /// </summary>
        public string MaskedMailAddress
        {
            // Formats the latest masked address from the service into the text resource with id
            // ADSC-0202-03 and key sendMailText. Until the service emits, _maskedMailAddress.Value
            // holds the helper's default, null.
            get => _textResourceProvider.GetTextResourceById("ADSC-0202-03", "sendMailText", _maskedMailAddress.Value);
        }

        /// <summary>
        /// ダイアログ表示InteractionDefenition
        /// </summary>
        public Interaction<Unit, Unit> ShowErrorDialog { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 認証コードエラーダイアログ表示InteractionDefenition
        /// </summary>
        public Interaction<Unit, Unit> ValidationCCConfirmCodeInteraction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 認証コードの前後スペースエラーダイアログ表示InteractionDefenition
        /// </summary>
        public Interaction<Unit, Unit> ValidationVCConfirmCodeInteraction { get; } = new Interaction<Unit, Unit>();


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンドタスクサービス</param>
        public RegisterMembershipConfirmCodeCheckViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IRegisterMembershipService registerMembershipService,
            ITextResourceProvider textResourceProvider
            )
            : base(backgroundTaskService, appState)
        {
            _flagResultCode3xxxToAppFinish = true;
            _registerMembershipService = registerMembershipService;
            _textResourceProvider = textResourceProvider;

            // Subscribes to the service's masked address stream so that each emission raises a
            // change notification for MaskedMailAddress. The service and the text provider are
            // assigned above because this line and the getter read them. DisposeWith ends the
            // subscription when _disposeBag is disposed.
            _maskedMailAddress = _registerMembershipService.MaskedMailAddress.ToProperty(this, vm => vm.MaskedMailAddress).DisposeWith(_disposeBag);

            // IsInputsValid is the command's can-execute stream, so the footer button stays
            // disabled until a code is typed.
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl, IsInputsValid);

        }

        /// <summary>
        /// For null, null &gt; 0 is false; for "", 0 &gt; 0 is false; "123456" gives true. Only
        /// emptiness is checked here, and the content is checked by JudgeRule6 after the click.
        /// </summary>
        private IObservable<bool> IsInputsValid =>
            this.WhenAnyValue(
                x => x.ConfirmCode,
                (confirmCode) => (confirmCode?.Length > 0));

        /// <summary>
        /// フッターボタン実装
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            await RegisterCallBack(MSValidationCheckCallback, nameof(FooterButton_ClickImpl));
        }

        /// <summary>
        /// 認証コードチェック
        /// </summary>
        private async Task MSValidationCheckCallback()
        {
            // The local check runs first so that a malformed code never reaches the service call
            // below.
            var judge = MSValidationCheck.JudgeRule6(ConfirmCode);
            switch (judge)
            {
                // Each error result has its own interaction so the view can show a separate dialog
                // for it, and neither case calls the service.
                case MSValidationCheckResult.LengthError:
                    await ValidationCCConfirmCodeInteraction.Handle(Unit.Default);
                    break;
                case MSValidationCheckResult.CharTypeError:
                    await ValidationVCConfirmCodeInteraction.Handle(Unit.Default);
                    break;
                default:
                    // The boolean from ExecuteBackGroundTask picks the branch: true moves on to
                    // the password screen and false shows the error dialog.
                    if (await ExecuteBackGroundTask(async (cancellationToken)
                        => await _registerMembershipService.CheckAuthenticationCodeObservable(ConfirmCode)))
                    {
                        RegisterCallBack(TransitionCallback, nameof(MSValidationCheckCallback));
                    }
                    else
                    {
                        await RegisterCallBack(ShowErrorDialogCallback, nameof(MSValidationCheckCallback));
                    }
                    break;
            }
        }

        /// <summary>
        /// 画面遷移
        /// </summary>
        private void TransitionCallback()
        {
            Transition<RegisterMembershipSettingPasswordViewModel>();
        }

        /// <summary>
        /// ダイアログ表示
        /// </summary>
        private async Task ShowErrorDialogCallback()
        {
            await ShowErrorDialog.Handle(Unit.Default);
        }
    }
}
