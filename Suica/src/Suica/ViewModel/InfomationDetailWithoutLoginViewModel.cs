/*
 * Shows a notice's message, optional image and URL to a user who is not logged in, copying all
 * three from the injected parameter object once, in the constructor. The login button picks
 * between the login screen and the splash screen from the link state and the fingerprint setting.
 * The footer button passes the URL to an interaction that the view must handle to open a browser.
 * MessageIdExists is decided once from the initial values, so setting the properties later does
 * not change it.
 */
using Suica.Model.ApplicationPreferences;
using Suica.Model.LaunchApplication;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_02;
using System;
using System.Reactive;
using ReactiveUI;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;
using System.Reactive.Linq;

namespace Suica.ViewModel;
public class InfomationDetailWithoutLoginViewModel : SuicaBaseViewModel
{
    private readonly IInfomationDetailViewModelParam _infomationDetailViewModelParam;
    private readonly ILaunchAppService _launchAppService;
    private readonly IPreferencesManager _preferencesManager;
    private string? _infomationMessage;
    private string? _infomationUrl;
    private byte[]? _infomationImageBody;
    private bool _messageIdExists;
    public InfomationDetailWithoutLoginViewModel(IInfomationDetailViewModelParam infomationDetailViewModelParam, IBackgroundTaskService backgroundTaskService, ILaunchAppService launchAppService, IPreferencesManager preferencesManager, IAppStateService appStateService) : base(backgroundTaskService, appStateService, null)
    {
        _infomationDetailViewModelParam = infomationDetailViewModelParam;
        _launchAppService = launchAppService;
        _preferencesManager = preferencesManager;
        _infomationMessage = _infomationDetailViewModelParam.Message;
        _infomationImageBody = _infomationDetailViewModelParam.ImageBody;
        _infomationUrl = _infomationDetailViewModelParam.URL;
        LoginButton_Click = CreateMSCommand(LoginButton_ClickImpl);
        FooterButton_Click = CreateMSAsyncCommand(OpenUrlWithBrowserImpl);

        // Only the exact no-notice text, together with a null image and an empty (not null) URL,
        // marks the notice as absent. For example, the same text and a null image with a null URL
        // still give true, because null is not equal to "".
        if (_infomationMessage == "対象のお知らせはありません。" && _infomationImageBody == null && _infomationUrl == "")
        {
            _messageIdExists = false;
        }
        else
        {
            _messageIdExists = true;
        }
    }

    public string? InfomationMessage
    {
        get => _infomationMessage;
        set { this.RaiseAndSetIfChanged(ref _infomationMessage, value); }
    }

    public string? InfomationUrl
    {
        get => _infomationUrl;
        set { this.RaiseAndSetIfChanged(ref _infomationUrl, value); }
    }

    public byte[]? InfomationImageBody
    {
        get => _infomationImageBody;
        set { this.RaiseAndSetIfChanged(ref _infomationImageBody, value); }
    }

    /// <summary>
    /// This is computed on each read, and null and "" both count as no URL. Setting InfomationUrl
    /// raises a change notification only for InfomationUrl, not for this property.
    /// </summary>
    public bool InfomationUrlExists { get => !string.IsNullOrEmpty(InfomationUrl); }
    public bool MessageIdExists { get => _messageIdExists; }

    public ReactiveCommand<Unit, Unit> LoginButton_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }



    private void LoginButton_ClickImpl()
    {
        // The login screen opens only when the link is not completed and fingerprint login is off.
        // Every other combination goes to splash.
        if (_launchAppService.LaunchViewParam.EvdeNexLinkState == EEvdeNexLinkStates.NotCompletedEvdeNexLink && _preferencesManager.IsUseFingerprintLoginEnabled == false)
        {
            Transition<LoginViewModel>();
        }
        else
        {
            // The GoSplash task is not awaited, so this synchronous command returns before the
            // splash transition finishes.
            _ = GoSplash();
        }
    }

    public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();
    private async Task OpenUrlWithBrowserImpl()
    {
        // The null-forgiving operator only silences the compiler. A null URL still reaches the
        // view's handler, and ReactiveUI throws if no handler is registered.
        await WebUrlInteraction.Handle(InfomationUrl!);
    }

    

}
