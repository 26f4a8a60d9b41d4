/*
 * Backs the green ticket parent screen. It turns the current card's refund reservation state into
 * two derived properties, offers commands that open three child screens, and passes tab clicks and
 * dialogs to the view through interactions. ShowOnResume reloads green ticket info and, on
 * communication errors, shows a popup whose action goes to the splash. The refund flow checks
 * IsRefund, asks the view to confirm, fetches refund info, then registers a callback that picks a
 * refund screen from RefundType or shows an error.
 */
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.GreenTicket;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKHGR;
using MobileSuicaNGAPI.Exceptions;

namespace Suica.ViewModel;

/// <summary>
/// Screen state and commands live here; the view answers the interactions and observes the
/// commands.
/// </summary>
public class GreenTicketParentViewModel : SuicaBaseViewModel
{
    private readonly IPreferencesManager _preferencesManager;
    private readonly IFavoriteGreenSectionManager _favoriteGreenSectionManager;
    private readonly IRefundGreenTicketService _refundGreenTicketService;

    private int _selectedTab;

    private ObservableAsPropertyHelper<bool> _isRefund;
    private ObservableAsPropertyHelper<GetSuicaCardInfoResponse.eRefundReservationState?> _refundType;

    /// <summary>
    /// The two ObservableAsPropertyHelpers are tied to _disposeBag, so their subscriptions to the
    /// card cid stream end when the bag is disposed.
    /// </summary>
    public GreenTicketParentViewModel
    (
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IFavoriteGreenSectionManager favoriteGreenSectionManager,
        IPreferencesManager preferencesManager,
        IRefundGreenTicketService refundGreenTicketService
    ) : base(backgroundTaskService, appState)
    {
        _preferencesManager = preferencesManager;
        _favoriteGreenSectionManager = favoriteGreenSectionManager;
        _refundGreenTicketService = refundGreenTicketService;

        // The value is true only for a non-null state other than none. For example, null gives
        // false, none gives false and bankAccount gives true.
        _isRefund = _refundReservationState
            .Select(state => state != null && (GetSuicaCardInfoResponse.eRefundReservationState)state != GetSuicaCardInfoResponse.eRefundReservationState.none)
            .ToProperty(this, vm => vm.IsRefund)
            .DisposeWith(_disposeBag);

        // The raw state is kept, including null, so GreenRefundInfoCompletedCallback can pick a
        // refund screen.
        _refundType = _refundReservationState
            .ToProperty(this, vm => vm.RefundType)
            .DisposeWith(_disposeBag);

        // The three screen transitions run as busy tasks; ShowOnResume is the only command here
        // created with isBusyTask false.
        SelectBuyNewGreenTicketView = CreateMSCommand(Transition<BuyNewGreenTicketViewModel>, isBusyTask: true);
        SelectDisplayGreenTicketView = CreateMSCommand(Transition<DisplayGreenTicketViewModel>, isBusyTask: true);
        SelectDisplayGreenPresentView = CreateMSCommand(Transition<DisplayGreenTicketPresentViewModel>, isBusyTask: true);
        ShowOnResume = CreateMSAsyncCommand(ShowOnResumeImpl, isBusyTask: false);
        ShowRefundReservationDialog = CreateMSAsyncCommand(ShowRefundReservationDialogImpl);
        ShowHeaderCautionDialog = CreateMSAsyncCommand(ShowHeaderCautionDialogImpl);
        Cmd_TabButtonLeft_Click = CreateMSAsyncCommand(Cmd_TabButtonLeft_ClickImpl);
        Cmd_TabButtonCenter_Click = CreateMSAsyncCommand(Cmd_TabButtonCenter_ClickImpl);
        Cmd_TabButtonRight_Click = CreateMSAsyncCommand(Cmd_TabButtonRight_ClickImpl);
    }

    /// <summary>
    /// Change notification is raised only when the new tab index differs from the stored one.
    /// </summary>
    public int SelectedTab { get => _selectedTab; set => this.RaiseAndSetIfChanged(ref _selectedTab, value); }

