// Part of the host stand-in, not of the phone's platform: on the phone, a platform object raises its
// events from the Java listeners the platform registers; in the host there is no Java side, so the
// host raises them itself through this hook.
using System.Reflection;

namespace Android.Runtime
{
	public static class HostEvents
	{
		/// <summary>Raises the event <paramref name="eventName"/> of <paramref name="source"/> with
		/// <paramref name="args"/>, as the platform would when its listener is called.</summary>
		public static void Raise (object source, string eventName, EventArgs args)
		{
			for (var type = source.GetType (); type != null; type = type.BaseType) {
				if (type.GetEvent (eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly) == null)
					continue;
				var handlers = (Delegate?) type.GetField (eventName, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue (source);
				if (handlers == null)
					return;
				foreach (var handler in handlers.GetInvocationList ()) {
					try {
						handler.DynamicInvoke (source, args);
					} catch (TargetInvocationException e) when (e.InnerException != null) {
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
					}
				}
				return;
			}
			throw new ArgumentException ($"{source.GetType ()} has no event {eventName}.", nameof (eventName));
		}
	}
}
