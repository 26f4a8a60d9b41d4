// Stand-in for android.media.SoundPool of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Media
{
	public class SoundPool
	{
		public event EventHandler<SoundPool.LoadCompleteEventArgs>? LoadComplete;

		public class LoadCompleteEventArgs : EventArgs
		{
		}
	}
}
