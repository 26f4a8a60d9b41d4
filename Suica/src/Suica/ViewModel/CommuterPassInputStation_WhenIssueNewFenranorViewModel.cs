/*
 * Runs the station entry screen for a commuter pass bought with a new card, showing the departure,
 * arrival and via stations held by the purchase service as bindable properties. Search commands
 * record which side is being searched in the service and then move to an autocomplete screen,
 * while remove commands clear a station in the service. Adding via stations depends on the pass
 * type and on a limit of five. Route lookup is enabled once both end names are non-empty, and it
 * may swap the ends, take a separate path when both stations have the company code "T", or run the
 * lookup in the background and move on to route selection.
 */
namespace Suica.ViewModel;

using DynamicData;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Interfaces;
using Suica.Model.NewIssueSuica;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.Model.Utils;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

public class CommuterPassInputStation_WhenIssueNewSuicaViewModel : SuicaBaseViewModel
{
    #region プロパティ

    public PassType? SelectedPassType => _selectedPassType.Value;
    public bool BtAddTransition_Visibility => _btAddTransition_Visibility.Value;
    public bool TvAddTransition_Visibility => _tvAddTransition_Visibility.Value;
    public ReactiveCommand<Unit, Unit> GoDepartureStationSearch { get; }
    public ReactiveCommand<Unit, Unit> GoArrivalStationSearch { get; }
    public ReactiveCommand<Unit, Unit> AddViaStationCommand { get; }
    public ReactiveCommand<Unit, Unit> RemoveDepartureStation { get; }
    public ReactiveCommand<Unit, Unit> RemoveArrivalStation { get; }
    public ReactiveCommand<Unit, Unit> RemoveViaStationCommand { get; }
    public ReactiveCommand<Unit, Unit> GetRoutesCommand { get; }
    public string DepartureStation => _departureStation.Value;
    public string ArrivalStation => _arrivalStation.Value;
    public IObservableList<string> ViaStations { get; private set; }

    public bool CanAddViaStation => _canAddViaStation.Value;
    public bool IsNormalCommuterPass => _isNormalCommuterPass.Value;
    public bool IsValidInputs => _isValidInputs.Value;
    public int SelectedViaStationIndex
    {
        get => _selectedViaStationIndex;
        set => this.RaiseAndSetIfChanged(ref _selectedViaStationIndex, value);
    }
    public Interaction<Unit, Unit> ShowSwapConfDialog { get; } = new();
    public Interaction<string, Unit> ShowGreenCommuterPassGuideDialog { get; } = new();
    #endregion プロパティ

    #region プライベート変数

    private readonly ICommuterPassPurchaseWhenIssueNewSuicaService _commuterPassPurchaseService;
    private readonly ObservableAsPropertyHelper<PassType?> _selectedPassType;
    private readonly ObservableAsPropertyHelper<bool> _btAddTransition_Visibility;
    private readonly ObservableAsPropertyHelper<bool> _tvAddTransition_Visibility;
    private ObservableAsPropertyHelper<string> _departureStation;
    private ObservableAsPropertyHelper<string> _arrivalStation;
    private readonly ObservableAsPropertyHelper<bool> _canAddViaStation;
    private readonly ObservableAsPropertyHelper<bool> _isNormalCommuterPass;
    private readonly ObservableAsPropertyHelper<bool> _isValidInputs;
    /// <summary>
    /// Starts at 0 and is the position RemoveViaStationCommand deletes, so it must lie within the
    /// via station list when that command runs.
    /// </summary>
    private int _selectedViaStationIndex = 0;
    #endregion プライベート変数

