using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace Suica.Tests.MFCCommonLibrary;

// The app's start sets NLog's configuration for the process, so this runs apart from the tests that build the app.
[Collection(Suica.Tests.Start.AppScreensCollection.Name)]
public class LoggerTests
{
    [Fact]
    public void Debug_IsLoggedUnderTheCallersTypeAndMethod()
    {
        var memory = new MemoryTarget("memory") { Layout = "${logger}|${message}" };
        var config = new LoggingConfiguration();
        config.AddRule(LogLevel.Debug, LogLevel.Fatal, memory, "*");
        LogManager.Configuration = config;

        Suica.Debug.Utility.Logger.Debug("hello");

        Assert.Contains($"{typeof(LoggerTests).FullName}|{nameof(Debug_IsLoggedUnderTheCallersTypeAndMethod)}|hello", memory.Logs);
    }
}
