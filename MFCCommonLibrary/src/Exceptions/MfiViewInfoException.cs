using System;

namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// An error whose message is shown to the user as information.
    /// </summary>
    public class MfiViewInfoException : MfiException
    {
        public MfiViewInfoException(string message, Exception innerException, string errorMethodNum) : base(message, innerException)
        {
            ErrorMethodNum = errorMethodNum;
        }
    }
}
