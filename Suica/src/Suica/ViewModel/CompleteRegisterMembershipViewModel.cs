/*
 * Final screen of membership registration. The footer button logs in and refreshes card info, then
 * asks whether to launch the wallet app for the default card. A yes goes to splash; a no fetches
 * start-up info and goes to main, falling back to splash when that fetch throws. Background work
 * runs through ExecuteBackGroundTask, and each navigation is registered through RegisterCallBack.
 */
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.ApplicationPreferences;
using Suica.Model.LaunchApplication;
using Suica.Debug.Utility;
using System.Reactive;
using System.Reactive.Linq;

namespace Suica.ViewModel;

public class CompleteRegisterMembershipViewModel : RegisterMembershipAfterCompletionViewModelBase
{
    IRegisterMembershipService _registerMembershipService;
    private readonly ILaunchAppService _launchAppService;

    public bool llSuicaCardImported_Visible;
    public ReactiveCommand<Unit, Unit> FooterButton_Click;

    public CompleteRegisterMembershipViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IPreferencesManager preferencesManager,
        IRegisterMembershipService registerMembershipService,
        ILaunchAppService launchAppService
        ) : base(backgroundTaskService, appState, preferencesManager)
    {
        _registerMembershipService = registerMembershipService;
        _launchAppService = launchAppService;

        FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);

        _flagResultCode3xxxToAppFinish = true;

        // Read once here from the flag that CompleteImportingSuicaCardViewModel sets before moving
        // to this screen.
        llSuicaCardImported_Visible = _registerMembershipService.IsSuicaCardImported;
    }

    async Task<bool> TransitionMainImpl()
    {
        // Assigned inside the background lambda, so the login result is known only after the
        // await; it stays false if the lambda never assigns it.
        var result = false;
        await ExecuteBackGroundTask(async cancellationToken =>
        {
            result = await _registerMembershipService.LoginObservable();
        });
        return result;
    }

    async Task FooterButton_ClickImpl()
    {
        // A failed login registers no navigation and leaves the user on this screen.
        if (await TransitionMainImpl())
        {
            await ExecuteBackGroundTask(async cancellationToken =>
            {
                await _appStateService.GetSuicaCardInfoAsync(true);
            });
            await RegisterCallBack(FooterOkButtonCallback, nameof(FooterButton_ClickImpl));
        }
    }

    async Task FooterOkButtonCallback()
    {
        // The confirmation is given the default card's cid, and a true answer skips the start-up
        // info fetch.
        if (await LaunchWalletAppConfirmation.Handle(_appStateService.DefaultSuicaCardCid))
        {
            await GoSplash();
        }
        else
        {
            // Only the start-up info fetch is guarded here, so any exception it raises is logged
            // and the user is sent to splash instead of main.
            try
            {
                await ExecuteBackGroundTask(async cancellationToken =>
                {
                    await _launchAppService.GetAppStartUpInfoAsyncAfterIssueCard();
                });
            }
            catch (Exception ex)
            {
                Logger.Debug("Error GetAppStartInfo:" + ex.ToString());
                await RegisterCallBack(async () =>
                {
                    await GoSplash();
                }, nameof(FooterOkButtonCallback));
                // Returning here keeps the normal path below from also registering a move to main.
                return;
            }

            // 正常ケース
            await RegisterCallBack(async () =>
            {
                await GoMainImpl();
            }, nameof(FooterOkButtonCallback));
        }
    }
}
