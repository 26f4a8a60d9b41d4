/*
 * Drives the screen where the user picks a departure and an arrival station and registers the pair
 * as a favorite green ticket section. The chosen stations live in subjects on the injected section
 * manager. This view model mirrors them into properties and derives from them the display names
 * and the enabled state of the add and swap commands. Tapping a station field records the side
 * being searched before it opens the autocomplete screen. After a registration succeeds it shows a
 * dialog, resets the manager, refreshes card and green ticket info, and goes back. A failed
 * registration shows the failure dialog.
 */
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.GreenTicket;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
	public class InputFavoriteGreenTicketSectionViewModel : SuicaBaseViewModel
	{
		/// <summary>
		/// The manager's subjects hold the chosen stations; this view model reads them and only
		/// writes to them when swapping.
		/// </summary>
		private IFavoriteGreenSectionManager _favoriteGreenSectionManager;
		private readonly ObservableAsPropertyHelper<ISearchStationEntity> _searchingDepartureStation;
		private readonly ObservableAsPropertyHelper<bool> _departureHasValue;
		private ObservableAsPropertyHelper<string> _displayDepartureStationName;
		private readonly ObservableAsPropertyHelper<ISearchStationEntity> _searchingArrivalStation;
		private ObservableAsPropertyHelper<string> _displayArrivalStationName;
		private ObservableAsPropertyHelper<bool> _canSwitch;
		private ObservableAsPropertyHelper<bool> _canAddFavorite;

		/// <summary>
		/// Uses the manager's replay subject, so a subscriber that attaches after navigation still
		/// gets the side chosen last.
		/// </summary>
		public System.Reactive.Subjects.ReplaySubject<SearchStationSide> SearchStationSide => _favoriteGreenSectionManager.SearchStationSide;
		public Interaction<System.Reactive.Unit, System.Reactive.Unit> ShowSuccessDialogInteraction = new Interaction<Unit, Unit>();
		public Interaction<System.Reactive.Unit, System.Reactive.Unit> ShowRegisterFailedDialogInteraction = new Interaction<Unit, Unit>();
		public Interaction<System.Reactive.Unit, System.Reactive.Unit> ShowGetGreenTicketInfoFailedDialogInteraction = new Interaction<Unit, Unit>();

		public ISearchStationEntity SearchingDepartureStation => _searchingDepartureStation.Value;
		public bool DepartureHasValue => _departureHasValue.Value;
		public string DisplayDepartureStationName => _displayDepartureStationName.Value;
		public ISearchStationEntity SearchingArrivalStation => _searchingArrivalStation.Value;
		public string DisplayArrivalStationName => _displayArrivalStationName.Value;
		/// <summary>
		/// Swapping is allowed only when both stations are set and the departure entity accepts the
		/// arrival. Each access builds a new observable.
		/// </summary>
		public IObservable<bool> CanSwitchSearchingDepartureAndArrival => this.WhenAnyValue(
				x => x.SearchingDepartureStation,
				x => x.SearchingArrivalStation,
				(departure, arrival) =>
						departure != null
						&& arrival != null
						&& departure.CanSwitchStationWith(arrival)
				);
		public bool CanSwitch => _canSwitch.Value;
		public bool CanAddFavorite => _canAddFavorite.Value;

		public ReactiveCommand<Unit, Unit> Departure_Click { get; }
		public ReactiveCommand<Unit, Unit> Arrival_Click { get; }
		public ReactiveCommand<Unit, Unit> AddButton_Click { get; }
		public ReactiveCommand<Unit, Unit> ReverseStation_Click { get; }

		public InputFavoriteGreenTicketSectionViewModel(
				IBackgroundTaskService backgroundTaskService,
				IAppStateService appState,
				IFavoriteGreenSectionManager favoriteGreenSectionManager
			) : base(backgroundTaskService, appState)
		{
			_favoriteGreenSectionManager = favoriteGreenSectionManager;

			// ObserveOn moves manager updates to the UI thread before they raise property change
			// notifications.
			_searchingDepartureStation = _favoriteGreenSectionManager
				.SearchingDepartureStationEntity
				.ObserveOn(RxApp.MainThreadScheduler)
				.ToProperty(this, x => x.SearchingDepartureStation)
				.DisposeWith(_disposeBag);

			_searchingArrivalStation = _favoriteGreenSectionManager
				.SearchingArrivalStationEntity
				.ObserveOn(RxApp.MainThreadScheduler)
				.ToProperty(this, x => x.SearchingArrivalStation)
				.DisposeWith(_disposeBag);

			_departureHasValue = this
				.WhenAnyValue(vm => vm.SearchingDepartureStation)
				.Select(departure => departure != null)
				.ToProperty(this, vm => vm.DepartureHasValue)
				.DisposeWith(_disposeBag);
			// The names are read straight from the manager subjects without ObserveOn. A null
			// station gives a null name.
			_displayDepartureStationName = _favoriteGreenSectionManager
				.SearchingDepartureStationEntity
				.Select(x => x?.DisplayName)
				.ToProperty(this, vm => vm.DisplayDepartureStationName)
				.DisposeWith(_disposeBag);

			_displayArrivalStationName = _favoriteGreenSectionManager
				.SearchingArrivalStationEntity
				.Select(x => x?.DisplayName)
				.ToProperty(this, vm => vm.DisplayArrivalStationName)
				.DisposeWith(_disposeBag);

			_canSwitch = CanSwitchSearchingDepartureAndArrival
				.ToProperty(this, vm => vm.CanSwitch)
				.DisposeWith(_disposeBag);

			// The same condition is the add command's can-execute, so CanAddFavorite matches
			// whether the button is enabled.
			_canAddFavorite = IsStationsInputted
				.ToProperty(this, vm => vm.CanAddFavorite)
				.DisposeWith(_disposeBag);

			Departure_Click = CreateMSCommand(TransitionToAutoSearchDepartureImpl);
			Arrival_Click = CreateMSCommand(TransitionToAutoSearchArrivalImpl);
			AddButton_Click = CreateMSAsyncCommand(RegisterFavoriteSectionImpl, IsStationsInputted);
			ReverseStation_Click = CreateMSCommand(SwitchDeparureAndArrivalImpl, CanSwitchSearchingDepartureAndArrival);
		}

		private void SwitchDeparureAndArrivalImpl()
		{
			// Swaps the stations by pushing each current property value into the opposite subject.
			// The properties then update through the subscriptions made in the constructor.
			_favoriteGreenSectionManager.SearchingArrivalStationEntity.OnNext(SearchingDepartureStation);
			_favoriteGreenSectionManager.SearchingDepartureStationEntity.OnNext(SearchingArrivalStation);
		}

		/// <summary>
		/// Each access builds a new chain, so the constructor's two uses get separate chains.
		/// Publish().RefCount() shares one WhenAnyValue subscription only among the subscribers of
		/// a single chain.
		/// </summary>
		private IObservable<bool> IsStationsInputted => this
				.WhenAnyValue(x => x.SearchingArrivalStation, x => x.SearchingDepartureStation,
						(x, y) => x != null && y != null)
				.Publish().RefCount();

		private async Task RegisterFavoriteSectionImpl()
		{
			// These dereferences depend on the command's can-execute, which requires both stations
			// to be non-null.
			var departure = SearchingDepartureStation.ResultName;
			var arrival = SearchingArrivalStation.ResultName;
			var ret = await ExecuteBackGroundTask(
				async cancellationToken => await _favoriteGreenSectionManager.RegisterFavoriteSectionAsync(
					departure, arrival
					),
				"");
			// Both outcomes go through RegisterCallBack, tagged with this method's name, instead
			// of calling the dialog handlers directly.
			if (WebApiUtil.Succeeded(ret?.Header))
			{
				await RegisterCallBack(RegisterFavoriteSectionCallback, "RegisterFavoriteSectionImpl");
				return;
			}
			await RegisterCallBack(RegisterFavoriteSectionFailedCallback, "RegisterFavoriteSectionImpl");
		}

		private async Task RegisterFavoriteSectionCallback()
		{
			await ShowSuccessDialogInteraction.Handle(Unit.Default);
			// The manager is reset only after the success dialog interaction completes, and before
			// the info refresh and navigation.
			_favoriteGreenSectionManager.Initialize();
			await TransitionFavoriteGreenTicketSectionPageImpl();
		}

		private async Task RegisterFavoriteSectionFailedCallback()
		{
			await ShowRegisterFailedDialogInteraction.Handle(Unit.Default);
		}

		private void TransitionToAutoSearchDepartureImpl()
		{
			// The side is written before navigating, so the replay subject already holds it when
			// the search screen starts.
			SearchStationSide.OnNext(Suica.Model.Interfaces.SearchStationSide.DepartureStation);
			Transition<GreenTicketAutoCompleteStationViewModel>();
		}

		private void TransitionToAutoSearchArrivalImpl()
		{
			SearchStationSide.OnNext(Suica.Model.Interfaces.SearchStationSide.ArrivalStation);
			Transition<GreenTicketAutoCompleteStationViewModel>();
		}

		private async Task TransitionFavoriteGreenTicketSectionPageImpl()
		{
			var ret = await ExecuteBackGroundTask(
				async token =>
				{
					// Card info is refreshed first. Only the green ticket info call's header
					// decides whether the page goes back.
					await _appStateService.GetSuicaCardInfoAsync(true);
					return await _favoriteGreenSectionManager.GetGreenTicketInfoAsync();
				},
				"");
			// On failure the screen stays open and nothing more is shown.
			if (WebApiUtil.Succeeded(ret?.Header))
			{
				GoBackImpl();
				return;
			}
		}
	}
}
