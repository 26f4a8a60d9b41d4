using MFCCommonLibrary.Interfaces;

namespace Suica.App
{
    /// <summary>
    /// The app's logger for the web API client (ILogger) and the chip library (IMFILogger): both
    /// write through the app's Logger.
    /// </summary>
    public sealed class AppLogger : MobileSuicaNGAPI.Interfaces.ILogger, IMFILogger
    {
        public void Debug(string tag, string msg) => Suica.Debug.Utility.Logger.Debug($"[{tag}] {msg}");

        public void Error(string tag, string msg) => Suica.Debug.Utility.Logger.Error(new Exception(msg), $"[{tag}] {msg}");

        public void MFIDebug(string tag, string message) => Debug(tag, message);
    }
}
