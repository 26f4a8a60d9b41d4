namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The card status codes an ICardInfo carries (0 in process, 1 active, 2 lost, 3 deleted).
    /// </summary>
    public static class MfCardStatus
    {
        public const int STATUS_IN_PROCESS = 0;
        public const int STATUS_ACTIVE = 1;
        public const int STATUS_LOST = 2;
        public const int STATUS_DELETED = 3;
    }
}
