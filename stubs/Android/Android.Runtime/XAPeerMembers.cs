// Stand-in for Android.Runtime.XAPeerMembers of the phone's platform: the JniPeerMembers flavour the
// generated bindings create.
using Java.Interop;

namespace Android.Runtime
{
	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType)
			: base (jniPeerTypeName, managedPeerType)
		{
		}

		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType, bool isInterface)
			: base (jniPeerTypeName, managedPeerType, isInterface)
		{
		}
	}

	/// <summary>Stand-in for Android.Runtime.JNINativeWrapper: wraps a connector's delegate for calls from Java.
	/// In the host, Java's calls are made in-process, so the delegate is used as it is.</summary>
	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg) => dlg ?? throw new ArgumentNullException (nameof (dlg));
	}

	/// <summary>Stand-in for Android.Runtime.TypeManager: the Java-name-to-managed-type tables of a binding assembly.</summary>
	public static class TypeManager
	{
		/// <summary>Finds "javaName:managedName" in a table of such entries.</summary>
		public static string? LookupTypeMapping (string[] mappings, string javaType)
		{
			var prefix = javaType + ":";
			foreach (var entry in mappings) {
				if (entry.StartsWith (prefix, StringComparison.Ordinal))
					return entry.Substring (prefix.Length);
			}
			return null;
		}

		public static void RegisterPackages (string[] packages, Converter<string, Type?>[] lookups)
		{
			for (int k = 0; k < packages.Length; k++)
				JavaHost.AddPackageLookup (packages [k], lookups [k]);
		}
	}
}
