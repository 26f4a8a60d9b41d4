/*
 * Lists expired net-payment entries from the service as display-ready PaymentItem rows and exposes
 * whether any exist. When a row is clicked, ItemClick stores the row's SettlementID in the
 * service's SelectedItemIndexKey and moves to NetPaymentExpiredDetailViewModel, which uses that
 * key to find the entry again.
 */
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MobileSuicaNGAPI.Extensions;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.TextResourceProvider;
using Suica.ViewModel.Entities;
using Suica.Model.NetPayment;
using ReactiveUI;
using DynamicData;
using DynamicData.Binding;

namespace Suica.ViewModel.ADSC_15
{
    public class NetPaymentExpiredViewModel : SuicaBaseViewModel
    {
        readonly INetPaymentService _netPaymentService;

        readonly ReactiveUI.ObservableAsPropertyHelper<bool> _isExistsExpired;

        public NetPaymentExpiredViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, INetPaymentService netPaymentService) : base(backgroundTaskService, appStateService)
        {
            _netPaymentService = netPaymentService;
             
            // The NetPaymentExpiredItem getter builds a new list pipeline on every read; this
            // subscribes to the one built here, so a count above 0 makes IsExistsExpired true.
            _isExistsExpired = NetPaymentExpiredItem.CountChanged
                .Select(count => count > 0)
                .ToProperty(this, vm => vm.IsExistsExpired)
                .DisposeWith(_disposeBag);

            ItemClick = CreateMSCommand(GoNext);
        }

        public bool IsExistsExpired
        {
            get => _isExistsExpired.Value;
        }

        /// <summary>
        /// The view must set this before ItemClick runs, because GoNext reads its SettlementID.
        /// </summary>
        public PaymentItem SelectedItem { get; set; }
        
        public IObservableList<PaymentItem> NetPaymentExpiredItem
        {
            // Each read adds a new transformed list to _disposeBag. Each amount is formatted with
            // "#,0", so 1234 becomes "1,234 円". A null LimitDate leaves only the "期限 :" prefix.
            // SettlementID is converted to a string so it matches the ToString comparison in the
            // detail view.
            get => _netPaymentService.NetPaymentExpiredItem
                        .ToObservableChangeSet()
                        .Transform<MobileSuicaNGAPI.API.NASPSE.GetSfSettlementInfoResponse.ExpiredList, PaymentItem>(u => 
                            new PaymentItem(
                                u.ServiceName,
                                $"{u.Amount:#,0} 円",
                                u.ShopName,
                                $"期限 :{u.LimitDate?.ToString("yyyy/MM/dd HH:mm")}",
                                u.RequestID,
                                u.SettlementID.ToString()
                            ))
                         .AsObservableList()
                         .DisposeWith(_disposeBag);
        }

        public ReactiveCommand<Unit, Unit> ItemClick { get; }
        void GoNext()
        {
            // The key is published before the transition so the detail screen can read it when it
            // looks up the entry.
            _netPaymentService.SelectedItemIndexKey.OnNext(SelectedItem.SettlementID);
            Transition<NetPaymentExpiredDetailViewModel>();
        }
    }
}
