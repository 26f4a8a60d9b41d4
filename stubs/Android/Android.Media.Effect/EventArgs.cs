// Stand-in for the event argument types that the phone's platform (Mono.Android) declares at the
// level of namespace Android.Media.Effect, for the events the Rx wrappers of Android attach to. Declared here, in
// the platform namespace, they take precedence over System.IO.ErrorEventArgs in those wrappers.
namespace Android.Media.Effect
{
	/// <summary>Arguments of Effect.Update.</summary>
	public class EffectUpdateEventArgs : EventArgs
	{
	}
}
