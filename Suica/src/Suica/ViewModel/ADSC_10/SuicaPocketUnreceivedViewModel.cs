/*
 * Shows the list of unreceived pocket entries that the receive service holds, and opens the detail
 * screen for a chosen entry. Each change notice from the service rebuilds a private collection on
 * the UI scheduler. A DynamicData pipeline turns that collection into display items in ItemList,
 * and its count drives IsExists. On selection, the index is handed to the service before the
 * transition, so the detail screen can read the entry from the service.
 */
using DynamicData;
using DynamicData.Binding;
using MobileSuicaNGAPI.API.NASPPR;
using Suica.Model.ApplicationStates;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using Suica.ViewModel.Entities;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;

namespace Suica.ViewModel.ADSC_10;

public class SuicaPocketUnreceivedViewModel: SuicaBaseViewModel
{
    IReceiveSuicaPocketService _receiveSuicaPocketService;

    public IObservableList<SuicaPocketItem> ItemList;

    readonly ObservableAsPropertyHelper<bool> _isExists;

    public ReactiveCommand<Unit, Unit> ItemSelected { get; }

    public int SelectedItemIndex { get; set; }

    public bool IsExists => _isExists.Value;

    ObservableCollection<GetSuicaPocketInfoResponse.UnreceivedList> _itemCollection = new();

    public SuicaPocketUnreceivedViewModel(
        IBackgroundTaskService backgroundTaskService
        , IAppStateService appStateService
        , IReceiveSuicaPocketService receiveSuicaPocketService
    ) : base(backgroundTaskService, appStateService)
    {
        _receiveSuicaPocketService = receiveSuicaPocketService;
        // Each notice is moved onto the main-thread scheduler before the rebuild, so the
        // collection behind ItemList only changes on the UI thread.
        _receiveSuicaPocketService.PropertyChangedObservable
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(_ =>
            {
                UpdateSuicaPoketList();
            })
            .DisposeWith(_disposeBag);

        // Each entry becomes a display item with the amount in thousands format and the limit date
        // as text; for example, 1500 becomes "1,500 円". A null LimitDate leaves nothing after "期限
        // :".
        ItemList = _itemCollection.ToObservableChangeSet()
            .Transform(u=>new SuicaPocketItem(
                u.ServiceName
                , $"{u.Amount:#,0} 円"
                , u.ShopName
                , $"期限 :{u.LimitDate?.ToString("yyyy/MM/dd HH:mm")}"))
            .AsObservableList();

        // IsExists is true only while ItemList has at least one item, so a rebuild that ends with
        // no entries turns it false.
        _isExists = ItemList.CountChanged
            .Select(count => count > 0)
            .ToProperty(this, vm => vm.IsExists)
            .DisposeWith(_disposeBag);
        ItemSelected = CreateMSCommand(ItemSelectedImpl);
    }

    /// <summary>
    /// The index is stored in the service before the transition, so the detail screen can read it
    /// when it opens.
    /// </summary>
    public void ItemSelectedImpl()
    {
        _receiveSuicaPocketService.SetSelectedSuicaPocketInfoIndex(SelectedItemIndex);
        this.Transition<SuicaPocketUnreceivedDetailViewModel>();
    }

    void UpdateSuicaPoketList()
    {
        // Clearing and re-adding in the service's order keeps each ItemList position equal to its
        // position in UnreceivedListItems, which is what SelectedItemIndex refers to.
        _itemCollection.Clear();
        foreach (var obj in _receiveSuicaPocketService.UnreceivedListItems)
        {
            _itemCollection.Add(obj);
        }
    }
}
