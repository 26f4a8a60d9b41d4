// Stand-in for android.media.tv.TvView of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Media.TV
{
	public class TvView : Android.Views.ViewGroup
	{
		public event EventHandler<TvView.UnhandledInputEventEventArgs>? UnhandledInputEvent;

		public class UnhandledInputEventEventArgs : EventArgs
		{
		}
	}
}
