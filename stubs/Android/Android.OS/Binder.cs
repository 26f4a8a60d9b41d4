// Stand-in for android.os.IInterface, IBinder, Binder, Parcel, IParcelable, IParcelableCreator and
// ParcelableWriteFlags of the phone's platform, as far as Com's binding declares and calls
// them: the AIDL Stub classes derive from Binder and take Parcel arguments, the value classes are
// IParcelable. The host has no binder driver, so these carry no transport of their own.
using Android.Runtime;

namespace Android.OS
{
	public interface IInterface : IJavaObject
	{
		IBinder? AsBinder ();
	}

	public interface IBinder : IJavaObject
	{
	}

	public class Binder : Java.Lang.Object, IBinder
	{
		public Binder ()
		{
		}

		protected Binder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public sealed class Parcel : Java.Lang.Object
	{
		internal Parcel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	[System.Flags]
	public enum ParcelableWriteFlags
	{
		None = 0,
		ReturnValue = 1,
	}

	public interface IParcelable : IJavaObject
	{
		int DescribeContents ();

		void WriteToParcel (Parcel? dest, [GeneratedEnum] ParcelableWriteFlags flags);
	}

	public interface IParcelableCreator : IJavaObject
	{
	}
}
