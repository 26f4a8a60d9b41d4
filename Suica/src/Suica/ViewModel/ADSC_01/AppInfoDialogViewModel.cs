/*
 * Backs the app-information dialog. On construction it sets AppVersion from Xamarin.Essentials
 * VersionTracking and DeviceId from the injected provider, and its close command signals dismissal
 * through the base class's _dismissStream. Both properties raise change notifications, so a bound
 * view updates when the device-ID lookup finishes, which can happen after the constructor has
 * returned.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using Xamarin.Essentials;

namespace Suica.ViewModel.ADSC_01;

/// <summary>
/// アプリケーション情報ダイアログのビューモデルクラス。
/// </summary>
/// <description>
/// 使用する画面: アプリケーション情報ダイアログ("ADSC-01-39")
/// </description>
public class AppInfoDialogViewModel : SuicaDialogBaseViewModel
{
    private readonly IDeviceIDProvider _deviceIDProvider;
    #region プロパティ
    private string appVersion;
    /// <summary>
    /// アプリバージョン
    /// </summary>
    public string AppVersion
    {
        get => appVersion;
        set => this.RaiseAndSetIfChanged(ref appVersion, value);
    }
    private string deviceId;
    /// <summary>
    /// デバイス識別ID
    /// </summary>
    public string DeviceId
    {
        get => deviceId;
        set => this.RaiseAndSetIfChanged(ref deviceId, value);
    }

    /// <summary>
    /// "OK"ボタン押下
    /// </summary>
    public ReactiveCommand<Unit, Unit> ClosePopupCommand { get; private set; }

    #endregion プロパティ

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="backgroundTaskService">バックグラウンドタスクService</param>
    /// <param name="appState">アプリケーションの状態</param>
    /// <param name="deviceIDProvider">デバイス識別IDの提供元</param>
    public AppInfoDialogViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IDeviceIDProvider deviceIDProvider
        ) : base(backgroundTaskService, appState)
    {
        // Must be assigned before InitData runs, because InitData calls this provider.
        _deviceIDProvider = deviceIDProvider;
        InitData();
        ClosePopupCommand = CreateMSAsyncCommand(() =>
        {
            // Signals dismissal by emitting one Unit on _dismissStream. No asynchronous work is
            // done, so an already-completed task is returned.
            _dismissStream.OnNext(Unit.Default);
            return Task.CompletedTask;
        });
    }

    /// <summary>
    /// Called from the constructor without being awaited. AppVersion is set synchronously, but
    /// DeviceId is set only after the awaited lookup completes, so it stays null until then.
    /// </summary>
    private async void InitData()
    {
        AppVersion = VersionTracking.CurrentVersion;//アプリケーションのバージョン番号
        var guid = await _deviceIDProvider.GetDeviceIDAsync();
        // The provider's result is turned into text with ToString.
        DeviceId = guid.ToString();
    }

    #endregion コンストラクタ
}//class AppInfoDialogViewModel
