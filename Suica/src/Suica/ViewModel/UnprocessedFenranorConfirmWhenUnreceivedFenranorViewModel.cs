/*
 * Shows, for a card that was not received, which refund-related areas apply and leads on to
 * deleting the card. Four visibility properties are each taken from one flag of the delete
 * service's RefundCardUserInfoStatus stream and update whenever that stream emits. The footer
 * button moves on to the deletion guide. The link button asks the view for a confirmation and goes
 * to the main page only if the answer is true.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.UnReceivedCard;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel;
public class UnprocessedSuicaConfirmWhenUnreceivedSuicaViewModel : SuicaBaseViewModel
{
    private readonly IDeleteUnreceivedSuicaCardService _deleteUnreceivedSuicaCardService;

    public ReactiveCommand<Unit, Unit> LinkButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> FooterMainButton_Click;

    /// <summary>
    /// The view's handler supplies the bool answer that LinkButton_ClickImpl branches on.
    /// </summary>
    public Interaction<Unit, bool> CancelRefundConfirmationRightButton_Click { get; } = new();

    public ObservableAsPropertyHelper<bool> _llSfSettlementArea_Visible;
    public bool llSfSettlementArea_Visible => _llSfSettlementArea_Visible.Value;
    public ObservableAsPropertyHelper<bool> _llSuicaPocketArea_Visible;
    public bool llSuicaPocketArea_Visible => _llSuicaPocketArea_Visible.Value;
    public ObservableAsPropertyHelper<bool> _llPointExchangeGreenTicketArea_Visible;
    public bool llPointExchangeGreenTicketArea_Visible => _llPointExchangeGreenTicketArea_Visible.Value;
    public ObservableAsPropertyHelper<bool> _llPresentGreenTicketArea_Visible;
    public bool llPresentGreenTicketArea_Visible => _llPresentGreenTicketArea_Visible.Value;

    public UnprocessedSuicaConfirmWhenUnreceivedSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IDeleteUnreceivedSuicaCardService deleteUnreceivedSuicaCardService) : base(backgroundTaskService, appStateService, null)
    {
        _deleteUnreceivedSuicaCardService = deleteUnreceivedSuicaCardService;

        FooterMainButton_Click = CreateMSCommand(FooterMainButton_ClickImpl);
        LinkButton_Click = CreateMSCommand(LinkButton_ClickImpl);

        // "i?.Flag == true" maps both a null status and a false flag to false. For example, a null
        // status hides all four areas. DisposeWith ties each subscription to _disposeBag, so they
        // end together.
        _llSfSettlementArea_Visible = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasSFSettlementInfo == true)
            .ToProperty(this, x => x.llSfSettlementArea_Visible)
            .DisposeWith(_disposeBag);
        _llSuicaPocketArea_Visible = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasSuicaPocket == true)
            .ToProperty(this, x => x.llSuicaPocketArea_Visible)
            .DisposeWith(_disposeBag);
        _llPointExchangeGreenTicketArea_Visible = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasGreenTicketExchange == true)
            .ToProperty(this, x => x.llPointExchangeGreenTicketArea_Visible)
            .DisposeWith(_disposeBag);
        _llPresentGreenTicketArea_Visible = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
            .Select(i => i?.HasGreenTicketPresent == true)
            .ToProperty(this, x => x.llPresentGreenTicketArea_Visible)
            .DisposeWith(_disposeBag);
    }

    public void FooterMainButton_ClickImpl()
    {
        Transition<DeleteSuicaGuideWhenUnreceivedSuicaViewModel>();
    }

    public async void LinkButton_ClickImpl()
    {
        // If the handler returns false, no navigation happens and this page stays shown.
        if (await CancelRefundConfirmationRightButton_Click.Handle(Unit.Default))
        {
            await GoMainImpl();
        }
    }
}
