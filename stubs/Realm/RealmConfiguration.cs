// Stand-in for Realms.RealmConfiguration of the Realm .NET database, which is not served here.
// It names the file a Realm keeps its data in; relative paths are taken from the user's documents folder, as on the phone.
using System;
using System.IO;

namespace Realms
{
    public class RealmConfiguration
    {
        public const string DefaultRealmName = "default.realm";

        private static RealmConfiguration? _defaultConfiguration;

        public RealmConfiguration(string? optionalPath = null)
        {
            var path = string.IsNullOrEmpty(optionalPath) ? DefaultRealmName : optionalPath;
            DatabasePath = Path.GetFullPath(Path.Combine(GetPathToRealms(), path));
        }

        /// <summary>The full path of the file that holds this Realm's data.</summary>
        public string DatabasePath { get; }

        public static RealmConfiguration DefaultConfiguration
        {
            get => _defaultConfiguration ??= new RealmConfiguration();
            set => _defaultConfiguration = value;
        }

        /// <summary>The folder relative paths are taken from.</summary>
        public static string GetPathToRealms()
            => Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
    }
}
