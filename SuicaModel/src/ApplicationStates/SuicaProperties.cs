/*
 * Holds app configuration that code outside this assembly can read but not change. The grouped URL
 * sets live in structs and everything else lives in SuicaProperties, whose setters are internal so
 * only this assembly fills them in. A private helper builds the user-agent string by putting
 * device and version values into placeholder tokens, and it prefers the injected version service
 * over the values passed in.
 */
using System;
namespace Suica.Model.ApplicationStates
{
    public struct EnvironmentInfo
    {
        public string ServerBaseURL { get; internal set; }
        public string WebAPIBaseURL { get; internal set; }
        public string GetCardURL { get; internal set; }
        public string IssueNewCardURL { get; internal set; }
    }

    public struct ExternalSiteURLInfo
    {
        public Uri Agreement { get; internal set; }
        public Uri SpecialAgreement { get; internal set; }
        public Uri IcCardRule { get; internal set; }
        public Uri SpecialAgreementForSpecificMobileDevice { get; internal set; }
        public Uri Faq { get; internal set; }
        public Uri FaqForIssueSuica { get; internal set; }
        public Uri ImportableSuica { get; internal set; }
        public Uri SuicaHomepage { get; internal set; }
    }

    public struct AirCommuterPassURLInfo
    {
        public Uri RailwayNewPurchase { get; internal set; }
        public Uri RailwayChangeSection { get; internal set; }
    }

    public class SuicaProperties : ISuicaProperties
    {
        /// <summary>
        /// Because these are structs, reading Environment, ExternalSiteURL or AirCommuterPassURL
        /// gives a copy, and changing a field on that copy leaves the stored value as it was.
        /// </summary>
        public EnvironmentInfo Environment { get; internal set; }
        public string UserAgent { get; internal set; }
        public string Model { get; internal set; }
        public string BuildVer { get; internal set; }
        public string OSVer { get; internal set; }
        public bool UseJSONWallet { get; internal set; }
        public object GetCard { get; internal set; }
        public string MerchantID { get; internal set; }
        public bool UsePaymentToken { get; internal set; }
        public object PaymentToken { get; internal set; }
        public bool OutputLog { get; internal set; }
        public ExternalSiteURLInfo ExternalSiteURL { get; internal set; }
        public AirCommuterPassURLInfo AirCommuterPassURL { get; internal set; }

        private IVersionInfoService VersionInfoService { get; }

        public SuicaProperties(IVersionInfoService versionInfoService)
        {
            this.VersionInfoService = versionInfoService;
        }


        /// <summary>
        /// Each token is resolved in order: the version service value, then the argument, then the
        /// token itself, so an unresolved token stays in the string. For example, "App/###model###"
        /// with a null service and model "X" gives "App/X", and with model also null it stays
        /// "App/###model###".
        /// </summary>
        private string replaceUserAgent(string userAgent, string model, string buildVer, string osVer)
        {
            model = VersionInfoService?.Model ?? model;
            buildVer = VersionInfoService?.BuildVersion ?? buildVer;
            osVer = VersionInfoService?.OSVersion ?? osVer;

            return userAgent.Replace("###model###", model ?? "###model###")
                .Replace("###buildVer###", buildVer ?? "###buildVer###")
                .Replace("###osVer###", osVer ?? "###osVer###");
        }

    }
}
