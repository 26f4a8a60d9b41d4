// Stand-in for android.inputmethodservice.KeyboardView of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.InputMethodServices
{
	public class KeyboardView : Android.Views.View
	{
		public event EventHandler<KeyboardView.KeyEventArgs>? Key;
		public event EventHandler<KeyboardView.PressEventArgs>? Press;
		public event EventHandler<KeyboardView.ReleaseEventArgs>? Release;
		public event EventHandler? SwipeDownEvent;
		public event EventHandler? SwipeLeftEvent;
		public event EventHandler? SwipeRightEvent;
		public event EventHandler? SwipeUpEvent;
		public event EventHandler<KeyboardView.TextEventArgs>? Text;

		public class KeyEventArgs : EventArgs
		{
		}

		public class PressEventArgs : EventArgs
		{
		}

		public class ReleaseEventArgs : EventArgs
		{
		}

		public class TextEventArgs : EventArgs
		{
		}
	}
}
