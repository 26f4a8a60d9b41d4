/*
 * Drives the station-entry step of commuter pass purchase; the departure, arrival and via stations
 * all live on the shared ICommuterPassPurchaseService, not in this view model. The service's
 * station subjects are projected into display-name properties, and the via-station count is
 * combined with the selected pass type to decide whether another via station may be added. Edit
 * commands record the side being searched on the service and navigate to the matching autocomplete
 * screen, while delete commands clear entries on the service so the bound properties update
 * through those pipelines. The footer command either swaps departure and arrival and shows a
 * confirmation, or runs the route lookup in the background and moves on to route selection on
 * success.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Enum;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.Model.Utils;
using Suica.Debug.Utility;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;

namespace Suica.ViewModel;

public class CommuterPassInputStationViewModel : SuicaBaseViewModel
{
    readonly ICommuterPassPurchaseService _commuterPassPurchaseService;
    readonly ObservableAsPropertyHelper<string?> _DepartureStation;

    public Interaction<Unit, Unit> ShowSwapConfDialog { get; } = new();

    public Interaction<string, Unit> ShowGreenCommuterPassGuideDialog { get; } = new();



    public IObservableList<string> ViaStations { get; private set; }

    public ReactiveCommand<Unit, Unit> Cmd_DepartureStation_EditText_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_DepartureStation_DeleteButtonClick { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_BtAddTransition_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_InputStationListAdapter_DeleteButtonClick { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_ArrivalStation_EditText_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_ArrivalStation_DeleteButtonClick { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_FooterButton_Click { get; private set; }

    readonly ObservableAsPropertyHelper<string?> _ArrivalStation;

    readonly ObservableAsPropertyHelper<PassType?> _selectedPassType;


    /// <summary>
    /// Backing field for the via-station row the view targets; the delete command removes the entry
    /// at this index, so the view must set it before invoking that command.
    /// </summary>
    int _selectedViaStationIndex;
    readonly ObservableAsPropertyHelper<bool> _canAddViaStation;
    readonly ObservableAsPropertyHelper<bool> _btAddTransition_Visibility;
    readonly ObservableAsPropertyHelper<bool> _tvAddTransition_Visibility;

    public string? DecidedDepartureStation => _DepartureStation.Value;
    public string? DecidedArrivalStation => _ArrivalStation.Value;
    public PassType? SelectedPassType => _selectedPassType.Value;
    public int SelectedViaStationIndex
    {
        get => _selectedViaStationIndex;
        set => this.RaiseAndSetIfChanged(ref _selectedViaStationIndex, value);
    }

    public bool CanAddViaStation => _canAddViaStation.Value;
    public bool BtAddTransition_Visibility => _btAddTransition_Visibility.Value;
    public bool TvAddTransition_Visibility => _tvAddTransition_Visibility.Value;

    /// <summary>
    /// These three are computed once from the pass type inside the constructor; nothing in this
    /// class updates them if the pass type changes later.
    /// </summary>
    bool _lvAddTransition_Visibility;
    public bool LvAddTransition_Visibility { get => _lvAddTransition_Visibility; set => this.RaiseAndSetIfChanged(ref _lvAddTransition_Visibility, value); }

    bool _tvDescription_Visibility;
    public bool TvDescription_Visibility { get => _tvDescription_Visibility; set => this.RaiseAndSetIfChanged(ref _tvDescription_Visibility, value); }

    string? _tvCommuterPassTypeText;
    public string? TvCommuterPassTypeText { get => _tvCommuterPassTypeText; set => this.RaiseAndSetIfChanged(ref _tvCommuterPassTypeText, value); }


    public CommuterPassInputStationViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ICommuterPassPurchaseService commuterPassPurchaseService, ITextResourceProvider textResourceProvider) : base(backgroundTaskService, appStateService)
    {
        _commuterPassPurchaseService = commuterPassPurchaseService;

        // Via stations are read-only here and derived from the service's entity list using each
        // entity's DisplayName, so additions and removals must go through
        // SearchingViaStationEntities.
        ViaStations = ObservableListExtensions.CreateInstance(_commuterPassPurchaseService.SearchingViaStationEntities,
            x => x.DisplayName);

        // Must be built before canAddViaStation, because the StartWith seed below reads
        // SelectedPassType eagerly during construction.
        _selectedPassType = _commuterPassPurchaseService.CommuterPassType.ToProperty(this, x => x.SelectedPassType).DisposeWith(_disposeBag);


        // Example: with 4 via stations and a pass type that allows transitions this yields true; a
        // fifth station makes count < 5 false. StartWith supplies the value before CountChanged
        // and WhenAnyValue first emit, and Publish().RefCount() lets the three properties below
        // share one subscription.
        var canAddViaStation = ViaStations.CountChanged
            .CombineLatest(
                this.WhenAnyValue(x => x.SelectedPassType),
                (count, canInput) => count < 5 && canInput.CanChooseTransitionStations())
            .StartWith(ViaStations.Count < 5 && SelectedPassType.CanChooseTransitionStations())
            .ObserveOn(RxApp.MainThreadScheduler)
            .Publish()
            .RefCount();

        LvAddTransition_Visibility = SelectedPassType.CanChooseTransitionStations();
        TvDescription_Visibility = !SelectedPassType.CanChooseTransitionStations();
        TvCommuterPassTypeText = SelectedPassType?.GetDisplayName(textResourceProvider) ?? "";

        // The same flag backs all three properties, so the add button, its text and
        // CanAddViaStation always agree.
        _canAddViaStation = canAddViaStation.ToProperty(this, x => x.CanAddViaStation).DisposeWith(_disposeBag);
        _btAddTransition_Visibility = canAddViaStation.ToProperty(this, x => x.BtAddTransition_Visibility).DisposeWith(_disposeBag);
        _tvAddTransition_Visibility = canAddViaStation.ToProperty(this, x => x.TvAddTransition_Visibility).DisposeWith(_disposeBag);

        // A null entity, as pushed by the delete command, maps to a null DecidedDepartureStation,
        // which disables the footer command.
        _DepartureStation = _commuterPassPurchaseService
            .SearchingDepartureStationEntity
            .Select(x => x?.DisplayName)
            .Publish()
            .RefCount()
            .ToProperty(this, vm => vm.DecidedDepartureStation)
            .DisposeWith(_disposeBag);

        _ArrivalStation = _commuterPassPurchaseService
            .SearchingArivalStationEntity
            .Select(x => x?.DisplayName)
            .Publish()
            .RefCount()
            .ToProperty(this, vm => vm.DecidedArrivalStation)
            .DisposeWith(_disposeBag);

        // Built after both station properties exist because WhenAnyValue reads them on
        // subscription; the footer is enabled only while departure and arrival are both non-null.
        var canClickFooterButton = this.WhenAnyValue(
                x => x.DecidedDepartureStation,
                x => x.DecidedArrivalStation,
                (d, a) => new { DepartureStation = d, ArrivalStation = a })
                          .Select(x => x.DepartureStation is not null && x.ArrivalStation is not null);

        Cmd_DepartureStation_EditText_Click = CreateMSAsyncCommand(Cmd_DepartureStation_EditText_ClickImpl);
        Cmd_DepartureStation_DeleteButtonClick = CreateMSAsyncCommand(Cmd_DepartureStation_DeleteButtonClickImpl);
        Cmd_BtAddTransition_Click = CreateMSAsyncCommand(Cmd_BtAddTransition_ClickImpl);
        Cmd_InputStationListAdapter_DeleteButtonClick = CreateMSAsyncCommand(Cmd_InputStationListAdapter_DeleteButtonClickImpl);
        Cmd_ArrivalStation_EditText_Click = CreateMSAsyncCommand(Cmd_ArrivalStation_EditText_ClickImpl);
        Cmd_ArrivalStation_DeleteButtonClick = CreateMSAsyncCommand(Cmd_ArrivalStation_DeleteButtonClickImpl);
        Cmd_FooterButton_Click = CreateMSAsyncCommand(Cmd_FooterButton_ClickImpl, canClickFooterButton);
    }



    /// <summary>
    /// The side is pushed to the service before navigating, so the service already holds
    /// DepartureStation when the autocomplete screen opens.
    /// </summary>
    Task Cmd_DepartureStation_EditText_ClickImpl()
    {
        _commuterPassPurchaseService.SearchStationSide.OnNext(SearchStationSide.DepartureStation);

        Transition<CommuterPassAutoCompleteDepartureStationViewModel>();

        return Task.CompletedTask;
    }

    /// <summary>
    /// Pushing null clears the departure entry; the change flows back through _DepartureStation and
    /// turns the footer command off.
    /// </summary>
    Task Cmd_DepartureStation_DeleteButtonClickImpl()
    {
        _commuterPassPurchaseService.SearchingDepartureStationEntity.OnNext(null);

        return Task.CompletedTask;
    }

    /// <summary>
    /// Same pattern as the departure edit, but marks the via side before opening the via-station
    /// autocomplete screen.
    /// </summary>
    Task Cmd_BtAddTransition_ClickImpl()
    {
        _commuterPassPurchaseService.SearchStationSide.OnNext(SearchStationSide.ViaStation);

        Transition<CommuterPassAutoCompleteViaStationViewModel>();

        return Task.CompletedTask;
    }

    /// <summary>
    /// Removes from the service's list, and ViaStations, CountChanged and the add-button flags then
    /// follow from that list.
    /// </summary>
    Task Cmd_InputStationListAdapter_DeleteButtonClickImpl()
    {
        _commuterPassPurchaseService.SearchingViaStationEntities.RemoveAt(SelectedViaStationIndex);

        return Task.CompletedTask;
    }

    Task Cmd_ArrivalStation_EditText_ClickImpl()
    {
        _commuterPassPurchaseService.SearchStationSide.OnNext(SearchStationSide.ArrivalStation);

        Transition<CommuterPassAutoCompleteArrivalStationViewModel>();

        return Task.CompletedTask;
    }

    Task Cmd_ArrivalStation_DeleteButtonClickImpl()
    {
        _commuterPassPurchaseService.SearchingArivalStationEntity.OnNext(null);

        return Task.CompletedTask;
    }

    /// <summary>
    /// Reads the current departure and arrival entities from the service, then chooses between a
    /// swap-and-confirm path and the route lookup path.
    /// </summary>
    async Task Cmd_FooterButton_ClickImpl()
    {
        var departureStation = await _commuterPassPurchaseService.SearchingDepartureStationEntity.GetValueOrDefault(1500);
        var arrivalStation = await _commuterPassPurchaseService.SearchingArivalStationEntity.GetValueOrDefault(1500);
        bool isOtherCompanySingleLine = false;

        // isOtherCompanySingleLine becomes true only when both stations are present and both have
        // KaisyaCD "T"; a null station leaves it false.
        if (departureStation?.KaisyaCD == "T")
        {
            if (arrivalStation?.KaisyaCD == "T")
            {
                isOtherCompanySingleLine = true;
            }
        }

        // In the swap path the stations are exchanged on the service and the confirmation dialog
        // is awaited, with no transition, so the user stays on this screen with the swapped
        // values.
        if (isOtherCompanySingleLine || await _commuterPassPurchaseService.IsNeedSwapDepertureAndArrivel())
        {
            await _commuterPassPurchaseService.SwapDepertureAndArrivel();

            await ShowSwapConfDialog.Handle(Unit.Default);
        }
        else
        {
            // The business type is set to New before either lookup path, so route selection
            // sees it whichever way is taken.
            _commuterPassPurchaseService.PurchaseBusinessType.OnNext(CommuterPassPurchaseBusinessType.New);

            // 振替があったなら、振替情報取得せずに経路選択に遷移する 
            if (isOtherCompanySingleLine == true && ViaStations.Count > 0)
            {
                _commuterPassPurchaseService.InvalidOtherCompanySingleLine(departureStation!.DisplayName, arrivalStation!.DisplayName);
                RegisterCallBack(GetPassRouteInfoCompletedCallback);
            }
            else
            {

                Logger.Debug("start GetPassRouteInfo");

                // Any result that is not a success code falls
                // through with no dialog and no transition, leaving the user on this screen.
                var result = await _backgroundTaskService.ExecuteBackGroundTask(async token =>
                {
                    // The flag is reset inside the background task, right before GetPassRouteInfo
                    // runs.
                    _commuterPassPurchaseService.IsInputViaStationsOfOtherCompanySingleLine.OnNext(false);

                    return await _commuterPassPurchaseService.GetPassRouteInfo();
                }
                );

                if (BusinessResultCodeConstants.IsSuccessCode(result))
                {
                    // The message is read only after a success code, and only a non-empty message
                    // produces the guide dialog.
                    var resultMessage = await _commuterPassPurchaseService.GetPassRouteInfoResultMessage.GetValueOrDefault(1500);

                    if (!string.IsNullOrEmpty(resultMessage))
                    {
                        // The dialog callback is registered before the route-selection transition
                        // callback below.
                        await RegisterCallBack(async () =>
                        {
                            await ShowGreenCommuterPassGuideDialog.Handle(resultMessage);
                        }
                        );
                    }

                    Logger.Debug("succeeded to GetPassRouteInfo");

                    RegisterCallBack(GetPassRouteInfoCompletedCallback);
                }
            }
        }
    }

    /// <summary>
    /// Shared completion step for both lookup paths in the footer handler; it only navigates to
    /// route selection.
    /// </summary>
    void GetPassRouteInfoCompletedCallback()
    {
        Transition<CommuterPassSelectRouteViewModel>();
    }

    /// <summary>
    /// Performs the same flag reset and route lookup as the lambda passed to ExecuteBackGroundTask
    /// in the footer handler, and returns the lookup's result code.
    /// </summary>
    async Task<BusinessResultCode> GetPassRouteInfoStart(CancellationToken token)
    {
        _commuterPassPurchaseService.IsInputViaStationsOfOtherCompanySingleLine.OnNext(false);

        return await _commuterPassPurchaseService.GetPassRouteInfo();
    }
}
