using ReactiveUI;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.Services;
using Fenranor.Model.UnReceivedCard;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Fenranor.ViewModel;
/// <summary>
/// Confirmation for a card never received: shows which balances and tickets remain, then lets the
/// user go on to deletion or cancel the refund.
/// </summary>
public class UnprocessedFenranorConfirmWhenUnreceivedFenranorViewModel : FenranorBaseViewModel
{
    private readonly IDeleteUnreceivedFenranorCardService _deleteUnreceivedFenranorCardService;

    public ReactiveCommand<Unit, Unit> LinkButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> FooterMainButton_Click;

    public Interaction<Unit, bool> CancelRefundConfirmationRightButton_Click { get; } = new();

    public ObservableAsPropertyHelper<bool> _llSfSettlementArea_Visible;
    public bool llSfSettlementArea_Visible => _llSfSettlementArea_Visible.Value;
    public ObservableAsPropertyHelper<bool> _llFenranorPocketArea_Visible;
    public bool llFenranorPocketArea_Visible => _llFenranorPocketArea_Visible.Value;
    public ObservableAsPropertyHelper<bool> _llPointExchangeGreenTicketArea_Visible;
    public bool llPointExchangeGreenTicketArea_Visible => _llPointExchangeGreenTicketArea_Visible.Value;
    public ObservableAsPropertyHelper<bool> _llPresentGreenTicketArea_Visible;
    public bool llPresentGreenTicketArea_Visible => _llPresentGreenTicketArea_Visible.Value;

    public UnprocessedFenranorConfirmWhenUnreceivedFenranorViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IDeleteUnreceivedFenranorCardService deleteUnreceivedFenranorCardService) : base(backgroundTaskService, appStateService, null)
    {
        _deleteUnreceivedFenranorCardService = deleteUnreceivedFenranorCardService;

        FooterMainButton_Click = CreateMSCommand(FooterMainButton_ClickImpl);
        LinkButton_Click = CreateMSCommand(LinkButton_ClickImpl);

        // Each area is shown only when the status carries the matching flag; a null status or a
        // missing flag hides it. All four helpers go into the dispose bag, so their subscriptions
        // end with the view model.
        _llSfSettlementArea_Visible = _deleteUnreceivedFenranorCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasSFSettlementInfo == true)
            .ToProperty(this, x => x.llSfSettlementArea_Visible)
            .DisposeWith(_disposeBag);
        _llFenranorPocketArea_Visible = _deleteUnreceivedFenranorCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasFenranorPocket == true)
            .ToProperty(this, x => x.llFenranorPocketArea_Visible)
            .DisposeWith(_disposeBag);
        _llPointExchangeGreenTicketArea_Visible = _deleteUnreceivedFenranorCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasGreenTicketExchange == true)
            .ToProperty(this, x => x.llPointExchangeGreenTicketArea_Visible)
            .DisposeWith(_disposeBag);
        _llPresentGreenTicketArea_Visible = _deleteUnreceivedFenranorCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasGreenTicketPresent == true)
            .ToProperty(this, x => x.llPresentGreenTicketArea_Visible)
            .DisposeWith(_disposeBag);
    }

    public void FooterMainButton_ClickImpl()
    {
        Transition<DeleteFenranorGuideWhenUnreceivedFenranorViewModel>();
    }

    /// <summary>
    /// async void, so an exception thrown after the await is not returned to the command and
    /// reaches the synchronization context instead.
    /// </summary>
    public async void LinkButton_ClickImpl()
    {
        // The view answers the interaction with the user's choice; only true returns to the main
        // screen, and false leaves the user here.
        if (await CancelRefundConfirmationRightButton_Click.Handle(Unit.Default))
        {
            await GoMainImpl();
        }
    }
}
