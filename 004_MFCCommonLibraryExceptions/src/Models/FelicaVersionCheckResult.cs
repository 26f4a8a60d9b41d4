namespace MFCCommonLibrary.Models
{
    public class FelicaVersionCheckResult
    {
        public eFelicaVersionCheckResult Result { get; set; }
        public bool IsFelicaSupported { get; set; }
        public string MfcVersion { get; set; }
        public string MfiClientVersion { get; set; }
        public bool requireMfiBlaiseUpdate { get; set; }
        public string mfiBlaiseVersion { get; set; }

        public FelicaVersionCheckResult()
        {
        }

        public FelicaVersionCheckResult(eFelicaVersionCheckResult result, bool isFelicaSupported, string mfcVersion, string mfiClientVersion)
        {
            Result = result;
            IsFelicaSupported = isFelicaSupported;
            MfcVersion = mfcVersion;
            MfiClientVersion = mfiClientVersion;
        }

        /// <summary>
        /// From the SDK's software check: a warning still lets the app go on, so only Unavailable
        /// is a failure.
        /// </summary>
        public FelicaVersionCheckResult(MobileFelicaCardEnums.FelicaVersionCheckResult checkResult)
        {
            IsFelicaSupported = checkResult != MobileFelicaCardEnums.FelicaVersionCheckResult.Unavailable;
            Result = IsFelicaSupported ? eFelicaVersionCheckResult.Ok : eFelicaVersionCheckResult.FelicaSystemNotFound;
        }
    }
}
