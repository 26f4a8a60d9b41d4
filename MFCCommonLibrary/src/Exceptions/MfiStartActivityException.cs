namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// An activity started for the card service ended with a result other than success.
    /// </summary>
    public class MfiStartActivityException : MfiException
    {
        public int ResultCode { get; }

        public MfiStartActivityException(int resultCode, string message) : base(message)
        {
            ResultCode = resultCode;
        }
    }
}
