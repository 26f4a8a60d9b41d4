/*
 * Mirrors the departure and arrival stations held by the green ticket present-receive service into
 * read-only properties, and derives display names and enable flags from them. The station choice
 * itself lives in the service's subjects, and this view model only reads it back. Tapping a
 * station records on the service which side is being searched, then moves to the autocomplete
 * screen. The reverse command pushes each station into the other side's subject. The footer
 * command publishes the chosen stations' result names, fetches the fare in a background task using
 * the current card's identifiers, and moves to the confirm screen only when that returns true.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.Utils;

namespace Suica.ViewModel;

public class InputReceiveGreenTicketSectionViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// Shared by every command and by the station properties, because all station state is read
    /// from and written to this service's subjects.
    /// </summary>
    IGreenTicketPresentReceiveService _greenTicketPresentService;

    private readonly ObservableAsPropertyHelper<ISearchStationEntity> _searchingDepartureStation;
    private ISearchStationEntity SearchingDepartureStation => _searchingDepartureStation.Value;

    private readonly ObservableAsPropertyHelper<String> _displayDepartureStation;
    public String DisplayDepartureStation => _displayDepartureStation.Value;

    private readonly ObservableAsPropertyHelper<bool> _departureHasValue;
    public bool DepartureHasValue => _departureHasValue.Value;

    private readonly ObservableAsPropertyHelper<ISearchStationEntity> _searchingArrivalStation;
    private ISearchStationEntity SearchingArrivalStation => _searchingArrivalStation.Value;

    private readonly ObservableAsPropertyHelper<String> _displayArrivalStation;
    public String DisplayArrivalStation => _displayArrivalStation.Value;

    private readonly ObservableAsPropertyHelper<bool> _canPurchase;
    public bool CanPurchase => _canPurchase.Value;

    private readonly ObservableAsPropertyHelper<bool> _canSwitchStation;
    public bool CanSwitchStation => _canSwitchStation.Value;

    public InputReceiveGreenTicketSectionViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IGreenTicketPresentReceiveService greenTicketPresentService) : base(backgroundTaskService, appState)
    {
        _greenTicketPresentService = greenTicketPresentService;

        // The private station properties follow the service's subjects, and the derived properties
        // below observe them through WhenAnyValue. Each helper is added to _disposeBag, so its
        // subscription ends when the view model is disposed.
        _searchingDepartureStation = _greenTicketPresentService.SearchingDepartureStationEntity
            .ToProperty(this, vm => vm.SearchingDepartureStation)
            .DisposeWith(_disposeBag);
        // A null station becomes an empty string, so the bound text is blank rather than null.
        _displayDepartureStation = this.WhenAnyValue(vm => vm.SearchingDepartureStation)
            .Select(station => station?.DisplayName ?? string.Empty)
            .ToProperty(this, vm => vm.DisplayDepartureStation)
            .DisposeWith(_disposeBag);
        _departureHasValue = this.WhenAnyValue(vm => vm.SearchingDepartureStation)
            .Select(departure => departure != null)
            .ToProperty(this, vm => vm.DepartureHasValue)
            .DisposeWith(_disposeBag);
        _searchingArrivalStation = _greenTicketPresentService.SearchingArrivalStationEntity
            .ToProperty(this, vm => vm.SearchingArrivalStation)
            .DisposeWith(_disposeBag);
        _displayArrivalStation = this.WhenAnyValue(vm => vm.SearchingArrivalStation)
            .Select(station => station?.DisplayName ?? string.Empty)
            .ToProperty(this, vm => vm.DisplayArrivalStation)
            .DisposeWith(_disposeBag);
        // For example, with a departure set and arrival still null this is false, and the footer
        // command stays disabled.
        _canPurchase = this.WhenAnyValue(
                vm => vm.SearchingDepartureStation,
                vm => vm.SearchingArrivalStation,
                (departure, arrival) => departure != null && arrival != null)
            .ToProperty(this, vm => vm.CanPurchase)
            .DisposeWith(_disposeBag);
        // Both sides are checked for null before CanSwitchStationWith is called, so that method is
        // never invoked on or with null.
        _canSwitchStation = this.WhenAnyValue(
                vm => vm.SearchingDepartureStation,
                vm => vm.SearchingArrivalStation,
                (departure, arrival) => departure != null && arrival != null && departure.CanSwitchStationWith(arrival))
            .ToProperty(this, vm => vm.CanSwitchStation)
            .DisposeWith(_disposeBag);

        // The command is enabled only while CanPurchase is true, which is why
        // GetReceiveTicketFareInfoImpl reads ResultName on both stations without null checks.
        FooterButton_Click = CreateMSAsyncCommand(
            GetReceiveTicketFareInfoImpl,
            this.WhenAnyValue(vm => vm.CanPurchase),
            null,
            true,
            true);

        // Both station taps share one method, and the side value tells the service which station
        // is being searched.
        DepartureStation_Click = CreateMSCommand(() => TransitionToAutoSearchImpl(SearchStationSide.DepartureStation));
        ArrivalStation_Click = CreateMSCommand(() => TransitionToAutoSearchImpl(SearchStationSide.ArrivalStation));
        ReverseStation_Click = CreateMSCommand(
            SwitchDepartureAndArrivalImpl,
            this.WhenAnyValue(vm => vm.CanSwitchStation));
    }

    public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> DepartureStation_Click { get; }

    public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ArrivalStation_Click { get; }

    public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; }

    public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ReverseStation_Click { get; }

    /// <summary>
    /// The result names are pushed to the service before the fare request starts, so they are
    /// already set when GetGreenTicketFare runs.
    /// </summary>
    private async Task GetReceiveTicketFareInfoImpl()
    {
        _greenTicketPresentService.ReceiveTicketDeparture.OnNext(SearchingDepartureStation.ResultName);
        _greenTicketPresentService.RcceiveTicketArrival.OnNext(SearchingArrivalStation.ResultName);
        
        async Task<bool> GetReceiveTicketFareInfo(System.Threading.CancellationToken cancellationToken)
        {
            // The current card's identifiers come from app state and are passed straight to the
            // service's fare lookup.
            var currentIdm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault(1500);
            var currentCid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault(1500);
            return await _greenTicketPresentService.GetGreenTicketFare(currentIdm, currentCid);
        }

        // The local function runs through ExecuteBackGroundTask. Any result other than true leaves
        // the user on this screen.
        var result = await ExecuteBackGroundTask(GetReceiveTicketFareInfo);
        if (result == true)
        {
            Transition<ReceiveGreenTicketConfirmViewModel>();
        }
    }

    private void TransitionToAutoSearchImpl(SearchStationSide searchStationSide)
    {
        // The side is published before the transition, so it is already on the service when the
        // next screen starts.
        _greenTicketPresentService.SearchStationSide.OnNext(searchStationSide);
        Transition<GreenTicketAutoCompleteStationViewModel>();
    }

    /// <summary>
    /// Both cached property values are captured before either OnNext, since they may refresh as
    /// each OnNext runs. Arrival becomes the old departure, not the
    /// new one.
    /// </summary>
    void SwitchDepartureAndArrivalImpl()
    {
        // The swap command is enabled only when CanSwitchStation is true, so both values captured
        // here are non-null.
        var oldDeparture = SearchingDepartureStation;
        var oldArrival = SearchingArrivalStation;
        _greenTicketPresentService.SearchingDepartureStationEntity.OnNext(oldArrival);
        _greenTicketPresentService.SearchingArrivalStationEntity.OnNext(oldDeparture);
    }
}
