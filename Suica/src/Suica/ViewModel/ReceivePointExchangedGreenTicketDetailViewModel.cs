/*
 * Shows the request ID, limit time and request time of the point exchange currently selected in
 * the receive service, with a footer command to continue. Each display property is a projection of
 * the SelectedPointExchange stream, formatted as a string. The footer handler follows the same
 * path as the one for ordinary presents: base-class check, unused notice, clearing of both station
 * search subjects, then a Transition call.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class ReceivePointExchangedGreenTicketDetailViewModel : CheckGreenPurchasableViewModelBase
    {

		#region Field
		IGreenTicketPresentReceiveService _greenTicketPresentService;
		private readonly ReactiveUI.ObservableAsPropertyHelper<string> _exchangeRequestId;
		private readonly ReactiveUI.ObservableAsPropertyHelper<string> _limitDateString;
		private readonly ReactiveUI.ObservableAsPropertyHelper<string> _requestDateTimeString;
		#endregion

		#region LifeCycle
		public ReceivePointExchangedGreenTicketDetailViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IGreenTicketPresentReceiveService greenTicketPresentService, IGreenTicketViewParam greenTicketViewParam)
		: base(backgroundTaskService, appState, greenTicketViewParam)
		{
			_greenTicketPresentService = greenTicketPresentService;
			FooterButton_Click = CreateMSAsyncCommand(TransitionToInputReceiveGreenTicketSectionImpl);

			// Unlike the present detail screen, no null filter is applied here, so every emitted
			// value is dereferenced; an ID of 42 shows as "ID:42".
			_exchangeRequestId = _greenTicketPresentService.SelectedPointExchange
				.Select(selected => "ID:" + selected.ExchangeRequestId)
				.ToProperty(this, selected => selected.ExchangeRequestId)
				.DisposeWith(_disposeBag);

			// Formats as year/month/day and 24-hour hour:minute, with no padding on month, day or
			// hour; reading Value needs the nullable time to be set.
			_limitDateString = _greenTicketPresentService.SelectedPointExchange
				.Select(selected => selected.LimitDateTime.Value.ToString("yyyy/M/d H:mm"))
				.ToProperty(this, selected => selected.LimitDateString)
				.DisposeWith(_disposeBag);

			_requestDateTimeString = _greenTicketPresentService.SelectedPointExchange
				.Select(selected => selected.RequestDateTime.Value.ToString("yyyy/M/d H:mm"))
				.ToProperty(this, selected => selected.RequestDateTimeString)
				.DisposeWith(_disposeBag);
		}
		#endregion

		#region Command
		public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; }

		async Task TransitionToInputReceiveGreenTicketSectionImpl()
		{
			var canTransitionInputReceive = await CheckPurchasableAndNoticeIfCant();
			if (!canTransitionInputReceive)
			{
				return;
			}

			await NoticeIfExistsUnused();

			// Pushes null into both station search subjects before the transition, so their
			// subscribers first see an empty selection.
			_greenTicketPresentService.SearchingDepartureStationEntity.OnNext(null);
			_greenTicketPresentService.SearchingArrivalStationEntity.OnNext(null);
            this.Transition<InputReceiveGreenTicketSectionViewModel>();

		}//TransitionToInputReceiveGreenTicketSection
		#endregion

		#region Property
		public string ExchangeRequestId => _exchangeRequestId.Value;
		public string LimitDateString => _limitDateString.Value;
		public string RequestDateTimeString => _requestDateTimeString.Value;
		#endregion
    }
}
