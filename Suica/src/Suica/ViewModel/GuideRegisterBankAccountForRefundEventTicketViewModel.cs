/*
 * Shows refund details for an event ticket on a guide screen that leads to bank-account entry.
 * RefundInfo follows the event ticket service's observable, and the start-date parts and amounts
 * are derived from it through WhenAnyValue, so they recompute whenever it changes. The fee and
 * refund texts are computed only once, at the end of the constructor. All subscriptions go into
 * _disposeBag.
 */
using MobileSuicaNGAPI.API.NAKHEV;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.EventTicket;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_10;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel;

public class GuideRegisterBankAccountForRefundEventTicketViewModel : SuicaBaseViewModel
{
    private IEventTicketService _eventTicketService;
    private readonly ObservableAsPropertyHelper<GetEventRefundInfoResponse.RefundInfo> _refundInfo;
    private readonly ObservableAsPropertyHelper<string> _startDateYear;
    private readonly ObservableAsPropertyHelper<string> _startDateMonth;
    private readonly ObservableAsPropertyHelper<string> _startDateDay;
    private readonly ObservableAsPropertyHelper<string> _ticketFaceAmount;
    private readonly ObservableAsPropertyHelper<string> _amount;
    private string _feeValueText;
    private string _refundingAmountValueText;

    public ReactiveCommand<Unit, Unit> GoInputBankAccount { get; private set; }
    public GetEventRefundInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;
    public string StartDateYear => _startDateYear.Value;
    public string StartDateMonth => _startDateMonth.Value;
    public string StartDateDay => _startDateDay.Value;
    public string TicketFaceAmount => _ticketFaceAmount.Value;
    public string Amount => _amount.Value;
    public string FeeValueText
    {
        get => _feeValueText;
        set => this.RaiseAndSetIfChanged(ref _feeValueText, value);
    }
    public string RefundingAmountValueText
    {
        get => _refundingAmountValueText;
        set => this.RaiseAndSetIfChanged(ref _refundingAmountValueText, value);
    }

    public GuideRegisterBankAccountForRefundEventTicketViewModel(IBackgroundTaskService backgroundTaskService,
                                                                 IAppStateService appStateService,
                                                                 IEventTicketService eventTicketService)
        : base(backgroundTaskService, appStateService)
    {
        _eventTicketService = eventTicketService;

        // Running this command moves on to InputBankAccountInfoWhenRefundEventTicketViewModel.
        GoInputBankAccount = CreateMSCommand(Transition<InputBankAccountInfoWhenRefundEventTicketViewModel>);

        // Must be assigned before the WhenAnyValue chains below, because they read RefundInfo
        // through this helper; until the service observable emits, RefundInfo holds null.
        _refundInfo = _eventTicketService.RefundInfo.ToProperty(this, x => x.RefundInfo)
                                                    .DisposeWith(_disposeBag);

        // Each null-conditional link turns a missing part into a null result, so the text stays
        // empty instead of throwing; numbers are not zero-padded, so month 3 gives "3".
        _startDateYear = this.WhenAnyValue(vm => vm.RefundInfo,
                                           refundInfo => refundInfo?.Event?.TicketFace?.StartDate?.Year.ToString())
                                          .ToProperty(this, vm => vm.StartDateYear)
                                          .DisposeWith(_disposeBag);

        _startDateMonth = this.WhenAnyValue(vm => vm.RefundInfo,
                                            refundInfo => refundInfo?.Event?.TicketFace?.StartDate?.Month.ToString())
                                           .ToProperty(this, vm => vm.StartDateMonth)
                                           .DisposeWith(_disposeBag);

        _startDateDay = this.WhenAnyValue(vm => vm.RefundInfo,
                                          refundInfo => refundInfo?.Event?.TicketFace?.StartDate?.Day.ToString())
                                         .ToProperty(this, vm => vm.StartDateDay)
                                         .DisposeWith(_disposeBag);

        // The custom format "#,0円" groups thousands and adds 円 as a literal suffix, so 12345
        // becomes "12,345円" under comma grouping, while TicketFaceAmount below gives plain
        // "12345".
        _amount = this.WhenAnyValue(vm => vm.RefundInfo, refundInfo => refundInfo?.Event?.TicketFace)
                      .Select(ticket => ticket?.Amount?.ToString("#,0円"))
                      .ToProperty(this, vm => vm.Amount)
                      .DisposeWith(_disposeBag);

        _ticketFaceAmount = this.WhenAnyValue(vm => vm.RefundInfo, refundInfo => refundInfo?.Event?.TicketFace)
                                .Select(ticket => ticket?.Amount?.ToString())
                                .ToProperty(this, vm => vm.TicketFaceAmount)
                                .DisposeWith(_disposeBag);

        // This reads RefundInfo only once, at construction, and later emissions do not update it.
        // If any link is null, the fee text becomes just "円", while the refund amount falls back
        // to an empty string. For example, a fee of 1100 gives "1,100円".
        FeeValueText = $"{RefundInfo?.Event?.Contents?.RefundFee?.ToString("#,0")}円";
        RefundingAmountValueText = RefundInfo?.Event?.Contents?.RefundAmount?.ToString("#,0") ?? "";
    }
}
