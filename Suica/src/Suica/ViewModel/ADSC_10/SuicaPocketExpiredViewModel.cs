/*
 * Shows the expired entries that the receive-pocket service holds as a list of display rows, and
 * opens the detail screen for a tapped row. The constructor copies the service's ExpiredListItems
 * into a private ObservableCollection and copies them again on the main thread each time the
 * service raises PropertyChangedObservable. DynamicData turns that collection into SuicaPocketItem
 * rows, and IsExists follows the row count. Selecting a row stores SelectedItemIndex in the
 * service before the transition, so the detail screen reads the index from the service. Amounts
 * use the "#,0" pattern, so 12345 becomes "12,345 円" with the current culture's group separator.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData;
using DynamicData.Alias;
using DynamicData.Binding;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.Enum;
using System.Collections.ObjectModel;
using MobileSuicaNGAPI.API.NASPPR;
using Suica.Model.ReceiveSuicaPocket;
using Suica.ViewModel.Entities;
using static MobileSuicaNGAPI.API.NASPPR.GetSuicaPocketInfoResponse;
using Suica.ViewModel.Extensions;

namespace Suica.ViewModel.ADSC_10
{
    public class SuicaPocketExpiredViewModel : SuicaBaseViewModel
    {
        private IReceiveSuicaPocketService _receiveSuicaPocketService;

        /// <summary>
        /// Suicaポケット一覧項目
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
        /// 有効期限切れのSuicaポケットが1件以上有るか
        /// </summary>
        public bool IsExists => _isExists.Value;

        /// <summary>
        /// API取得結果期限切れ一覧
        /// </summary>
        private ObservableCollection<ExpiredList> _itemCollection = new ObservableCollection<ExpiredList>();

        public SuicaPocketExpiredViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IReceiveSuicaPocketService receiveSuicaPocketService
        ) : base(backgroundTaskService, appStateService,null)
        {
            _receiveSuicaPocketService = receiveSuicaPocketService;
            
            //Suicaポケット情報リストを観測
            _receiveSuicaPocketService.PropertyChangedObservable
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ => UpdateSuicaPoketList())
                .DisposeWith(_disposeBag);

            // The collection is filled before ItemList is built, so the change set's first
            // emission already carries the current entries.
            UpdateSuicaPoketList();

            //ItemListをAPIで取得した結果を元に作成
            ItemList = _itemCollection.ToObservableChangeSet()
                .Transform(
                    u => new SuicaPocketItem($"{u.ServiceName}", $"{u.Amount:#,0} 円", $"{u.ShopName}", $"期限 :{u.LimitDate?.ToString("yyyy/MM/dd HH:mm")}")
                ).AsObservableList()
                ;


            // IsExists turns true once the row count is above zero, and goes back to false when a
            // refresh leaves zero rows.
            _isExists = ItemList.CountChanged
                .Select(count => count > 0)
                .ToProperty(this, vm => vm.IsExists)
                .DisposeWith(_disposeBag);
                
            ItemSelected = CreateMSCommand(ItemSelectedImpl);
        }

        public void ItemSelectedImpl()
        {
            // The index is a position in the service's expired list. It matches the row order here
            // because the rows are copied from that list in the same order.
            _receiveSuicaPocketService.SetSelectedSuicaPocketInfoIndex(SelectedItemIndex);
            Transition<SuicaPocketExpiredDetailViewModel>();
        }

        private void UpdateSuicaPoketList()
        {
            // Clearing and re-adding every item makes the rows follow the service's list exactly,
            // including dropping to zero rows when the service holds none. Each Clear and Add
            // reaches ItemList as its own change.
            _itemCollection.Clear();
            foreach (var item in _receiveSuicaPocketService.ExpiredListItems)
            {
                _itemCollection.Add(item);
            }
        }
    }
}	
