// Stand-in for Java.Lang.Enum and Java.Lang.Class of the phone's platform. An enum constant's name
// and ordinal are the ones the host gave it from the binding's constant fields.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract class Enum : Object
	{
		protected Enum (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		EnumConstant Constant =>
			JavaHost.ResolveNotNull (Handle).Value as EnumConstant
				?? throw new MissingMethodException ("java/lang/Enum", "name (not a constant the host made)");

		public string Name () => Constant.Name;

		public int Ordinal () => Constant.Ordinal;

		public override string ToString () => Name ();
	}

	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed class Class : Object
	{
		internal Class (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>The Java class bound to a managed type (or generated from it).</summary>
		public static Class FromType (Type type) =>
			new (JavaHost.NewRef (JavaHost.GetClass (JavaHost.JavaNameOf (type)).ClassObject), JniHandleOwnership.TransferLocalRef);

		public string Name => ((JavaClass) JavaHost.ResolveNotNull (Handle).Value!).Name.Replace ('/', '.');
	}
}
