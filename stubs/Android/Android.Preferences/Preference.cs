// Stand-in for android.preference.Preference of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Preferences
{
	public class Preference
	{
		public event EventHandler<Preference.PreferenceChangeEventArgs>? PreferenceChange;
		public event EventHandler<Preference.PreferenceClickEventArgs>? PreferenceClick;

		public class PreferenceChangeEventArgs : EventArgs
		{
		}

		public class PreferenceClickEventArgs : EventArgs
		{
		}
	}
}
