/*
 * Read-only environment and device settings: user agent, model, build and OS versions, wallet and
 * payment-token flags, merchant ID, logging switch and external site URLs.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHOC;
using MobileSuicaNGAPI.API.NAVASP;
using System;

namespace Suica.Model.ApplicationStates
{
    public interface ISuicaProperties
    {
        EnvironmentInfo Environment { get; }
        string UserAgent { get; }
        string Model { get; }
        string BuildVer { get; }
        string OSVer { get; }
        bool UseJSONWallet { get; }
        object GetCard { get; }
        string MerchantID { get; }
        // UsePaymentToken
        bool UsePaymentToken { get; }

        /// <summary>
        /// Typed as object, unlike the string PaymentToken of IAppProperties, so callers must cast
        /// to whatever the implementation stores.
        /// </summary>
        object PaymentToken { get; }


        bool OutputLog { get; }

        ExternalSiteURLInfo ExternalSiteURL { get; }

        AirCommuterPassURLInfo AirCommuterPassURL { get; }

    }
}
