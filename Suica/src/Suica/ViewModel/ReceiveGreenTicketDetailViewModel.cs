/*
 * Shows the details of the present currently selected in the receive service and offers a footer
 * command to continue. The constructor turns the service's SelectedPresent stream into four
 * read-only string properties, and each of them skips null selections so the last shown values
 * stay. Pressing the footer runs an async check from the base class, clears the two station search
 * subjects, and calls Transition for the input view model.
 */
using ReactiveUI;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Suica.Model.ApplicationStates;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.Services;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class ReceiveGreenTicketDetailViewModel : CheckGreenPurchasableViewModelBase
    {

		#region Field
		/// <summary>
		/// Set once in the constructor; both the property pipelines and the footer handler read it,
		/// and the handler resets the service's station subjects through it.
		/// </summary>
		IGreenTicketPresentReceiveService _greenTicketPresentService;
		private readonly ObservableAsPropertyHelper<string> _presentName;
		private readonly ObservableAsPropertyHelper<string> _availvableDateString;
		private readonly ObservableAsPropertyHelper<string> _presentNumber;
		private readonly ObservableAsPropertyHelper<string> _notes;
		#endregion

		#region LifeCycle		
        public ReceiveGreenTicketDetailViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IGreenTicketPresentReceiveService greenTicketPresentService, IGreenTicketViewParam greenTicketViewParam)
            :base(backgroundTaskService, appState, greenTicketViewParam)
        {
            _greenTicketPresentService = greenTicketPresentService;
            FooterButton_Click = CreateMSAsyncCommand(TransitionToInputReceiveGreenTicketSectionImpl);
			_presentName = _greenTicketPresentService.SelectedPresent
				.Where(present => present != null)
				.Select(present => present.PresentName)
				.ToProperty(this, x => x.PresentName)
				.DisposeWith(_disposeBag);
			// Start and end dates are each formatted as year/month/day with no zero padding and
			// joined with " ~ "; CombineLatest emits nothing until both sides have seen a non-null
			// present, so the property stays null before the first selection.
			_availvableDateString = _greenTicketPresentService.SelectedPresent
				.Where(present => present != null)
				.Select(present => present.AvailableDateFrom.Value.ToString("yyyy/M/d"))
				.CombineLatest(
				_greenTicketPresentService.SelectedPresent
				.Where(present => present != null)
				.Select(present => present.AvailableDateTo.Value.ToString("yyyy/M/d")),
				(from, to) => from + " ~ " + to)
				.ToProperty(this, x => x.AvailableDateString)
				.DisposeWith(_disposeBag);
			_presentNumber = _greenTicketPresentService.SelectedPresent
				.Where(present => present != null)
				.Select(present => present.PresentNumber)
				.ToProperty(this, x => x.PresentNumber)
				.DisposeWith(_disposeBag);   
			_notes = _greenTicketPresentService.SelectedPresent
				.Where(present => present != null)
				.Select(present => present.Notes)
				.ToProperty(this, x => x.Notes)
				.DisposeWith(_disposeBag);
        }

        async Task TransitionToInputReceiveGreenTicketSectionImpl()
        {

            // A false result ends the handler here, so the unused notice, the station reset and
            // the transition are all skipped.
            var canTransitionInputReceive = await CheckPurchasableAndNoticeIfCant();
            if (!canTransitionInputReceive)
            {
                return;
            }

            // Awaited so that this step finishes before the station searches are reset and the
            // screen changes; its result is not used.
            await NoticeIfExistsUnused();

            _greenTicketPresentService.SearchingDepartureStationEntity.OnNext(null);
            _greenTicketPresentService.SearchingArrivalStationEntity.OnNext(null);
            this.Transition<InputReceiveGreenTicketSectionViewModel>();

        }
		#endregion

		#region Command
		public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; }
		#endregion

		#region Property
		public string PresentName => _presentName.Value;
		public string AvailableDateString => _availvableDateString.Value;
		public string PresentNumber => _presentNumber.Value;
		public string Notes => _notes.Value;
        #endregion
    }
}
