using System.Threading.Tasks;
using MobileSuicaNGAPI.Constants;

namespace Suica.ViewModel
{
    public partial class SplashViewModel
    {
        /// <summary>
        /// 起動画面IDが示す画面へ遷移する
        /// Update prompts are shown first; every other start-up screen needs a login, which is
        /// checked with the stored tokens before the screen opens.
        /// </summary>
        private async Task TransitionNextView(eScreenID screenID)
        {
            Logger.Debug($"TransitionNextView ScreenID:{screenID}");

            // Update prompts and the not-available screens are handled before any token check.
            // Their return skips the login step entirely.
            switch (screenID)
            {
                case eScreenID.ForceUpdate:
                    //アプリバージョンアップ案内_強制
                    await ShowUpdateForceDialog();
                    return;
                case eScreenID.InfomationDetailWhenUpdate:
                    //アプリバージョンアップ案内_任意
                    await ShowUpdateOptionalDialog();
                    return;
                // ModelChange is sent to the same not-available screen as NotAvailable.
                case eScreenID.NotAvailable:
                case eScreenID.ModelChange:
                    RegisterCallBack(() => ToNotAvailable());
                    return;
            }

            var loginResult = await CheckRefreshTokenAsync();
            switch (loginResult)
            {
                case LoginResult.Success:
                    break;
                case LoginResult.ToLogin:
                    // No card on the chip yet: the first login screen offers sign-up and model
                    // change besides the login.
                    if (screenID == eScreenID.NotSuicaCard)
                    {
                        RegisterCallBack(() => ToFirstLoginCallback());
                    }
                    else
                    {
                        RegisterCallBack(() => ToLoginCallback());
                    }
                    return;
                default:
                    // The login continues in the browser, or an error was shown.
                    return;
            }

            // 未同意の規約がある場合は規約一覧を優先する
            if (_launchAppService.LaunchViewParam.ArticlesDisplayFlag)
            {
                RegisterCallBack(() => ToAgreementList());
                return;
            }

            // Each destination is shared by a login or cancel ID and an NS code.
            switch (screenID)
            {
                case eScreenID.LoginNetworkPayment:
                case eScreenID.CancelNetworkPayment:
                case eScreenID.NS2006:
                    RegisterCallBack(() => ToNetworkPaymentCallback());
                    break;
                case eScreenID.LoginSuicaPocket:
                case eScreenID.CancelSuicaPocket:
                case eScreenID.NS2001:
                    RegisterCallBack(() => ToSuicaPocketCallback());
                    break;
                case eScreenID.LCR:
                case eScreenID.loginCID_after5LCR_Warning:
                case eScreenID.NS2010:
                    RegisterCallBack(() => ToIssuePocketTransactionIDCallback());
                    break;
                case eScreenID.LOR:
                case eScreenID.loginCID_after5:
                case eScreenID.NS2009:
                    RegisterCallBack(() => ToIssueSettlementTransactionIDCallback());
                    break;
                case eScreenID.cont_assentToUseSuica:
                    RegisterCallBack(() => ToRegisterMemberInfoCallback());
                    break;
                case eScreenID.PushNotification:
                    RegisterCallBack(() => ToInfoMessageCallback());
                    break;
                case eScreenID.AccountRestoreMF:
                    RegisterCallBack(() => ToInquiryCodeIssueCallback());
                    break;
                default:
                    // Unlisted IDs go to main, including Main, StartApp, and NotSuicaCard after a
                    // successful login. This is the only awaited registration.
                    await RegisterCallBack(ToMainCallback);
                    break;
            }
        }
    }
}
