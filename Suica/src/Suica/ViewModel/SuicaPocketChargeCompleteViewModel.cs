/*
 * Drives the screen shown when a pocket charge completes. It copies the service's completion info
 * into read-only display properties once, at construction. Display type, read from the same info's
 * return URL and transaction-ID flag, decides whether the view shows a register-card button, a
 * link or just "OK". The bottom button checks how the app was launched: it either clears the
 * launch parameters and restarts at the splash screen, or it refreshes pocket and card info and
 * pops back to the start of pocket receiving.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.MemberStoreService;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;

namespace Suica.ViewModel;

public class SuicaPocketChargeCompleteViewModel: SuicaBaseViewModel
{
    private const string TAG = nameof(SuicaPocketChargeCompleteViewModel);
    
    private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;
    private readonly ILaunchAppService _launchAppService;
    private readonly IMemberStoreService _memberStoreService;

    /// <summary>
    /// Runs synchronously because it only navigates to the register-card screen.
    /// </summary>
    public ReactiveCommand<Unit, Unit> FooterTopButton_Click { get; }
    public ReactiveCommand<Unit, Unit> FooterBottomButtonClickCommand { get; }
    public ReactiveCommand<Unit, Unit> LinkButton_Click { get; }
    
    public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();
    /// <summary>
    /// The view gets the return URL here and is expected to confirm with the user before opening
    /// it.
    /// </summary>
    public Interaction<string, Unit> ShowConfirmOpenUrlInteraction { get; } = new Interaction<string, Unit>();
    
    /// <summary>
    /// These values are fixed at construction and are null when CompleteInfo is null.
    /// </summary>
    public string ServiceName { get; }
    public string VendorName { get; }
    public string ReceivedCompletedDate { get; }
    public string AddInfo { get; }
    public bool AddInfoVisibility { get; }
    public int TransitBalanceAfterReceived { get; }
    public int ChargePrice { get; }

    /// <summary>
    /// Only TypeC shows the top button, and this text goes with it.
    /// </summary>
    public string TopButtonText
    {
        get
        {
            switch (getDisplayType())
            {
                case eDisplayType.TypeC:
                    return "ポケット受取カードに設定する";
                default:
                    return "";
            }
        }
    }
    
    public string BottomButtonText
    {
        get
        {
            switch (getDisplayType())
            {
                case eDisplayType.TypeC:
                    return "設定せずに終了する";
                default:
                    return "OK";
            }
        }
    }
    
    /// <summary>
    /// The link shows only when a return URL exists but the transaction-ID flag is NonDisplay.
    /// </summary>
    public bool IsLink
    {
        get
        {
            switch (getDisplayType())
            {
                case eDisplayType.TypeB:
                    return true;
                default:
                    return false;
            }
        }
    }
    
    public bool IsTopButtonDisplay
    {
        get
        {
            switch (getDisplayType())
            {
                case eDisplayType.TypeC:
                    return true;
                default:
                    return false;
            }
        }
    }

    public SuicaPocketChargeCompleteViewModel(IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IReceiveSuicaPocketService receiveSuicaPocketService,
        ILaunchAppService launchAppService,
        IMemberStoreService memberStoreService) : base(
        backgroundTaskService,
        appStateService)
    {
        _receiveSuicaPocketService = receiveSuicaPocketService;
        _launchAppService = launchAppService;
        _memberStoreService = memberStoreService;

        FooterTopButton_Click = CreateMSCommand(FooterTopButtonClickCommandoImpl);
        FooterBottomButtonClickCommand = CreateMSAsyncCommand(FooterBottomButtonClickCommandImpl);
        LinkButton_Click = CreateMSAsyncCommand(LinkButton_ClickImpl);

        // Read once, so later changes to CompleteInfo don't reach these properties.
        var scpCompleteInfo = _receiveSuicaPocketService.CompleteInfo;
        
        ServiceName = scpCompleteInfo?.ServiceName;
        VendorName = scpCompleteInfo?.ShopName;
        // Formatted as four-digit year, month and day with slashes, then 24-hour hour and minute.
        ReceivedCompletedDate = scpCompleteInfo?.CompleteDate?.ToString("yyyy/MM/dd HH:mm");
        AddInfo = scpCompleteInfo?.AddInfo;
        // Hides the extra-info area when AddInfo is null or empty.
        AddInfoVisibility = !string.IsNullOrEmpty(scpCompleteInfo?.AddInfo);
        TransitBalanceAfterReceived = _receiveSuicaPocketService.TransitBalance;
        ChargePrice = _receiveSuicaPocketService.ChargePrice;
    }

    private void FooterTopButtonClickCommandoImpl()
    {
        this.Transition<SuicaPocketChargeCompleteRegisterCardViewModel>();
    }
    
    
    
    /// <summary>
    /// Reached only from the bottom button when the launch screen isn't SuicaPocketChargeComplete.
    /// The transition pops the stack back to the StartReceiveSuicaPocket entry.
    /// </summary>
    private async Task FooterButton_ClickImpl()
    {
        OutputLog(TAG, "begin.", nameof(FooterButton_ClickImpl));
        await ExecuteBackGroundTask(async (cancellationToken) =>
        {
            await _receiveSuicaPocketService.GetSuicaPocketInfoAsync();
            OutputLog(TAG, "GetSuicaPocketInfoAsync succeeded.", nameof(FooterButton_ClickImpl));

            await _appStateService.GetSuicaCardInfoAsync(true);
            
            Transition(PopStackKeys.StartReceiveSuicaPocket);
            
        }, "");
    }

    /// <summary>
    /// getScreenID may return null; the is-pattern is then false and the refresh-and-pop path runs.
    /// </summary>
    private async Task FooterBottomButtonClickCommandImpl()
    {
        var screenId = getScreenID();
        if (screenId is eScreenID.SuicaPocketChargeComplete)
        {
            // ポケット更新からは受け取りを行われていないため一旦、受取〜受取完了の処理をクリアする
            _launchAppService.ClearLaunchViewParam();
            // Clears the launch query as well, so the restart at splash doesn't replay the old
            // launch.
            _launchAppService.LunchParameterQuery = "";
            await GoSplash();
        }
        else
        {
            await FooterButton_ClickImpl();
        }
    }
    
    private async Task LinkButton_ClickImpl()
    {
        // Only reachable while IsLink is true, so CompleteInfo and its ReturnUrl are non-empty
        // here.
        await ShowConfirmOpenUrlInteraction.Handle(_receiveSuicaPocketService.CompleteInfo.ReturnUrl);
    }
    
    /// <summary>
    /// Same rule as the recovered-screen variant, applied to CompleteInfo: empty URL gives TypeA,
    /// NonDisplay flag gives TypeB, otherwise TypeC.
    /// </summary>
    private eDisplayType getDisplayType()
    {
        if (string.IsNullOrEmpty(_receiveSuicaPocketService?.CompleteInfo?.ReturnUrl))
        {
            // 遷移ボタン非表示
            return eDisplayType.TypeA;
        }

        if (_receiveSuicaPocketService.CompleteInfo.CreateTransactionID is
            CheckSSSResultProcessResponse.eCreateTransactionID.NonDisplay)
        {
            return eDisplayType.TypeB;
        }

        return eDisplayType.TypeC;
    }
    
    /// <summary>
    /// Example: StartUpID UpdateWallet with ScreenWhenUpdateCancelled SuicaPocketChargeComplete
    /// returns SuicaPocketChargeComplete, which sends the bottom button to the splash path.
    /// </summary>
    private eScreenID? getScreenID()
    {
        var startUpID = _launchAppService.LaunchViewParam.StartUpID;
        // ポケット更新直接は、画面遷移フラグから画面遷移先を特定する
        if (startUpID == eScreenID.UpdateWallet)
        {
            startUpID = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
        }

        return startUpID;
    }

    private enum eDisplayType
    {
        TypeA = 0,
        TypeB = 1,
        TypeC = 2,
    }
}
