namespace MFCCommonLibrary.Models
{
    public static class MobileFelicaCardEnums
    {
        public enum ErrorCategory
        {
            ERROR_CATEGORY_INTERNAL,
        }

        /// <summary>
        /// Reason codes of the internal category.
        /// </summary>
        public static class InternalReasonCode
        {
            /// <summary>
            /// These are int constants, not enum members, and their values are not consecutive.
            /// </summary>
            public const int SEU_GET_SEINFO_ERROR = 1;
            public const int SEU_GET_IDM_ERROR = 3;
        }
    }
}
