// Stand-in for android.sax.Element of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Sax
{
	public class Element
	{
		public event EventHandler? EndElement;
		public event EventHandler<EndTextElementEventArgs>? EndTextElement;
		public event EventHandler<StartElementEventArgs>? StartElement;
	}
}
