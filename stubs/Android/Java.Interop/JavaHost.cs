// Stand-in for the phone's Java VM, as far as the binding code reaches it through JNI: a plain
// in-process object table. Each Java object is a JavaInstance (its Java class name, a value for
// strings, arrays, lists and maps, its fields, and the managed peer bound to it); handles are
// local or global references into that table. A Java method call dispatches to managed code when
// the peer's own class implements it in managed code (a class whose Java side would be generated
// from it, or an override below the bound Java class); that is the path Java takes when it calls
// into managed code. The Java libraries themselves are not here: calling a method whose body lives
// only in Java throws MissingMethodException, reading a static field that no one set throws
// MissingFieldException. Java enums get their constants, valueOf and values from the binding's
// own constant fields.
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace Java.Interop
{
	/// <summary>A Java object in the host table.</summary>
	internal sealed class JavaInstance
	{
		public JavaInstance (string className, object? value = null)
		{
			ClassName = className;
			Value = value;
		}

		public string ClassName { get; }
		/// <summary>string for java/lang/String, Array for arrays, List for java/util lists, JavaMap for
		/// maps, JavaClass for class objects, EnumConstant for enum constants, a boxed primitive for boxes.</summary>
		public object? Value { get; set; }
		public Java.Lang.Object? Peer { get; set; }
		public Dictionary<string, object?> Fields { get; } = new ();
	}

	internal sealed record EnumConstant (string Name, int Ordinal);

	/// <summary>Entries of a java/util map; keys compare as Java's equals does for strings and boxes.</summary>
	internal sealed class JavaMap : List<KeyValuePair<object?, object?>>
	{
	}

	internal sealed class JavaClass
	{
		public JavaClass (string name)
		{
			Name = name;
			ClassObject = new JavaInstance ("java/lang/Class", this);
		}

		public string Name { get; }
		public JavaInstance ClassObject { get; }
		public IntPtr GlobalRef { get; set; }
		public Dictionary<string, object?> StaticFields { get; } = new ();
	}

	internal static unsafe class JavaHost
	{
		static readonly object gate = new ();
		static readonly Dictionary<IntPtr, JavaInstance> refs = new ();
		static readonly Dictionary<string, JavaClass> classes = new ();
		static readonly List<(string Class, string Name, string Signature)> methodIds = new ();
		static long nextHandle = 0x100;

		internal static readonly IntPtr EnvHandle = (IntPtr) 0x10;

		// ---- references

		public static IntPtr NewRef (JavaInstance? target)
		{
			if (target == null)
				return IntPtr.Zero;
			// Local and global references are the same here: each handle stays valid until
			// DeleteRef. A real VM frees local references when the native call returns.
			lock (gate) {
				var h = (IntPtr) (nextHandle += 8);
				refs [h] = target;
				return h;
			}
		}

		public static IntPtr NewRef (IntPtr handle) => NewRef (Resolve (handle));

		public static void DeleteRef (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (gate)
				refs.Remove (handle);
		}

		public static JavaInstance? Resolve (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (gate) {
				if (refs.TryGetValue (handle, out var target))
					return target;
			}
			throw new ArgumentException ($"JNI reference 0x{handle:x} is not valid (deleted or never made).", nameof (handle));
		}

		public static JavaInstance ResolveNotNull (IntPtr handle) =>
			Resolve (handle) ?? throw new NullReferenceException ("JNI call on a null Java reference.");

		// ---- classes and types

		public static JavaClass GetClass (string name)
		{
			lock (gate) {
				// Any class name gets a class here. FindClass in a real VM fails with
				// NoClassDefFoundError for a class that does not exist.
				if (!classes.TryGetValue (name, out var cls)) {
					cls = new JavaClass (name);
					classes [name] = cls;
					var h = (IntPtr) (nextHandle += 8);
					refs [h] = cls.ClassObject;
					cls.GlobalRef = h;
				}
				return cls;
			}
		}

		public static JavaClass ClassOf (JavaInstance instance) => GetClass (instance.ClassName);

		static readonly ConcurrentDictionary<string, Type> typesByJavaName = new ();
		static readonly HashSet<Assembly> scanned = new ();
		static readonly List<(string Package, Converter<string, Type?> Lookup)> packageLookups = new ();

		public static void AddPackageLookup (string package, Converter<string, Type?> lookup)
		{
			lock (gate)
				packageLookups.Add ((package, lookup));
		}

		/// <summary>The Java class name a managed type is bound to, or for a managed class, the name of
		/// the Java class generated from it.</summary>
		public static string JavaNameOf (Type type)
		{
			var reg = type.GetCustomAttribute<RegisterAttribute> (false);
			if (reg != null && reg.Name.Length > 0)
				return reg.Name;
			var name = "host/" + (type.FullName ?? type.Name).Replace ('.', '/').Replace ('+', '_');
			typesByJavaName.TryAdd (name, type);
			return name;
		}

		/// <summary>True when the type's Java side is generated from managed code, so its methods run managed.</summary>
		public static bool IsManagedImplementation (Type type)
		{
			var reg = type.GetCustomAttribute<RegisterAttribute> (false);
			return reg == null || !reg.DoNotGenerateAcw;
		}

		public static Type? ManagedTypeOf (string javaName)
		{
			if (typesByJavaName.TryGetValue (javaName, out var t))
				return t;
			int slash = javaName.LastIndexOf ('/');
			string package = slash < 0 ? "" : javaName.Substring (0, slash);
			(string, Converter<string, Type?>)[] lookups;
			lock (gate)
				lookups = packageLookups.ToArray ();
			foreach (var (p, lookup) in lookups) {
				if (p == package && lookup (javaName) is Type found)
					return typesByJavaName.GetOrAdd (javaName, found);
			}
			ScanAssemblies ();
			return typesByJavaName.TryGetValue (javaName, out t) ? t : null;
		}

		static void ScanAssemblies ()
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies ()) {
				lock (gate) {
					if (!scanned.Add (asm))
						continue;
				}
				if (asm.IsDynamic)
					continue;
				Type?[] types;
				try {
					types = asm.GetTypes ();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types;
				}
				foreach (var type in types) {
					if (type == null)
						continue;
					var reg = type.GetCustomAttribute<RegisterAttribute> (false);
					if (reg == null || reg.Name.Length == 0)
						continue;
					// An interface's invoker registers the same Java name; the interface is the one to map.
					if (typesByJavaName.TryGetValue (reg.Name, out var existing) && !IsInvoker (existing))
						continue;
					typesByJavaName [reg.Name] = type;
				}
			}
		}

		static bool IsInvoker (Type t) => !t.IsInterface && t.Name.EndsWith ("Invoker", StringComparison.Ordinal);

		/// <summary>The concrete type that wraps a Java object seen as an abstract class or interface.</summary>
		static Type ConcreteType (Type t)
		{
			if (!t.IsInterface && !t.IsAbstract)
				return t;
			var name = (t.FullName ?? t.Name) + "Invoker";
			var invoker = t.Assembly.GetType (name);
			if (invoker == null && t.DeclaringType != null)
				invoker = t.Assembly.GetType (t.DeclaringType.FullName + "+" + t.Name + "Invoker");
			return invoker ?? throw new InvalidCastException ($"No invoker type {name} to wrap a Java object as {t}.");
		}

		public static bool IsInstanceOf (JavaInstance instance, string javaClassName)
		{
			if (instance.ClassName == javaClassName || javaClassName == "java/lang/Object")
				return true;
			var target = ManagedTypeOf (javaClassName);
			if (target == null)
				return false;
			if (instance.Peer != null && target.IsInstanceOfType (instance.Peer))
				return true;
			var own = ManagedTypeOf (instance.ClassName);
			return own != null && target.IsAssignableFrom (own);
		}

		// ---- peers and values

		public static void Bind (JavaInstance instance, Java.Lang.Object peer)
		{
			lock (gate)
				instance.Peer ??= peer;
		}

		public static void Unbind (JavaInstance instance, Java.Lang.Object peer)
		{
			lock (gate) {
				if (instance.Peer == peer)
					instance.Peer = null;
			}
		}

		public static object? GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			var result = FromJava (Resolve (handle), type);
			if (transfer == JniHandleOwnership.TransferLocalRef || transfer == JniHandleOwnership.TransferGlobalRef)
				DeleteRef (handle);
			return result;
		}

		/// <summary>A wrapper of type <paramref name="type"/> for the Java object, as JavaCast makes it.</summary>
		public static object? CastPeer (IntPtr handle, Type type)
		{
			var instance = Resolve (handle);
			if (instance == null)
				return null;
			if (instance.Peer != null && type.IsInstanceOfType (instance.Peer))
				return instance.Peer;
			if (!IsInstanceOf (instance, JavaNameOf (type)))
				throw new InvalidCastException ($"Unable to convert instance of type '{instance.ClassName}' to type '{JavaNameOf (type)}'.");
			return CreatePeer (instance, ConcreteType (type));
		}

		static object CreatePeer (JavaInstance instance, Type concrete)
		{
			var ctor = concrete.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
					new [] { typeof (IntPtr), typeof (JniHandleOwnership) }, null)
				?? throw new MissingMethodException (concrete.FullName, ".ctor(IntPtr, JniHandleOwnership)");
			var local = NewRef (instance);
			try {
				return ctor.Invoke (new object [] { local, JniHandleOwnership.TransferLocalRef });
			} catch (TargetInvocationException e) when (e.InnerException != null) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		static object PeerOf (JavaInstance instance, Type type)
		{
			var peer = instance.Peer;
			if (peer != null && type.IsInstanceOfType (peer))
				return peer;
			var own = ManagedTypeOf (instance.ClassName);
			Type concrete;
			if (own != null && type.IsAssignableFrom (own))
				concrete = ConcreteType (own);
			else if (type == typeof (object))
				concrete = typeof (Java.Lang.Object);
			else
				concrete = ConcreteType (type);
			return CreatePeer (instance, concrete);
		}

		/// <summary>A host value (JavaInstance or boxed primitive) as a managed value of <paramref name="type"/>.</summary>
		public static object? FromJava (object? value, Type type)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance (type) : null;
			if (value is not JavaInstance instance)
				return type == typeof (object) ? value : Convert.ChangeType (value, Nullable.GetUnderlyingType (type) ?? type);
			if (instance.Value is string s && (type == typeof (string) || type == typeof (object)))
				return s;
			if (instance.Value is Array array && type.IsArray) {
				var elementType = type.GetElementType ()!;
				var result = Array.CreateInstance (elementType, array.Length);
				for (int k = 0; k < array.Length; k++)
					result.SetValue (FromJava (array.GetValue (k), elementType), k);
				return result;
			}
			if (instance.Value != null && instance.Value.GetType ().IsPrimitive && (type.IsPrimitive || Nullable.GetUnderlyingType (type) != null))
				return Convert.ChangeType (instance.Value, Nullable.GetUnderlyingType (type) ?? type);
			return PeerOf (instance, type);
		}

		/// <summary>A managed value as a Java reference (primitives are boxed, as Java boxes them in collections).</summary>
		public static JavaInstance? ToJava (object? value)
		{
			switch (value) {
			case null:
				return null;
			case JavaInstance instance:
				return instance;
			case string s:
				return new JavaInstance ("java/lang/String", s);
			case IJavaObject peer:
				return peer.Handle == IntPtr.Zero ? null : Resolve (peer.Handle);
			case Array array:
				return NewArray (array, array.GetType ().GetElementType ()!);
			case IDictionary dictionary: {
				var map = new JavaMap ();
				foreach (DictionaryEntry e in dictionary)
					map.Add (new (ToJava (e.Key), ToJava (e.Value)));
				return new JavaInstance ("java/util/HashMap", map);
			}
			case IEnumerable items: {
				var list = new List<object?> ();
				foreach (var item in items)
					list.Add (ToJava (item));
				return new JavaInstance ("java/util/ArrayList", list);
			}
			default:
				if (value.GetType ().IsPrimitive)
					return new JavaInstance (BoxClass (value.GetType ()), value);
				throw new ArgumentException ($"A {value.GetType ()} has no Java form in the host stand-in.");
			}
		}

		static string BoxClass (Type t) =>
			t == typeof (int) ? "java/lang/Integer" : t == typeof (long) ? "java/lang/Long" : t == typeof (bool) ? "java/lang/Boolean" :
			t == typeof (double) ? "java/lang/Double" : t == typeof (float) ? "java/lang/Float" : t == typeof (short) ? "java/lang/Short" :
			t == typeof (char) ? "java/lang/Character" : "java/lang/Byte";

		public static bool JavaEquals (object? a, object? b)
		{
			if (ReferenceEquals (a, b))
				return true;
			if (a is JavaInstance x && b is JavaInstance y)
				return x.Value is string or ValueType && Equals (x.Value, y.Value);
			return Equals (a, b);
		}

		public static string JniTypeOf (Type t)
		{
			if (t == typeof (byte) || t == typeof (sbyte)) return "B";
			if (t == typeof (bool)) return "Z";
			if (t == typeof (char)) return "C";
			if (t == typeof (short)) return "S";
			if (t == typeof (int)) return "I";
			if (t == typeof (long)) return "J";
			if (t == typeof (float)) return "F";
			if (t == typeof (double)) return "D";
			if (t == typeof (string)) return "Ljava/lang/String;";
			if (t.IsArray) return "[" + JniTypeOf (t.GetElementType ()!);
			return "L" + JavaNameOf (t) + ";";
		}

		/// <summary>A Java array holding the elements of <paramref name="array"/>: primitives as they are,
		/// references as Java objects.</summary>
		public static JavaInstance NewArray (Array array, Type elementType)
		{
			Array store;
			if (elementType.IsPrimitive) {
				store = (Array) array.Clone ();
			} else {
				var refsArray = new object? [array.Length];
				for (int k = 0; k < array.Length; k++)
					refsArray [k] = ToJava (array.GetValue (k));
				store = refsArray;
			}
			return new JavaInstance ("[" + JniTypeOf (elementType), store);
		}

		public static void CopyToJava (Array source, JavaInstance target)
		{
			var store = (Array) target.Value!;
			for (int k = 0; k < Math.Min (source.Length, store.Length); k++) {
				var v = source.GetValue (k);
				store.SetValue (store.GetType ().GetElementType ()!.IsPrimitive ? v : ToJava (v), k);
			}
		}

		public static void CopyFromJava (JavaInstance source, Array target)
		{
			var store = (Array) source.Value!;
			var elementType = target.GetType ().GetElementType ()!;
			for (int k = 0; k < Math.Min (store.Length, target.Length); k++)
				target.SetValue (FromJava (store.GetValue (k), elementType), k);
		}

		// ---- fields

		/// <summary>Reads a static field; for a Java enum, its constants come from the binding's constant properties.</summary>
		public static object? GetStaticField (string className, string encodedMember)
		{
			var cls = GetClass (className);
			lock (gate) {
				if (cls.StaticFields.TryGetValue (encodedMember, out var value))
					return value;
			}
			var dot = encodedMember.IndexOf ('.');
			var name = encodedMember.Substring (0, dot);
			var constant = EnumConstants (className).FirstOrDefault (c => c.Value is EnumConstant e && e.Name == name);
			if (constant != null && encodedMember.Substring (dot + 1) == "L" + className + ";")
				return constant;
			throw new MissingFieldException (className, encodedMember);
		}

		public static void SetStaticField (string className, string encodedMember, object? value)
		{
			var cls = GetClass (className);
			lock (gate)
				cls.StaticFields [encodedMember] = value;
		}

		public static object? GetField (JavaInstance self, string encodedMember)
		{
			// A field that was never set reads as null, whatever its name. A real VM gives the
			// type's default for an existing field and NoSuchFieldError for a name that does not
			// exist.
			lock (gate)
				return self.Fields.TryGetValue (encodedMember, out var v) ? v : null;
		}

		public static void SetField (JavaInstance self, string encodedMember, object? value)
		{
			lock (gate)
				self.Fields [encodedMember] = value;
		}

		static readonly ConcurrentDictionary<string, JavaInstance []> enumConstants = new ();

		/// <summary>The constants of a Java enum class, made once, in the order the binding declares them.</summary>
		public static JavaInstance [] EnumConstants (string className)
		{
			return enumConstants.GetOrAdd (className, name => {
				var type = ManagedTypeOf (name);
				if (type == null || !typeof (Java.Lang.Enum).IsAssignableFrom (type))
					return Array.Empty<JavaInstance> ();
				return type.GetProperties (BindingFlags.Static | BindingFlags.Public)
					.Where (p => p.PropertyType == type && p.GetCustomAttribute<RegisterAttribute> () != null)
					.OrderBy (p => p.MetadataToken)
					.Select ((p, ordinal) => new JavaInstance (name, new EnumConstant (p.GetCustomAttribute<RegisterAttribute> ()!.Name, ordinal)))
					.ToArray ();
			});
		}

		// ---- methods

		public static IntPtr GetMethodId (string className, string name, string signature)
		{
			// Any class, name and signature gets an id, so an unknown method fails only when it is
			// called. GetMethodID in a real VM throws NoSuchMethodError at lookup.
			lock (gate) {
				int k = methodIds.IndexOf ((className, name, signature));
				if (k < 0) {
					methodIds.Add ((className, name, signature));
					k = methodIds.Count - 1;
				}
				return (IntPtr) (k + 1);
			}
		}

		public static (string Class, string Name, string Signature) MethodOf (IntPtr methodId)
		{
			lock (gate)
				return methodIds [(int) methodId - 1];
		}

		/// <summary>Calls a static Java method; only the methods every Java enum has (valueOf, values) are here.</summary>
		public static object? CallStatic (string className, string encodedMember, long* args)
		{
			var constants = EnumConstants (className);
			if (constants.Length > 0) {
				if (encodedMember == $"values.()[L{className};")
					return new JavaInstance ($"[L{className};", constants.Cast<object?> ().ToArray ());
				if (encodedMember == $"valueOf.(Ljava/lang/String;)L{className};") {
					var name = ResolveNotNull ((IntPtr) args [0]).Value as string;
					// Java's valueOf throws IllegalArgumentException for an unknown name. This
					// stub throws a managed ArgumentException instead, so code catching the Java
					// exception type does not see it.
					return constants.FirstOrDefault (c => ((EnumConstant) c.Value!).Name == name)
						?? throw new ArgumentException ($"No enum constant {className.Replace ('/', '.')}.{name}");
				}
			}
			throw new MissingMethodException (className, encodedMember + " (the Java side of this class is not in the host stand-in)");
		}

		/// <summary>
		/// Calls a Java instance method. When the object's managed peer implements the method in managed
		/// code, Java reaches it through the method's registered connector, with the arguments as raw
		/// jvalues; the result is the connector's return value (a local reference for objects).
		/// </summary>
		public static object? Call (JavaInstance self, string name, string signature, long* args)
		{
			var peer = self.Peer;
			if (peer != null) {
				var connector = ManagedConnector (peer.GetType (), name, signature);
				if (connector != null)
					return InvokeConnector (connector, self, args);
			}
			throw new MissingMethodException (self.ClassName, name + signature + " (the Java side of this class is not in the host stand-in)");
		}

		public static object? Call (JavaInstance self, string encodedMember, long* args)
		{
			int dot = encodedMember.IndexOf ('.');
			return Call (self, encodedMember.Substring (0, dot), encodedMember.Substring (dot + 1), args);
		}

		static readonly ConcurrentDictionary<(Type, string), Delegate?> connectors = new ();

		static Delegate? ManagedConnector (Type runtimeType, string name, string signature) =>
			connectors.GetOrAdd ((runtimeType, name + signature), key => FindConnector (key.Item1, name, signature));

		static Delegate? FindConnector (Type runtimeType, string name, string signature)
		{
			var (method, reg) = FindRegistered (runtimeType, name, signature);
			if (method == null || reg == null)
				return null;
			MethodInfo impl;
			if (method.DeclaringType!.IsInterface) {
				var map = runtimeType.GetInterfaceMap (method.DeclaringType);
				impl = map.TargetMethods [Array.IndexOf (map.InterfaceMethods, method)];
			} else {
				impl = MostDerived (runtimeType, method);
			}
			if (!IsManagedImplementation (impl.DeclaringType!) || string.IsNullOrEmpty (reg.Connector))
				return null;
			var parts = reg.Connector!.Split (':', 2);
			var holder = parts.Length == 2 ? FindType (parts [1]) : method.DeclaringType;
			for (var t = holder; t != null; t = t.BaseType) {
				var getter = t.GetMethod (parts [0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				if (getter != null)
					return (Delegate?) getter.Invoke (null, null);
			}
			throw new MissingMethodException (holder?.FullName, parts [0]);
		}

		static Type? FindType (string assemblyQualifiedName)
		{
			var t = Type.GetType (assemblyQualifiedName, false);
			if (t != null)
				return t;
			var fullName = assemblyQualifiedName.Split (',') [0].Trim ();
			return AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (fullName)).FirstOrDefault (x => x != null);
		}

		static (MethodInfo?, RegisterAttribute?) FindRegistered (Type runtimeType, string name, string signature)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			IEnumerable<Type> Chain ()
			{
				for (var t = runtimeType; t != null; t = t.BaseType)
					yield return t;
				foreach (var i in runtimeType.GetInterfaces ())
					yield return i;
			}
			foreach (var t in Chain ()) {
				foreach (var m in t.GetMethods (all)) {
					var reg = m.GetCustomAttribute<RegisterAttribute> (false);
					if (reg != null && reg.Name == name && reg.Signature == signature)
						return (m, reg);
				}
				foreach (var p in t.GetProperties (all)) {
					var reg = p.GetCustomAttribute<RegisterAttribute> (false);
					if (reg == null || reg.Name != name || reg.Signature != signature)
						continue;
					var accessor = signature.EndsWith (")V", StringComparison.Ordinal) ? p.GetSetMethod (true) : p.GetGetMethod (true);
					if (accessor != null)
						return (accessor, reg);
				}
			}
			return (null, null);
		}

		static MethodInfo MostDerived (Type runtimeType, MethodInfo method)
		{
			var baseDefinition = method.GetBaseDefinition ();
			for (var t = runtimeType; t != null && t != method.DeclaringType; t = t.BaseType) {
				foreach (var m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var b = m.GetBaseDefinition ();
					if (b.MethodHandle == baseDefinition.MethodHandle && b.DeclaringType == baseDefinition.DeclaringType)
						return m;
				}
			}
			return method;
		}

		static object? InvokeConnector (Delegate connector, JavaInstance self, long* args)
		{
			var invoke = connector.GetType ().GetMethod ("Invoke")!;
			var parameters = invoke.GetParameters ();
			var values = new object? [parameters.Length];
			var self_ref = NewRef (self);
			values [0] = EnvHandle;
			values [1] = self_ref;
			for (int k = 2; k < parameters.Length; k++)
				values [k] = FromRaw (args [k - 2], parameters [k].ParameterType);
			try {
				return connector.DynamicInvoke (values);
			} catch (TargetInvocationException e) when (e.InnerException != null) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			} finally {
				DeleteRef (self_ref);
			}
		}

		static object FromRaw (long raw, Type t)
		{
			if (t == typeof (IntPtr)) return (IntPtr) raw;
			if (t == typeof (int)) return (int) raw;
			if (t == typeof (bool)) return (raw & 0xff) != 0;
			if (t == typeof (long)) return raw;
			if (t == typeof (short)) return (short) raw;
			if (t == typeof (sbyte)) return (sbyte) raw;
			if (t == typeof (byte)) return (byte) raw;
			if (t == typeof (char)) return (char) (ushort) raw;
			if (t == typeof (float)) return BitConverter.Int32BitsToSingle ((int) raw);
			if (t == typeof (double)) return BitConverter.Int64BitsToDouble (raw);
			throw new NotSupportedException ($"A JNI argument of type {t}.");
		}

		// ---- results

		public static JniObjectReference AsReference (object? result) => result switch {
			null => default,
			IntPtr h => new JniObjectReference (h),
			JavaInstance instance => new JniObjectReference (NewRef (instance)),
			_ => throw new InvalidCastException ($"A Java call returned {result.GetType ()}, not an object reference."),
		};

		public static T AsValue<T> (object? result) where T : struct =>
			result is T value ? value : (T) Convert.ChangeType (result ?? default (T), typeof (T));
	}
}
