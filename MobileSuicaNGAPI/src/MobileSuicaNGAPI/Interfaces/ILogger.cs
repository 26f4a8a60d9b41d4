namespace MobileSuicaNGAPI.Interfaces
{
    /// <summary>
    /// ロガー
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Only debug and error levels exist. Each call takes a tag and the message text.
        /// </summary>
        void Debug(string tag, string msg);

        void Error(string tag, string msg);
    }
}
