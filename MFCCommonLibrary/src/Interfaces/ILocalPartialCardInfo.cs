namespace MFCCommonLibrary.Interfaces
{
    /// <summary>
    /// A card kept on this device for a service, as listed before it is moved to another device.
    /// </summary>
    public interface ILocalPartialCardInfo
    {
        int CardPosition { get; }
        string Cid { get; }
        string IDm { get; }
        string ServiceId { get; }
    }
}
