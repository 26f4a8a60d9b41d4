namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// An error reported through a card service event callback's OnError, with its code.
    /// </summary>
    public class MfiBaseMfiEventException : MfiException
    {
        public int Code { get; }

        public MfiBaseMfiEventException(int code, string message) : base(message)
        {
            Code = code;
        }
    }
}
