/*
 * Backs a screen with two choices for an Evdenex identity: create a new one or log in. Each button
 * command asks the Evdenex service for an authentication URL and passes that URL to the
 * LaunchGoogleCustomTabs interaction inherited from the base class. The two commands differ only
 * in the mode string they send.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Evdenex;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MobileSuicaNGAPI.Interfaces;

namespace Suica.ViewModel.ADSC_02;

/// <summary>
/// JRE ID有無確認画面
/// </summary>
/// <description>
/// 使用する画面: "ADSC-02-20"
/// </description>
public class EvdenexRegisterCheckViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// JRE IDを新規作成するボタンが押下されたときのコマンド
    /// </summary>
    public ReactiveCommand<Unit, Unit> EvdenexRegistButton_Click { get; }

    private readonly IEvdenexService _evdenexService;

    /// <summary>
    /// JRE IDにログインするボタンが押下されたときのコマンド
    /// </summary>
    public ReactiveCommand<Unit, Unit> EvdenexLoginButton_Click { get; }

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    /// <param name="backgroundTaskService">バックグラウンドタスクを実行するサービス。</param>
    /// <param name="appStateService">アプリケーションの状態。</param>
    /// <param name="evdenexService">JRE IDのサービス。</param>
    /// <param name="logger">ロガー。</param>
    public EvdenexRegisterCheckViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IEvdenexService evdenexService, ILogger logger = default)
        : base(backgroundTaskService, appStateService, logger)
    {
        _evdenexService = evdenexService;

        // Both commands are built with the base class's CreateMSAsyncCommand, wrapping the private
        // Impl methods below.
        EvdenexRegistButton_Click = CreateMSAsyncCommand(EvdenexRegistButton_ClickImpl);
        EvdenexLoginButton_Click = CreateMSAsyncCommand(EvdenexLoginButton_ClickImpl);
    }

    private async Task EvdenexRegistButton_ClickImpl()
    {
        // Only the first argument differs from the login handler ("newCard" here, "loginNewCard"
        // there). The other three arguments are null in both.
        string loginURL = _evdenexService.RequestIdpAuthenticationURL("newCard", null, null, null);
        // Handle is awaited, so the command does not complete until the interaction's handler
        // finishes.
        await LaunchGoogleCustomTabs.Handle(loginURL);
    }

    private async Task EvdenexLoginButton_ClickImpl()
    {
        string loginURL = _evdenexService.RequestIdpAuthenticationURL("loginNewCard", null, null, null);
        await LaunchGoogleCustomTabs.Handle(loginURL);
    }
}
