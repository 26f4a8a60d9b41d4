/*
 * Detail view of one received pocket entry, chosen by the index the service stored when a row was
 * tapped on the list screen. Reload looks up that index in the service's ReceivedListItems and
 * copies the entry's fields into display properties, raising a change notification for each. The
 * constructor runs Reload once, and later calls refresh the properties from the service's current
 * data.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using Suica.Model.MemberStoreService;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.Enum;
using System.Reactive;
using System.Linq.Expressions;
using MobileSuicaNGAPI.API.NASPPR;
using Suica.Model.ReceiveSuicaPocket;
using Suica.ViewModel.Extensions;
using static MobileSuicaNGAPI.API.NASPPR.GetSuicaPocketInfoResponse;

namespace Suica.ViewModel.ADSC_10
{
    public class SuicaPocketReceivedDetailViewModel : SuicaBaseViewModel
    {
        private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;

        /// <summary>
        /// サービス名
        /// </summary>
        public string ServiceName { get; private set; }

        /// <summary>
        /// 発行者名
        /// </summary>
        public string VendorName { get; private set; }

        /// <summary>
        /// リクエスト番号
        /// </summary>
        public string SuicaPocketRequestId { get; private set; }

        /// <summary>
        /// 受領期限
        /// </summary>
        public string ReceivedDeadline { get; private set; }
        /// <summary>
        /// 受領年月日
        /// </summary>
        public string ReceivedCompletedDate { get; private set; }

        /// <summary>
        /// 付加情報
        /// </summary>
        public string AddInfo { get; private set; }

        /// <summary>
        /// 金額
        /// </summary>
        public int Price { get; private set; }
        /// <summary>
        /// True only when the entry has non-empty additional info, so the view can hide that field
        /// otherwise.
        /// </summary>
        public bool AddInfoVisibility { get; private set; }

        /// <param name="backgroundTaskService"></param>
        /// <param name="appStateService"></param>
        /// <param name="receiveSuicaPocketService"></param>
        public SuicaPocketReceivedDetailViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IReceiveSuicaPocketService receiveSuicaPocketService
        ) : base(backgroundTaskService, appStateService, null)
        {
            _receiveSuicaPocketService = receiveSuicaPocketService;
            Reload();
        }

        /// <summary>
        /// 画面再描画
        /// </summary>
        public void Reload()
        {
            // 該当データを取得
            ReceivedList? item = null;
            var selectedIndex = _receiveSuicaPocketService.SelectedSuicaPocketInfoIndex;
            // The list is copied only to be counted, and that count bounds the index check below.
            var totalCount = _receiveSuicaPocketService.ReceivedListItems.ToList().Count;

            // An index outside 0 to count-1 (for example -1, or 3 when the list has three entries)
            // leaves item null. Every property below is then cleared instead of the lookup
            // throwing.
            if (selectedIndex >= 0 && selectedIndex < totalCount)
            {
                item = _receiveSuicaPocketService.ReceivedListItems[selectedIndex];
            }

            this.RaiseAndSetIfChangedProperty(x => x.ServiceName, item?.ServiceName);
            this.RaiseAndSetIfChangedProperty(x => x.VendorName, item?.ShopName);
            this.RaiseAndSetIfChangedProperty(x => x.SuicaPocketRequestId, item?.RequestID);
            // Dates use a fixed yyyy/MM/dd HH:mm pattern. A missing date or a missing entry gives
            // null.
            this.RaiseAndSetIfChangedProperty(x => x.ReceivedDeadline, item?.LimitDate?.ToString("yyyy/MM/dd HH:mm"));
            this.RaiseAndSetIfChangedProperty(x => x.ReceivedCompletedDate, item?.CompleteDate?.ToString("yyyy/MM/dd HH:mm"));
            this.RaiseAndSetIfChangedProperty(x => x.AddInfo, item?.AddInfo);
            // Price falls back to 0 when there is no entry, because the property is a plain int.
            this.RaiseAndSetIfChangedProperty(x => x.Price, item?.Amount ?? 0);
            this.RaiseAndSetIfChangedProperty(x => x.AddInfoVisibility, !string.IsNullOrEmpty(item?.AddInfo));
        }
    }
}
