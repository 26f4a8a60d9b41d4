/*
 * Backs the list of paid net payments. NetPaymentPaidItem projects the service's paid entries into
 * PaymentItem display rows, and IsExistsPaid follows the count of that projection. ItemClick
 * stores the chosen row's settlement ID in the service and then moves to the detail screen, which
 * looks the entry up again by that ID.
 */
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.NetPayment;
using Suica.Model.Services;
using MobileSuicaNGAPI.API.NASPSE;
using Suica.ViewModel.Entities;

namespace Suica.ViewModel.ADSC_10
{
    public class NetPaymentPaidViewModel:SuicaBaseViewModel
    {
        private readonly INetPaymentService _netPaymentService;
        private readonly ObservableAsPropertyHelper<bool> _isExistsPaid;

        public NetPaymentPaidViewModel(
            IBackgroundTaskService backgroundTaskService, 
            IAppStateService appStateService,
            INetPaymentService netPaymentService)
            : base(backgroundTaskService, appStateService, null)
        {
            _netPaymentService = netPaymentService;
            
            // 0件通知時サービス未加入通知フィールド判定値
            _isExistsPaid = NetPaymentPaidItem.CountChanged
                .Select(count => count > 0).ToProperty(this, vm => vm.IsExistsPaid).DisposeWith(_disposeBag);

            ItemClick = CreateMSCommand(GoNext);
        }

        /// <summary>
        /// 決済有無
        /// </summary>
        public bool IsExistsPaid => _isExistsPaid.Value;
        
        /// <summary>
        /// Must be set by the view before ItemClick runs, because GoNext reads its SettlementID.
        /// </summary>
        public PaymentItem SelectedItem { get; set; }
        
        /// <summary>
        /// かざしてネットでパスリストリスト
        ///
        /// UI表示用の型に変更
        /// </summary>
        public IObservableList<PaymentItem> NetPaymentPaidItem
        {
            // Each read builds a new projected list and adds it to _disposeBag, and the
            // constructor reads it once to drive IsExistsPaid. Price uses group separators with no
            // decimals, e.g. 12345 becomes "12,345 円". A null LimitDate leaves the due text as
            // just "期限 :".
            get
            {
                // モデルに影響を与えないように新しいリストを作成
                var result = _netPaymentService.NetPaymentPaidItem.ToObservableChangeSet()
                    // UI用のデータ型に変更してリストに格納
                    .Transform(u => new PaymentItem(
                        serviceName: u.ServiceName,
                        price: $"{u.Amount:#,0} 円",
                        // 総扱い店舗名
                        shopName: u.ShopName,
                        // 有効期限
                        due: "期限 :" + u.LimitDate?.ToString("yyyy/MM/dd HH:mm"),
                        // 決済リクエストID
                        requestId: u.RequestID,
                        settlementID: u.SettlementID.ToString()
                    ))
                    .AsObservableList().DisposeWith(_disposeBag);

                return result;
            }
        }

        /// <summary>
        /// 次へ遷移
        /// </summary>
        public ReactiveCommand<Unit, Unit> ItemClick { get; }
        
        /// <summary>
        /// 決済IDを選択したものに変更して遷移する
        /// </summary>
        private void GoNext()
        {
            // The key is published before the transition so the detail screen's lookup, which runs
            // on each property read, finds this entry.
            _netPaymentService.SelectedItemIndexKey.OnNext(SelectedItem.SettlementID);
            Transition<NetPaymentPaidDetailViewModel>();
        }
    }
    
    
}
