namespace MFCCommonLibrary.Interfaces
{
    /// <summary>
    /// A read-only view of one card. Its codes are plain ints, not enums.
    /// </summary>
    public interface ICardInfo
    {
        string Cid { get; }
        string ServiceId { get; }
        int CardPosition { get; }
        int CardStatus { get; }
        int Task { get; }
        bool ReissuePossibility { get; }
        string WalletAppId { get; }
    }
}
