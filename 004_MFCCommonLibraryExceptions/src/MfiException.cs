using System;

namespace MFCCommonLibrary.Exceptions
{
    public class MfiException: Exception
    {
        /// <summary>
        /// No constructor sets this, so it stays null unless assigned afterwards.
        /// </summary>
        public string ErrorMethodNum { get; set;}

        #region constructor

        public MfiException() : base() { }
        public MfiException(string message) : base(message) { }
        public MfiException(string message, Exception innerException) : base(message, innerException) { }

        #endregion
    }
}
