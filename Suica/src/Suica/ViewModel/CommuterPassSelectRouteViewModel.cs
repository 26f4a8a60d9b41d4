/*
 * Shows the commuter pass routes that the purchase service has found between the chosen stations,
 * and lets the user confirm the single route or pick one of several. Most displayed values are
 * read-only mirrors of the service's streams, bound through ObservableAsPropertyHelper fields.
 * Picking a route writes back into the service's SelectedRouteList rather than into local state.
 * The footer command turns the chosen route into the route info list, asks the service for fare
 * info on a background task, and moves to the period screen only if the response header counts as
 * a success.
 */
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.ViewModel.Entities;

namespace Suica.ViewModel;

public class CommuterPassSelectRouteViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// This is the service's RouteListCandidates collection itself, not a copy, so changes the
    /// service makes to it show up here.
    /// </summary>
    public ObservableCollection<GetPassRouteInfoResponse.RouteList> Routes { get; private set; }

    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_Adapter_ItemSelected { get; private set; }

    /// <summary>
    /// Built once in the constructor and not rebuilt when the service streams change afterwards.
    /// </summary>
    public RouteCandidate RouteCandidates
    {
        get => _routeCandidates;
        set => this.RaiseAndSetIfChanged(ref _routeCandidates, value);
    }

    /// <summary>
    /// Fed by Observable.Return of the constructor argument, so it keeps the value it was given at
    /// construction.
    /// </summary>
    public CommuterPassPurchaseBusinessType PurchaseBusinessType => _purchaseBusinessType.Value;

    public int SelectedIndex
    {
        get => _selectedIndex;
        set => this.RaiseAndSetIfChanged(ref _selectedIndex, value);
    }

    public GetPassRouteInfoResponse.RouteList SelectedRoute
    {
        get => _selectedRoute.Value;
        // The setter does not store the value locally; the getter reflects it only after the
        // service stream emits it back through _selectedRoute, and null assignments are dropped.
        set
        {
            if (value != null)
            {
                _commuterPassPurchaseService.SelectedRouteList.OnNext(value);
            }
        }
    }

    public List<string> PurchasePassRouteInfo => _purchasePassRouteInfo.Value;

    public PassType? CommuterPassType => _commuterPassType.Value;

    public string ArrivalStation => _arrivalStation.Value;

    public string DepartureStation => _departureStation.Value;

    public string RoutedStationSummaryDisplay => _routedStationSummaryDisplay.Value;

    public string ArrivalStationFormal => _arrivalStationFormal.Value;

    public string DepartureStationFormal => _departureStationFormal.Value;

    public string ArrivalSpecialStationFormal => _arrivalSpecialStationFormal.Value;

    public string DepartureSpecialStationFormal => _departureSpecialStationFormal.Value;

    public int RouteComponentListAdapter_SelectedPosition
    {
        get => _RouteComponentListAdapter_SelectedPosition;
        set => this.RaiseAndSetIfChanged(ref _RouteComponentListAdapter_SelectedPosition, value);
    }

    /// <summary>
    /// -1 is the starting value before any position is set.
    /// </summary>
    private int _RouteComponentListAdapter_SelectedPosition = -1;

    public CommuterPassSelectRouteViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ICommuterPassPurchaseService commuterPassPurchaseService,
        CommuterPassPurchaseBusinessType commuterPassPurchaseBusinessType = default) : base(backgroundTaskService, appStateService)
    {
        _commuterPassPurchaseService = commuterPassPurchaseService;
        // The null-conditional makes a null station entity produce a null display name instead of
        // throwing.
        _departureStation = _commuterPassPurchaseService.SearchingDepartureStationEntity.Select(x => x?.ResultName)
            .ToProperty(this, vm => vm.DepartureStation).DisposeWith(_disposeBag);
        _arrivalStation = _commuterPassPurchaseService.SearchingArivalStationEntity.Select(x => x?.ResultName)
            .ToProperty(this, vm => vm.ArrivalStation).DisposeWith(_disposeBag);
        _routedStationSummaryDisplay = _commuterPassPurchaseService.RoutedStationSummaryDisplay.ToProperty(this, vm => vm.RoutedStationSummaryDisplay).DisposeWith(_disposeBag);
        _selectedRoute = _commuterPassPurchaseService.SelectedRouteList.ToProperty(this, vm => vm.SelectedRoute).DisposeWith(_disposeBag);
        _commuterPassType = _commuterPassPurchaseService.CommuterPassType.ToProperty(this, vm => vm.CommuterPassType).DisposeWith(_disposeBag);
        _purchaseBusinessType = Observable.Return(commuterPassPurchaseBusinessType).ToProperty(this, vm => vm.PurchaseBusinessType).DisposeWith(_disposeBag);
        _purchasePassRouteInfo = _commuterPassPurchaseService.PurchasePassRouteInfo.ToProperty(this, vm => vm.PurchasePassRouteInfo).DisposeWith(_disposeBag);
        _departureStationFormal = _commuterPassPurchaseService.PurchasePassDepartureFormal.ToProperty(this, vm => vm.DepartureStationFormal).DisposeWith(_disposeBag);
        _arrivalStationFormal = _commuterPassPurchaseService.PurchasePassArrivalFormal.ToProperty(this, vm => vm.ArrivalStationFormal).DisposeWith(_disposeBag);
        _departureSpecialStationFormal = _commuterPassPurchaseService.PurchasePassSpecialDepartureFormal.ToProperty(this, vm => vm.DepartureSpecialStationFormal).DisposeWith(_disposeBag);
        _arrivalSpecialStationFormal = _commuterPassPurchaseService.PurchasePassSpecialArrivalFormal.ToProperty(this, vm => vm.ArrivalSpecialStationFormal).DisposeWith(_disposeBag);
        Routes = _commuterPassPurchaseService.RouteListCandidates;
        // Built from the same candidate collection that Routes exposes.
        var routes = Entities.Route.GetRoutes(_commuterPassPurchaseService.RouteListCandidates);
        _isInputViaStationsOfOtherCompanySingleLine = _commuterPassPurchaseService.IsInputViaStationsOfOtherCompanySingleLine
            .ToProperty(this, x => x.IsInputViaStationsOfOtherCompanySingleLine).DisposeWith(_disposeBag);
        // Takes a snapshot of the helpers' values at this moment. The summary text is passed only
        // when exactly one route exists; for example, with three routes it is "".
        RouteCandidates = new Entities.RouteCandidate(
            CommuterPassType,
            $"{DepartureStationFormal} ⇔ {ArrivalStationFormal}",
            DepartureSpecialStationFormal,
            ArrivalSpecialStationFormal,
            routes.Count == 1 ? RoutedStationSummaryDisplay : "",
            routes,
            false,
            IsInputViaStationsOfOtherCompanySingleLine);
        // The order matters: the route info is pushed into the service before the background call,
        // because the call reads PurchasePassRouteInfo, which mirrors that same stream.
        FooterButton_Click = CreateMSAsyncCommand(async () =>
        {
            // With one candidate the user has nothing to pick, so the first route in Routes is
            // used; with several, the route the user picked is used.
            if (RouteCandidates.Count == 1)
            {
                _commuterPassPurchaseService.PurchasePassRouteInfo.OnNext(new List<string>() { Routes.First().PassRouteInfo });
            }
            else
            {
                _commuterPassPurchaseService.PurchasePassRouteInfo.OnNext(new List<string>() { SelectedRoute.PassRouteInfo });
            }
            // The task's result is true only when WebApiUtil.Succeeded accepts the response
            // header; a null response passes a null header to that check.
            var result = await _backgroundTaskService.ExecuteBackGroundTask<bool>(async token =>
            {
                var response = await _commuterPassPurchaseService.GetPassFareInfo(PurchaseBusinessType, PurchasePassRouteInfo);
                return WebApiUtil.Succeeded(response?.Header);
            });
            // On failure nothing is registered, and the user stays on this screen.
            if (result)
            {
                RegisterCallBack(GetPassFareInfoCompletedCallback);
            }
        });
        // The header text is "confirm" for a single route and "select" for several, matching the
        // two branches of the footer command.
        if (RouteCandidates.Count == 1)
        {
            HeaderText = "利用経路確認";
        }
        else
        {
            HeaderText = "利用経路選択";
        }
        Cmd_Adapter_ItemSelected = CreateMSCommand(Adapter_ItemSelected);
        // 通常から来た場合は選択のポジションには記録なので、一度決定したルートであればそのポジションを再選択
        // その過程でポジションの管理のズレが生まれるので修正
        if (SelectedRoute != null)
        {
            // IndexOf returns -1 when the stored route is not in Routes, which gives a position of
            // 0 here.
            var index = Routes.IndexOf(SelectedRoute);
            RouteComponentListAdapter_SelectedPosition = index + 1;
        }
    }

    public string HeaderText
    {
        get => _HeaderText;
        set => this.RaiseAndSetIfChanged(ref _HeaderText, value);
    }

    public bool IsInputViaStationsOfOtherCompanySingleLine => _isInputViaStationsOfOtherCompanySingleLine.Value;

    private readonly ICommuterPassPurchaseService _commuterPassPurchaseService;
    private RouteCandidate _routeCandidates;
    private readonly ObservableAsPropertyHelper<CommuterPassPurchaseBusinessType> _purchaseBusinessType;
    private int _selectedIndex;
    private ObservableAsPropertyHelper<GetPassRouteInfoResponse.RouteList> _selectedRoute;
    private readonly ObservableAsPropertyHelper<List<string>> _purchasePassRouteInfo;
    private readonly ObservableAsPropertyHelper<PassType?> _commuterPassType;
    private readonly ObservableAsPropertyHelper<string> _arrivalStation;
    private readonly ObservableAsPropertyHelper<string> _departureStation;
    private readonly ObservableAsPropertyHelper<string> _routedStationSummaryDisplay;
    private readonly ObservableAsPropertyHelper<string> _arrivalStationFormal;
    private readonly ObservableAsPropertyHelper<string> _departureStationFormal;
    private readonly ObservableAsPropertyHelper<string> _arrivalSpecialStationFormal;
    private readonly ObservableAsPropertyHelper<string> _departureSpecialStationFormal;
    private string _HeaderText;
    private readonly ObservableAsPropertyHelper<bool> _isInputViaStationsOfOtherCompanySingleLine;

    /// <summary>
    /// Registered only after a successful fare lookup and leads to the period selection screen.
    /// </summary>
    private void GetPassFareInfoCompletedCallback()
    {
        Transition<CommuterPassSelectPeriodViewModel>();
    }

    private void Adapter_ItemSelected()
    {
        // Uses the adapter position directly as an index into Routes, so it throws if the position
        // is outside the collection, including the initial -1.
        var rl = Routes[RouteComponentListAdapter_SelectedPosition];
        _commuterPassPurchaseService.SelectedRouteList.OnNext(rl);
    }
}
