/*
 * Handles the password-login button. The typed password is validated first. On success, the login
 * runs in a background task, card info is refreshed, and a follow-up screen transition is
 * registered based on the returned status and the launch parameters. A failed check raises the
 * validation interaction instead. Status 0 stops with no further work. Status 1 saves auto-login
 * settings and preferences before navigating. Status 2 routes to password re-registration.
 */
using System.Reactive;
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
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Debug.Utility;
using Suica.Model.AgreementInfo;
using Suica.ViewModel.ADSC_10;
using Suica.ViewModel.ADSC_12;
using Suica.ViewModel.ADSC_Main;

namespace Suica.ViewModel;

public partial class LoginViewModel
{
    protected virtual async Task MobileSuicaLogin_ClickImpl()
    {
        // The JudgeRule4 result picks one of three paths; any other result value falls through and
        // nothing happens.
        switch (MSValidationCheck.JudgeRule4(MobileSuicaPassword))
        {
            case MSValidationCheckResult.Success:
                await ExecuteBackGroundTask(
                    async _ =>
                    {
                        // Publishes false to UseScratchPad before calling the service; the
                        // scratchpad path publishes true at the same point.
                        _loginService.UseScratchPad.OnNext(false);

                        var isLoginStatus = await _loginService.MobileSuicaLoginAsync(MobileSuicaPassword);

                        // Status 0 returns early, so card info, the main view display type,
                        // settings and navigation are all left untouched.
                        if (isLoginStatus == 0)
                        {
                            return;
                        }

                        _launchAppService.IsEvdenexLogin = false;
                        await _appStateService.GetSuicaCardInfoAsync();
                        _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;

                        // A non-zero status other than 1 or 2 still runs the shared steps above
                        // but registers no transition.
                        switch (isLoginStatus)
                        {
                            case 1:
                                // Only status 1 persists auto-login settings and preferences, and
                                // both saves are awaited before the Firebase token update and
                                // navigation.
                                await _autoLoginSettingsManager.SaveAsync();
                                await _preferencesManager.SavePreferences();
                                _launchAppService.UpdateFirebaseToken();
                                
                                // When articles must be displayed, the agreement flow takes
                                // precedence over the start-up screen.
                                if (_launchAppService.LaunchViewParam.ArticlesDisplayFlag)
                                {
                                    RegisterCallBack(ToAgreementList);
                                }
                                else
                                {
                                    var screenId = getScreenID();
                                    // Login or cancel start-up screens for network payment or
                                    // Suica pocket go to card selection; any other ID, including
                                    // null, goes to the main screen.
                                    switch (screenId)
                                    {
                                        case eScreenID.LoginNetworkPayment:
                                        case eScreenID.LoginSuicaPocket:
                                        case eScreenID.CancelNetworkPayment:
                                        case eScreenID.CancelSuicaPocket:
                                            RegisterCallBack(LoginNetworkPaymentOrSuicaPocketCallback);
                                            break;
                                        default:
                                            // Only this registration is awaited; its callback is
                                            // the async LoginMainCallback.
                                            await RegisterCallBack(LoginMainCallback);
                                            break;
                                    }
                                }

                                break;
                            case 2:
                                RegisterCallBack(LoginForgetPasswordRegisterCallback);
                                break;
                        }
                    }
                );
                break;
            case MSValidationCheckResult.LengthError:
                // HINT:DB-089-001[入力文字数エラー]を表示する
                await ValidationMobileSuicaPasswordInteraction.Handle(Unit.Default);
                break;
            case MSValidationCheckResult.CharTypeError:
                // HINT:DB-089-001[入力文字数エラー(文字種エラー)]を表示する
                await ValidationMobileSuicaPasswordInteraction.Handle(Unit.Default);
                break;
        }
    }
}
