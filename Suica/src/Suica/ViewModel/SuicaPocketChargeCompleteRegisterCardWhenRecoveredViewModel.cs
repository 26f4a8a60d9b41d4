/*
 * Drives the completion screen shown after a pocket charge is recovered. The screen takes one of
 * three layouts, picked from the recovered completion info's return URL and transaction-ID flag,
 * and that layout sets the button texts and whether the top button shows. The top button stores
 * the pocket ID through the member store service. On success it hands the view the return URL,
 * with the transaction ID added as an ID query parameter, then navigates on. The bottom button
 * reloads pocket and card info and goes to the main screen. The transaction ID comes from an
 * observable bound in the constructor.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Web;
using MobileSuicaNGAPI.API.NACMSB;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.MemberStoreService;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using IBackgroundTaskService = Suica.Model.Services.IBackgroundTaskService;

namespace Suica.ViewModel;

public class SuicaPocketChargeCompleteRegisterCardWhenRecoveredViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// Passed as the first argument to OutputLog so log lines name this view model.
    /// </summary>
    private const string TAG = nameof(SuicaPocketChargeCompleteRegisterCardWhenRecoveredViewModel);
    
    private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;
    private readonly IMemberStoreService _memberStoreService;
    
    /// <summary>
    /// Holds the latest value pushed by TransactionIDForSuicaPocket; it is null until the
    /// observable emits, which the top button treats as "no transaction ID".
    /// </summary>
    private readonly ObservableAsPropertyHelper<string> _transactionID;
    private string TransactionID => _transactionID.Value;

    public ReactiveCommand<Unit, Unit> FooterTopButton_Click { get; }
    public ReactiveCommand<Unit, Unit> FooterBottomButton_Click { get; }
    
    /// <summary>
    /// The view answers this with the URL to open, and the top-button command awaits that handler
    /// before it navigates.
    /// </summary>
    public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();

    /// <summary>
    /// Only TypeC has a top button, so the other layouts return an empty text, in line with
    /// IsTopButtonDisplay.
    /// </summary>
    public string TopButtonText
    {
        get
        {
            switch (getDisplayType())
            {
                case eDisplayType.TypeC:
                    return "OK";
                default:
                    return "";
            }
        }
    }
    
    /// <summary>
    /// TypeA and TypeB show a single "OK" button here; TypeC offers a leave-without-setting choice
    /// instead.
    /// </summary>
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

    /// <summary>
    /// Commands come from the base class helpers and run the private implementations below.
    /// </summary>
    public SuicaPocketChargeCompleteRegisterCardWhenRecoveredViewModel(IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IReceiveSuicaPocketService receiveSuicaPocketService, 
        IMemberStoreService memberStoreService) : base(
            backgroundTaskService,
            appStateService)
    {
        _receiveSuicaPocketService = receiveSuicaPocketService;
        _memberStoreService = memberStoreService;

        FooterTopButton_Click = CreateMSAsyncCommand(FooterTopButtonClickCommandImpl);
        FooterBottomButton_Click = CreateMSAsyncCommand(FooterBottomButtonClickCommandImpl);

        // Binds the member store's transaction-ID stream to TransactionID; DisposeWith ends the
        // subscription together with the view model.
        _transactionID = _memberStoreService
            .TransactionIDForSuicaPocket
            .ToProperty(this, x => x.TransactionID)
            .DisposeWith(_disposeBag);
    }
    
    /// <summary>
    /// Nothing follows a non-success result code: no URL is opened and the screen stays where it
    /// is.
    /// </summary>
    private async Task FooterTopButtonClickCommandImpl()
    {
        var result = await _backgroundTaskService.ExecuteBackGroundTask(async token =>
        {
            // The recovered info's SuicaPocketID is nullable; GetValueOrDefault passes the default
            // of its type when it is missing.
            return await _memberStoreService.SetSuicaPocketIDAsync(
                _receiveSuicaPocketService.CurrentSuicaPocketIDm,
                _receiveSuicaPocketService.CurrentSuicaPocketCid,
                _receiveSuicaPocketService.SuicaPocketCompleteInfoWhenRecovered.SuicaPocketID.GetValueOrDefault());
        });

        if (BusinessResultCodeConstants.IsSuccessCode(result))
        {
            // HttpUtility.UrlEncode returns null for null input, so a transaction ID that never
            // arrived also takes the empty branch below.
            var id = HttpUtility.UrlEncode(TransactionID);
            if (string.IsNullOrEmpty(id))
            {
                // With no ID to add, the bare return URL is opened and the app goes to the splash
                // screen rather than the main screen.
                await WebUrlInteraction.Handle(_receiveSuicaPocketService.SuicaPocketCompleteInfoWhenRecovered.ReturnUrl);
                await GoSplash();
            }
            else
            {
                string returnUrl = "";
                // Picks the separator so ID becomes an extra query parameter: "R" becomes
                // "R?ID=tx", while "R?a=1" becomes "R?a=1&ID=tx".
                if (_receiveSuicaPocketService.SuicaPocketCompleteInfoWhenRecovered.ReturnUrl.Contains("?"))
                {
                    returnUrl = _receiveSuicaPocketService.SuicaPocketCompleteInfoWhenRecovered.ReturnUrl + "&ID=" + id;
                }
                else
                {
                    returnUrl = _receiveSuicaPocketService.SuicaPocketCompleteInfoWhenRecovered.ReturnUrl + "?ID=" + id;
                }

                await WebUrlInteraction.Handle(returnUrl);
                
                await GoMainImpl();
            }
            
        }
    }
    
    /// <summary>
    /// Runs inside the base class background task, so the pocket and card refreshes finish before
    /// the main screen is shown.
    /// </summary>
    private async Task FooterBottomButtonClickCommandImpl()
    {
        OutputLog(TAG, "begin.", nameof(FooterBottomButtonClickCommandImpl));
        await ExecuteBackGroundTask(async (cancellationToken) =>
        {
            await _receiveSuicaPocketService.GetSuicaPocketInfoAsync();
            OutputLog(TAG, "GetSuicaPocketInfoAsync succeeded.", nameof(FooterBottomButtonClickCommandImpl));

            await _appStateService.GetSuicaCardInfoAsync(true);
            
            // 処理が終わったらメイン画面に遷移する
            await GoMainImpl();
            
        }, "");
    }

    /// <summary>
    /// Recomputed on every property read. A missing or empty ReturnUrl gives TypeA, a NonDisplay
    /// transaction-ID flag gives TypeB, and anything else gives TypeC.
    /// </summary>
    private eDisplayType getDisplayType()
    {
        if (string.IsNullOrEmpty(_receiveSuicaPocketService?.SuicaPocketCompleteInfoWhenRecovered?.ReturnUrl))
        {
            // 遷移ボタン非表示
            return eDisplayType.TypeA;
        }
        
        if (_receiveSuicaPocketService.SuicaPocketCompleteInfoWhenRecovered.CreateTransactionID is
            CheckSSSResultProcessResponse.eCreateTransactionID.NonDisplay)
        {
            return eDisplayType.TypeB;
        }

        return eDisplayType.TypeC;
    }

    private enum eDisplayType
    {
        TypeA = 0,
        TypeB = 1,
        TypeC = 2,
    }
}
