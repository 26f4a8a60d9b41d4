namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// Ok is 0 and the default value. Each member's int value follows declaration order, so
    /// reordering changes the values.
    /// </summary>
    public enum eFelicaVersionCheckResult
    {
        Ok,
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
