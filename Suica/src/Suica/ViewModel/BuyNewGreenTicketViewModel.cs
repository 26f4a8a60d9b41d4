/*
 * Lets the user pick departure and arrival stations for a new green ticket and starts the
 * purchase. The current picks live in two subjects on the buy-new service. The constructor turns
 * them into read-only properties, and from those derives display names, DepartureHasValue,
 * CanPurchase and CanSwitchStation, which gate the commands. Both subjects are reset to null
 * first; a favorites change notification then fills them from the last history entry only while
 * both are still empty. Purchasing stores the decided stations and purchase way back on the
 * service, fetches the fare in the background, and either navigates to confirmation or raises
 * ShowFailedDialogInteraction.
 */
using Newtonsoft.Json;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.GreenTicket;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;

namespace Suica.ViewModel;

public class BuyNewGreenTicketViewModel : CheckGreenPurchasableViewModelBase
{
    /* サービス */
    private readonly IBuyNewGreenTicketService _buyNewGreenTicketService;

    // お気に入り区間
    private readonly IFavoriteGreenSectionManager _favoriteSectionManager;

    // 駅名の検索
    private readonly IGreenTicketStationSearchService _greenTicketStationSearchService;

    /// <summary>
    /// Command-enabling flags computed from the two selected stations; they back CanPurchase and
    /// CanSwitchStation.
    /// </summary>
    private readonly ReactiveUI.ObservableAsPropertyHelper<bool> _canPurchase;
    private readonly ReactiveUI.ObservableAsPropertyHelper<bool> _canSwitchStation;
    private readonly ReactiveUI.ObservableAsPropertyHelper<bool> _departureHasValue;

    private readonly ReactiveUI.ObservableAsPropertyHelper<string> _displayArrivalStation;

    private readonly ReactiveUI.ObservableAsPropertyHelper<string> _displayDepartureStation;

    // 購入履歴
    private readonly IGreenTicketPurchaseHistory _history;

    /// <summary>
    /// Mirrors the service's arrival subject, so writes from any screen to that subject show up
    /// here.
    /// </summary>
    private readonly ReactiveUI.ObservableAsPropertyHelper<ISearchStationEntity> _searchingArrivalStation;

    // 表示に使う駅の情報
    private readonly ReactiveUI.ObservableAsPropertyHelper<ISearchStationEntity> _searchingDepartureStation;

    /// <summary>
    /// Raised when the fare fetch does not succeed; the view must register a handler for the
    /// dialog.
    /// </summary>
    public Interaction<Unit, Unit> ShowFailedDialogInteraction { get; } = new();

