/*
 * Collects the payout bank account for an event-ticket refund and checks it with the server before
 * moving on to refund confirmation. The card IDm and Cid sent with the check come from the event
 * ticket service's Idm and Cid streams. They are mirrored into read-only properties whose
 * subscriptions are disposed with the base class's dispose bag. Input validation must pass before
 * the check runs.
 */
using MobileSuicaNGAPI.Client;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.EventTicket;
using Suica.Model.Services;
using System;
using System.Collections.Concurrent;
using System.Reactive.Disposables;
using System.Threading.Tasks;
namespace Suica.ViewModel.ADSC_10
{
    /// <summary>
    /// ADSC_10:イベント券払戻し時のお振込先口座の入力
    /// </summary>
    public class InputBankAccountInfoWhenRefundEventTicketViewModel : InputBankAccountInfoViewModelBase
    {
        private readonly IEventTicketService _eventTicketService;

        readonly ObservableAsPropertyHelper<string> _refundEventTicketIDm;
        readonly ObservableAsPropertyHelper<string> _refundEventTicketCid;

        public InputBankAccountInfoWhenRefundEventTicketViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IWebAPI webAPI, IEventTicketService eventTicketServie) : base(backgroundTaskService, appState, webAPI, eventTicketServie)
        {
            _eventTicketService = eventTicketServie;

            // ToProperty keeps the latest value the service pushes; until the first value arrives
            // the property reads null.
            _refundEventTicketIDm = _eventTicketService.Idm
                .ToProperty(this, x => x.RefundEventTicketIDm)
                .DisposeWith(_disposeBag);

            _refundEventTicketCid = _eventTicketService.Cid
                .ToProperty(this, x => x.RefundEventTicketCid)
                .DisposeWith(_disposeBag);
        }

        public string RefundEventTicketIDm => _refundEventTicketIDm.Value;

        public string RefundEventTicketCid => _refundEventTicketCid.Value;

        protected override async Task CheckAccountImpl()
        {
            if (!await ValidationCheck())
            {
                return;
            }
            
            // The check and the transition both run inside the background task, so Transition is
            // reached only after a non-null response.
            await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                var response = await CheckAccountInputAsync(RefundEventTicketIDm, RefundEventTicketCid, CheckAccountInputBusinessType.BusinessType02);
                if (response == null)
                {
                    return;
                }
                Transition<EventTicketConfirmRefundEventTicketViewModel>();
            }, "");
        }
    }
}
