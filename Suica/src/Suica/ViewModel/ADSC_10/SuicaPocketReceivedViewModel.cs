/*
 * Shows the received entries held by the receive-pocket service as a list of display rows, and
 * opens the detail screen for a tapped row. Each time the service raises
 * PropertyChangedObservable, its ReceivedListItems are copied on the main thread into a private
 * ObservableCollection. DynamicData projects that collection into SuicaPocketItem rows with a
 * group-separated yen amount and a limit date. IsExists follows the row count, and selecting a row
 * stores SelectedItemIndex in the service, where SuicaPocketReceivedDetailViewModel reads it in
 * its Reload.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using DynamicData;
using DynamicData.Alias;
using DynamicData.Binding;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.Enum;
using System.Collections.ObjectModel;
using Suica.Model.ReceiveSuicaPocket;
using MobileSuicaNGAPI.API.NASPPR;
using Suica.ViewModel.Entities;
using Suica.ViewModel.Extensions;
using static MobileSuicaNGAPI.API.NASPPR.GetSuicaPocketInfoResponse;

namespace Suica.ViewModel.ADSC_10
{
    public class SuicaPocketReceivedViewModel : SuicaBaseViewModel
    {
        private IReceiveSuicaPocketService _receiveSuicaPocketService;

        /// <summary>
        /// Suica受領済み一覧
        /// </summary>
        public IObservableList<SuicaPocketItem> ItemList;

        /// <summary>
        /// 一覧選択時コマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> ItemSelected {get;}

        /// <summary>
        /// 選択されたインデックス
        /// </summary>
        public int SelectedItemIndex {get;set;}

        private readonly ObservableAsPropertyHelper<bool> _isExists;
        /// <summary>
        /// 受領済みのSuicaポケットが1件以上有るか
        /// </summary>
        public bool IsExists => _isExists.Value;

        /// <summary>
        /// API取得結果受領済み一覧
        /// </summary>
        private ObservableCollection<ReceivedList> _itemCollection = new ObservableCollection<ReceivedList>();

        public SuicaPocketReceivedViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IReceiveSuicaPocketService receiveSuicaPocketService
        ) : base(backgroundTaskService, appStateService,null)
        {
            _receiveSuicaPocketService = receiveSuicaPocketService;
            
            // Notifications are moved to the main scheduler, so the collection bound to the view
            // is changed only there.
            _receiveSuicaPocketService.PropertyChangedObservable
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ => UpdateSuicaPoketList())
                .DisposeWith(_disposeBag);

            //ItemListをAPIで取得した結果を元に作成
            ItemList = _itemCollection.ToObservableChangeSet()
                .Transform(
                    u => new SuicaPocketItem($"{u.ServiceName}", $"{u.Amount:#,0} 円", $"{u.ShopName}", $"期限 :{u.LimitDate?.ToString("yyyy/MM/dd HH:mm")}")
                ).AsObservableList();
               
            // IsExists is true while at least one row exists. A count of 2 gives true, and a count
            // of 0 after a refresh gives false.
            _isExists = ItemList.CountChanged
                .Select(count => count > 0)
                .ToProperty(this, vm => vm.IsExists)
                .DisposeWith(_disposeBag);
                
            ItemSelected = CreateMSCommand(ItemSelectedImpl);
        }

        public void ItemSelectedImpl()
        {
            // The index must be stored before the transition, because the detail view model reads
            // it from the service in its constructor.
            _receiveSuicaPocketService.SetSelectedSuicaPocketInfoIndex(SelectedItemIndex);
            Transition<SuicaPocketReceivedDetailViewModel>();
        }

        private void UpdateSuicaPoketList()
        {
            // The whole list is replaced on every notification rather than merged, so the rows
            // keep the service's order. That is what makes SelectedItemIndex a valid position in
            // ReceivedListItems.
            _itemCollection.Clear();
            foreach (var item in _receiveSuicaPocketService.ReceivedListItems)
            {
                _itemCollection.Add(item);
            }
        }
    }
}
