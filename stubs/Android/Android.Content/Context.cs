// Stand-in for android.content.Context, Intent, ComponentName, IServiceConnection and the Bind
// flags of the phone's platform, as far as Com (MFIUtil, the JSON wallet mock) calls them.
// The host runs no Android services: BindService finds none to bind and says so.
using Android.OS;

namespace Android.Content
{
	[System.Flags]
	public enum Bind
	{
		AutoCreate = 1,
	}

	public abstract class Context : Java.Lang.Object
	{
		/// <summary>Binds to the service the intent names. The host has no services, so no
		/// connection is ever made and the call answers false, as the platform does for an
		/// intent that resolves to no service.</summary>
		public virtual bool BindService (Intent service, IServiceConnection conn, Bind flags)
		{
			ArgumentNullException.ThrowIfNull (service);
			ArgumentNullException.ThrowIfNull (conn);
			return false;
		}

		public virtual void UnbindService (IServiceConnection conn)
		{
			ArgumentNullException.ThrowIfNull (conn);
			throw new ArgumentException ("Service not registered: " + conn, nameof (conn));
		}
	}

	public class Intent : Java.Lang.Object
	{
		public Intent ()
		{
		}

		/// <summary>The package context and class name this intent targets, set by SetClass.</summary>
		public ComponentName? Component { get; private set; }

		public Intent SetClass (Context packageContext, Java.Lang.Class cls)
		{
			Component = new ComponentName (packageContext, cls);
			return this;
		}
	}

	public sealed class ComponentName : Java.Lang.Object
	{
		public ComponentName (Context? pkg, Java.Lang.Class cls)
		{
			ClassName = cls.Name;
		}

		public string ClassName { get; }

		public override string ToString () => "ComponentInfo{" + ClassName + "}";
	}

	public interface IServiceConnection : Android.Runtime.IJavaObject
	{
		void OnServiceConnected (ComponentName? name, IBinder? service);

		void OnServiceDisconnected (ComponentName? name);
	}
}
