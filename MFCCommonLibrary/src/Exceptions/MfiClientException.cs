namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// An error of the card service client, with the client's error id and type.
    /// </summary>
    public class MfiClientException : MfiException
    {
        public int ID { get; }
        public int Type { get; }

        public MfiClientException(int id, int type, string message) : base(message)
        {
            ID = id;
            Type = type;
        }
    }
}
