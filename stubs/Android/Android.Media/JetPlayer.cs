// Stand-in for android.media.JetPlayer of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Media
{
	public class JetPlayer
	{
		public event EventHandler? Close;
		public event EventHandler<JetPlayer.JetEventEventArgs>? JetEvent;
		public event EventHandler<ErrorEventArgs>? Error;
		public event EventHandler<JetPlayer.NumQueuedEventArgs>? NumQueued;
		public event EventHandler<JetPlayer.PauseEventEventArgs>? PauseEvent;
		public event EventHandler<JetPlayer.QueueEventEventArgs>? QueueEvent;
		public event EventHandler<JetPlayer.SetUserIdEventArgs>? SetUserId;
		public event EventHandler<JetPlayer.UserIdSetEventArgs>? UserIdSet;

		public class JetEventEventArgs : EventArgs
		{
		}

		public class NumQueuedEventArgs : EventArgs
		{
		}

		public class PauseEventEventArgs : EventArgs
		{
		}

		public class QueueEventEventArgs : EventArgs
		{
		}

		public class SetUserIdEventArgs : EventArgs
		{
		}

		public class UserIdSetEventArgs : EventArgs
		{
		}
	}
}
