/*
 * Drives the page where the user picks, or confirms, a commuter pass route while a new Suica is
 * being issued. The constructor turns the service's observables into read-only properties with
 * ToProperty, then uses their current values to build one RouteCandidate for display. Choosing a
 * route goes through SelectedIndex to SelectedRoute, which pushes the route and its route info
 * back into the service's subjects, so the service stays the single owner of selection state.
 * GoSelectPeriodPage then asks the service for fare info for that route and moves to the period
 * page only when the reply succeeds.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using Suica.ViewModel.Entities;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.ViewModel;

public class CommuterPassSelectRoute_WhenIssueNewSuicaViewModel : SuicaBaseViewModel
{
    private readonly ICommuterPassPurchaseWhenIssueNewSuicaService _commuterPassPurchaseService;
    private RouteCandidate _routeCandidates;
    public RouteCandidate RouteCandidates { get => _routeCandidates; set => this.RaiseAndSetIfChanged(ref _routeCandidates, value); }

    private readonly ReactiveUI.ObservableAsPropertyHelper<bool> _isInputViaStationsOfOtherCompanySingleLine;
    public bool IsInputViaStationsOfOtherCompanySingleLine => _isInputViaStationsOfOtherCompanySingleLine.Value;

    /// <summary>
    /// This is the service's own RouteListCandidates instance, so SelectedIndex lookups and the
    /// IndexOf restore below use the same list the service fills.
    /// </summary>
    private readonly ObservableCollection<GetPassRouteInfoResponse.RouteList> Routes;
    private readonly ObservableAsPropertyHelper<GetPassRouteInfoResponse.RouteList> _selectedRoute;
    /// <summary>
    /// -1 stands for "nothing selected" until the constructor or the view assigns an index.
    /// </summary>
    int _selectedIndex = -1;
    private ObservableAsPropertyHelper<string> _departureStation;
    private ObservableAsPropertyHelper<string> _arrivalStation;
    private ObservableAsPropertyHelper<string> _departureSpecialStation;
    private ObservableAsPropertyHelper<string> _arrivalSpecialStation;
    private readonly ReactiveUI.ObservableAsPropertyHelper<CommuterPassPurchaseBusinessType>
        _purchaseBusinessType;
    private readonly ReactiveUI.ObservableAsPropertyHelper<PassType?> _commuterPassType;
    private ObservableAsPropertyHelper<string> _routedStationSummaryDisplay;



    public CommuterPassSelectRoute_WhenIssueNewSuicaViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ICommuterPassPurchaseWhenIssueNewSuicaService commuterPassPurchaseService) : base(backgroundTaskService, appStateService)
    {
        _commuterPassPurchaseService = commuterPassPurchaseService;

        // Each helper is tied to _disposeBag, so its subscription ends when the view model's bag
        // is disposed.
        _departureStation = _commuterPassPurchaseService.PurchasePassDeparture.ToProperty(this, x =>
            x.DepartureStation).DisposeWith(_disposeBag);
        _arrivalStation = _commuterPassPurchaseService.PurchasePassArrival.ToProperty(this, x =>
            x.ArrivalStation).DisposeWith(_disposeBag);
        _departureSpecialStation = _commuterPassPurchaseService.PurchasePassSpecialDeparture.ToProperty(this, x =>
            x.DepartureSpecialStation).DisposeWith(_disposeBag);
        _arrivalSpecialStation = _commuterPassPurchaseService.PurchasePassSpecialArrival.ToProperty(this, x =>
            x.ArrivalSpecialStation).DisposeWith(_disposeBag);
        _routedStationSummaryDisplay = _commuterPassPurchaseService.RoutedStationSummaryDisplay.ToProperty(this,
            x => x.RoutedStationSummaryDisplay).DisposeWith(_disposeBag);
        _commuterPassType = _commuterPassPurchaseService.CommuterPassType.ToProperty(this, x =>
            x.CommuterPassType).DisposeWith(_disposeBag);
        
        _selectedRoute = _commuterPassPurchaseService.SelectedRouteList.ToProperty(this,
            vm => vm.SelectedRoute).DisposeWith(_disposeBag);

        Routes = _commuterPassPurchaseService.RouteListCandidates;

        _isInputViaStationsOfOtherCompanySingleLine = _commuterPassPurchaseService
            .IsInputViaStationsOfOtherCompanySingleLine.ToProperty(this,
                x => x.IsInputViaStationsOfOtherCompanySingleLine).DisposeWith(_disposeBag);

        // Built once, from whatever values the helpers hold at this point; later emissions from
        // the service update the individual properties but do not rebuild RouteCandidates. The
        // via-station summary is only shown when exactly one route exists, otherwise an empty
        // string is passed.
        RouteCandidates = new(
            selectRouteTicketType: CommuterPassType,
            departureAndArrival: DepartureStation + " ⇔ " + ArrivalStation,
            specialSectionDeparture: DepartureSpecialStation,
            specialSectionArrival: ArrivalSpecialStation,
            viaStaiton: Routes.Count == 1 ? RoutedStationSummaryDisplay : "",
            routeList: Route.GetRoutes(_commuterPassPurchaseService.RouteListCandidates),
            reservationRoute: false,
            isInputViaStationsOfOtherCompanySingleLine: IsInputViaStationsOfOtherCompanySingleLine,
            departureAndArrival2nd: null,
            reservationNonPurchaseFlag: false,
            reservationSchoolPassUnApprovedFlag: false
        );

        // A single candidate gets the confirmation-style header; zero or several candidates get
        // the selection-style header.
        if(RouteCandidates.Count == 1)
        {
            HeaderText = "利用経路確認";
        }
        else
        {
            HeaderText = "利用経路選択";
        }

        // Restores an earlier choice kept by the service, for example when returning to this page;
        // setting SelectedIndex also re-sends that same route to the service.
        if (SelectedRoute != null)
        {
            var index = Routes.IndexOf(SelectedRoute);
            SelectedIndex = index;
        }

        GoSelectPeriodPage = CreateMSAsyncCommand( GoSelectPeriodPageImpl);

    }

    public GetPassRouteInfoResponse.RouteList SelectedRoute
    {
        get => _selectedRoute.Value;
        // Null is ignored. Otherwise the route goes to SelectedRouteList first, then a one-element
        // list of its PassRouteInfo goes to PurchasePassRouteInfo. The getter only changes once
        // SelectedRouteList's emission reaches the helper.
        set
        {
            if (value is null) return;
            _commuterPassPurchaseService.SelectedRouteList.OnNext(value);
            _commuterPassPurchaseService.PurchasePassRouteInfo.OnNext(new ()
            {
                value.PassRouteInfo
            });
        }
    }

    public string? DepartureStation => _departureStation.Value;

    public string? ArrivalStation => _arrivalStation.Value;

    public string DepartureSpecialStation => _departureSpecialStation.Value;

    public string ArrivalSpecialStation => _arrivalSpecialStation.Value;

    public CommuterPassPurchaseBusinessType PurchaseBusinessType => _purchaseBusinessType.Value;

    public PassType? CommuterPassType => _commuterPassType.Value;

    public ReactiveCommand<Unit, Unit> GoSelectPeriodPage { get; }

    public string RoutedStationSummaryDisplay => _routedStationSummaryDisplay.Value;

    /// <summary>
    /// The fare request is built inside the background task, so it reads SelectedRoute,
    /// CommuterPassType and the station names at run time, not when the command was created.
    /// </summary>
    async Task GoSelectPeriodPageImpl()
    {
        var response = await _backgroundTaskService.ExecuteBackGroundTask(async (token) =>
        {
            List<string> passRouteInfo = new()
            {
                SelectedRoute.PassRouteInfo
            };
            // The nullable pass type must convert to the integer the request needs; when it can't,
            // the lambda throws instead of sending the request.
            if(!PassTypeExtensions.TryParse(CommuterPassType, out var commuterPassTypeInt)) throw new Exception("CommuterPassType can't parse to int");
            
            var ticketFace = new GetPassFareInfoRequest.TicketFace()
                {
                    DepartureStationName1 = DepartureStation,
                    ArrivalStationName1 = ArrivalStation,
                    PassType = commuterPassTypeInt
                };
            return await _commuterPassPurchaseService.GetPassFareInfo(ticketFace, passRouteInfo);
        });
        // Leaves the user on this page unless the response header counts as success; a null
        // response passes a null header to the check.
        if (!WebApiUtil.Succeeded(response?.Header)) return;
        this.Transition<CommuterPassSelectPeriod_WhenIssueNewSuicaViewModel>();
    }

    /// <summary>
    /// The setter stores the index, then resolves the route from Routes, so the value must be a
    /// valid position in that list; e.g. 1 selects the second candidate and pushes it to the
    /// service.
    /// </summary>
    public int SelectedIndex
    {
        get => _selectedIndex;
        set
        {
            _selectedIndex = value;
            SelectedRoute = Routes[value];
        }
    }
    
    private string _HeaderText;
    /// <summary>
    /// Raises change notification so the view's title updates when the constructor picks the
    /// header.
    /// </summary>
    public string HeaderText { get => _HeaderText; set => this.RaiseAndSetIfChanged(ref _HeaderText, value); }
}
