/*
 * Drives a password-change dialog: three text fields are checked one by one through their
 * commands, and again all together when the right button is pressed. The three texts feed a
 * combined stream that supplies IsInputValid and is also passed to the right-button command. The
 * right button validates all three fields, checks that the new and confirmation texts match, and
 * asks the membership service to update the password in a background task. On success it awaits
 * two interactions and then closes the dialog through the base class's dismiss stream; on failure
 * it shows an error dialog and keeps the dialog open. The left button closes the dialog without
 * doing anything else.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.ChangeMembership;

namespace Suica.ViewModel
{
    /// <summary>
    /// PWUD編集ViewModel
    /// </summary>
    public class ChangePasswordViewModel : SuicaDialogBaseViewModel
    {
        /// <summary>
        /// パスワード変更
        /// </summary>
        private IChangeMembershipService _changeMembershipService;

        /// <summary>
        /// 変更前のパスワード
        /// </summary>
        private string _beforeText;

        /// <summary>
        /// 変更後のパスワード
        /// </summary>
        private string _afterText;

        /// <summary>
        /// 変更確認用パスワード
        /// </summary>
        private string _confirmText;

        /// <summary>
        /// 変更前パスワードのバリデーションチェック結果
        /// </summary>
        private MSValidationCheckResult _beforeValidationResult = MSValidationCheckResult.NoRequiredError;

        /// <summary>
        /// 変更後パスワードのバリデーションチェック結果
        /// </summary>
        private MSValidationCheckResult _afterValidationResult = MSValidationCheckResult.NoRequiredError;

        /// <summary>
        /// 変更確認用パスワードのバリデーションチェック結果
        /// </summary>
        private MSValidationCheckResult _confirmValidationResult = MSValidationCheckResult.NoRequiredError;

        /// <summary>
        /// エラーフラグ
        /// </summary>
        private bool _isError = false;

        /// <summary>
        /// 確定判定
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isInputValid;

        /// <summary>
        /// 変更前のパスワード設定、取得
        /// </summary>
        public string BeforeText
        {
            // Holds the current password text; it is only checked by a rule when a validation
            // command runs or the right button is pressed.
            get => _beforeText;
            // RaiseAndSetIfChanged raises PropertyChanged only when the value differs, and that
            // change is what makes IsInput emit again.
            set => this.RaiseAndSetIfChanged(ref _beforeText, value);
        }

        /// <summary>
        /// 変更後のパスワード設定、取得
        /// </summary>
        public string AfterText
        {
            get => _afterText;
            // Setting this does not rerun AfterValidationCheck; the stored result stays as it was
            // until that command or the right button runs.
            set => this.RaiseAndSetIfChanged(ref _afterText, value);
        }

        /// <summary>
        /// 変更確認用のパスワード設定、取得
        /// </summary>
        public string ConfirmText
        {
            get => _confirmText;
            // Equality with AfterText is tested only in RightButton_ClickImpl, after both texts
            // pass rule 13, and never while typing.
            set => this.RaiseAndSetIfChanged(ref _confirmText, value);
        }

        /// <summary>
        /// 変更前パスワードのバリデーションチェック結果
        /// </summary>
        public MSValidationCheckResult BeforeValidationResult
        {
            // Starts as NoRequiredError, so the view sees that state until this field is first
            // validated.
            get => _beforeValidationResult;
            // The setter is private, so these results change only through the validation methods
            // in this class.
            private set => this.RaiseAndSetIfChanged(ref _beforeValidationResult, value);
        }

        /// <summary>
        /// 変更後パスワードのバリデーションチェック結果
        /// </summary>
        public MSValidationCheckResult AfterValidationResult
        {
            get => _afterValidationResult;
            // Written only by AfterValidationCheckImp, which is run by its own command and again
            // by the right button.
            private set => this.RaiseAndSetIfChanged(ref _afterValidationResult, value);
        }

        /// <summary>
        /// 変更確認用パスワードのバリデーションチェック結果
        /// </summary>
        public MSValidationCheckResult ConfirmValidationResult
        {
            get => _confirmValidationResult;
            // Written only by ConfirmValidationCheckImp, which runs the same rule 13 used for the
            // new password.
            private set => this.RaiseAndSetIfChanged(ref _confirmValidationResult, value);
        }

        /// <summary>
        /// エラー設定、取得
        /// </summary>
        /// <value>true:エラー有, false:エラー無し</value>
        public bool IsError
        {
            get => _isError;
            // Set only by RightButton_ClickImpl, and every press recomputes it, so an earlier
            // error clears once all three fields pass.
            private set => this.RaiseAndSetIfChanged(ref _isError, value);
        }

        /// <summary>
        /// 確定判定
        /// </summary>
        public bool IsInputValid => _isInputValid.Value;

        /// <summary>
        /// 入力が3つ揃っているかの判定
        /// </summary>
        private IObservable<bool> IsInput =>
            this.WhenAnyValue(_ => _.BeforeText, _ => _.AfterText, _ => _.ConfirmText,
                (before, after, confirm) => !string.IsNullOrEmpty(before) && !string.IsNullOrEmpty(after) &&
                                            !string.IsNullOrEmpty(confirm)).Publish().RefCount();

        /// <summary>
        /// 変更後、変更確認用に一文字以上入力している
        /// </summary>
        private bool AllNotNoRequiredError => !string.IsNullOrEmpty(AfterText) &&
                                              !string.IsNullOrEmpty(ConfirmText);

        /// <summary>
        /// 変更後パスワードと変更確認用パスワードが一致していない時に表示する通知ダイアログ
        /// <br/>オペレーション処理結果を受け取る
        /// </summary>
        public Interaction<Unit, Unit> ShowPasswordUnmatchErrorDialog { get; } =
            new Interaction<Unit, Unit>();

        /// <summary>
        /// 更新に失敗したときに表示する通知ダイアログ
        /// <br/>オペレーション処理結果を受け取る
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateErrorDialog { get; } =
            new Interaction<Unit, Unit>();

        /// <summary>
        /// 更新に成功したときに表示する通知ダイアログ
        /// <br/>オペレーション処理結果を受け取る
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateSuccessDialog { get; } =
            new Interaction<Unit, Unit>();

        /// <summary>
        /// 更新に成功したときの対応ダイアログの返答
        /// <br/>オペレーション処理結果を受け取る
        /// </summary>
        public Interaction<Unit, Unit> SetUpdateSuccessResponse { get; } =
            new Interaction<Unit, Unit>();

        /// <summary>
        /// PWUD編集ViewModelconstructor
        /// </summary>
        /// <param name="backgroundTaskService"></param>
        /// <param name="appStateService"></param>
        /// <param name="changeMembershipService"></param>
        public ChangePasswordViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IChangeMembershipService changeMembershipService) : base(backgroundTaskService,
            appStateService, null)
        {
            // The service is kept for UpdatePasswordImpl, the only place in this class that calls
            // it.
            _changeMembershipService = changeMembershipService;

            // Each read of IsInput builds a new WhenAnyValue pipeline. IsInputValid therefore
            // follows its own subscription, which is true only while all three texts are
            // non-empty. For example, "a", "b" and "" give false.
            _isInputValid = IsInput
                .ToProperty(this, vm => vm.IsInputValid)
                .DisposeWith(_disposeBag);

            // IsInput is passed alongside the async handler, so this command is built on the same
            // all-three-filled condition that drives IsInputValid.
            RightButton_Click =
                CreateMSAsyncCommand(RightButton_ClickImpl, IsInput);
            // Closing needs no service call, so this uses the synchronous command factory.
            LeftButton_Click =
                CreateMSCommand(LeftButton_ClickImpl);
            // Each field has its own command, so the view can validate a single field without
            // touching the other two results.
            BeforeValidationCheck =
                CreateMSCommand(BeforeValidationCheckImp);
            AfterValidationCheck =
                CreateMSCommand(AfterValidationCheckImp);
            ConfirmValidationCheck =
                CreateMSCommand(ConfirmValidationCheckImp);
        }

        /// <summary>
        /// 変更前のパスワードのバリデーションチェック
        /// </summary>
        private void BeforeValidationCheckImp()
        {
            // The current password is checked against rule 4_2, which is different from the rule
            // 13 applied to the new and confirmation passwords.
            BeforeValidationResult = MSValidationCheck.JudgeRule4_2(BeforeText);
        }

        /// <summary>
        /// 変更後のパスワードのバリデーションチェック
        /// </summary>
        private void AfterValidationCheckImp()
        {
            // Only the result is stored here; IsError is not touched, so the error flag changes
            // only when the right button is pressed.
            AfterValidationResult = MSValidationCheck.JudgeRule13(AfterText);
        }

        /// <summary>
        /// 変更確認用のパスワードのバリデーションチェック
        /// </summary>
        private void ConfirmValidationCheckImp()
        {
            ConfirmValidationResult = MSValidationCheck.JudgeRule13(ConfirmText);
        }

        /// <summary>
        /// 変更前のパスワードをバリデーションチェックするためのコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> BeforeValidationCheck { get; private set; }

        /// <summary>
        /// 変更後のパスワードをバリデーションチェックするためのコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> AfterValidationCheck { get; private set; }

        /// <summary>
        /// 変更確認用のパスワードをバリデーションチェックするためのコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> ConfirmValidationCheck { get; private set; }

        /// <summary>
        /// PWUD編集ダイアログの右ボタン（onRightButtonClick）
        /// </summary>
        public ReactiveCommand<Unit, Unit> RightButton_Click { get; private set; }

        /// <summary>
        /// PWUD編集ダイアログの左ボタン（onLeftButtonClick）
        /// </summary>
        public ReactiveCommand<Unit, Unit> LeftButton_Click { get; private set; }

        /// <summary>
        /// PWUD編集ダイアログの右ボタン（onRightButtonClick）
        /// </summary>
        private async Task RightButton_ClickImpl()
        {
            // All three checks run again here, so the results reflect the current texts even if
            // the per-field commands never ran after the last edit.
            BeforeValidationCheckImp();
            AfterValidationCheckImp();
            ConfirmValidationCheckImp();
            // Success is the only passing result; any other result on any of the three
            // fields blocks the update and shows the error state.
            IsError = BeforeValidationResult != MSValidationCheckResult.Success ||
                      AfterValidationResult != MSValidationCheckResult.Success ||
                      ConfirmValidationResult != MSValidationCheckResult.Success;
            // Returning here skips both the mismatch dialog and the server call, so nothing is
            // sent while any field fails its rule.
            if (IsError)
                return;
            // The match test comes only after every field passes. For example, "pass1A" and
            // "pass2B" can each pass rule 13 and still end up here.
            if (AfterText != ConfirmText)
            {
                //「再入力されたパスワードが一致しません。」(U2WP_W03) 画面番号:S11504_P/01A
                await ShowPasswordUnmatchErrorDialog.Handle(Unit.Default);
                // After a mismatch the dialog stays open and IsError stays false, so the user can
                // correct the confirmation text.
                return;
            }

            //パスワード更新処理
            var result = await UpdatePasswordImpl(BeforeText, AfterText);
            // A false result covers any failure that UpdatePasswordImpl reports as false, and only
            // that error dialog is shown.
            if (result)
            {
                //更新確認ダイアログ画面
                await ShowUpdateSuccessDialog.Handle(Unit.Default);

                //パスワード変更
                await SetUpdateSuccessResponse.Handle(Unit.Default);

                // Dismissal happens only after both success interactions have completed, and only
                // on this path, so a failed update leaves the dialog open.
                _dismissStream.OnNext(Unit.Default);
            }
            else
            {
                //「パスワードの更新に失敗しました。入力されたパスワードを確認の上、再度やり直して下さい」(U2WP_E43) 画面番号:S11504
                await ShowUpdateErrorDialog.Handle(Unit.Default);
            }
        }

        /// <summary>
        /// PWUD編集ダイアログの左ボタン（onLeftButtonClick）
        /// </summary>
        private void LeftButton_ClickImpl()
        {
            // Emitting on the dismiss stream closes the dialog without validating the fields or
            // calling the service.
            _dismissStream.OnNext(Unit.Default);
        }

        /// <summary>
        /// パスワード更新　サーバーから取得
        /// </summary>
        /// <returns>取得結果</returns>
        private async Task<bool> UpdatePasswordImpl(string passwordBefore, string passwordAfter)
        {
            // The service call runs inside the base class's background task wrapper, and the
            // boolean it yields becomes the result of this method.
            return await this.ExecuteBackGroundTask<bool>(async cancellationToken =>
            {
                // The before and after passwords are passed exactly as entered; only rule
                // validation and the match test were applied to them.
                return await _changeMembershipService.UpdatePasswordObservable(passwordBefore, passwordAfter);
            });
        }
    }
}
