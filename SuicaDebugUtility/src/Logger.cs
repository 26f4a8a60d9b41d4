using NLog;
using NLog.Config;
using NLog.Targets;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Suica.Debug.Utility
{
    public static class Logger
    {
        /// <summary>
        /// Only the console is configured; productName and downloadsDirectory are not used here.
        /// </summary>
        public static void Initialize(string productName, string downloadsDirectory)
        {
            var config = new LoggingConfiguration();

            var consoleTarget = new ConsoleTarget("logconsole");
            // Sends every level from Debug through Fatal from all loggers to the console.
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, consoleTarget, "*");

            LogManager.Configuration = config;
        }

        private static string BuildPathName(string productName, string downloadsDirectory)
        {
            string dlDir = downloadsDirectory;
            string logConstant = "logs";
            string todayStr = DateTime.Now.ToString("yyyyMMdd");
            // For example, "C:\dl", "App" on 5 March 2024 gives C:\dl\App\logs\20240305.
            return Path.Combine(dlDir, productName, logConstant, todayStr);
        }

        private static string BuildFileName()
        {
            return DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".txt";
        }

        public static void Shutdown()
        {
            LogManager.Shutdown();
        }


        private static void DoDebug(string message)
        {
            var (logger, methodName) = ObtainLoggerAndMethodName();
            logger.Debug(methodName + "|" + message);
        }

        private static void DoError(Exception ex, string message)
        {
            var (logger, methodName) = ObtainLoggerAndMethodName();
            // The exception text is appended to the message and also passed to NLog, so a layout
            // that prints exceptions shows it twice.
            logger.Error(ex, methodName + "|" + message + Environment.NewLine + ex.ToString());
        }

        private static (NLog.Logger, string) ObtainLoggerAndMethodName()
        {
            // Skips three frames: this method, DoDebug or DoError, and the public wrapper, so the
            // frame is the caller of Logger.Debug/Error. Any new wrapper layer must change this
            // depth, or the wrong method gets named.
            var stackTrace = new StackFrame(3);
            var method = stackTrace.GetMethod();
            // Names the NLog logger after the caller's declaring type, so rules can filter by
            // class. Throws if the caller has no reflected type.
            var logger = LogManager.GetLogger(method.ReflectedType.FullName);
            return (logger, method.Name);
        }

        public static void Debug(string message)
        {
            DoDebug(message);
        }

        public static void DebugLifeCycle(string screenName)
        {
            DoDebug(screenName);
        }

        public static void DebugDefult()
        {
            DoDebug("has executed.");
        }

        public static void DebugApiRequest(string apiName, string json)
        {
            DoDebug(apiName + " Request" + Environment.NewLine + json);
        }

        public static void DebugApiResponse(string apiName, string json)
        {
            DoDebug(apiName + " Response" + Environment.NewLine + json);
        }

        public static void Error(Exception ex, string message)
        {
            DoError(ex, message);
        }
    }
}
