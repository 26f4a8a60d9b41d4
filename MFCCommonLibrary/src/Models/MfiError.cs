namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The category and reason code an MfiException carries for the error code shown to the user.
    /// </summary>
    public class MfiError
    {
        public MobileFelicaCardEnums.ErrorCategory Category { get; }
        public int ReasonCode { get; }

        public MfiError(MobileFelicaCardEnums.ErrorCategory category, int reasonCode)
        {
            Category = category;
            ReasonCode = reasonCode;
        }
    }
}
