/*
 * Collects a new password and its confirmation for the forgotten-password flow, then submits the
 * change through an injected reset-password service. The Password setter passes each entry to the
 * service's replay subject. A stream combining both fields enables the submit command only while
 * neither field is null or empty. On submit, each field is checked with
 * MSValidationCheck.JudgeRule13, then the two fields are compared, and only then does the service
 * update run as a background task. Dialogs are raised through Interaction objects that the view
 * must handle, and a successful update or a confirmed cancel pops back to normal login.
 */
using System;
using System.Threading.Tasks;
using ReactiveUI;
using Splat;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using Suica.Model.Services;
using Suica.Model.ResetPassword;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;

namespace Suica.ViewModel
{
    public class ForgetPasswordRegisterViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Set once in the constructor. PasswordSubject and the Password setter both dereference
        /// it, so a null service makes them throw NullReferenceException.
        /// </summary>
        IResetPasswordService _resetPasswordService = null;

        /// <summary>
        /// Stays null until the view first sets Password, and IsAllInput counts null the same as an
        /// empty string.
        /// </summary>
        private string _password = null;

        /// <summary>
        /// パスワードの変更を送信する Subject.
        /// バインディングした Subject に文字列が送られることを確認できれば良いので、UI スレッドからさえ呼び出せることを保証できれば IObservable に降格しても構いません。
        /// ここでは実際に受信するので Subject に昇格させてあります。
        /// </summary>
        public virtual ReplaySubject<string> PasswordSubject => _resetPasswordService.Password;

        /// <summary>
        /// パスワード入力欄にバインディングされるプロパティ．
        /// UI スレッドから呼び出されます。
        /// </summary>
        public virtual string Password
        {
            set
            {
                // The value goes to the service before the change check, so every set is pushed to
                // the replay subject, even one that repeats the current text, and later
                // subscribers receive the buffered entries.
                this._resetPasswordService.Password.OnNext(value);
                this.RaiseAndSetIfChanged(ref _password, value);
            }
            get => _password;
        }

        private string _confirmPassword = null;
    
        /// <summary>
        /// パスワード確認欄にバインディングされるプロパティ．
        /// UI スレッドから呼び出されます。
        /// </summary>
        public virtual string ConfirmPassword
        {
            set => this.RaiseAndSetIfChanged(ref _confirmPassword, value);

            get => _confirmPassword;
        }

        /// <summary>
        /// 全入力チェック結果
        /// </summary>
        public bool IsAllInputValid => _isAllInputValid.Value;
        /// <summary>
        /// Fed by the IsAllInput stream in the constructor and disposed with _disposeBag, so
        /// IsAllInputValid follows the latest pair of field values.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isAllInputValid;

        /// <summary>
        /// 全入力チェックが有効のObservableを取得(ボタンのEnable判定などに使う)
        /// </summary>
        private IObservable<bool> IsAllInput
        {
            // WhenAnyValue emits the current pair on subscription, so with both fields null the
            // first value is false. Each access of this getter builds a new chain, and
            // Publish().RefCount() shares one upstream subscription only among subscribers of that
            // same chain.
            get => this.WhenAnyValue(x => x.Password, x => x.ConfirmPassword,
                (x, y) => !string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(y))
                .Publish()
                .RefCount();
        }

        /// <summary>
        /// パスワードポリシーエラーダイアログを表示するインタラクション
        /// </summary>
        public Interaction<Unit, Unit> ShowPasswordPolocyErrorDialog {
            get;
        } = new Interaction<Unit, Unit>();

        /// <summary>
        /// パスワード不一致エラーダイアログを表示するインタラクション
        /// </summary>
        public Interaction<Unit, Unit> ShowPasswordUnmathErrorDialog {
            get;
        } = new Interaction<Unit, Unit>();

        /// <summary>
        /// パスワード変更エラーダイアログを表示するインタラクション
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateErrorDialog {
            get;
        } = new Interaction<Unit, Unit>();

        /// <summary>
        /// パスワード変更成功ダイアログを表示するインタラクション
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateSuccessDialog {
            get;
        } = new Interaction<Unit, Unit>();

        /// <summary>
        /// パスワード入力欄しバリデーションエラーダイアログを表示するインタラクション
        /// </summary>
        public Interaction <MSValidationCheckResult, Unit> ValidationPasswordInteraction {
            get;
        } = new Interaction<MSValidationCheckResult, Unit>();

        /// <summary>
        /// 確認入力欄しバリデーションエラーダイアログを表示するインタラクション
        /// </summary>
        public Interaction<MSValidationCheckResult, Unit> ValidationPasswordConfirmInteraction {
            get;
        } = new Interaction<MSValidationCheckResult, Unit>();

