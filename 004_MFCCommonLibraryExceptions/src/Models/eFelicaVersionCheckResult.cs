namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// Require and NotRequire are the sign of the installed version against the lowest allowed
    /// one (older: -1, else 1), which the version check reads as a number.
    /// </summary>
    public enum eFelicaVersionCheckResult
    {
        Require = -1,
        Ok = 0,
        NotRequire = 1,
        NotSupported,
        MfiOutOfDate,
        MfcOlderFastUpdateDate,
        MfcNewerLatestUpdateDate,
        FelicaOlderHighPerformanceMode,
        FelicaSystemNotFound,
        VersionCheckError1,
        VersionCheckError2,
        VersionCheckError3,
        VersionCheckError4,
    }
}
