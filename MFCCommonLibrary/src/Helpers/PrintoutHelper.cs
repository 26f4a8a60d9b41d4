namespace MFCCommonLibrary.Helpers
{
    /// <summary>
    /// Log line layout for the chip operations: the method number, the stage and an optional
    /// detail, for example "[005] Start".
    /// </summary>
    public static class PrintoutHelper
    {
        public static string FormatLogMessage(string methodNum, string stage, string detail)
        {
            var message = $"[{methodNum}] {stage}";
            return string.IsNullOrEmpty(detail) ? message : $"{message} - {detail}";
        }
    }
}
