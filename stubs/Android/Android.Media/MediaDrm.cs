// Stand-in for android.media.MediaDrm of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Media
{
	public class MediaDrm
	{
		public event EventHandler<MediaDrm.EventHasRemoteEventArgs>? EventHas;
		public event EventHandler<MediaDrm.ExpirationUpdateRemoteEventArgs>? ExpirationUpdate;
		public event EventHandler<MediaDrm.KeysChangeRemoteEventArgs>? KeysChange;
		public event EventHandler<MediaDrm.ProvisionRequestRemoteEventArgs>? ProvisionRequest;

		public class EventHasRemoteEventArgs : EventArgs
		{
		}

		public class ExpirationUpdateRemoteEventArgs : EventArgs
		{
		}

		public class KeysChangeRemoteEventArgs : EventArgs
		{
		}

		public class ProvisionRequestRemoteEventArgs : EventArgs
		{
		}
	}
}