    /// <summary>
    /// The value is read from preferences on every access, and this class raises no change
    /// notification for it.
    /// </summary>
    public bool IsFirstEnteringGreenTicketMenu => _preferencesManager.IsFirstEnteringGreenTicketView;

    public Interaction<Unit, bool> ShowRefundReservationDialogInteraction { get; } = new Interaction<Unit, bool>();
    /// <summary>
    /// GreenRefundFailuredCallback handles this when fetching refund info is not successful.
    /// </summary>
    public Interaction<Unit, Unit> ShowRefundError = new Interaction<Unit, Unit>();
    public Interaction<Unit, Unit> HeaderCautionDialogInteraction { get; } = new Interaction<Unit, Unit>();
    public Interaction<Unit, Unit> Cmd_TabButtonLeft_Interaction { get; } = new Interaction<Unit, Unit>();
    public Interaction<Unit, Unit> Cmd_TabButtonCenter_Interaction { get; } = new Interaction<Unit, Unit>();
    public Interaction<Unit, Unit> Cmd_TabButtonRight_Interaction { get; } = new Interaction<Unit, Unit>();

    /// <summary>
    /// This returns the last value pushed through _isRefund, so it reflects the most recent cid
    /// emission.
    /// </summary>
    private bool IsRefund => _isRefund.Value;

    /// <summary>
    /// ShowRefundReservationDialogImpl resets this to false at its start; it becomes true only
    /// after GreenRefundInfoCompletedCallback has transitioned.
    /// </summary>
    public bool IsGoRefund { get; private set; }

    /// <summary>
    /// ShowOnResumeImpl sets this on a caught communication error, and nothing in this class sets
    /// it back to false.
    /// </summary>
    public bool IsApiErrorOccurred { get; private set; }


    private GetSuicaCardInfoResponse.eRefundReservationState? RefundType => _refundType.Value;

    public ReactiveCommand<Unit, Unit> SelectBuyNewGreenTicketView { get; private set; }
    public ReactiveCommand<Unit, Unit> SelectDisplayGreenTicketView { get; private set; }
    public ReactiveCommand<Unit, Unit> SelectDisplayGreenPresentView { get; private set; }
    public ReactiveCommand<Unit, Unit> ShowOnResume { get; private set; }
    public ReactiveCommand<Unit, Unit> ShowRefundReservationDialog { get; }
    public ReactiveCommand<Unit, Unit> ShowHeaderCautionDialog { get; }

    public ReactiveCommand<Unit, Unit> Cmd_TabButtonLeft_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_TabButtonCenter_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_TabButtonRight_Click { get; private set; }

    /// <summary>
    /// Rebuilt on every access, so each ToProperty subscribes to its own chain. Each emitted cid is
    /// looked up in CardList; if no card matches, currentCard is null and the emitted state is null,
    /// as when GreenTicketInfo or Condition is missing.
    /// </summary>
    private IObservable<GetSuicaCardInfoResponse.eRefundReservationState?> _refundReservationState =>
        _appStateService.CurrentSuicaCardCidSubject
            .Select(cid => _appStateService.CardList.FirstOrDefault(card => card.Cid == cid))
            .Select(currentCard => currentCard?.GreenTicketInfo?.Condition?.RefundReservationState);


    /// <summary>
    /// Each tab command only forwards to the view, and it completes when the view's handler
    /// finishes.
    /// </summary>
    private async Task Cmd_TabButtonLeft_ClickImpl() => await Cmd_TabButtonLeft_Interaction.Handle(Unit.Default);

    private async Task Cmd_TabButtonCenter_ClickImpl() => await Cmd_TabButtonCenter_Interaction.Handle(Unit.Default);

    private async Task Cmd_TabButtonRight_ClickImpl() => await Cmd_TabButtonRight_Interaction.Handle(Unit.Default);

    private async Task ShowHeaderCautionDialogImpl() => await HeaderCautionDialogInteraction.Handle(Unit.Default);

