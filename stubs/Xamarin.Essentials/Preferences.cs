// Stand-in for Xamarin.Essentials.Preferences (package Xamarin.Essentials, whose members throw off the phone).
// The phone keeps the app's key/value settings in its own store; here they are kept in memory for the life of the
// process. Only the overloads the app calls.
namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly Dictionary<string, object?> Values = new();

        public static string? Get(string key, string? defaultValue) => Read(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string? value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value);

        public static void Remove(string key)
        {
            lock (Values)
            {
                Values.Remove(key);
            }
        }

        private static T Read<T>(string key, T defaultValue)
        {
            lock (Values)
            {
                return Values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
            }
        }

        private static void Write(string key, object? value)
        {
            lock (Values)
            {
                Values[key] = value;
            }
        }
    }
}
