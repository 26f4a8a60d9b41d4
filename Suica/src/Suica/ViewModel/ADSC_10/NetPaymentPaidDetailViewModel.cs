/*
 * Shows the details of one paid net payment, picked by the settlement ID that the list screen
 * publishes through the service's SelectedItemIndexKey.
 */
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.NetPayment;
using Suica.Model.Services;

namespace Suica.ViewModel.ADSC_10
{
    public class NetPaymentPaidDetailViewModel: SuicaBaseViewModel
    {
        private readonly INetPaymentService _netPaymentService;

        public NetPaymentPaidDetailViewModel(
        IBackgroundTaskService backgroundTaskService, 
            IAppStateService appStateService,
            INetPaymentService netPaymentService)
            : base(backgroundTaskService, appStateService, null)
        {
            _netPaymentService = netPaymentService;
            
        }
        public string ServiceName => NetPaymentPaidItem?.ServiceName;
        public string UseShopName => NetPaymentPaidItem?.ShopName;
        public string SettlementRequestId => NetPaymentPaidItem?.RequestID;
        /// <summary>
        /// Both dates are formatted as "yyyy/MM/dd HH:mm", and a missing item or date yields null.
        /// </summary>
        public string PaymentDeadline => NetPaymentPaidItem?.LimitDate?.ToString("yyyy/MM/dd HH:mm");
        public string PaymentCompletedDate => NetPaymentPaidItem?.CompleteDate?.ToString("yyyy/MM/dd HH:mm");

        public string AddInfo => NetPaymentPaidItem?.AddInfo;

        /// <summary>
        /// Falls back to 0 when no paid item matches.
        /// </summary>
        public int Price => NetPaymentPaidItem?.Amount ?? 0;
        public bool AddInfoVisibility =>
            !string.IsNullOrEmpty(AddInfo);

        /// <summary>
        /// Looked up again on every read as the first entry whose SettlementID, as a string, equals
        /// the current key. It is null when the list is null or nothing matches, and the string
        /// properties above are then null too.
        /// </summary>
        public MobileSuicaNGAPI.API.NASPSE.GetSfSettlementInfoResponse.PaidList NetPaymentPaidItem =>
            _netPaymentService.NetPaymentPaidItem?.FirstOrDefault(
                i => i.SettlementID.ToString() == _netPaymentService.SelectedItemIndexKey.Value);

    }
}
