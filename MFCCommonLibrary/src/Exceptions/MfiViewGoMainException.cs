using System;

namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// An error whose message is shown before the app goes back to its main screen.
    /// </summary>
    public class MfiViewGoMainException : MfiException
    {
        public MfiViewGoMainException(string message, Exception innerException, string errorMethodNum) : base(message, innerException)
        {
            ErrorMethodNum = errorMethodNum;
        }
    }
}
