// Stand-in for android.media.AudioRecord of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Media
{
	public class AudioRecord
	{
		public event EventHandler<AudioRecord.MarkerReachedEventArgs>? MarkerReached;
		public event EventHandler<AudioRecord.PeriodicNotificationEventArgs>? PeriodicNotification;
		public event EventHandler<AudioRoutingOnRoutingChangedEventArgs>? RoutingChanged;

		public class MarkerReachedEventArgs : EventArgs
		{
		}

		public class PeriodicNotificationEventArgs : EventArgs
		{
		}
	}
}
