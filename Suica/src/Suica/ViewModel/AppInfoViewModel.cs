/*
 * Loads three bindable text values for an app-information screen: the running app version, a
 * device identifier and the contents of a license text file. The constructor stores both providers
 * and then starts the load, and each property raises a change notification when set, so a bound
 * view updates as each value arrives.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System.Reactive;
using System.IO;
using System;
using Xamarin.Essentials;
using Suica.Model.Interfaces;

namespace Suica.ViewModel;

public class AppInfoViewModel : SuicaBaseViewModel
{
    private IDeviceIDProvider _deviceIDProvider;
    private IStreamProvider _streamProvider;
    private string appVersion;
    public string AppVersion
    {
        get => appVersion;
        set => this.RaiseAndSetIfChanged(ref appVersion, value);
    }
    private string deviceId;
    public string DeviceId
    {
        get => deviceId;
        set => this.RaiseAndSetIfChanged(ref deviceId, value);
    }
    private string license;
    public string License
    {
        get => license;
        set => this.RaiseAndSetIfChanged(ref license, value);
    }

    public AppInfoViewModel(IBackgroundTaskService backgroundTaskService,
                            IAppStateService appStateService,
                            IDeviceIDProvider deviceIDProvider,
                            IStreamProvider streamProvider)
        : base(backgroundTaskService, appStateService)
    {
        _deviceIDProvider = deviceIDProvider;
        _streamProvider = streamProvider;

        InitData();
    }

    /// <summary>
    /// This is async void and is called from the constructor, so only AppVersion is set before
    /// construction returns; DeviceId and License are assigned later, after their awaits complete.
    /// </summary>
    private async void InitData()
    {
        AppVersion = VersionTracking.CurrentVersion;
        DeviceId = (await _deviceIDProvider.GetDeviceIDAsync()).ToString();

        using (var stream = await _streamProvider.GetStreamAsync($"license.txt"))
        using (var reader = new StreamReader(stream))
        {
            License = reader.ReadToEnd();
        }
    }
}
