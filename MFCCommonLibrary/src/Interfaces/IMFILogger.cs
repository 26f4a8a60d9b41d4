namespace MFCCommonLibrary.Interfaces
{
    /// <summary>
    /// Debug log output of the chip binding, supplied by the host app.
    /// </summary>
    public interface IMFILogger
    {
        void MFIDebug(string tag, string message);
    }
}
