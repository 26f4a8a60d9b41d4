/*
 * Shows the green-ticket purchase history as a bindable list and starts a new purchase for the
 * entry the user picks. The constructor mirrors the history service's list into
 * PurchaseHistoryList, keeping only the two station names, and derives the has-history flag from
 * its count. On a pick, the command validates the entry and runs the base class purchasability and
 * unused-ticket checks. It then hands the station pair and the History purchase way to the buy
 * service, fetches the fare in a background task, and moves to the confirm screen only on a
 * success code.
 */
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Extensions;
using Suica.Model.GreenTicket;
using Suica.Model.Interfaces;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace Suica.ViewModel;

/// <summary>
/// 自動精算の履歴機能を表すクラスです。
/// </summary>
public class DisplayHistoryGreenTicketSectionViewModel : CheckGreenPurchasableViewModelBase
{
    private readonly IGreenTicketPurchaseHistory _historyService;

    private readonly IBuyNewGreenTicketService _buyNewGreenTicketService;

    /// <summary>
    /// 購入履歴のリストを取得します。
    /// </summary>
    public ReadOnlyObservableCollection<PurchaseHistory> PurchaseHistoryList;

    private readonly ObservableAsPropertyHelper<bool> _isExistsHistory;

    public DisplayHistoryGreenTicketSectionViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IGreenTicketPurchaseHistory historyService,
        IBuyNewGreenTicketService buyNewGreenTicketService,
        IGreenTicketViewParam greenTicketViewParam
    ) : base(backgroundTaskService, appState, greenTicketViewParam)
    {
        _historyService = historyService;
        _buyNewGreenTicketService = buyNewGreenTicketService;

        // Each source entry becomes a new PurchaseHistory that holds only the departure and
        // arrival names. Changes reported by the source flow on into PurchaseHistoryList until
        // _disposeBag is disposed.
        _historyService.HistoryList.ToObservableChangeSet()
            .Transform(history => new PurchaseHistory
            {
                DepartureStation = history.DepartureStation,
                ArrivalStation = history.ArrivalStation
            })
            .Bind(out PurchaseHistoryList)
            .Subscribe()
            .DisposeWith(_disposeBag);

        PurchaseHistoryAdapter_ItemClick = CreateMSAsyncCommand(SelectHistoryGreenPurchaseImpl);

        // True when the mirrored list holds at least one entry; for example, two history rows give
        // Count 2 and therefore true.
        _isExistsHistory = this.WhenAnyValue(vm => vm.PurchaseHistoryList, (a) => a.Count > 0)
            .ToProperty(this, vm => vm.IsExistsHistory)
            .DisposeWith(_disposeBag);
    }

    /// <summary>
    /// 選択された項目 インデックスを取得または設定します。
    /// </summary>
    public int SelectedIndex { get; set; }

    /// <summary>
    /// 購入履歴リストが存在するかを判定するフラグを取得します。
    /// </summary>
    public bool IsExistsHistory => _isExistsHistory.Value;

    /// <summary>
    /// 選択されたGreen券購入入場駅リスト 項目 クリック時のコマンドを取得します。
    /// </summary> 
    public ReactiveCommand<Unit, Unit> PurchaseHistoryAdapter_ItemClick { get; }

    /// <summary>
    /// 自動精算 購入履歴 項目 クリック の処理を実装します。
    /// </summary>
    /// <returns>コマンドを処理する非同期タスク</returns>
    private async Task<Unit> SelectHistoryGreenPurchaseImpl()
    {
        PurchaseHistory? selectedHistoryItem = PurchaseHistoryList.ElementAt(SelectedIndex);

        // A purchase needs both names, so a missing or empty one ends the command before any check
        // or navigation.
        if (string.IsNullOrEmpty(selectedHistoryItem?.DepartureStation) || string.IsNullOrEmpty(selectedHistoryItem?.ArrivalStation))
        {
            Logger.Debug("selectedHistoryItem has null stationName value!");

            return Unit.Default;
        }

        // A false result stops the command here, before any value is pushed to the buy service.
        if (!await CheckPurchasableAndNoticeIfCant()) { return Unit.Default; }

        await NoticeIfExistsUnused();

        // Departure, arrival and the History purchase way are all published before the fare
        // request starts, so subscribers to these streams see the chosen pair first.
        _buyNewGreenTicketService.DecidedDeparture.OnNext(selectedHistoryItem.DepartureStation);
        _buyNewGreenTicketService.DecidedArrival.OnNext(selectedHistoryItem.ArrivalStation);

        _buyNewGreenTicketService.PurchaseGreenWay.OnNext(PurchaseGreenWay.History);

        BusinessResultCode result = await _backgroundTaskService.ExecuteBackGroundTask(async token =>
        {
            return await _buyNewGreenTicketService.GetGreenFareAsync();
        });

        // Only a result listed in SuccessCodes leads to the confirm screen; any other code leaves
        // the user on this list.
        if (BusinessResultCodeConstants.SuccessCodes.Any(sc => sc == result))
        {
            Transition<BuyNewGreenTicketConfirmViewModel>();
        }

        return Unit.Default;
    }
}
