/*
 * Shows the details of one expired receipt item chosen in the receive service. The constructor
 * takes the item at the service's selected index and copies its fields into read-only properties
 * once. As a result, the screen does not follow later changes to the list. The deadline is
 * formatted as year/month/day with 24-hour time, and a missing amount becomes 0.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.ReceiveSuicaPocket;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Suica.Model.Extensions;
using System.Linq;

namespace Suica.ViewModel.ADSC_10;

/// <summary>
/// スイカポケット受取期限切れ詳細画面ViewModel
/// </summary>
public class SuicaPocketExpiredDetailViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// サービス / 商品名
    /// </summary>
    public string ServiceName { get;  }
    /// <summary>
    /// 店舗
    /// </summary>
    public string VendorName { get; }
    /// <summary>
    /// 受取番号
    /// </summary>
    public string SuicaPocketRequestId { get; }
    /// <summary>
    /// 受取期限
    /// </summary>
    public string ReceivedDeadline { get; }
    /// <summary>
    /// 付加情報
    /// </summary>
    public string AddInfo { get; }
    /// <summary>
    /// 金額（円）
    /// </summary>
    public int Price { get; }
    /// <summary>
    /// 付加情報の表示状態
    /// </summary>
    public bool AddInfoVisibility { get; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
	public SuicaPocketExpiredDetailViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IReceiveSuicaPocketService receiveSuicaPocketService)
       : base(backgroundTaskService, appStateService, null)
	{
        // Stays null when the index is out of range, for example index -1, or index 3 with three
        // items. In that case every text property is null, Price is 0 and AddInfoVisibility is
        // false.
        var selectedItem = default(MobileSuicaNGAPI.API.NASPPR.GetSuicaPocketInfoResponse.ExpiredList);

        // The count comes from a ToList copy of the items.
        var itemCount = receiveSuicaPocketService.ExpiredListItems.ToList().Count;
        // Both bounds are checked before indexing, so an invalid selection never throws here.
        if (receiveSuicaPocketService.SelectedSuicaPocketInfoIndex >= 0 && receiveSuicaPocketService.SelectedSuicaPocketInfoIndex < itemCount)
        {
            //選択した受取期限切れの情報を取得
            selectedItem = receiveSuicaPocketService.ExpiredListItems[receiveSuicaPocketService.SelectedSuicaPocketInfoIndex];
        }

        //サービス / 商品名
        this.ServiceName = selectedItem?.ServiceName;
        //店舗
        this.VendorName = selectedItem?.ShopName;
        //受付番号
        this.SuicaPocketRequestId = selectedItem?.RequestID;
        //受取期限
        this.ReceivedDeadline = selectedItem?.LimitDate?.ToString("yyyy/MM/dd HH:mm");
        //付加情報
        this.AddInfo = selectedItem?.AddInfo;
        //金額（円）
        this.Price = selectedItem?.Amount ?? 0;
        //付加情報の表示状態
        this.AddInfoVisibility = !string.IsNullOrEmpty(selectedItem?.AddInfo);
    }
}
