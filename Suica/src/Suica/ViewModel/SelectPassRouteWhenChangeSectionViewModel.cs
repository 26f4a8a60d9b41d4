/*
 * Lets the user choose, or confirm, the route of a commuter pass whose section is being changed.
 * The shared change-section service supplies the route data: its observables are mirrored into
 * read-only properties, and a RouteCandidate display object is built from their values at
 * construction. Choosing a route writes it back into the service's SelectedRouteList, which is
 * also where SelectedRoute reads from. The footer command runs a fare lookup for that route in the
 * background, then a registered callback moves to the transition confirmation screen or the pass
 * period screen, depending on the service's TransitionConfirmationFlag.
 */
using Suica.Model.ApplicationStates;
using System.Reactive;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.ViewModel.Entities;
using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Debug.Utility;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.CommuterPassPurchase;
using System.Collections.ObjectModel;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using ReactiveUI;
using static MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoResponse;

namespace Suica.ViewModel;

public class SelectPassRouteWhenChangeSectionViewModel : SuicaBaseViewModel
{
    private readonly IChangePassSectionService _changePassSectionService;
    /// <summary>
    /// Assigned once in the constructor to the service's RouteListCandidates, so it is the same
    /// collection the service holds; indexes into it drive the selection.
    /// </summary>
    private readonly ObservableCollection<RouteList> Routes;
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
    private RouteCandidate _routeCandidates;
    public RouteCandidate RouteCandidates
    {
        get => _routeCandidates;
        set => this.RaiseAndSetIfChanged(ref _routeCandidates, value);
    }
    private readonly ObservableAsPropertyHelper<string> _changePassIDm;
    public string ChangePassIDm => _changePassIDm.Value;
    private readonly ObservableAsPropertyHelper<string> _changePassCid;
    public string ChangePassCid => _changePassCid.Value;
    private readonly ObservableAsPropertyHelper<bool> _transitionConfirmationFlag;
    public bool TransitionConfirmationFlag => _transitionConfirmationFlag.Value;
    private readonly ObservableAsPropertyHelper<string> _viaStations;
    public virtual string ViaStations =>_viaStations.Value;
    private readonly ObservableAsPropertyHelper<GetPassFareInfoResponse.Condition> _passPurchaseCondition;
    public GetPassFareInfoResponse.Condition PassPurchaseCondition => _passPurchaseCondition.Value;
    /// <summary>
    /// Not readonly like the other helpers, but it is only assigned in the constructor.
    /// </summary>
    private ObservableAsPropertyHelper<RouteList> _selectedRoute;
    public RouteList SelectedRoute
    {
        get => _selectedRoute.Value;
        // The setter stores nothing locally; it pushes the value into the service subject, and the
        // getter returns what that subject last emitted through the helper.
        set => _changePassSectionService.SelectedRouteList.OnNext(value);
    }
    private readonly ObservableAsPropertyHelper<PassType?> _commuterPassType;
    public PassType? CommuterPassType => _commuterPassType.Value;
    private readonly ObservableAsPropertyHelper<string> _departureStation;
    public string DepartureStation => _departureStation.Value;
    private readonly ObservableAsPropertyHelper<string> _arrivalStation;
    public string ArrivalStation => _arrivalStation.Value;
    private readonly ObservableAsPropertyHelper<string> _departureSpecialStation;
    public string DepartureSpecialStation => _departureSpecialStation.Value;
    private readonly ObservableAsPropertyHelper<string> _arrivalSpecialStation;
    public string ArrivalSpecialStation => _arrivalSpecialStation.Value;
    /// <summary>
    /// Starts at -1 for no selection; the constructor sets it to the selected route's index in
    /// Routes plus one.
    /// </summary>
    private int _RouteComponentListAdapter_SelectedPosition = -1;

    public int RouteComponentListAdapter_SelectedPosition
    {
        get => _RouteComponentListAdapter_SelectedPosition;
        set => this.RaiseAndSetIfChanged(ref _RouteComponentListAdapter_SelectedPosition, value);
    }

    private string _HeaderText;
    public string HeaderText
    {
        get => _HeaderText;
        set => this.RaiseAndSetIfChanged(ref _HeaderText, value);
    }

    public ReactiveCommand<Unit, Unit> Cmd_Adapter_ItemSelected { get; private set; }
    private readonly ObservableAsPropertyHelper<bool> _isInputViaStationsOfOtherCompanySingleLine;
    public bool IsInputViaStationsOfOtherCompanySingleLine =>
        _isInputViaStationsOfOtherCompanySingleLine.Value;

    public SelectPassRouteWhenChangeSectionViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IChangePassSectionService commuterPassPurchaseService)
        : base(backgroundTaskService, appStateService)
    {
        _changePassSectionService = commuterPassPurchaseService;
        // Each helper below follows one service observable and raises change notifications for its
        // property; all of them are disposed together with _disposeBag.
        _departureStation = _changePassSectionService
            .PurchasePassDepartureFormal.ToProperty(this, vm => vm.DepartureStation)
            .DisposeWith(_disposeBag);
        _viaStations = _changePassSectionService
            .RouteDisplayInformation.ToProperty(this, vm => vm.ViaStations)
            .DisposeWith(_disposeBag);
        _arrivalStation = _changePassSectionService
            .PurchasePassArrivalFormal.ToProperty(this, vm => vm.ArrivalStation)
            .DisposeWith(_disposeBag);
        _departureSpecialStation = _changePassSectionService
            .SpecialSectionDepartureStationName
            .ToProperty(this, vm => vm.DepartureSpecialStation)
            .DisposeWith(_disposeBag);
        _arrivalSpecialStation = _changePassSectionService
            .SpecialSectionArrivalStationName.ToProperty(this, vm => vm.ArrivalSpecialStation)
            .DisposeWith(_disposeBag);
        _selectedRoute = _changePassSectionService
            .SelectedRouteList!
            .ToProperty(
                this,
                vm => vm.SelectedRoute)
            .DisposeWith(_disposeBag);
        _commuterPassType = _changePassSectionService
            .CommuterPassType
            .ToProperty(this, vm => vm.CommuterPassType)
            .DisposeWith(_disposeBag);
        _transitionConfirmationFlag = _changePassSectionService
            .TransitionConfirmationFlag
            .ToProperty(this, vm => vm.TransitionConfirmationFlag)
            .DisposeWith(_disposeBag);
        _passPurchaseCondition = _changePassSectionService
            .PassPurchaseCondition
            .ToProperty(this, vm => vm.PassPurchaseCondition)
            .DisposeWith(_disposeBag);
        _changePassIDm = _changePassSectionService
            .PassIDm
            .ToProperty(this, vm => vm.ChangePassIDm)
            .DisposeWith(_disposeBag);
        _changePassCid = _changePassSectionService
            .PassCid
            .ToProperty(this, vm => vm.ChangePassCid)
            .DisposeWith(_disposeBag);

        Routes = _changePassSectionService.RouteListCandidates;

        _isInputViaStationsOfOtherCompanySingleLine =
            _changePassSectionService
                .IsInputViaStationsOfOtherCompanySingleLine
                .ToProperty(this, x => x.IsInputViaStationsOfOtherCompanySingleLine)
                .DisposeWith(_disposeBag);

        // Built once from the property values current at this point, so later emissions do not
        // rebuild it. The title joins the two formal names, e.g. departure "A" and arrival "B"
        // give "A ⇔ B"; the route entries come from the candidate collection through
        // Route.GetRoutes.
        RouteCandidates =
            new(
                CommuterPassType,
                DepartureStation + " ⇔ " + ArrivalStation,
                DepartureSpecialStation,
                ArrivalSpecialStation,
                "",
                Route.GetRoutes(_changePassSectionService.RouteListCandidates),
                false,
                IsInputViaStationsOfOtherCompanySingleLine);

        FooterButton_Click =
            CreateMSAsyncCommand(
                GoSelectPassPeriodImpl
            );
        // With exactly one candidate the header reads as a confirmation and that route is selected
        // automatically through the service; with zero or several, the header asks for a choice
        // and this switch selects nothing.
        switch (Routes.Count)
        {
            case 1:
                HeaderText = "利用経路確認";
                SelectedRoute = Routes.First();
                break;
            default:
                HeaderText = "利用経路選択";
                break;
        }

        Cmd_Adapter_ItemSelected = CreateMSCommand(Adapter_ItemSelected);
        // Runs only if a route is selected at this point, so the position stays -1 when nothing is
        // selected.
        if (SelectedRoute is not null)
        {
            RouteComponentListAdapter_SelectedPosition = Routes.IndexOf(SelectedRoute) + 1;
        }
    }

    private async Task GoSelectPassPeriodImpl()
    {
        // The fare lookup runs through the base-class background task helper; the callback is
        // registered only after that await completes, under this method's name.
        await ExecuteBackGroundTask(
            GetPassFareInfoAsync,
            "");

        RegisterCallBack(GetPassFareInfoCallback, nameof(GoSelectPassPeriodImpl));
    }

    private void GetPassFareInfoCallback()
    {
        // true leads to the confirmation screen; false leads straight to period selection.
        switch (TransitionConfirmationFlag)
        {
            case true:
                Transition<TransitionConfirmationViewModel>();
                break;
            default:
                Transition<SelectPassPeriodWhenChangeSectionViewModel>();
                break;
        }
    }

    private void Adapter_ItemSelected()
    {
        // Uses the adapter position directly as the index into Routes; a position of -1 or one
        // past the end makes the collection indexer throw ArgumentOutOfRangeException.
        SelectedRoute = Routes[RouteComponentListAdapter_SelectedPosition];
    }


    private async Task GetPassFareInfoAsync(CancellationToken token)
    {
        // Converts the nullable pass type to the int the request needs; if conversion fails, the
        // exception ends the task before any request is sent.
        if (PassTypeExtensions.TryParse(CommuterPassType, out var int_CommuterPassType) is false)
            throw new("CommuterPassType can't parse to int");
        
        // With no route selected, only a debug log is written and no request is sent.
        if(SelectedRoute is null)
        {
            Logger.Debug("Route has not been set.");
            return;
        }
            
        // The request carries a one-element list holding the selected route's PassRouteInfo.
        var route = new List<string> { SelectedRoute.PassRouteInfo };
        // The ticket face uses the formal departure and arrival names together with the converted
        // pass type.
        var ticketFace = new GetPassFareInfoRequest.TicketFace
        {
            DepartureStationName1 = this.DepartureStation,
            ArrivalStationName1 = this.ArrivalStation,
            PassType = int_CommuterPassType
        };
        // Sends the IDm and Cid of the pass being changed along with the ticket face and route;
        // nothing is read back here, and GetPassFareInfoCallback later reads
        // TransitionConfirmationFlag from the service.
        await _changePassSectionService.GetPassFareInfo(
            ChangePassIDm,
            ChangePassCid,
            ticketFace,
            route
        );
    }
}
