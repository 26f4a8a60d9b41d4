/*
 * Shows the pending gift green tickets and point-exchange green tickets as one list ordered by
 * deadline, and opens the matching receive screen when an item is tapped. Each emission of the
 * manager's NotifyDataSetChangedStream is observed on the main thread. On each one, the handler
 * re-reads the manager's present and exchange lists, keeps at most five of each, and rebuilds the
 * private collection that SortedItems mirrors. A tap reads SelectedIndex and looks the entry back
 * up in Presents or PointExchanges by its identifying fields. It then publishes that entry on the
 * present-receive service and navigates to the detail screen for its type.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.GreenTicket;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.Services;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData.Binding;
using DynamicData;
using ReactiveUI;
using System.Reactive.Disposables;
using System.Collections.Generic;
using static MobileSuicaNGAPI.API.NAKHGR.GetGreenTicketInfoResponse;

namespace Suica.ViewModel
{
    /// <summary>
    /// グリーン券ギフトが配信されていることをユーザーに通知する画面
    /// </summary>
    public class DisplayGreenTicketPresentViewModel : SuicaBaseViewModel
    {
        private IGreenTicketPresentReceiveService _greenTicketPresentService;
        private IFavoriteGreenSectionManager _favoriteGreenSectionManager;
        private ObservableCollection<PresentItem> _sortedItems;

        /// <summary>
        /// Read-only mirror of _sortedItems for binding; it changes only when the notification
        /// handler rebuilds that collection.
        /// </summary>
        public IObservableList<PresentItem> SortedItems;

        public DisplayGreenTicketPresentViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IGreenTicketPresentReceiveService greenTicketPresentService, IFavoriteGreenSectionManager favoriteGreenSectionManager) : base(backgroundTaskService, appState, null)
        {
            _greenTicketPresentService = greenTicketPresentService;
            _favoriteGreenSectionManager = favoriteGreenSectionManager;

            PresentItem_ItemClick = CreateMSCommand(ReceiveItemCommandImpl);
            _sortedItems = new ObservableCollection<PresentItem>();
            SortedItems = _sortedItems.ToObservableChangeSet().AsObservableList();
            _favoriteGreenSectionManager.NotifyDataSetChangedStream.ObserveOn(RxApp.MainThreadScheduler).Subscribe(_ =>
            {
                // Only the five earliest deadlines of each kind are kept, so 7 presents and 3
                // exchanges yield 5 + 3 = 8 rows. Both queries are deferred LINQ, so they are
                // evaluated again each time they are enumerated, including in the tap handler.
                Presents = _favoriteGreenSectionManager.PresentLists.OrderBy(item => item.LimitDateTime).Take(5);
                PointExchanges = _favoriteGreenSectionManager.ExchangeLists.OrderBy(item => item.LimitDateTime).Take(5);

                // Every field read here with ! or .Value must be populated; .Value on a null
                // nullable throws InvalidOperationException inside this handler.
                IEnumerable<PresentItem> presentItems = Presents.Select(present => new PresentItem(present.PresentNumber!, present.PresentUserNumber!.Value, present.PresentUserNumberSeq!.Value,PresentType.Present, present.PresentName!,present.AvailableDateFrom!.Value,present.AvailableDateTo!.Value, present.LimitDateTime!.Value));
                IEnumerable<PresentItem> exchangeItems = PointExchanges.Select(pointExchange => new PresentItem(pointExchange.GreenExchangeId!.Value, pointExchange.GreenExchangeIdSeq!.Value, PresentType.PointExchange, "ポイント交換グリーン券", pointExchange.LimitDateTime!.Value));
                // The collection is cleared and refilled rather than diffed, so SortedItems sees a
                // reset followed by one add per item.
                _sortedItems.Clear();
                // Union drops entries that compare equal under PresentItem's equality. The final
                // OrderBy interleaves presents and exchanges by deadline, so an exchange due
                // sooner appears above a present due later.
                foreach(var item in presentItems.Union(exchangeItems).OrderBy(item => item.LimitDate))
                {
                    _sortedItems.Add(item);
                }

                // IsItemExists is computed and does not notify on its own, so the change is raised
                // by hand after each rebuild.
                this.RaisePropertyChanged(nameof(IsItemExists));
            }).DisposeWith(_disposeBag);
        }

        public int SelectedIndex { get; set; }

        public ReactiveCommand<Unit, Unit> PresentItem_ItemClick { get; }
        private void ReceiveItemCommandImpl()
        {
            // SelectedIndex must lie between 0 and Count minus 1; an index of -1 or a stale index
            // makes the collection indexer throw ArgumentOutOfRangeException.
            var SelectedItem = _sortedItems[this.SelectedIndex];
            if (SelectedItem.PresentType == PresentType.Present)
            {
                // The match is made on all three identifiers; if the lists changed after the rows
                // were built, no match is found and the tap is ignored.
                var present = Presents.FirstOrDefault(present => present.PresentNumber == SelectedItem.PresentNumber && present.PresentUserNumber == SelectedItem.PresentUserNumber && present.PresentUserNumberSeq == SelectedItem.PresentUserNumberSeq);
                if (present == null)
                {
                    return;
                }
                _greenTicketPresentService.SelectedPresent.OnNext(present);
                Transition<ReceiveGreenTicketDetailViewModel>();
            }
            else
            {
                // Every type other than Present is handled as a point exchange and matched on its
                // exchange id and sequence.
                var pointExchange = PointExchanges.FirstOrDefault(pointExchange => pointExchange.GreenExchangeId == SelectedItem.GreenExchangeId && pointExchange.GreenExchangeIdSeq == SelectedItem.GreenExchangeIdSeq);
                if (pointExchange == null)
                {
                    return;
                }

                _greenTicketPresentService.SelectedPointExchange.OnNext(pointExchange);
                Transition<ReceivePointExchangedGreenTicketDetailViewModel>();
            }
        }

        /// <summary>
        /// Gives false when the collection is null or empty.
        /// </summary>
        public bool IsItemExists => _sortedItems?.Any() ?? false;

        /// <summary>
        /// Stays null until the first notification arrives, so a tap before then would fail when it
        /// enumerates this list.
        /// </summary>
        IEnumerable<PresentList> Presents { get; set; }

        IEnumerable<ExchangeList> PointExchanges { get; set; }


    }
}
