// Stand-in for android.media.RemoteControlClient of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Media
{
	public class RemoteControlClient
	{
		public event EventHandler<RemoteControlClient.PlaybackPositionRemoteEventArgs>? PlaybackPosition;
		public event EventHandler<RemoteControlClient.PlaybackStateRemoteEventArgs>? PlaybackState;
		public event EventHandler<RemoteControlClient.TransportControlsRemoteEventArgs>? TransportControls;

		public class PlaybackPositionRemoteEventArgs : EventArgs
		{
		}

		public class PlaybackStateRemoteEventArgs : EventArgs
		{
		}

		public class TransportControlsRemoteEventArgs : EventArgs
		{
		}
	}
}
