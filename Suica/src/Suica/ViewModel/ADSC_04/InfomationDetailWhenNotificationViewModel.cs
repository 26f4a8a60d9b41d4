/*
 * Shows a notification's detail (message, URL and image) copied from an
 * IInfomationDetailViewModelParam at construction. The values are read once into backing fields,
 * so later changes on the param object are not picked up. The footer command passes the current
 * URL to WebUrlInteraction for the view to handle, and the back command returns through the base
 * GoMainImpl. MessageIdExists is fixed in the constructor by whether the param holds anything
 * beyond the fixed no-notice text.
 */
using MobileSuicaNGAPI.Interfaces;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_04;

public class InfomationDetailWhenNotificationViewModel : SuicaBaseViewModel
{
    #region インタラクション

    /// <summary>
    /// 外部Weblinkと連携するためのインタラクション。
    /// </summary>
    public Interaction<string, Unit> WebUrlInteraction { get; } = new();

    #endregion

    public InfomationDetailWhenNotificationViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IInfomationDetailViewModelParam infomationViewModelParam) : base(backgroundTaskService, appStateService)
    {
        _infomationDetailViewModelParam = infomationViewModelParam;
        _infomationMessage = _infomationDetailViewModelParam.Message;
        _infomationUrl = _infomationDetailViewModelParam.URL;
        _infomationImageBody = _infomationDetailViewModelParam.ImageBody;

        FooterButton_Click = CreateMSAsyncCommand(OpenUrlWithBrowserImpl);
        BackButton_Click = CreateMSAsyncCommand(BackButton_ClickImpl);

        // Counts as empty only when all three checks hold: the message equals the fixed no-notice
        // text exactly, the image is null, and the URL is "". A null URL therefore counts as
        // present. For example, that message with a null image and URL "" gives false, while the
        // same values with any image give true.
        if (_infomationMessage == "対象のお知らせはありません。" && _infomationImageBody == null && _infomationUrl == "")//どちらもないときはfalse
        {
            _messageIdExists = false;
        }
        else
        {
            _messageIdExists = true;
        }
    }

    private async Task BackButton_ClickImpl()
    {
        await GoMainImpl();
    }
     
    private async Task OpenUrlWithBrowserImpl()
    {
        // Reads the InfomationUrl property at call time, so a value set after construction is what
        // gets passed. ToTask makes the interaction's observable awaitable.
        await WebUrlInteraction.Handle(InfomationUrl).ToTask();
    }

    #region プロパティ
    public string InfomationMessage
    {
        get => _infomationMessage;
        set => this.RaiseAndSetIfChanged(ref _infomationMessage, value);
    }

    public string InfomationUrl
    {
        get => _infomationUrl;
        set => this.RaiseAndSetIfChanged(ref _infomationUrl, value);
    }

    public byte[] InfomationImageBody
    {
        get => _infomationImageBody;
        set => this.RaiseAndSetIfChanged(ref _infomationImageBody, value);
    }

    /// <summary>
    /// Computed on every read from InfomationUrl; both null and "" give false.
    /// </summary>
    public bool InfomationUrlExists
    {
        get => !string.IsNullOrEmpty(InfomationUrl);
    }

    /// <summary>
    /// Fixed at construction and exposed without a setter.
    /// </summary>
    public bool MessageIdExists
    {
        get => _messageIdExists;
    }
    #endregion

    #region コマンド

    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> BackButton_Click { get; private set; }

    #endregion

    #region フィールド

    /// <summary>
    /// 連携情報
    /// </summary>
    private readonly IInfomationDetailViewModelParam _infomationDetailViewModelParam;

    /// <summary>
    /// お知らせ文面
    /// </summary>
    private string _infomationMessage;

    /// <summary>
    /// お知らせURL
    /// </summary>
    private string _infomationUrl;

    /// <summary>
    /// 画像イメージ
    /// </summary>
    private byte[] _infomationImageBody;
    
    private bool _messageIdExists;
    #endregion
}
