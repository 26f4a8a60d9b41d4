/*
 * Drives a password-setting screen in the model-change flow. The new password is stored in the
 * service's SuicaPasswordAfter subject, while the confirmation is kept in this class. Each setter
 * recomputes ButtonEnable, so the footer button is enabled only when both fields are non-empty.
 * Tapping the footer validates both values with JudgeRule13, checks that they match, and then
 * calls the service in a background task. Each outcome is reported through a ReactiveUI
 * interaction that the view must handle. On success the stored passwords are cleared and
 * navigation moves to the first-membership login; cancelling asks for confirmation first.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;
using Suica.Model;
using System.Reactive.Linq;
using ReactiveUI;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
namespace Suica.ViewModel
{
    public class ModelChangeSettingPasswordViewModel : SuicaBaseViewModel
    {
        private IModelChangeService _modelChangeService;
        private bool _ButtonEnable;
        private bool _isPasswordInput;
        private bool _isConfirmInput;

        public ModelChangeSettingPasswordViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IModelChangeService modelChangeService)
            : base(backgroundTaskService, appStateService, null)
        {
            _modelChangeService = modelChangeService;

            CancelLink_Click = CreateMSAsyncCommand(CancelLink_ClickImpl);
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
            _flagResultCode3xxxToAppFinish = true;
        }

        public Interaction<Unit, Unit> PasswordUnmatchErrorPopup { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> PasswordUpdateErrorPopup { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> PasswordUpdateSuccessPopup { get; } = new Interaction<Unit, Unit>();

        public ReactiveUI.Interaction<Unit, bool> ShowCancelDialog { get; } = new ReactiveUI.Interaction<Unit, bool>();

        public Interaction<MSValidationCheckResult, Unit> PsswordValidationInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();
        public Interaction<MSValidationCheckResult, Unit> ConfirmValidationInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();


        /// <summary>
        /// result starts as false and changes only if the awaited service call inside
        /// ExecuteBackGroundTask assigns it, so any other path returns false.
        /// </summary>
        async Task<bool> UpdatePasswordImpl(string password)
        {
            bool result = false;
            await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                result = await _modelChangeService.UpdatePasswordObservable(password);
            });
            return result;

        }

        public bool ButtonEnable { get { return _ButtonEnable; } set { this.RaiseAndSetIfChanged(ref _ButtonEnable, value); } }

        /// <summary>
        /// True only when both the password and the confirmation have been set to non-empty strings
        /// through their setters; an empty string or null clears the matching flag.
        /// </summary>
        private bool IsAllInput { get { return _isPasswordInput && _isConfirmInput; } }

        /// <summary>
        /// Reads back the latest value pushed to SuicaPasswordAfter; if none is available, the
        /// getter returns null.
        /// </summary>
        public string Password
        {
            get
            {
                _modelChangeService.SuicaPasswordAfter.TryGetValue(out string passwordValue);
                return passwordValue;
            }
            set
            {
                // The value is pushed to the service subject before the change notification, so a
                // binding that reads the getter on notification already sees the new value.
                _modelChangeService.SuicaPasswordAfter.OnNext(value);
                this.RaisePropertyChanged(nameof(Password));
                _isPasswordInput = !String.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }

        private string _confirmPassword;
        /// <summary>
        /// Unlike Password, the confirmation lives only in this view model; its setter updates
        /// _isConfirmInput and ButtonEnable in the same way.
        /// </summary>
        public string ConfirmPassword { get { return _confirmPassword; } set { this.RaiseAndSetIfChanged(ref _confirmPassword, value); _isConfirmInput = !String.IsNullOrEmpty(value); ButtonEnable = IsAllInput; } }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; private set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CancelLink_Click { get; private set; }


        public async Task FooterButton_ClickImpl()
        {
            // The checks run in a fixed order and stop at the first failure: password rule,
            // confirmation rule, equality, then the service update. The failing JudgeRule13 result
            // is computed again so it can be passed to the view's interaction.
            if (MSValidationCheck.JudgeRule13(this.Password) != MSValidationCheckResult.Success)
            {
                await PsswordValidationInteraction.Handle(MSValidationCheck.JudgeRule13(this.Password));
            }
            else if (MSValidationCheck.JudgeRule13(this.ConfirmPassword) != MSValidationCheckResult.Success)
            {
                await ConfirmValidationInteraction.Handle(MSValidationCheck.JudgeRule13(this.ConfirmPassword));
            }
            else if (this.Password != this.ConfirmPassword)
            {
                await PasswordUnmatchErrorPopup.Handle(Unit.Default);
            }
            else if (await UpdatePasswordImpl(this.Password) == true)
            {
                await PasswordUpdateSuccessPopup.Handle(Unit.Default);
                // After a successful update, clears both the new password and the account password
                // in the service before leaving the screen.
                _modelChangeService.SuicaPasswordAfter.OnNext("");
                _modelChangeService.AccountPassword.OnNext("");

                Transition(PopStackKeys.FirstMembershipLogin);
            }
            else
            {
                await PasswordUpdateErrorPopup.Handle(Unit.Default);
            }
        }

        async Task<Unit> CancelLink_ClickImpl()
        {
            // The view's handler decides the outcome: only a true reply navigates back to the
            // first login, and any other reply keeps the user on this screen.
            var res = await ShowCancelDialog.Handle(Unit.Default);
            if (res == true)
            {
                Transition(PopStackKeys.ReturnFirstLogin);
            }
            return Unit.Default;
        }
    }
}
