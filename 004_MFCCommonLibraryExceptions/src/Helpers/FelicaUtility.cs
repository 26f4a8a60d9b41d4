using System;
using MFCCommonLibrary.Models;

namespace MFCCommonLibrary.Helpers
{
    public static class FelicaUtility
    {
        /// <summary>
        /// Compares two "major.minor.patch" versions part by part. Require when the current
        /// version is older than the lowest allowed, else NotRequire; VersionCheckError2 with an
        /// error message when either version cannot be read.
        /// </summary>
        public static eFelicaVersionCheckResult IsCurrentVersionAllowed(string lowestVersion, string currentVersion, out string? errorMessage)
        {
            errorMessage = null;
            if (!Version.TryParse(lowestVersion, out var lowest) || !Version.TryParse(currentVersion, out var current))
            {
                errorMessage = $"Illegal version format. (lowest:{lowestVersion}, current:{currentVersion})";
                return eFelicaVersionCheckResult.VersionCheckError2;
            }
            return current.CompareTo(lowest) < 0 ? eFelicaVersionCheckResult.Require : eFelicaVersionCheckResult.NotRequire;
        }
    }
}
