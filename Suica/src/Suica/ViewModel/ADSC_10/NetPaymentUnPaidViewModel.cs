/*
 * Shows the net-payment service's unpaid entries as display rows and lets the user open one. Each
 * read of NetPaymentUnpaidItem projects the service's collection into PaymentItem rows, and that
 * list's count drives IsExistsUnpaid. ItemClick publishes the chosen row's settlement key to the
 * service, then moves to the detail view, so SelectedItem must be set before the command runs.
 */
using DynamicData;
using DynamicData.Binding;
using MobileSuicaNGAPI.API.NASPSE;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.NetPayment;
using Suica.Model.Services;
using Suica.ViewModel.Entities;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel.ADSC_10
{
    public class NetPaymentUnPaidViewModel : SuicaBaseViewModel
    {
        private readonly INetPaymentService _netPaymentService;
        private readonly ObservableAsPropertyHelper<bool> _isExistsUnpaid;

        public NetPaymentUnPaidViewModel(
            IBackgroundTaskService backgroundTaskService
            , IAppStateService appStateService
            , INetPaymentService netPaymentService
            ) : base(backgroundTaskService, appStateService)
        {
            this._netPaymentService = netPaymentService;

            // Any count above zero makes IsExistsUnpaid true; an empty list makes it false.
            this._isExistsUnpaid = NetPaymentUnpaidItem.CountChanged
                .Select(count => count > 0)
                .ToProperty(this, vm => vm.IsExistsUnpaid)
                .DisposeWith(_disposeBag);

            this.ItemClick = CreateMSCommand(GoNext);
        }

        public bool IsExistsUnpaid => _isExistsUnpaid.Value;

        public PaymentItem? SelectedItem { get; set; } = null;


        /// <summary>
        /// Each read builds a new projected list tied to _disposeBag. An amount of 1234567 shows as
        /// "1,234,567 円", and a null LimitDate leaves only the "期限 :" prefix.
        /// </summary>
        public IObservableList<PaymentItem> NetPaymentUnpaidItem =>
            _netPaymentService.NetPaymentUnpaidItem
            .ToObservableChangeSet()
            .Transform(u =>
                new PaymentItem(
                    u.ServiceName,
                    $"{u.Amount:#,0} 円",
                    u.ShopName,
                    "期限 :" + u.LimitDate?.ToString("yyyy/MM/dd HH:mm"),
                    u.RequestID,
                    u.SettlementID.ToString()
                    )
                )
            .AsObservableList()
            .DisposeWith(_disposeBag);

        public ReactiveCommand<Unit, Unit> ItemClick { get; }
        private void GoNext()
        {
            // The key is published before the transition. A null SelectedItem throws here.
            _netPaymentService.SelectedItemIndexKey.OnNext(SelectedItem!.SettlementID);
            Transition<NetPaymentUnPaidDetailViewModel>();
        }
    }
}
