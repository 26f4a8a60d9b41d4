/*
 * Exception that can carry an MfiError alongside its message, plus a settable ErrorMethodNum.
 */
using System;
using MFCCommonLibrary.Models;

namespace MFCCommonLibrary.Exceptions
{
    public class MfiException: Exception
    {
        /// <summary>
        /// No constructor sets this, so it stays null unless assigned afterwards.
        /// </summary>
        public string ErrorMethodNum { get; set;}

        /// <summary>
        /// Get-only, so it keeps the value given at construction; null for every constructor except
        /// the message-and-MfiError one.
        /// </summary>
        public MfiError MfiError { get; }

        #region constructor

        public MfiException() : base() { }
        public MfiException(string message) : base(message) { }
        public MfiException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Stores the given MfiError but takes no inner exception.
        /// </summary>
        public MfiException(string message, MfiError mfiError) : base(message) { MfiError = mfiError; }

        #endregion
    }
}