    // グリーン券表示時にシステム障害等エラー発生した場合、スプラッシュに遷移する
    private async Task ShowOnResumeImpl()
    {
        try
        {
            // The green ticket info result is discarded; the call matters only for whether it
            // throws.
            await ExecuteBackGroundTask(
                async cancellationToken => await _favoriteGreenSectionManager.GetGreenTicketInfoAsync(), "");
        }
        catch (Exception e) when (
            e is WebApiException or HttpTimeoutException or InvalidResponseException
                or HttpRequestException)
        {
            switch (e)
            {
                // The type check is exact, so a plain WebApiException or WebApiWarningException
                // falls through to default, while any type derived from WebApiException is
                // rethrown. A subclass of WebApiWarningException is also rethrown.
                case WebApiException webApiException when typeof(WebApiException) != webApiException.GetType() &&
                                                          typeof(WebApiWarningException) != webApiException.GetType():
                    // WebApiErrorExceptionの場合、ユーザー操作に関する処理なので、PGでユーザーに通知する
                    throw;
                // Timeouts, invalid responses and HttpRequestException also reach this branch.
                default:
                    // エラー発生した場合、アプリ起動時と同様にスプラッシュに遷移する
                    IsApiErrorOccurred = true;
                    // This text becomes the common popup's message.
                    suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
                    suicaMessageExecute =
                        CreateMSCommand(async void () => await GoSplash());

                    // The message and action are assigned first, so they are already set when the
                    // popup signal is pushed.
                    ShowCmnPopupToFragment.OnNext(Unit.Default);
                    break;
            }
        }
    }

    private async Task<Unit> ShowRefundReservationDialogImpl()
    {
        // The reset comes first, so every early return below leaves IsGoRefund false.
        IsGoRefund = false;

        // 払戻開始予約していなければ、遷移しない
        if (!IsRefund) return Unit.Default;

        // 払戻開始予約時に払戻登録時にか払戻後かのダイアログを出さないといけないのでHandleに変更
        var dialogResult = await ShowRefundReservationDialogInteraction.Handle(Unit.Default);
        // キャンセルされたら、何もしない
        if (dialogResult == false) return Unit.Default;

        // This call happens only after the user confirms the dialog, and it runs as a background
        // task.
        var greenRefundInfoResult = await ExecuteBackGroundTask(async cancellationToken =>
            await _refundGreenTicketService.GetGreenRefundInfo(), "");

        // サーバエラーなど発すれば、エラーにして終了
        if (!greenRefundInfoResult.IsSuccessCode())
        {
            // A non-success code registers the error callback and returns before the success
            // callback can be registered.
            await RegisterCallBack(GreenRefundFailuredCallback, nameof(ShowRefundReservationDialogImpl));
            return Unit.Default;
        }

        // Navigation is deferred to GreenRefundInfoCompletedCallback, which chooses the refund
        // screen.
        RegisterCallBack(GreenRefundInfoCompletedCallback, nameof(ShowRefundReservationDialogImpl));

        return Unit.Default;
    }

    /// <summary>
    /// RefundType is read when the callback runs, not when the dialog opened, so it follows the
    /// current card's latest state. Any state other than bankAccount, including null,
    /// goes to the QR confirm page.
    /// </summary>
    private void GreenRefundInfoCompletedCallback()
    {
        // 払戻場合によってQRかご自分払込票かで遷移が異なる
        if (RefundType == GetSuicaCardInfoResponse.eRefundReservationState.bankAccount)
        {
            // ご自分払込票の場合
            Transition<RefundGreenTicketByBankAccountViewModel>();
        }
        else
        {
            // QR表示の場合
            Transition<RefundGreenTicketConfirmViewModel>();
        }

        // This is set after the transition call, so it marks that refund navigation was started.
        IsGoRefund = true;
    }

    private async Task GreenRefundFailuredCallback()
    {
        // The callback finishes once the view's handler for the refund error returns.
        await ShowRefundError.Handle(Unit.Default);
    }
}
