// Stand-in for the event argument types that the phone's platform (Mono.Android) declares at the
// level of namespace Android.Media, for the events the Rx wrappers of Android attach to. Declared here, in
// the platform namespace, they take precedence over System.IO.ErrorEventArgs in those wrappers.
namespace Android.Media
{
	/// <summary>Arguments of AudioRecord.RoutingChanged, AudioTrack.RoutingChanged.</summary>
	public class AudioRoutingOnRoutingChangedEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of JetPlayer.Error.</summary>
	public class ErrorEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of MediaPlayer.VideoSizeChanged.</summary>
	public class VideoSizeChangedEventArgs : EventArgs
	{
	}
}