    #region コンストラクタ
    public CommuterPassInputStation_WhenIssueNewSuicaViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ICommuterPassPurchaseWhenIssueNewSuicaService commuterPassPurchaseService) : base(backgroundTaskService, appStateService)
    {
        _commuterPassPurchaseService = commuterPassPurchaseService;
        _selectedPassType = _commuterPassPurchaseService.CommuterPassType.ToProperty(this, x => x.SelectedPassType).DisposeWith(_disposeBag);
        // A null entity maps to a null name, so RemoveDepartureStation empties this property and,
        // through IsValidInputs, disables GetRoutesCommand.
        _departureStation = _commuterPassPurchaseService.SearchingDepartureStationEntity
            .Select(x => x?.DisplayName)
            .ToProperty(this, vm => vm.DepartureStation)
            .DisposeWith(_disposeBag);
        _arrivalStation = _commuterPassPurchaseService.SearchingArivalStationEntity
            .Select(x => x?.DisplayName)
            .ToProperty(this, vm => vm.ArrivalStation)
            .DisposeWith(_disposeBag);
        // This allows adding a via station only for CommuterPass passes, with a limit of five. The count
        // is read when the pass type emits.
        _canAddViaStation = _commuterPassPurchaseService.CommuterPassType
            .Select((type) => (type == PassType.CommuterPass && _commuterPassPurchaseService.SearchingViaStationEntities.Count < 5))
            .ToProperty(this, vm => vm.CanAddViaStation)
            .DisposeWith(_disposeBag);
        _isNormalCommuterPass = _commuterPassPurchaseService.CommuterPassType
            .Select((type) => (type == PassType.CommuterPass))
            .ToProperty(this, vm => vm.IsNormalCommuterPass)
            .DisposeWith(_disposeBag);
        // True only when both names are non-empty: with a departure set and the arrival cleared it
        // is false. It is the can-execute input of GetRoutesCommand.
        _isValidInputs = this.WhenAnyValue(x => x.DepartureStation, x => x.ArrivalStation, (d, a) => (!string.IsNullOrEmpty(d) && !string.IsNullOrEmpty(a)))
            .ToProperty(this, vm => vm.IsValidInputs)
            .DisposeWith(_disposeBag);

        // Projects the service's via entities to their display names. GetRoutesCommand and the
        // add-button visibility both read its count.
        ViaStations = ObservableListExtensions.CreateInstance(_commuterPassPurchaseService.SearchingViaStationEntities,
            x => x.DisplayName);

        GoDepartureStationSearch = CreateMSCommand(() =>
        {
            // The side is published before the transition, so it is already set when the
            // autocomplete screen starts.
            _commuterPassPurchaseService.SearchStationSide.OnNext(SearchStationSide.DepartureStation);
            Transition<CommuterPassAutoCompleteDepartureStationWhenIssueNewSuicaViewModel>();
        });
        GoArrivalStationSearch = CreateMSCommand(() =>
        {
            _commuterPassPurchaseService.SearchStationSide.OnNext(SearchStationSide.ArrivalStation);
            Transition<CommuterPassAutoCompleteArrivalStationWhenIssueNewSuicaViewModel>();
        });
        AddViaStationCommand = CreateMSCommand(() =>
        {
            _commuterPassPurchaseService.SearchStationSide.OnNext(SearchStationSide.ViaStation);
            Transition<CommuterPassAutoCompleteViaStationWhenIssueNewSuicaViewModel>();
        });
        RemoveDepartureStation = CreateMSCommand(() =>
        {
            _commuterPassPurchaseService.SearchingDepartureStationEntity.OnNext(null);
        });
        RemoveArrivalStation = CreateMSCommand(() =>
        {
            _commuterPassPurchaseService.SearchingArivalStationEntity.OnNext(null);
        });
        RemoveViaStationCommand = CreateMSCommand(() =>
        {
            // Deletes from the service's list, and ViaStations follows because it is a projection
            // of that list.
            _commuterPassPurchaseService.SearchingViaStationEntities.RemoveAt(SelectedViaStationIndex);
        });
        GetRoutesCommand = CreateMSAsyncCommand(async () =>
        {
            // The entities are read from the service rather than from the display properties
            // because the branching below needs their KaisyaCD.
            var departureStationEntity = await _commuterPassPurchaseService.SearchingDepartureStationEntity.GetValueOrDefault(1500);
            var arrivalStationEntity = await _commuterPassPurchaseService.SearchingArivalStationEntity.GetValueOrDefault(1500);
            var isOtherCompany = false;
            // isOtherCompany becomes true only when both codes are "T". A "T" departure with any
            // other arrival leaves it false.
            if (departureStationEntity?.KaisyaCD == "T")
            {
                if (arrivalStationEntity?.KaisyaCD == "T")
                {
                    isOtherCompany = true;
                }
            }
            // After the swap and the dialog there is no transition, so the user stays on this
            // screen with the ends swapped.
            if (isOtherCompany == false && await _commuterPassPurchaseService.IsNeedSwapDepertureAndArrivel())
            {
                await _commuterPassPurchaseService.SwapDepertureAndArrivel();
                await ShowSwapConfDialog.Handle(Unit.Default);
            }
            else if (isOtherCompany && ViaStations.Count > 0)
            {
                // Reached when both codes are "T" and at least one via station exists. When both
                // are "T" with no via stations, control falls through to the background lookup.
                _commuterPassPurchaseService.InvalidOtherCompanySingleLine(departureStationEntity.DisplayName, arrivalStationEntity.DisplayName);
                RegisterCallBack(GetPassRouteInfoCompletedCallback);
            }
            else if (Suica.Model.Enum.BusinessResultCodeConstants.IsSuccessCode(await _backgroundTaskService.ExecuteBackGroundTask(GetPassRouteInfo, true)))
            {
                var resultMessage = await _commuterPassPurchaseService.GetPassRouteInfoResultMessage.GetValueOrDefault(1500);
                if (string.IsNullOrEmpty(resultMessage) == false)
                {
                    // The guide dialog is registered as a callback instead of being shown
                    // directly. The transition below runs whether or not there was a message.
                    await RegisterCallBack(async () =>
                    {
                        await ShowGreenCommuterPassGuideDialog.Handle(resultMessage);
                    });
                }
                Transition<CommuterPassSelectRoute_WhenIssueNewSuicaViewModel>();
            }
        }, this.WhenAnyValue(vm => vm.IsValidInputs));
        // Combines via count and pass type: with five via stations the result is false for any
        // pass type. StartWith gives bindings a value built from the current state before either
        // source emits. Publish().RefCount() lets both visibility properties share one
        // subscription, delivered on the main thread.
        var btAddTransition_Visibility = ViaStations.CountChanged.CombineLatest(this.WhenAnyValue(x => x.SelectedPassType), (count, canInput) => (count < 5 && canInput.CanChooseTransitionStations())).StartWith(ViaStations.Count < 5 && SelectedPassType.CanChooseTransitionStations())
            .ObserveOn(RxApp.MainThreadScheduler)
            .Publish()
            .RefCount();
        _btAddTransition_Visibility = btAddTransition_Visibility
            .ToProperty(this, x => x.BtAddTransition_Visibility)
            .DisposeWith(_disposeBag);
        // Carries the same value as BtAddTransition_Visibility, taken from the shared stream.
        _tvAddTransition_Visibility = btAddTransition_Visibility
            .ToProperty(this, x => x.TvAddTransition_Visibility)
            .DisposeWith(_disposeBag);
    }
    #endregion コンストラクタ

    #region コールバック
    /// <summary>
    /// Registered as the deferred step of the branch where both stations have code "T" and via
    /// stations were entered.
    /// </summary>
    private void GetPassRouteInfoCompletedCallback()
    {
        Transition<CommuterPassSelectRoute_WhenIssueNewSuicaViewModel>();
    }
    #endregion コールバック

    #region プライベート関数
    /// <summary>
    /// Run by the background task service, which supplies the token. The flag is reset to false
    /// before routes are requested, so each lookup starts from that state.
    /// </summary>
    private async Task<Suica.Model.Enum.BusinessResultCode> GetPassRouteInfo(CancellationToken token)
    {
        _commuterPassPurchaseService.IsInputViaStationsOfOtherCompanySingleLine.OnNext(false);
        return await _commuterPassPurchaseService.GetPassRouteInfo();
    }
    #endregion プライベート関数
}