    public BuyNewGreenTicketViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IBuyNewGreenTicketService buyNewGreenTicketService,
        IFavoriteGreenSectionManager favoriteSectionManager,
        IGreenTicketStationSearchService greenTicketStationSearchService,
        IGreenTicketPurchaseHistory history,
        IGreenTicketViewParam greenTicketViewParam)
        : base(backgroundTaskService, appState, greenTicketViewParam)
    {
        _buyNewGreenTicketService = buyNewGreenTicketService;
        _favoriteSectionManager = favoriteSectionManager;
        _greenTicketStationSearchService = greenTicketStationSearchService;
        _history = history;

        // 駅をnullで初期化
        _buyNewGreenTicketService.SearchingDepartureStationEntity.OnNext(null);
        _buyNewGreenTicketService.SearchingArrivalStationEntity.OnNext(null);

        // 履歴通知時に購入情報を更新する
        _favoriteSectionManager.NotifyDataSetChangedStream
            .ObserveOn(RxApp.MainThreadScheduler!)
            .Subscribe(_ =>
            {
                // Prefill only when both sides are still null, so a partial user selection is
                // kept: with departure chosen and arrival empty, nothing is replaced.
                if (_favoriteSectionManager.LastHistory is not null &&
                    SearchingArrivalStation == null &&
                    SearchingDepartureStation == null)
                {
                    // Whatever the name lookup returns, including null, is pushed as is; a null
                    // leaves that side empty and CanPurchase false.
                    var departure =
                        _greenTicketStationSearchService.GetEntityByStationName(
                            _favoriteSectionManager.LastHistory.DepartureStation);
                    _buyNewGreenTicketService.SearchingDepartureStationEntity
                        .OnNext(departure);
                    var arrive =
                        _greenTicketStationSearchService.GetEntityByStationName(
                            _favoriteSectionManager.LastHistory.ArrivalStation);
                    _buyNewGreenTicketService.SearchingArrivalStationEntity
                        .OnNext(arrive);
                }
            }).DisposeWith(_disposeBag);

        _searchingArrivalStation = _buyNewGreenTicketService.SearchingArrivalStationEntity
            .ToProperty(this, vm => vm.SearchingArrivalStation).DisposeWith(_disposeBag);

        // Falls back to an empty string so the view shows a blank field instead of null while no
        // arrival is chosen.
        _displayArrivalStation = this.WhenAnyValue(vm => vm.SearchingArrivalStation).Select(
                station => { return station?.DisplayName ?? ""; })
            .ToProperty(this, vm => vm.DisplayArrivalStation).DisposeWith(_disposeBag);

        _searchingDepartureStation = _buyNewGreenTicketService.SearchingDepartureStationEntity
            .ToProperty(this, vm => vm.SearchingDepartureStation).DisposeWith(_disposeBag);

        _displayDepartureStation = this.WhenAnyValue(vm => vm.SearchingDepartureStation).Select(
                station => { return station?.DisplayName ?? ""; })
            .ToProperty(this, vm => vm.DisplayDepartureStation).DisposeWith(_disposeBag);

        // True as soon as a departure is chosen, whatever the arrival holds.
        _departureHasValue = this.WhenAnyValue(vm => vm.SearchingDepartureStation).Select(departure =>
            {
                return departure != null;
            })
            .ToProperty(this, vm => vm.DepartureHasValue).DisposeWith(_disposeBag);

        // Both sides must be set: departure set and arrival null gives false, which disables
        // FooterButton_Click.
        _canPurchase = this.WhenAnyValue(vm => vm.SearchingDepartureStation, vm => vm.SearchingArrivalStation,
                (departure, arrival) => { return departure is not null && arrival is not null; })
            .ToProperty(this, vm => vm.CanPurchase).DisposeWith(_disposeBag);

        _canSwitchStation = this.WhenAnyValue(vm => vm.SearchingDepartureStation, vm => vm.SearchingArrivalStation,
                (departure, arrival) =>
                {
                    // The null checks run first, so CanSwitchStationWith is only called with two
                    // real entities, and the entity itself decides whether the swap is allowed.
                    return departure is not null && arrival is not null && departure.CanSwitchStationWith(arrival);
                })
            .ToProperty(this, vm => vm.CanSwitchStation).DisposeWith(_disposeBag);

        // Loads the purchase history in the background before leaving this screen.
        PurchaseHistory_Click = CreateMSAsyncCommand(TransitionToHistoryImpl);

        BuyFromFavorite_Click = CreateMSCommand(() =>
        {
            // Switches to the favorites list without changing the current selection.
            Transition<DisplayFavoriteGreenTicketSectionViewModel>();
        });

        Departure_Click = CreateMSCommand(Departure_ClickImpl);

        Arrival_Click = CreateMSCommand(Arrival_ClickImpl);

        // 購入確認
        FooterButton_Click = CreateMSAsyncCommand(TransitionToPurchaseConfirmImpl,
            this.WhenAnyValue(vm => vm.CanPurchase));

        // Enabled only while CanSwitchStation is true, so the swap never runs with an empty side.
        ReverseStation_Click = CreateMSCommand(SwitchDepartureAndArrivalImpl, this.WhenAnyValue(vm => vm.CanSwitchStation));
    }


    /* コマンド */

    // 購入履歴
    public ReactiveCommand<Unit, Unit> PurchaseHistory_Click { get; }

    // お気に入りから購入
    public ReactiveCommand<Unit, Unit> BuyFromFavorite_Click { get; }

    // 駅選択
    public ReactiveCommand<Unit, Unit> Departure_Click { get; }
    public ReactiveCommand<Unit, Unit> Arrival_Click { get; }

    // フッターボタン（購入）を押したとき
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }

    // 駅を入れ替える
    public ReactiveCommand<Unit, Unit> ReverseStation_Click { get; }

    /* プロパティ */

    private ISearchStationEntity SearchingDepartureStation => _searchingDepartureStation.Value;
    public string DisplayDepartureStation => _displayDepartureStation.Value;

    private ISearchStationEntity SearchingArrivalStation => _searchingArrivalStation.Value;
    public string DisplayArrivalStation => _displayArrivalStation.Value;

    public bool CanPurchase => _canPurchase.Value;

    public bool CanSwitchStation => _canSwitchStation.Value;

    public bool DepartureHasValue => _departureHasValue.Value;

    /* メソッド */
    private async Task<Unit> TransitionToHistoryImpl()
    {
        // The cancellation token is ignored and an empty string is passed as the message.
        var result = await ExecuteBackGroundTask(async cancellationToken =>
            await _history.GetGreenTicketHistoryAsync(), ""
        );

        // Navigates only on Succeeded; on any other result the user stays here and no dialog is
        // shown, unlike the purchase path.
        if (result == BusinessResultCode.Succeeded) Transition<DisplayHistoryGreenTicketSectionViewModel>();

        return Unit.Default;
    }

    private void SwitchDepartureAndArrivalImpl()
    {
        // Both OAPH values are read before either OnNext, because the first write updates
        // SearchingDepartureStation synchronously if the subject notifies inline.
        var departure = SearchingDepartureStation;
        var arrival = SearchingArrivalStation;
        // Example: departure A, arrival B. This line makes departure B, and the next makes arrival
        // A from the saved local value.
        _buyNewGreenTicketService.SearchingDepartureStationEntity.OnNext(arrival);
        _buyNewGreenTicketService.SearchingArrivalStationEntity.OnNext(departure);
    }

    private async Task<Unit> TransitionToPurchaseConfirmImpl()
    {
        // When the base check returns false, the command ends without storing stations or fetching
        // a fare.
        if (await CheckPurchasableAndNoticeIfCant() == false) return Unit.Default;

        // Awaited so any unused-ticket notice finishes first, but its result is not checked and
        // the purchase goes on.
        await NoticeIfExistsUnused();

        // The decided values use ResultName, not the DisplayName shown on screen. The
        // null-conditional yields null if a side is empty, though CanPurchase normally blocks
        // that.
        _buyNewGreenTicketService.DecidedDeparture.OnNext(SearchingDepartureStation?.ResultName);
        _buyNewGreenTicketService.DecidedArrival.OnNext(SearchingArrivalStation?.ResultName);
        // Marks the flow as a new purchase for the screens that read the service later.
        _buyNewGreenTicketService.PurchaseGreenWay.OnNext(PurchaseGreenWay.New);

        // Runs the fare query through the background task service with the flag set to true and
        // empty strings for both messages.
        var result = await _backgroundTaskService.ExecuteBackGroundTask(
            async cancellationToken => await _buyNewGreenTicketService.GetGreenFareAsync(),
            true, "", "");

        // 問い合わせ成功していたらTransition
        if (result == BusinessResultCode.Succeeded) Transition<BuyNewGreenTicketConfirmViewModel>();
        else
            // 失敗していたらダイアログを表示
            await ShowFailedDialogInteraction.Handle(Unit.Default);

        // Returns after either the transition or the dialog has completed.
        return Unit.Default;
    }

    /* 駅のAutoCompleteのモードを切り替える */
    private void Departure_ClickImpl()
    {
        // The side is published before navigating, so it is already set when the autocomplete
        // screen starts.
        _buyNewGreenTicketService.SearchStationSide.OnNext(SearchStationSide.DepartureStation);
        Transition<GreenTicketAutoCompleteStationViewModel>();
    }

    private void Arrival_ClickImpl()
    {
        // Same flow as departure, but marks the arrival side as the one being searched.
        _buyNewGreenTicketService.SearchStationSide.OnNext(SearchStationSide.ArrivalStation);
        Transition<GreenTicketAutoCompleteStationViewModel>();
    }
}
