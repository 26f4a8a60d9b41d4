/*
 * Backs the auto-charge setting application screen. The back and footer buttons each push a flag
 * into the auto-charge service and then pop the navigation stack with the same key. The two terms
 * commands hand off to interactions that the view registers handlers for.
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using Suica.Model.Services;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.AutoChargeSetting;

namespace Suica.ViewModel.ADSC_10;

/// <summary>
/// Suica管理サイト ADSC-30-20
/// オートチャージ設定申し込み画面のビューモデル
/// </summary>
public class AutoChargeSettingApplicationViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// Its IsAutoChargeEnabled stream receives the user's choice: false from the back button and
    /// true from the footer button.
    /// </summary>
    readonly IAutoChargeSettingService _autoChargeSettingService;

    /// <summary>
    /// Interactions are public fields so the view can register handlers. In ReactiveUI, awaiting
    /// Handle with no handler registered throws, so the view must register before these commands
    /// run.
    /// </summary>
    public Interaction<Unit, Unit> AutoChargeTermsClick_Interaction = new Interaction<Unit, Unit>();

    public Interaction<Unit, Unit> AutoChargeViewCardTermsClick_Interaction = new Interaction<Unit, Unit>();

    public Interaction<Unit, Unit> AutoChargeIMarkTermsClick_Interaction = new Interaction<Unit, Unit>();

    public ReactiveCommand<Unit, Unit> BackButton_Click { get; }

    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }

    /// <summary>
    /// オートチャージ利用条件をブラウザで開いてほしい
    /// </summary>
    public ReactiveCommand<Unit, Unit> AutoChargeTermsClick { get; }

    /// <summary>
    /// View CARD利用料金・分割手数料等説明をブラウザで開いてほしい
    /// </summary>
    public ReactiveCommand<Unit,Unit> AutoChargeViewCardTermsClick { get; }

    public AutoChargeSettingApplicationViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState, 
        IAutoChargeSettingService autoChargeSettingService) : base(backgroundTaskService, appState)
    {
        _autoChargeSettingService = autoChargeSettingService;
        // Back and footer are synchronous commands; the terms links are async because they await
        // the view's interaction handler.
        this.BackButton_Click = CreateMSCommand(BackButton_ClickImpl);
        this.FooterButton_Click = CreateMSCommand(FooterButton_ClickImpl);

        this.AutoChargeTermsClick = CreateMSAsyncCommand(AutoChargeTermsClickImpl);
        this.AutoChargeViewCardTermsClick = CreateMSAsyncCommand(AutoChargeViewCardTermsClickImpl);
    }

    private void BackButton_ClickImpl()
    {
        // The flag is pushed before Transition, so the choice is already published when the stack
        // is popped.
        _autoChargeSettingService.IsAutoChargeEnabled.OnNext(false);
        Transition(PopStackKeys.CancelAutoChargeSetting);
    }

    private void FooterButton_ClickImpl()
    {
        // Uses the same pop key as the back button, so only the flag value tells the two buttons
        // apart.
        _autoChargeSettingService.IsAutoChargeEnabled.OnNext(true);
        Transition(PopStackKeys.CancelAutoChargeSetting);
    }

    private async Task AutoChargeTermsClickImpl()
    {
        // Completes only after the view's handler supplies an output.
        await AutoChargeTermsClick_Interaction.Handle(Unit.Default);
    }

    private async Task AutoChargeViewCardTermsClickImpl()
    {
        await AutoChargeViewCardTermsClick_Interaction.Handle(Unit.Default);
    }
}
