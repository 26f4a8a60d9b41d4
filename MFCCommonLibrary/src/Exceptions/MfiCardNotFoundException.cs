namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// Carries the Cid of the card that was not found, alongside the message.
    /// </summary>
    public class MfiCardNotFoundException : MfiException
    {
        public string Cid { get; }

        public MfiCardNotFoundException(string cid, string message) : base(message)
        {
            Cid = cid;
        }
    }
}
