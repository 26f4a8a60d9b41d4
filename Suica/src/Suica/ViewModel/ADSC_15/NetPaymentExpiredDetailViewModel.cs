/*
 * Shows the details of one expired net-payment entry. The entry is found in the service's expired
 * list by matching its SettlementID, as a string, against the service's SelectedItemIndexKey,
 * which NetPaymentExpiredViewModel.GoNext sets before navigating here. Every property repeats that
 * lookup on each read and raises no change notifications.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.NetPayment;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;


namespace Suica.ViewModel.ADSC_15
{
    public class NetPaymentExpiredDetailViewModel : SuicaBaseViewModel
    {
        readonly INetPaymentService _netPaymentService;

        public NetPaymentExpiredDetailViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, INetPaymentService netPaymentService) : base(backgroundTaskService, appStateService)
        {
            _netPaymentService = netPaymentService;

        }

        public MobileSuicaNGAPI.API.NASPSE.GetSfSettlementInfoResponse.ExpiredList?NetPaymentExpiredItem
        {
            // A null list or no matching SettlementID yields null, and then every string property
            // below is null and Price is 0.
            get => _netPaymentService.NetPaymentExpiredItem?.FirstOrDefault(i => i.SettlementID.ToString() == SelectedItemIndexKey);
        }

        public string? SelectedItemIndexKey
        {
            get
            {
                // The boolean result of TryGetValue is not checked; the key is returned as the out
                // parameter leaves it.
                _netPaymentService.SelectedItemIndexKey.TryGetValue(out string? key);
                return key;
            }
        }

        public string? ServiceName
        {
            get => NetPaymentExpiredItem?.ServiceName;
        }

        public string? UseShopName
        {
            get => NetPaymentExpiredItem?.ShopName;
        }

        public string? SettlementRequestId
        {
            get => NetPaymentExpiredItem?.RequestID;
        }
        public string? PaymentDeadline
        {
            // The deadline uses the 24-hour "yyyy/MM/dd HH:mm" format; a missing LimitDate gives
            // null.
            get => NetPaymentExpiredItem?.LimitDate?.ToString("yyyy/MM/dd HH:mm");
        }
        public string? AddInfo
        {
            get => NetPaymentExpiredItem?.AddInfo;
        }

        public int Price
        {
            // A missing item or amount falls back to 0.
            get => NetPaymentExpiredItem?.Amount ?? default;
        }

        public bool AddInfoVisibility
        {
            // This is false for both null and empty AddInfo, so the extra-info area is hidden in
            // either case.
            get => !string.IsNullOrEmpty(AddInfo);
        }
    }
}
