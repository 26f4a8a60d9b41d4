/*
 * Runs the password-setting step of membership registration, where the user types a password and
 * its confirmation. The cancel command asks the view for confirmation through an interaction and,
 * if confirmed, returns to the first-login screen. The footer command is enabled only while both
 * fields hold text. It checks each field with JudgeRule13, sets the error title and message, and
 * raises one of the validation interactions. When the checks pass and the fields match, it sends
 * the password to the registration service and moves on to the member info screen. Both command
 * bodies run through the base class's RegisterCallBack rather than inline.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using Suica.ViewModel;
using Splat;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Reactive.Threading.Tasks;
using System.Security.Cryptography;
using System.Reactive;

namespace Suica.ViewModel;

public class RegisterMembershipSettingPasswordViewModel : SuicaBaseViewModel
{
    #region ReactiveCommand
    public ReactiveCommand<Unit, Unit> CancelLink_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
    #endregion

    #region HostScreenParameter
    private readonly IRegisterMembershipService _registerMembershipService;
    #endregion

    #region BindingProperty
    private string _password = null;
    public string Password { get => _password; set => this.RaiseAndSetIfChanged(ref _password, value); }
    private string _confirmPassword = null;
    public string ConfirmPassword { get => _confirmPassword; set => this.RaiseAndSetIfChanged(ref _confirmPassword, value); }
    public string PasswordErrTitle { get; set; }
    public string PasswordErrMsg { get; set; }
    /// <summary>
    /// Yields true only when both strings are non-null and at least one character long; for
    /// example, Password "a" with ConfirmPassword null gives false.
    /// </summary>
    private IObservable<bool> IsInputsValid => this.WhenAnyValue(x => x.Password, x => x.ConfirmPassword, (p, c) =>
        {
            if (p?.Length > 0 && c?.Length > 0) return true;
            return false;
        });
    #endregion

    #region Interaction
    /// <summary>
    /// The view's handler returns true when the user confirms the cancellation.
    /// </summary>
    public Interaction<Unit, bool> ShowCancelDialog { get; } = new();
    public Interaction<Unit, Unit> ShowUnmatchErrorDialog { get; } = new();
    public Interaction<Unit, Unit> ValidationCCPasswordInteraction { get; } = new();
    public Interaction<Unit, Unit> ValidationVCPasswordInteraction { get; } = new();
    #endregion

    public RegisterMembershipSettingPasswordViewModel
        (
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IRegisterMembershipService registerMembershipService
        ) : base(backgroundTaskService, appState,null)
    {
        _flagResultCode3xxxToAppFinish = true;
        _registerMembershipService = registerMembershipService;
        CancelLink_Click = CreateMSAsyncCommand(CancelLink_ClickImpl);
        // IsInputsValid is the can-execute signal, so the footer button stays disabled until both
        // fields contain text; the cancel command has no such gate.
        FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl, IsInputsValid);
    }

    private async Task CancelLink_ClickImpl()
    {
        await RegisterCallBack(CancelLinkCallback);
    }
    private async Task CancelLinkCallback()
    {
        if (await ShowCancelDialog.Handle(Unit.Default))
        {
            // Runs only on confirmation; a false answer leaves the screen unchanged.
            Transition(PopStackKeys.ReturnFirstLogin);
        }
    }

    private async Task FooterButton_ClickImpl()
    {
        await RegisterCallBack(CheckPasswordCallback);
    }
    private async Task CheckPasswordCallback()
    {
        // Both fields are checked up front so that the message and title can describe whichever
        // field failed first.
        var result1 = MSValidationCheck.JudgeRule13(Password);
        var result2 = MSValidationCheck.JudgeRule13(ConfirmPassword);
        // Takes the text from Password's result if it failed, otherwise from ConfirmPassword's;
        // for example, Password Success with Confirm LengthError gives Confirm's length message
        // and the second title.
        PasswordErrMsg = result1 != MSValidationCheckResult.Success ? MSValidationUtil.JudgeRule13(result1) : MSValidationUtil.JudgeRule13(result2);
        PasswordErrTitle = result1 != MSValidationCheckResult.Success ? "パスワード" : "パスワード確認入力";
        // Password wins: any of these three results returns before ConfirmPassword's result is
        // acted on. Length and character-type errors share one interaction, while the
        // required-input error uses the other.
        switch (result1)
        {
            case MSValidationCheckResult.LengthError:
                await ValidationVCPasswordInteraction.Handle(Unit.Default);
                return;
            case MSValidationCheckResult.CharTypeError:
                await ValidationVCPasswordInteraction.Handle(Unit.Default);
                return;
            case MSValidationCheckResult.NoRequiredError:
                await ValidationCCPasswordInteraction.Handle(Unit.Default);
                return;
        }
        // Reached only when Password's result matched none of the cases above.
        switch (result2)
        {
            case MSValidationCheckResult.NoRequiredError:
                await ValidationCCPasswordInteraction.Handle(Unit.Default);
                break;
            case MSValidationCheckResult.LengthError:
                await ValidationVCPasswordInteraction.Handle(Unit.Default);
                return;
            case MSValidationCheckResult.CharTypeError:
                await ValidationVCPasswordInteraction.Handle(Unit.Default);
                return;
        }
        // This is an ordinal string comparison; on a mismatch the dialog is shown and the user
        // stays on this screen.
        if (Password != ConfirmPassword)
        {
            await ShowUnmatchErrorDialog.Handle(Unit.Default);
        }
        else
        {
            // The password is pushed to the service's observer before the transition happens.
            _registerMembershipService.SuicaPasswordAfter.OnNext(Password);
            Transition<RegisterMemberInfoViewModel>();
        }
    }
}
