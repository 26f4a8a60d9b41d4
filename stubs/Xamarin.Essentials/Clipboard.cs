// Stand-in for Xamarin.Essentials.Clipboard (package Xamarin.Essentials, whose members throw off the phone).
// The host has no system clipboard to reach here: the text is kept in memory for the life of the process.
namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        private static string? _text;

        public static Task SetTextAsync(string? text)
        {
            Interlocked.Exchange(ref _text, text);
            return Task.CompletedTask;
        }
    }
}
