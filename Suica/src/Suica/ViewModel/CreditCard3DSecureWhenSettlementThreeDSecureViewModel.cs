/*
 * A credit-card 3-D Secure screen used during settlement 3-D Secure, built on
 * CreditCard3DSecureBaseViewModel. Its constructor keeps the settlement service and binds the
 * service's TdsrTransID stream to the TdsrTransID property. The subscription is disposed through
 * the inherited _disposeBag.
 */
using MFCCommonLibrary;
using MobileSuicaNGAPI.API.NACMSB;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.SettlementThreeDSecure;
using System.Reactive.Disposables;


namespace Suica.ViewModel 
{ 
    public class CreditCard3DSecureWhenSettlementThreeDSecureViewModel : CreditCard3DSecureBaseViewModel
    {
        private readonly ISettlementThreeDSecureService _settlementThreeDSecureService;

        public CreditCard3DSecureWhenSettlementThreeDSecureViewModel(
            IBackgroundTaskService backgroundTaskService, 
            IAppStateService appStateService,
            IAppProperties appProperties,
            ISettlementThreeDSecureService settlementThreeDSecureService) 
            : base(backgroundTaskService, appStateService, appProperties) 
        { 
            _settlementThreeDSecureService = settlementThreeDSecureService;

            // ToProperty keeps TdsrTransID equal to the latest value the service publishes.
            // DisposeWith ties the subscription's lifetime to this view model.
            _tdsrTransID = _settlementThreeDSecureService.TdsrTransID.ToProperty(this, x => x.TdsrTransID).DisposeWith(_disposeBag);
        }
    }
} 
