// Stand-in for Android.Runtime.JNIEnv of the phone's platform: the JNI functions the bindings call,
// over the host's in-process object table (Java.Interop.JavaHost). Handles are references into that
// table; a local reference lives until DeleteLocalRef or until a TransferLocalRef hands it over.
using Java.Interop;

namespace Android.Runtime
{
	public static unsafe class JNIEnv
	{
		/// <summary>The JNIEnv* passed to connectors as their first argument.</summary>
		public static IntPtr Handle => JavaHost.EnvHandle;

		// ---- references

		public static IntPtr NewLocalRef (IntPtr jobject) => JavaHost.NewRef (jobject);
		/// <summary>
		/// In this stub a global reference is the same kind of table entry as a local one. In JNI,
		/// by contrast, a local reference is freed when the native frame returns and only a global
		/// reference outlives it.
		/// </summary>
		public static IntPtr NewGlobalRef (IntPtr jobject) => JavaHost.NewRef (jobject);
		public static void DeleteLocalRef (IntPtr jobject) => JavaHost.DeleteRef (jobject);
		public static void DeleteGlobalRef (IntPtr jobject) => JavaHost.DeleteRef (jobject);
		public static bool IsSameObject (IntPtr ref1, IntPtr ref2) => JavaHost.Resolve (ref1) == JavaHost.Resolve (ref2);

		public static IntPtr ToLocalJniHandle (IJavaObject? value) =>
			value == null || value.Handle == IntPtr.Zero ? IntPtr.Zero : JavaHost.NewRef (value.Handle);

		// ---- strings

		public static IntPtr NewString (string? text) =>
			text == null ? IntPtr.Zero : JavaHost.NewRef (new JavaInstance ("java/lang/String", text));

		public static string? GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			var instance = JavaHost.Resolve (value)!;
			var text = instance.Value as string ?? throw new InvalidCastException ($"A {instance.ClassName} is not a java/lang/String.");
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaHost.DeleteRef (value);
			return text;
		}

		// ---- arrays

		public static IntPtr NewArray<T> (T[]? array) =>
			array == null ? IntPtr.Zero : JavaHost.NewRef (JavaHost.NewArray (array, typeof (T)));

		public static Array? GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type? element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var instance = JavaHost.Resolve (array_ptr)!;
			var store = instance.Value as Array ?? throw new InvalidCastException ($"A {instance.ClassName} is not a Java array.");
			element_type ??= store.GetType ().GetElementType ()!.IsPrimitive ? store.GetType ().GetElementType ()! : typeof (Java.Lang.Object);
			var result = Array.CreateInstance (element_type, store.Length);
			JavaHost.CopyFromJava (instance, result);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaHost.DeleteRef (array_ptr);
			return result;
		}

		public static T[]? GetArray<T> (IntPtr array_ptr) => (T[]?) GetArray (array_ptr, JniHandleOwnership.DoNotTransfer, typeof (T));

		public static int GetArrayLength (IntPtr array_ptr) => ((Array) JavaHost.ResolveNotNull (array_ptr).Value!).Length;

		public static void CopyArray<T> (T[]? src, IntPtr dest)
		{
			if (src != null && dest != IntPtr.Zero)
				JavaHost.CopyToJava (src, JavaHost.ResolveNotNull (dest));
		}

		public static void CopyArray<T> (IntPtr src, T[]? dest)
		{
			if (dest != null && src != IntPtr.Zero)
				JavaHost.CopyFromJava (JavaHost.ResolveNotNull (src), dest);
		}

		// ---- classes

		public static IntPtr FindClass (string classname) => JavaHost.NewRef (JavaHost.GetClass (classname.Replace ('.', '/')).ClassObject);

		public static IntPtr GetObjectClass (IntPtr jobject) => JavaHost.NewRef (JavaHost.ClassOf (JavaHost.ResolveNotNull (jobject)).ClassObject);

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			var instance = JavaHost.Resolve (obj);
			return instance != null && JavaHost.IsInstanceOf (instance, ClassName (clazz));
		}

		public static string GetClassNameFromInstance (IntPtr jobject) => JavaHost.ResolveNotNull (jobject).ClassName.Replace ('/', '.');

		static string ClassName (IntPtr clazz) =>
			(JavaHost.ResolveNotNull (clazz).Value as JavaClass ?? throw new ArgumentException ("Not a Java class reference.", nameof (clazz))).Name;

		// ---- methods

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => JavaHost.GetMethodId (ClassName (kls), name, signature);

		static object? Call (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			var (_, name, signature) = JavaHost.MethodOf (jmethod);
			return JavaHost.Call (JavaHost.ResolveNotNull (jobject), name, signature, (long*) parms);
		}

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => CallObjectMethod (jobject, jmethod, (JValue*) null);
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => JavaHost.AsReference (Call (jobject, jmethod, parms)).Handle;
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			fixed (JValue* p = parms)
				return CallObjectMethod (jobject, jmethod, p);
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => Call (jobject, jmethod, null);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Call (jobject, jmethod, parms);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			fixed (JValue* p = parms)
				Call (jobject, jmethod, p);
		}

		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => JavaHost.AsValue<int> (Call (jobject, jmethod, parms));
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => JavaHost.AsValue<bool> (Call (jobject, jmethod, parms));
	}
}
