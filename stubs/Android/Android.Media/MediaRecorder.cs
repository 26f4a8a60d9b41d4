// Stand-in for android.media.MediaRecorder of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Media
{
	public class MediaRecorder
	{
		public event EventHandler<MediaRecorder.ErrorEventArgs>? Error;
		public event EventHandler<MediaRecorder.InfoEventArgs>? Info;

		public class ErrorEventArgs : EventArgs
		{
		}

		public class InfoEventArgs : EventArgs
		{
		}
	}
}
