/*
 * Dialog view model for entering and submitting a new postal code. Any edit to ZipText marks the
 * data as changed, and IsInputValid combines that flag with a non-empty value to enable the set
 * button. The right footer command validates the code with JudgeRule8 and stops on a nonzero
 * result. Otherwise it hands the code to the membership service and runs the update as a
 * background task. It then shows a success or error interaction, reloads member info on success,
 * and dismisses the dialog. The left footer command only dismisses.
 */
using System;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeMembership;
using Suica.Model.Services;
using Suica.ViewModel;

namespace Suica.ViewModel {
    public class ChangeZipCodeViewModel : SuicaDialogBaseViewModel {
        private IChangeMembershipService _changeMembershipService;
        // 入力された郵便番号
        private string _zipText;
        // 郵便番号バリデーション結果
        private MSValidationCheckResult _ValidationResult = MSValidationCheckResult.NoRequiredError;
        // エラーか
        private bool _isError;
        // データが変わったか
        private bool _isDataChanged;

        public Interaction<Unit, Unit> ShowUpdateSuccessDialog { get; } = new();
        public Interaction<Unit, Unit> ShowUpdateErrorDialog { get; } = new();

        /// <summary>
        /// 郵便番号
        /// </summary>
        public string ZipText
        {
            get => _zipText;
            set
            {
                // The flag is set before RaiseAndSetIfChanged and never cleared in this class.
                // After any different value is assigned, IsInputValid depends only on the text
                // being non-empty, even if the user types the earlier value back.
                if (value != _zipText)
                {
                    _isDataChanged = true;
                }
                this.RaiseAndSetIfChanged(ref _zipText, value);
                // IsInputValid is computed and has no notification of its own, so it is raised
                // after every assignment so that bindings re-read it.
                this.RaisePropertyChanged(nameof(IsInputValid));
            }
        }

        /// <summary>
        /// 郵便番号の検査結果
        /// </summary>
        public MSValidationCheckResult ValidationResult
        {
            get => _ValidationResult;
            private set => this.RaiseAndSetIfChanged(ref _ValidationResult, value);
        }

        /// <summary>
        /// エラーかどうか
        /// </summary>
        public bool IsError
        {
            get => _isError;
            private set => this.RaiseAndSetIfChanged(ref _isError, value);
        }

        /// <summary>
        /// 設定ボタンを活性化するかどうか
        /// </summary>
        public bool IsInputValid
        {
            get
            {
                // With no edit yet, _zipText is null and this is false. After typing a code it is
                // true, and clearing the box makes it false again.
                return !string.IsNullOrEmpty(ZipText) && _isDataChanged;
            }
        }

        public ChangeZipCodeViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IChangeMembershipService changeMembershipService)
            : base(backgroundTaskService, appStateService)
        {
            _changeMembershipService = changeMembershipService;
            FooterRightButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
            FooterLeftButton_Click = CreateMSCommand(FooterLeftButton_ClickImpl);
            ValidationCheck = CreateMSCommand(ValidationCheckImp);

            this.RaisePropertyChanged(nameof(IsInputValid));
        }

        /// <summary>
        /// 郵便番号を検査する
        /// </summary>
        public ReactiveCommand<Unit, Unit> ValidationCheck { get; private set; }
        private void ValidationCheckImp()
        {
            // The setter raises a change only when the new result differs from the stored one.
            this.ValidationResult = MSValidationCheck.JudgeRule8(this.ZipText);
            return;
        }

        public ReactiveCommand<Unit, Unit> FooterRightButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> FooterLeftButton_Click { get; private set; }

        private async Task FooterButton_ClickImpl()
        {
            // 郵便番号確認
            ValidationCheckImp();
            // OKの場合
            IsError = (int)ValidationResult != 0;
            // Zero is the only passing result and any other value counts as an error. IsError is
            // set before returning, so the view can show the error while the dialog stays open.
            if (IsError)
            {
                return;
            }

            // 郵便番号更新処理
            _changeMembershipService.InputZipCode.OnNext(ZipText);
            // The update call takes no argument, so the code is pushed into InputZipCode first and
            // the update must run after it.
            if(await UpdateZipCodeImpl())
            {
                var _ = await ShowUpdateSuccessDialog.Handle(Unit.Default);
                // The reload result is ignored, and the dialog closes whether or not the reload
                // succeeds.
                await LoadMemberInfoImpl();
            }
            else
            {
                var _ = await ShowUpdateErrorDialog.Handle(Unit.Default);
            }
            // Reached after either the success or error dialog, so every update attempt ends in
            // dismissal. Only a validation error keeps the dialog open.
            _dismissStream.OnNext(Unit.Default);
        }

        private void FooterLeftButton_ClickImpl()
        {
            _dismissStream.OnNext(Unit.Default);
        }

        private async Task<bool> UpdateZipCodeImpl()
        {
            // Runs the service call through the base class background task runner with an empty
            // string argument. The cancellation token it supplies is not passed on to the service.
            return await ExecuteBackGroundTask( async (cancellationToken) =>
            {
                return await _changeMembershipService.UpdateZipCodeObservable();
            }, string.Empty);
        }

        private async Task<bool> LoadMemberInfoImpl()
        {
            return await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                return await _changeMembershipService.GetMembershipInfoAsync();
            }, string.Empty);
        }
    }
}
