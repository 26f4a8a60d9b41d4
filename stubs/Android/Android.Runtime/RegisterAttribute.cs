// Stand-in for Android.Runtime.RegisterAttribute of the phone's platform (Mono.Android): names the
// Java class, method or field a managed member is bound to. The host Java VM (JavaHost) reads it to map
// Java class names to managed peer types and to find the connector of a Java method's managed side.
namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor |
		AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector)
			: this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string? Signature { get; set; }
		public string? Connector { get; set; }

		/// <summary>True for a binding of a class the Java library implements; false for a managed
		/// class whose Java side is generated from it (its methods run in managed code).</summary>
		public bool DoNotGenerateAcw { get; set; }

		public int ApiSince { get; set; }
	}

	/// <summary>Stand-in for Android.Runtime.GeneratedEnumAttribute: marks a parameter bound from a Java int constant.</summary>
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	/// <summary>Stand-in for Android.Runtime.JniHandleOwnership: what happens to a handle handed to a peer.</summary>
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	/// <summary>Stand-in for Android.Runtime.IJavaObject: a managed object with a Java peer handle.</summary>
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}
}
