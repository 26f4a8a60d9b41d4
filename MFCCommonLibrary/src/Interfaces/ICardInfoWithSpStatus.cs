namespace MFCCommonLibrary.Interfaces
{
    /// <summary>
    /// ICardInfo plus SpStatus, which is also a plain int code.
    /// </summary>
    public interface ICardInfoWithSpStatus : ICardInfo
    {
        int SpStatus { get; }
    }
}
