/*
 * Each value is read once, when the object is built; the build version falls back to this class's
 * assembly when there is no entry assembly, and to "0" when that has no version.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Suica.Model.ApplicationStates
{
    /// <summary>The host's OS version, machine model and the app's build version.</summary>
    public class VersionInfoService : IVersionInfoService
    {
        public string OSVersion { get; } = RuntimeInformation.OSDescription;

        /// <summary>
        /// Holds the processor architecture name, such as X64.
        /// </summary>
        public string Model { get; } = RuntimeInformation.OSArchitecture.ToString();

        public string BuildVersion { get; } =
            (Assembly.GetEntryAssembly() ?? typeof(VersionInfoService).Assembly).GetName().Version?.ToString() ?? "0";
    }
}
