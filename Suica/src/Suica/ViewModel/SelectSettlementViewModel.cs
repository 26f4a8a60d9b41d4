/*
 * Holds the settlement dialog's payment settings, copied once from the app properties when
 * constructed. CanPurchaseByGPay is true only when the stored payment token is neither null nor
 * empty.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Runtime.Serialization.DataContracts;

namespace Suica.ViewModel
{
    public class SelectSettlementViewModel : SuicaDialogBaseViewModel
    {
        readonly IAppProperties _appProperties;
        public bool UsePaymentToken;
        public string PaymentToken;

        private bool _canPurchaseByGPay;
        public bool CanPurchaseByGPay
        {
            get => _canPurchaseByGPay;
            set => this.RaiseAndSetIfChanged(ref _canPurchaseByGPay, value);
        }

        /// <summary>
        /// String-in, string-out interaction that the view handles; this class never calls Handle
        /// on it.
        /// </summary>
        public Interaction<String, String> GooglePaymentInteraction { get; } = new();

        public SelectSettlementViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IAppProperties appProperties) : base(backgroundTaskService,appStateService)
        {
            _appProperties = appProperties;
            // The bool and string are copied into plain fields, so later changes to the app
            // properties do not reach them.
            UsePaymentToken = _appProperties.UsePaymentToken;
            PaymentToken = _appProperties.PaymentToken;
            CanPurchaseByGPay = !string.IsNullOrEmpty(appProperties.PaymentToken);
        }
    }
}
