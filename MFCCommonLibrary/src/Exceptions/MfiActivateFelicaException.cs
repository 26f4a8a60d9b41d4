namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// An error reported by the FeliCa event listener while activating the chip.
    /// </summary>
    public class MfiActivateFelicaException : MfiException
    {
        /// <summary>
        /// Listener error codes that the version check tells apart.
        /// </summary>
        public enum eErrorCode
        {
            /// <summary>TYPE_USED_BY_OTHER_APP: another app keeps accessing the chip.</summary>
            FelicaContinuousAccessError = 7,
            /// <summary>TYPE_MFICLIENT_VERSION_ERROR.</summary>
            MfiVersionMismatchError = 100,
        }

        public int Code { get; }

        /// <summary>
        /// Process id of the app holding the chip, when the listener names one.
        /// </summary>
        public int? Pid { get; }

        public MfiActivateFelicaException(int code, string message, int? pid) : base(message)
        {
            Code = code;
            Pid = pid;
        }
    }
}
