// Stand-in for Xamarin.Essentials.VersionTracking (package Xamarin.Essentials, whose members throw off the phone).
// The version of the running program, as the phone gives the installed app's version.
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        public static string CurrentVersion =>
            (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName().Version?.ToString(3) ?? "";
    }
}
