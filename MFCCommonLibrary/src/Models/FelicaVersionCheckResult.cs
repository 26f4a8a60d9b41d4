namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// Outcome of a Felica version check together with both versions involved. Every property stays
    /// settable after construction.
    /// </summary>
    public class FelicaVersionCheckResult
    {
        public eFelicaVersionCheckResult Result { get; set; }
        public bool IsFelicaSupported { get; set; }
        public string MfcVersion { get; set; }
        public string MfiClientVersion { get; set; }

        public FelicaVersionCheckResult(eFelicaVersionCheckResult result, bool isFelicaSupported, string mfcVersion, string mfiClientVersion)
        {
            Result = result;
            IsFelicaSupported = isFelicaSupported;
            MfcVersion = mfcVersion;
            MfiClientVersion = mfiClientVersion;
        }
    }
}
