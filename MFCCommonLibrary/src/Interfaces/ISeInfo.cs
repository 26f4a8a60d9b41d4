namespace MFCCommonLibrary.Interfaces
{
    /// <summary>
    /// Identifiers of the secure element.
    /// </summary>
    public interface ISeInfo
    {
        string PlatformType { get; }
        string SeId { get; }
        string SepId { get; }
        string SeType { get; }
    }
}
