// Stand-in for Java.Lang.Object of the phone's platform (Mono.Android): the managed peer of a Java
// object. Its handle is a global reference into the host object table (Java.Interop.JavaHost); a
// managed subclass creates its own Java object when constructed with no handle.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public class Object : IJavaObject, IJavaPeerable, IDisposable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;

		public unsafe Object ()
		{
			if (Handle != IntPtr.Zero)
				return;
			var r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		public JniObjectReference PeerReference => new (handle);

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => _members.ManagedPeerType;

		/// <summary>Binds this peer to the Java object: keeps its own global reference, and takes over
		/// (deletes) a local reference when told to.</summary>
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero) {
				handle = IntPtr.Zero;
				return;
			}
			var instance = JavaHost.Resolve (value)!;
			if (transfer == JniHandleOwnership.TransferGlobalRef) {
				handle = value;
			} else {
				handle = JavaHost.NewRef (instance);
				if (transfer == JniHandleOwnership.TransferLocalRef)
					JavaHost.DeleteRef (value);
			}
			JavaHost.Bind (instance, this);
		}

		public static T? GetObject<T> (IntPtr handle, JniHandleOwnership transfer)
			where T : class
		{
			return (T?) JavaHost.GetObject (handle, transfer, typeof (T));
		}

		public static T? GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
			where T : class
		{
			return GetObject<T> (handle, transfer);
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (handle == IntPtr.Zero)
				return;
			var instance = JavaHost.Resolve (handle);
			if (instance != null)
				JavaHost.Unbind (instance, this);
			JavaHost.DeleteRef (handle);
			handle = IntPtr.Zero;
		}
	}
}
