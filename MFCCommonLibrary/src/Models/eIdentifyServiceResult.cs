namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// NONE is 0 and the default, so an unset result reads as NONE, not Ok.
    /// </summary>
    public enum eIdentifyServiceResult
    {
        NONE,
        Ok,
        Ng,
        Error,
        Mfc,
        IncorrectServiceId,
        MfiUnsupportedMfc,
        Mfc2DevicesError,
    }
}
