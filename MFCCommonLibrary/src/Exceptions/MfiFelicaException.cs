namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// A chip error (the SDK's FelicaException) carried as an MfiException, with its id and type.
    /// </summary>
    public class MfiFelicaException : MfiException
    {
        public int ID { get; }
        public int Type { get; }

        public MfiFelicaException(int id, int type, string message) : base(message)
        {
            ID = id;
            Type = type;
        }
    }
}
