/*
 * Shows which of four remaining items apply to the card being refunded and lets the user continue
 * or cancel. Each area's visibility comes from the status reply held by ISuicaDeleteService and is
 * recomputed whenever a new reply arrives. Continuing opens
 * SuicaCardDeleteProcedureGuideViewModel, where the refund request is built. Cancelling asks for
 * confirmation first.
 */
#nullable enable

namespace Suica.ViewModel.ADSC_10
{
    using System;
    using System.Reactive;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Threading.Tasks;
    using MobileSuicaNGAPI.API.NAKAQT;
    using ReactiveUI;
    using Suica.Model.ApplicationStates;
    using Suica.Model.Services;
    using Suica.Model.SuicaDelete;
    using Xamarin.Essentials;

    public class SuicaCardUnprocessedProcedureConfirmViewModel : SuicaBaseViewModel
    {
        private readonly ISuicaDeleteService _suicaDeleteService;

        public Interaction<Unit, bool> CancelRefundConfirmation { get; } =
            new Interaction<Unit, bool>();
        /// <summary>
        /// The handler's answer decides what CancelRefundImpl does: true goes back, false keeps
        /// this screen.
        /// </summary>
        public Interaction<Unit, bool> CancelRefundConfirmationRightButton_Click { get; } =
            new Interaction<Unit, bool>();

        /// <summary>
        /// Each helper is false until the first status is pushed and then holds the latest
        /// projection; the subscriptions end with _disposeBag.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _llSfSettlementArea_Visible;
        private readonly ObservableAsPropertyHelper<bool> _llSuicaPocketArea_Visible;
        private readonly ObservableAsPropertyHelper<bool> _llPointExchangeGreenTicketArea_Visible;
        private readonly ObservableAsPropertyHelper<bool> _llPresentGreenTicketArea_Visible;

        public SuicaCardUnprocessedProcedureConfirmViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ISuicaDeleteService suicaDeleteService)
        : base(backgroundTaskService, appStateService)
        {
            _suicaDeleteService = suicaDeleteService;

            // A synchronous command, because the transition has nothing to await.
            ContinueRefund = CreateMSCommand(
                ContinueRefundImpl);

            // Async because it must await the confirmation handler before deciding whether to go
            // back.
            CancelRefund = CreateMSAsyncCommand(CancelRefundImpl);

            // A null status hides the area. As with the other three areas, a null
            // UserInfoStatus also hides it.
            _llSfSettlementArea_Visible = _suicaDeleteService.QuitRefundUserStatus
                .Select(i => i == null ? false : i.UserInfoStatus?.HasSFSettlementInfo is true)
                .ToProperty(this, vm => vm.llSfSettlementArea_Visible)
                .DisposeWith(_disposeBag);

            _llSuicaPocketArea_Visible = _suicaDeleteService.QuitRefundUserStatus
                .Select(i => i == null ? false : i.UserInfoStatus?.HasSuicaPocket is true)
                .ToProperty(this, vm => vm.llSuicaPocketArea_Visible)
                .DisposeWith(_disposeBag);

            _llPointExchangeGreenTicketArea_Visible = _suicaDeleteService.QuitRefundUserStatus
                .Select(i => i == null ? false : i.UserInfoStatus?.HasGreenTicketExchange is true)
                .ToProperty(this, vm => vm.llPointExchangeGreenTicketArea_Visible)
                .DisposeWith(_disposeBag);

            _llPresentGreenTicketArea_Visible = _suicaDeleteService.QuitRefundUserStatus
                .Select(i => i == null ? false : i.UserInfoStatus?.HasGreenTicketPresent is true)
                .ToProperty(this, vm => vm.llPresentGreenTicketArea_Visible)
                .DisposeWith(_disposeBag);
        }

        /// <summary>
        /// Read-only bindings for area visibility; they change only when the service pushes a new
        /// status.
        /// </summary>
        public bool llSfSettlementArea_Visible => _llSfSettlementArea_Visible.Value;
        public bool llSuicaPocketArea_Visible => _llSuicaPocketArea_Visible.Value;
        public bool llPointExchangeGreenTicketArea_Visible => _llPointExchangeGreenTicketArea_Visible.Value;
        public bool llPresentGreenTicketArea_Visible => _llPresentGreenTicketArea_Visible.Value;

        public ReactiveCommand<Unit, Unit> ContinueRefund { get; private set; }

        /// <summary>
        /// Moves forward with no further checks; the next screen reads the card and fetches the
        /// refund info.
        /// </summary>
        void ContinueRefundImpl()
        {
            Transition<SuicaCardDeleteProcedureGuideViewModel>();
        }

        public ReactiveCommand<Unit, Unit> CancelRefund { get; private set; }

        /// <summary>
        /// Only a true answer from the handler navigates back; false leaves the user on this screen
        /// with nothing changed.
        /// </summary>
        async Task CancelRefundImpl()
        {
            if (await CancelRefundConfirmationRightButton_Click.Handle(Unit.Default))
            {
                GoBackImpl();
            }
        }
    }
}
