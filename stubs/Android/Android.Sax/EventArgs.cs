// Stand-in for the event argument types that the phone's platform (Mono.Android) declares at the
// level of namespace Android.Sax, for the events the Rx wrappers of Android attach to. Declared here, in
// the platform namespace, they take precedence over System.IO.ErrorEventArgs in those wrappers.
namespace Android.Sax
{
	/// <summary>Arguments of Element.EndTextElement.</summary>
	public class EndTextElementEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of Element.StartElement.</summary>
	public class StartElementEventArgs : EventArgs
	{
	}
}
