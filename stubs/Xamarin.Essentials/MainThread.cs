// Stand-in for Xamarin.Essentials.MainThread (package Xamarin.Essentials, whose members throw off the phone).
// The host has no UI thread with a message loop: the thread that asks counts as the main thread, so the action
// runs at once, as it does on the phone when called from the main thread.
namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => action();
    }
}
