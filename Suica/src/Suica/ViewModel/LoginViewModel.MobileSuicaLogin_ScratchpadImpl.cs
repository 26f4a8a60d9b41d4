/*
 * Logs in with the stored password hash after the user confirms. The background callback marks
 * scratchpad mode and calls the login service. It deletes the scratchpad file on a warning or
 * after a non-zero status. On communication failures it shows a popup whose command reruns the
 * whole flow. The outer method then enables auto-login, disables fingerprint login and registers
 * the next screen, much as the password button does.
 */
using System.Net.Http;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.AutoLoginSettings;
using Suica.Model.LaunchApplication;
using Suica.Model.Login;
using Suica.Model.ResetPassword;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using Suica.ViewModel.ADSC_12;
using Suica.ViewModel.ADSC_Main;
using System;

namespace Suica.ViewModel;

public partial class LoginViewModel
{
    protected virtual async Task MobileSuicaLogin_ScratchpadImpl()
    {
        // Stops unless the view's confirmation handler answers true.
        if (!await ScratchpadLoginConfirm1.Handle(Unit.Default))
        {
            return;
        }

        // The callback's status decides the next step. After a handled communication error the
        // status is 0, so that case, like any unmatched value, ends with no transition.
        var rt = await ExecuteBackGroundTask<int>(MobileSuicaLogin_Scratchpad_ClickCallback);

        switch (rt)
        {
            case 1:
                // These settings are changed here with no save call in this method, unlike the
                // password path, which saves both.
                _autoLoginSettingsManager.IsAutoLoginEnabled = true;
                _preferencesManager.IsUseFingerprintLoginEnabled = false;

                if (_launchAppService.LaunchViewParam.ArticlesDisplayFlag)
                {
                    RegisterCallBack(ToAgreementList);
                    return;
                }

                var screenId = getScreenID();
                switch (screenId)
                {
                    case eScreenID.LoginNetworkPayment:
                    case eScreenID.LoginSuicaPocket:
                    case eScreenID.CancelNetworkPayment:
                    case eScreenID.CancelSuicaPocket:
                        RegisterCallBack(LoginNetworkPaymentOrSuicaPocketCallback);
                        break;
                    default:
                        await RegisterCallBack(LoginMainCallback);
                        break;
                }

                break;
            case 2:
                RegisterCallBack(LoginForgetPasswordRegisterCallback);
                break;
        }
    }

    /// <summary>
    /// Returns the login service status, or 0 when a communication error was turned into a popup;
    /// warnings and unmatched exceptions propagate to the caller.
    /// </summary>
    private async Task<int> MobileSuicaLogin_Scratchpad_ClickCallback(CancellationToken cancellationToken)
    {
        _loginService.UseScratchPad.OnNext(true);
        
        var rt = 0;

        try
        {
            rt = await _loginService.MobileSuicaLoginAsync(MobileSuicaPasswordHash);
        }
        catch (WebApiWarningException ex)
        {
            // A warning deletes the scratchpad file before rethrowing, so the exception still
            // reaches the background task's error handling.
            await DeleteScratchpadFile.Handle(Unit.Default);
            throw ex;
        }
        catch (Exception ex) when (
            ex is WebApiException wae && (typeof(WebApiException) == wae.GetType()) ||
            ex is HttpTimeoutException            ||
            ex is InvalidResponseException        ||
            ex is HttpRequestException)
        {
            // HINT:DB-069,DB-097,DB-138,DB-139,DB-140,DB-276[通信エラー]を表示する
            this.suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
            // Reached for an exact WebApiException (the type check excludes subclasses), timeouts,
            // invalid responses and HTTP request failures. The popup's command reruns the full
            // scratchpad flow, including the confirmation prompt.
            this.suicaMessageExecute = CreateMSCommand(
                async () =>
                {
                    await MobileSuicaLogin_ScratchpadImpl();
                }
            );
            // Signals the view to show the popup built from the message and command set just
            // above.
            ShowCmnPopupToFragment.OnNext(Unit.Default);
            return 0;
        }

        // Status 0 skips file deletion and the state refresh below.
        if (rt == 0)
        {
            return rt;
        }

        // After a non-zero status, the scratchpad file is deleted before card info is fetched and
        // the Firebase token is updated.
        await DeleteScratchpadFile.Handle(Unit.Default);

        _launchAppService.IsEvdenexLogin = false;
        await _appStateService.GetSuicaCardInfoAsync();
        _launchAppService.UpdateFirebaseToken();
        _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
        return rt;
    }
}
