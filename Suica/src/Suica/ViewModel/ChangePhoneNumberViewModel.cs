/*
 * Drives a phone-number edit dialog: the number is validated by rule 9 and passed to the
 * membership service, and then an update is run. The Confirm button is enabled only when the
 * number is non-empty and has changed at least once since the view model was created. The right
 * footer button validates the number, pushes it into the service, runs the update in a background
 * task, and on success shows a dialog and reloads the member info. Either outcome then closes the
 * dialog through the base class's dismiss stream.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using MFCCommonLibrary;
using Suica.Model;
using Suica.Model.ChangeMembership;

namespace Suica.ViewModel
{
    /// <summary>
    /// 携帯電話番号編集ViewModel
    /// </summary>
    public class ChangePhoneNumberViewModel : SuicaDialogBaseViewModel
    {
        /// <summary>
        /// 本登録情報取得サービス
        /// </summary>
        private IChangeMembershipService _changeMembershipService;

        /// <summary>
        /// 携帯電話番号
        /// </summary>
        private string _phoneNumber;

        /// <summary>
        /// バリデーションチェック結果
        /// </summary>
        private MSValidationCheckResult _ValidationResult = MSValidationCheckResult.NoRequiredError;

        /// <summary>
        /// エラーフラグ
        /// </summary>
        private bool _isError = false;
        
        /// <summary>
        /// 設定が更新されたかのフラグ
        /// </summary>
        private bool _isDataChanged = false;

        /// <summary>
        /// 携帯電話番号の設定、取得
        /// </summary>
        public string PhoneNumber
        {
            // Holds the text bound from the view; the setter below also tracks whether it was ever
            // changed.
            get => _phoneNumber;
            set
            {
                // The flag is set before the value is stored, so the IsInputValid notification
                // below already sees the new flag.
                if (value != _phoneNumber)
                {
                    // Nothing in this class sets the flag back to false. For example, if the value
                    // goes from null to "0901234" and back to null, the flag stays true and only
                    // the empty check blocks the button.
                    _isDataChanged = true;
                }
                this.RaiseAndSetIfChanged(ref _phoneNumber, value);
                // IsInputValid is a computed property with no setter, so its change has to be
                // raised here by hand after every assignment.
                this.RaisePropertyChanged(nameof(IsInputValid));
            }
        }

        /// <summary>
        /// バリデーションチェック結果
        /// </summary>
        public MSValidationCheckResult ValidationResult
        {
            // Starts as NoRequiredError and is replaced only by ValidationCheckImp.
            get => _ValidationResult;
            private set => this.RaiseAndSetIfChanged(ref _ValidationResult, value);
        }

        /// <summary>
        /// エラー設定、取得
        /// </summary>
        /// <value>true:エラー有, false:エラー無し</value>
        public bool IsError
        {
            get => _isError;
            // Written only by the right footer button handler, which recomputes it on every press.
            private set => this.RaiseAndSetIfChanged(ref _isError, value);
        }

        /// <summary>
        /// 確定判定
        /// </summary>
        public bool IsInputValid => !string.IsNullOrEmpty(PhoneNumber) && _isDataChanged;

        /// <summary>
        /// 更新に成功したときに表示する通知ダイアログ
        /// <br/>オペレーション処理結果を受け取る
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateSuccessDialog { get; } =
            new Interaction<Unit, Unit>();

        /// <summary>
        /// 更新に失敗したときに表示する通知ダイアログ
        /// <br/>オペレーション処理結果を受け取る
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateErrorDialog { get; } =
            new Interaction<Unit, Unit>();

        /// <summary>
        /// 携帯電話番号編集ViewModelコンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService"></param>
        /// <param name="appStateService"></param>
        /// <param name="changeMembershipService"></param>
        public ChangePhoneNumberViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IChangeMembershipService changeMembershipService) : base(backgroundTaskService,
            appStateService, null)
        {
            // The service is used both to receive the number and to run the update and the reload.
            _changeMembershipService = changeMembershipService;

            // No can-execute stream is passed here, unlike the password dialog, so whether the
            // button is enabled relies on the view reading IsInputValid.
            FooterRightButton_Click =
                CreateMSAsyncCommand(FooterButton_ClickImpl);
            FooterLeftButton_Click =
                CreateMSCommand(FooterLeftButton_ClickImpl);
            ValidationCheck =
                CreateMSCommand(ValidationCheckImp);
        }

        /// <summary>
        /// 携帯電話番号をバリデーションチェックするためのコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> ValidationCheck { get; private set; }

        /// <summary>
        /// 携帯電話番号のバリデーションチェック
        /// </summary>
        private void ValidationCheckImp()
        {
            // Rule 9 is applied to the current text, and that result alone decides IsError.
            ValidationResult = MSValidationCheck.JudgeRule9(PhoneNumber);
        }

        /// <summary>
        /// フッター右ボタン（onRightButtonClick）
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterRightButton_Click { get; private set; }

        /// <summary>
        /// フッター左ボタン（onLeftButtonClick）
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterLeftButton_Click { get; private set; }

        /// <summary>
        /// フッター右ボタン（onRightButtonClick）
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            // Validation runs again here, so a value edited after the last ValidationCheck run is
            // still checked before sending.
            ValidationCheckImp();
            IsError = ValidationResult != MSValidationCheckResult.Success;
            if (IsError)
                return;
            // The update call below takes no arguments; this push is the only place in this class
            // where the service receives the number.
            _changeMembershipService.InputPhoneNumber.OnNext(PhoneNumber);

            //電話番号更新用
            var result = await UpdatePhoneNumberImpl();
            // A successful update is followed by a reload whose boolean result is not examined.
            if (result)
            {
                //更新確認ダイアログ画面
                await ShowUpdateSuccessDialog.Handle(Unit.Default);

                //アップデートが成功したら本登録サービスに取り込む
                await LoadMemberInfoImpl();
            }
            else
            {
                //「データの更新に失敗しました。再度やり直して下さい。」(U2WP_E18) 画面番号:S14504_P/03C
                await ShowUpdateErrorDialog.Handle(Unit.Default);
            }

            // This runs on both success and failure, so the dialog closes after either dialog
            // finishes, but not when validation fails.
            _dismissStream.OnNext(Unit.Default);
        }

        /// <summary>
        /// フッター左ボタン（onLeftButtonClick）
        /// </summary>
        private void FooterLeftButton_ClickImpl()
        {
            // Closes the dialog without sending the number or validating it.
            _dismissStream.OnNext(Unit.Default);
        }

        /// <summary>
        /// 携帯電話番号更新
        /// </summary>
        /// <returns>取得結果</returns>
        private async Task<bool> UpdatePhoneNumberImpl()
        {
            // The update runs through the base class's background task wrapper, and its boolean
            // becomes the result.
            return await this.ExecuteBackGroundTask<bool>(async cancellationToken =>
            {
                return await _changeMembershipService.UpdatePhoneNumberObservable();
            });
        }

        /// <summary>
        /// 再度会員情報を取ってくる
        /// </summary>
        /// <returns></returns>
        private async Task<bool> LoadMemberInfoImpl()
        {
            // The membership info is fetched again after a successful update, inside the same
            // background wrapper.
            return await this.ExecuteBackGroundTask<bool>(async cancellationToken =>
            {
                return await _changeMembershipService.GetMembershipInfoAsync();
            });
        }
    }
}
