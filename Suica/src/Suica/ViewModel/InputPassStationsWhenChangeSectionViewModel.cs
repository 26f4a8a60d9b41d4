/*
 * Drives a screen for entering the departure, via and arrival stations when a commuter pass's
 * section is changed, and then requesting its route. All station state lives in the change-section
 * service, read through its ICommuterPassSearchable view. The display properties are derived from
 * that service's observables, and the search and remove commands write back into them. Each search
 * command records which side is being searched and then moves to the matching autocomplete screen.
 * Route retrieval may swap departure and arrival and stop, may take a separate path when both
 * stations carry the company code "T", or may run the route search in the background and go to
 * route selection on success.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Enum;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.Model.Utils;
using System.Linq;
using Suica.Model.TextResourceProvider;
using ReactiveUI;
using DynamicData;

namespace Suica.ViewModel;

public class InputPassStationsWhenChangeSectionViewModel : SuicaBaseViewModel
{
    readonly IChangePassSectionService _changePassSectionService;
    
    readonly ObservableAsPropertyHelper<string> _departureStationDisplay;
    readonly ObservableAsPropertyHelper<string> _arrivalStationDisplay;
    readonly ObservableAsPropertyHelper<string> _commuterPassTypeDisplay;
    /// <summary>
    /// Backing field the view sets through SelectedViaStationIndex; RemoveViaStationImpl uses it as
    /// the position to remove.
    /// </summary>
    int _selectedViaStationIndex;
    readonly ObservableAsPropertyHelper<bool> _canInputViaStationPassType;
    readonly ObservableAsPropertyHelper<bool> _canAddViaStation;
    
    public ReactiveCommand<Unit, Unit> GoDepartureStationSearch { get; private set; }
    public ReactiveCommand<Unit, Unit> GoViaStationSearch { get; private set; }
    public ReactiveCommand<Unit, Unit> GoArrivalStationSearch { get; private set; }
    public ReactiveCommand<Unit, Unit> RemoveDepartureStation { get; private set; }
    public ReactiveCommand<Unit, Unit> RemoveViaStationCommand { get; private set; }
    public ReactiveCommand<Unit, Unit> RemoveArrivalStation { get; private set; }
    public ReactiveCommand<Unit, Unit> GetPassRoute { get; private set; }

    public IObservableList<string> ViaStations { get; }

    public Interaction<Unit, int> GetSelectedViaStationInteraction { get; } = new();
    /// <summary>
    /// Raised by GetPassRouteImpl right after the service swaps departure and arrival.
    /// </summary>
    public Interaction<Unit, Unit> ShowSwapConfDialog { get; } = new();
    /// <summary>
    /// Receives the route result message from GetPassRouteImpl when that message is non-empty.
    /// </summary>
    public Interaction<string, Unit> ShowGreenCommuterPassGuideDialog { get; } = new();
    
    public string DepartureStationDisplay => _departureStationDisplay.Value;
    public string ArrivalStationDisplay => _arrivalStationDisplay.Value;
    public string CommuterPassTypeDisplay   => _commuterPassTypeDisplay.Value;
    public int SelectedViaStationIndex
    {
        get => _selectedViaStationIndex;
        set => this.RaiseAndSetIfChanged(ref _selectedViaStationIndex, value);
    }
    public bool CanInputViaStationPassType => _canInputViaStationPassType.Value;
    public bool CanAddViaStation => _canAddViaStation.Value;

    /// <summary>
    /// True only when both display names are non-empty; it gates GetPassRoute, so clearing either
    /// station disables route retrieval.
    /// </summary>
    IObservable<bool> IsValidInputs =>
        this.WhenAnyValue(x => x.DepartureStationDisplay, x => x.ArrivalStationDisplay, 
        (departure, arrival) => !string.IsNullOrEmpty(departure) && !string.IsNullOrEmpty(arrival));
    
    public InputPassStationsWhenChangeSectionViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService,
        IChangePassSectionService changPassSectionService, ITextResourceProvider textResourceProvider)
        : base(backgroundTaskService, appStateService)
    {
        _changePassSectionService = changPassSectionService;
        // A null station entity projects to a null display name, which IsValidInputs treats as
        // missing.
        _departureStationDisplay = ((ICommuterPassSearchable)_changePassSectionService)
            .SearchingDepartureStationEntity
            .Select(x => x?.DisplayName)
            .ToProperty(this, x => x.DepartureStationDisplay)
            .DisposeWith(_disposeBag);
        _arrivalStationDisplay = ((ICommuterPassSearchable)_changePassSectionService)
            .SearchingArivalStationEntity
            .Select(x => x?.DisplayName)
            .ToProperty(this, x => x.ArrivalStationDisplay)
            .DisposeWith(_disposeBag);
        // Projects the service's via-station entities to display names; its CountChanged feeds
        // _canAddViaStation.
        ViaStations = ObservableListExtensions.CreateInstance(((ICommuterPassSearchable)_changePassSectionService).SearchingViaStationEntities, x =>
        {
            return x.DisplayName;
        });
        GoDepartureStationSearch = CreateMSCommand(GoDepartureStationSearchImpl);
        GoViaStationSearch = CreateMSCommand(GoViaStationSearchImpl);
        GoArrivalStationSearch = CreateMSCommand(GoArrivalStationSearchImpl);
        RemoveDepartureStation = CreateMSCommand(RemoveDepartureStationImpl);
        RemoveViaStationCommand = CreateMSAsyncCommand(RemoveViaStationImpl);
        RemoveArrivalStation = CreateMSCommand(RemoveArrivalStationImpl);
        GetPassRoute = CreateMSAsyncCommand(GetPassRouteImpl, IsValidInputs);
        
        // Shows an empty string while no pass type has been chosen.
        _commuterPassTypeDisplay = ((ICommuterPassSearchable)_changePassSectionService).CommuterPassType
            .Select(x => x.HasValue ? x.Value.GetDisplayName(textResourceProvider) : string.Empty)
            .ToProperty(this, x => x.CommuterPassTypeDisplay)
            .DisposeWith(_disposeBag);
        _canInputViaStationPassType =  ((ICommuterPassSearchable)_changePassSectionService).CommuterPassType
            .Select(x => x.CanChooseTransitionStations())
            .ToProperty(this, x => x.CanInputViaStationPassType)
            .DisposeWith(_disposeBag);
        // CombineLatest emits only after both sources have produced a value; with 4 via stations
        // and an allowing pass type the result is true, with 5 it is false.
        _canAddViaStation = Observable.CombineLatest(ViaStations.CountChanged, this.WhenAnyValue(x => x.CanInputViaStationPassType),
            (count, canInput) => count < 5 && canInput)
            .ToProperty(this, x => x.CanAddViaStation)
            .DisposeWith(_disposeBag);
    }
    
    /// <summary>
    /// Publishes the searched side to the shared service before navigating, so the value is already
    /// set when the autocomplete screen is shown.
    /// </summary>
    void GoDepartureStationSearchImpl()
    {
        ((ICommuterPassSearchable)_changePassSectionService).SearchStationSide.OnNext(SearchStationSide.DepartureStation);
        Transition<CommuterPassAutoCompleteDepartureStationWhenChangeSectionViewModel>();
    }

    void GoViaStationSearchImpl()
    {
        ((ICommuterPassSearchable)_changePassSectionService).SearchStationSide.OnNext(SearchStationSide.ViaStation);
        Transition<CommuterPassAutoCompleteViaStationWhenChangeSectionViewModel>();        
    }

    void GoArrivalStationSearchImpl()
    {
        ((ICommuterPassSearchable)_changePassSectionService).SearchStationSide.OnNext(SearchStationSide.ArrivalStation);
        Transition<CommuterPassAutoCompleteArrivalStationWhenChangeSectionViewModel>();
    }
    
    /// <summary>
    /// Pushing null clears DepartureStationDisplay, which in turn disables GetPassRoute.
    /// </summary>
    void RemoveDepartureStationImpl()
    {
        ((ICommuterPassSearchable)_changePassSectionService).SearchingDepartureStationEntity.OnNext(null);
    }

    /// <summary>
    /// SelectedViaStationIndex must lie within the via-station list; ViaStations reflects the
    /// removal because it is projected from the same list.
    /// </summary>
    Task RemoveViaStationImpl()
    {
        ((ICommuterPassSearchable)_changePassSectionService).SearchingViaStationEntities.RemoveAt(SelectedViaStationIndex);
        return Task.CompletedTask;
    }
    
    void RemoveArrivalStationImpl()
    {
        ((ICommuterPassSearchable)_changePassSectionService).SearchingArivalStationEntity.OnNext(null);
    }
    
    async Task GetPassRouteImpl()
    {
        // Each station is read from its observable with GetValueOrDefault, passing 1500.
        var searchStartStation = await ((ICommuterPassSearchable)_changePassSectionService).SearchingDepartureStationEntity.GetValueOrDefault(1500);
        var searchEndStation = await ((ICommuterPassSearchable)_changePassSectionService).SearchingArivalStationEntity.GetValueOrDefault(1500);
        var isChatePass = false;
        // isChatePass becomes true only when both stations have KaisyaCD "T"; the null-conditional
        // checks keep a missing station from matching.
        if (searchStartStation?.KaisyaCD == "T")
        {
            if (searchEndStation?.KaisyaCD == "T")
            {
                isChatePass = true;
            }
        }

        // For any other pair, the service decides whether the order must be swapped. If it must,
        // the command swaps the stations, shows the confirmation and returns without searching, so
        // the user has to run it again.
        if (!isChatePass)
        {
            var isNeedSwap = await _changePassSectionService.IsNeedSwapDepertureAndArrivel();
            if (isNeedSwap)
            {
                await _changePassSectionService.SwapDepertureAndArrivel();
                await ShowSwapConfDialog.Handle(Unit.Default);
                return;
            }
        }
        // Both stations are non-null here, because their KaisyaCD values matched. With at least
        // one via station, the service is handed both names and the completion callback is
        // registered without running the background search.
        if(isChatePass && ViaStations.Count > 0)
        {
            _changePassSectionService.InvalidOtherCompanySingleLine(searchStartStation.DisplayName, searchEndStation.DisplayName);
            RegisterCallBack(GetPassRouteInfoCompletedCallback, nameof(GetPassRouteImpl));
            return;
        }

        // The background task first pushes false to IsInputViaStationsOfOtherCompanySingleLine,
        // then fetches route info; the returned value is a result code.
        var result = await _backgroundTaskService.ExecuteBackGroundTask(async token =>
        {
            _changePassSectionService.IsInputViaStationsOfOtherCompanySingleLine.OnNext(false);
            return await _changePassSectionService.GetPassRouteInfo();
        });
        // The command continues only if the code is one of the success codes; otherwise it shows
        // no dialog and does not navigate.
        if (BusinessResultCodeConstants.SuccessCodes.Any(code => code == result))
        {
            // A non-empty result message gets a guide-dialog callback, which is registered before
            // the completion callback.
            var resultMessage = await _changePassSectionService.GetPassRouteInfoResultMessage.GetValueOrDefault(1500);
            if (!string.IsNullOrEmpty(resultMessage))
            {
                await RegisterCallBack(async () =>
                {
                    await ShowGreenCommuterPassGuideDialog.Handle(resultMessage);
                },nameof(GetPassRouteImpl));
            }
            RegisterCallBack(GetPassRouteInfoCompletedCallback, nameof(GetPassRouteImpl));
        }
    }

    /// <summary>
    /// Navigates to route selection; registered as the callback on both the path with via stations
    /// and the successful search path.
    /// </summary>
    void GetPassRouteInfoCompletedCallback()
    {
        Transition<SelectPassRouteWhenChangeSectionViewModel>();
    }
}