        /// <summary>
        /// パスワード不要で登録のダイアログを表示するインタラクション
        /// </summary>
        public Interaction<Unit, Unit> ShowNonPassUpdateSuccessDialog {
            get;
        } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 中断ダイアログ表示用インタラクション
        /// </summary>
        public Interaction<Unit, bool> ShowCancelDialog { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンドタスクサービス</param>
        /// <param name="appState">アプリケーション状態</param>
        /// <param name="resetPassrodService">パスワードリセットサービス</param>
        /// <param name="scheduler">実行時のスケジューラ</param>
        public ForgetPasswordRegisterViewModel(
            IBackgroundTaskService backgroundTaskService, IAppStateService appState, IResetPasswordService resetPassrodService, IScheduler scheduler = null)
            : base(backgroundTaskService, appState)
        {
            // Must be assigned before any binding touches Password or PasswordSubject, because
            // both read it.
            this._resetPasswordService = resetPassrodService;

            // Uses its own IsAllInput chain, separate from the one the footer command receives for
            // its can-execute.
            _isAllInputValid = IsAllInput
                .ToProperty(this, (ForgetPasswordRegisterViewModel vm) => vm.IsAllInputValid)
                .DisposeWith(this._disposeBag);

            // 中断リンク押下コマンドの生成
            CancelLink_Click = base.CreateMSAsyncCommand(CancelLink_ClickImpl);

            // 「変更する」ボタン
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl, IsAllInput);

            //3xxx系の場合はアプリを終了する
            _flagResultCode3xxxToAppFinish = true;
        }

        /// <summary>
        /// フッター「変更する」ボタン押下コマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click;

        /// <summary>
        /// 中断リンク押下コマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> CancelLink_Click { get; private set; }

        /// <summary>
        /// フッター「変更する」ボタン押下Impl
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            // The password is checked first. On any non-Success result, that result goes to
            // ValidationPasswordInteraction and the method stops, so the confirmation field is not
            // checked until the password passes.
            MSValidationCheckResult resultPass = MSValidationCheck.JudgeRule13(this.Password);
            if (resultPass != MSValidationCheckResult.Success) {
                await ValidationPasswordInteraction.Handle(resultPass);
                return;
            }

            // Applies the same rule to the confirmation field and reports failures through its own
            // interaction.
            MSValidationCheckResult resultPassConfirm = MSValidationCheck.JudgeRule13(this.ConfirmPassword);
            if (resultPassConfirm != MSValidationCheckResult.Success)
            {
                await ValidationPasswordConfirmInteraction.Handle(resultPassConfirm);
                return;
            }

            // 入力エリア妥当性チェック
            if (this.Password != this.ConfirmPassword)
            {
                // C# string inequality compares ordinally and case-sensitively, so two entries
                // that differ only in letter case also end up here.
                await ShowPasswordUnmathErrorDialog.Handle(Unit.Default);
                return;
            }

            // The lambda ignores its cancellation token and only awaits the service's
            // UpdatePasswordObservable. The comparison is reached only after both fields pass the
            // rule and match.
            BusinessResultCode result = await _backgroundTaskService.ExecuteBackGroundTask(
                    async (cancellationToken) =>
                    {
                        return await _resetPasswordService.UpdatePasswordObservable();
                    }, true);

            // A result that passes IsSuccessCode takes the success path even when it is not
            // BusinessResultCode.Succeeded.
            if (result.IsSuccessCode())
            {
                // Hands UpdatePasswordCallback to RegisterCallBack with the method name as a
                // string label, instead of awaiting the dialogs directly.
                await RegisterCallBack(UpdatePasswordCallback, "FooterButton_ClickImpl");
            }
            else if(result != BusinessResultCode.Succeeded)
            {
                // Any result that fails IsSuccessCode and is not Succeeded shows the update error
                // dialog.
                await RegisterCallBack(UpdatePasswordErrorCallback, "FooterButton_ClickImpl");
            }
        }

        /// <summary>
        /// パスワード変更のコールバック
        /// </summary>
        private async Task UpdatePasswordCallback()
        {
            // BusinessType's Value is compared with the literal "22". A match shows the
            // no-password success dialog, and anything else shows the standard success dialog.
            if (_resetPasswordService.BusinessType.Value.Equals("22"))
            {
                await ShowNonPassUpdateSuccessDialog.Handle(Unit.Default);
            }
            else
            {
                await ShowUpdateSuccessDialog.Handle(Unit.Default);
            }
            // Runs only after the chosen success dialog's handler completes, so navigation back to
            // normal login waits for the view.
            Transition(PopStackKeys.ReturnNormalLogin);
        }

        /// <summary>
        /// パスワード変更エラーのコールバック
        /// </summary>
        private async Task UpdatePasswordErrorCallback()
        {
            // Only shows the dialog. Both fields keep their text, so the footer command stays
            // enabled and can run again.
            await ShowUpdateErrorDialog.Handle(Unit.Default);
        }

        /// <summary>
        /// 中断リンク押下Impl
        /// </summary>
        /// <returns>Unit</returns>
        private async Task<Unit> CancelLink_ClickImpl()
        {
            // The confirm-then-navigate sequence is wrapped in a lambda and given to
            // RegisterCallBack with nameof(CancelLink_ClickImpl) as its label.
            await RegisterCallBack(async () =>
            {
                bool isTransition = await ShowCancelDialog.Handle(Unit.Default);

                // The bool comes from the ShowCancelDialog handler. False leaves the user on this
                // form with both inputs kept.
                if (isTransition)
                {
                    Transition(PopStackKeys.ReturnNormalLogin);
                }
            }, nameof(CancelLink_ClickImpl));

            // Unit.Default is the command's result whether or not the user left the screen.
            return Unit.Default;
        }
    }
}
