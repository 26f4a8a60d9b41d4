/*
 * Shared base for screens that may need 3-D Secure during settlement.
 * ExecuteSettlementThrreDSecure first asks the service whether 3-D Secure is needed. If it is, the
 * method fetches a transaction ID and hands authentication to the view through an interaction.
 * When authentication succeeds, it then fetches the final result. A true return means the caller
 * may continue settlement. A false return means the user cancelled or authentication failed.
 * Exceptions from the service calls propagate to the caller.
 */
using MFCCommonLibrary;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.API.NACMSB;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.SettlementThreeDSecure;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public abstract class SettlementThreeDSecureBaseViewModel : SuicaBaseViewModel
    { 
        /// <summary>
        /// The view must register a handler. It returns null on cancel, false on error, and true on
        /// success.
        /// </summary>
        public Interaction<Unit, bool?> ThreeDSecureAuthenticationInteraction { get; } = new Interaction<Unit, bool?>();

        protected readonly ISettlementThreeDSecureService _settlementThreeDSecureService;

        protected SettlementThreeDSecureBaseViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ISettlementThreeDSecureService settlementThreeDSecureService) 
            : base(backgroundTaskService, appStateService) 
        { 
            _settlementThreeDSecureService = settlementThreeDSecureService;
        }

        /// <summary>
        /// The card details go into both the necessity and result requests. The holder name is used
        /// only for the method-URL request and for the CardholderName stream.
        /// </summary>
        protected async Task<bool> ExecuteSettlementThrreDSecure(string idm, string cid,  CheckCreditCardInfoDataRequest.CreditCard creditCard, SettlementTdsUseCase useCase, int fare, BusinessTypePattern businessTypePattern, Func<Task> checkModeApi, string creditCardHolderName = null) 
        {
            // Resets card info held by the service before a new run.
            _settlementThreeDSecureService.InitCreditCardInfo();

            var b = await _settlementThreeDSecureService.GetSettlementTdsNecessityAsync(idm, cid, creditCard, useCase, fare, businessTypePattern);
            // When 3-D Secure is not required, settlement proceeds without authentication, so the
            // method reports success.
            if (!b)
            {
                return true;
            }

            // The optional callback runs only when authentication is needed, before the method-URL
            // request.
            if (checkModeApi != null)
            {
                await checkModeApi.Invoke();
            }

            // Stays null when no card is passed, and the method-URL request is sent without card
            // data.
            GetMethodUrlRequest.CreditCard gmurCreditCard = null;
            if (creditCard != null)
            {
                gmurCreditCard = new GetMethodUrlRequest.CreditCard
                {
                    BrandType = creditCard.BrandType,
                    CardNumber = creditCard.CardNumber,
                    CardPeriod = creditCard.CardPeriod,
                    CardholderName = creditCardHolderName
                };
            }

            var result = await _settlementThreeDSecureService.GetMethodUrlAsync(idm, cid, gmurCreditCard, useCase, fare, businessTypePattern);
            string tdsrTransId = result;

            // Publishes the holder name before the interaction so the view can read it during
            // authentication.
            _settlementThreeDSecureService.CardholderName.OnNext(creditCardHolderName);
            // Awaits the view's handler. If no handler is registered, ReactiveUI's Interaction
            // throws.
            bool? threeDSecureAuthenticationResult = await ThreeDSecureAuthenticationInteraction.Handle(Unit.Default);

            // Cancel (null) and error (false) are both reported as false. Only true goes on to
            // fetch the result.
            if (!threeDSecureAuthenticationResult.HasValue)
            {
                // Cancel
                return false;
            }
            else if (threeDSecureAuthenticationResult == false)
            {
                // Error
                return false;
            }
            else
            {
                // Uses the transaction ID returned by GetMethodUrlAsync to fetch the settlement
                // result.
                await _settlementThreeDSecureService.GetSettlementTdsResultAsync(idm, cid, tdsrTransId, creditCard, useCase, fare, businessTypePattern);
            }

            return true;
        }
    }
}
