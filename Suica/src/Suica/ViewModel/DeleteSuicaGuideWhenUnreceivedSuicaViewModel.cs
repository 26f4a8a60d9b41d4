/*
 * View model for a screen about deleting an unreceived Suica. It derives three nullable flags and
 * a terms number from the service's RefundCardUserInfoStatus stream. The footer button uses the
 * bank-account flag to choose the next screen. The link command asks the view, through an
 * interaction, to open a link page. The stream subscriptions are tied to _disposeBag, so they end
 * when it is disposed.
 */
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using Suica.Model.UnReceivedCard;
using System.Reactive.Disposables;

namespace Suica.ViewModel;


/// <summary>
/// 未受領Suica削除画面
/// </summary>
public class DeleteSuicaGuideWhenUnreceivedSuicaViewModel : SuicaBaseViewModel
{
    public ReactiveCommand<Unit, Unit> TvLink_Click;

    public ReactiveCommand<Unit, Unit> FooterButton_Click;

    /// <summary>
    /// Backs the confirmation checkbox; RaiseAndSetIfChanged notifies the view only when the value
    /// actually changes.
    /// </summary>
    protected bool _cbSuicaDeleteConfirm;
    public bool CbSuicaDeleteConfirm
    {
        set { this.RaiseAndSetIfChanged(ref _cbSuicaDeleteConfirm, value); }
        get { return _cbSuicaDeleteConfirm; }
    }

    private readonly ReactiveUI.ObservableAsPropertyHelper<bool?> _needBankAccountInput;
    private readonly ReactiveUI.ObservableAsPropertyHelper<bool?> _viewExpressStatus;
    private readonly ReactiveUI.ObservableAsPropertyHelper<bool?> _todayGreenTicke;

    private readonly IDeleteUnreceivedSuicaCardService _deleteUnreceivedSuicaCardService;

    public DeleteSuicaGuideWhenUnreceivedSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IDeleteUnreceivedSuicaCardService deleteUnreceivedSuicaCardService) : base(backgroundTaskService, appStateService, null)
    {
        _deleteUnreceivedSuicaCardService = deleteUnreceivedSuicaCardService;

        FooterButton_Click = CreateMSCommand(FooterButton_ClickImpl);
        TvLink_Click = CreateMSCommand(TvLink_ClickImpl);
        // A null status makes the flag null rather than false, so the bound view can tell "not yet
        // known" apart from "no".
        _needBankAccountInput = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .Select(i => i?.BankAccountInput)
            .ToProperty(this, x => x.NeedBankAccountInput)
            .DisposeWith(_disposeBag);

        _viewExpressStatus = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .Select(i => i?.ViewExpressStatus)
            .ToProperty(this, x => x.ViewExpressStatus)
            .DisposeWith(_disposeBag);

        _todayGreenTicke = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasTodayGreenTicket)
            .ToProperty(this, x => x.TodayGreenTicke)
            .DisposeWith(_disposeBag);

        _needBankAccountInput = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .Select(i => i?.BankAccountInput)
            .ToProperty(this, x => x.NeedBankAccountInput)
            .DisposeWith(_disposeBag);

        // The number packs two flags: ViewExpress adds 1, a today green ticket adds 2, and 1 is
        // added on top, giving 1 to 4. For example, only ViewExpress true gives 0+1+1 = 2, and a
        // null status gives 1. ObserveOn raises the change on the UI thread.
        _termsPattern = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(s => (s?.ViewExpressStatus == true ? 1 : 0) + ((s?.HasTodayGreenTicket == true ? 1 : 0) << 1) + 1)
            .ToProperty(this, x => x.TermsPattern)
            .DisposeWith(_disposeBag);
    }

    public bool? NeedBankAccountInput
    {
        get { return _needBankAccountInput.Value; }
    }

    private readonly ReactiveUI.ObservableAsPropertyHelper<int> _termsPattern;
    public int TermsPattern
    {
        get { return _termsPattern.Value; }
    }

    public bool? ViewExpressStatus
    {
        get { return _viewExpressStatus.Value; }
    }

    public bool? TodayGreenTicke
    {
        get { return _todayGreenTicke.Value; }
    }


    /// <summary>
    /// The view must register a handler; Handle completes only when that handler does.
    /// </summary>
    public Interaction<Unit, Unit> GotoLinkPage { get; } = new();

    public async void TvLink_ClickImpl()
    {
        await GotoLinkPage.Handle(Unit.Default);
    }

    private void FooterButton_ClickImpl()
    {
        // A null flag, meaning no status has arrived yet, is treated like false and leads to the
        // delete confirmation.
        if (NeedBankAccountInput == true)
        {
            Transition<BankAccountRefundConfirmWhenUnreceivedSuicaViewModel>();
        }
        else
        {
            Transition<DeleteConfirmWhenUnreceivedSuicaViewModel>();
        }
    }

}
