namespace MFCCommonLibrary.Models
{
    public static class MobileFelicaCardEnums
    {
        public enum ErrorCategory
        {
            ERROR_CATEGORY_INTERNAL,
            ERROR_CATEGORY_SERVER,
        }

        /// <summary>
        /// Reason codes of the internal category; server reason codes are the server's own numbers.
        /// </summary>
        public static class InternalReasonCode
        {
            public const int SEU_GET_SEINFO_ERROR = 1;
            public const int SEU_INDENTIFY_SERVICE_ERROR = 2;
            public const int SEU_GET_IDM_ERROR = 3;
            public const int TASKCLEANUP_STORE_MISSIONRESULTSTATUS_SERVERERROR = 4;
            public const int CARDLIST_RESPONSE_CARDLIST_LIMITATIONERROR = 5;
            public const int GREENSALE_MISMATCH_ETAG = 6;
        }

        public enum FelicaVersionCheckResult
        {
            Available,
            Warning,
            Unavailable,
        }
    }
}
