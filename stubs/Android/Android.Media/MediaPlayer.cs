// Stand-in for android.media.MediaPlayer of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Media
{
	public class MediaPlayer
	{
		public event EventHandler<MediaPlayer.BufferingUpdateEventArgs>? BufferingUpdate;
		public event EventHandler<MediaPlayer.CompletionEventArgs>? Completion;
		public event EventHandler<MediaPlayer.ErrorEventArgs>? Error;
		public event EventHandler<MediaPlayer.InfoEventArgs>? Info;
		public event EventHandler<MediaPlayer.MediaTimeDiscontinuityEventArgs>? MediaTimeDiscontinuity;
		public event EventHandler<MediaPlayer.PreparedEventArgs>? Prepared;
		public event EventHandler<MediaPlayer.SeekCompleteEventArgs>? SeekComplete;
		public event EventHandler<MediaPlayer.SubtitleDataEventArgs>? SubtitleData;
		public event EventHandler<MediaPlayer.TimedMetaDataAvailableEventArgs>? TimedMetaDataAvailable;
		public event EventHandler<VideoSizeChangedEventArgs>? VideoSizeChanged;

		public class BufferingUpdateEventArgs : EventArgs
		{
		}

		public class CompletionEventArgs : EventArgs
		{
		}

		public class ErrorEventArgs : EventArgs
		{
		}

		public class InfoEventArgs : EventArgs
		{
		}

		public class MediaTimeDiscontinuityEventArgs : EventArgs
		{
		}

		public class PreparedEventArgs : EventArgs
		{
		}

		public class SeekCompleteEventArgs : EventArgs
		{
		}

		public class SubtitleDataEventArgs : EventArgs
		{
		}

		public class TimedMetaDataAvailableEventArgs : EventArgs
		{
		}
	}
}
