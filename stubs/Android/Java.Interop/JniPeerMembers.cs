// Stand-in for Java.Interop.JniPeerMembers of the phone's Java VM bridge: the per-class member
// table the bindings call through. Every call goes to the host object table (JavaHost).
namespace Java.Interop
{
	/// <summary>A Java class as the bindings see it: its name and a global reference to its class object.</summary>
	public sealed class JniType
	{
		internal JniType (string name)
		{
			Name = name;
		}

		public string Name { get; }
		public JniObjectReference PeerReference => new (JavaHost.GetClass (Name).GlobalRef);
	}

	public class JniPeerMembers
	{
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
			: this (jniPeerTypeName, managedPeerType, managedPeerType.IsInterface)
		{
		}

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType, bool isInterface)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			InstanceFields = new JniInstanceFields (this);
			StaticMethods = new JniStaticMethods (this);
			StaticFields = new JniStaticFields (this);
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniType JniPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniInstanceFields InstanceFields { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniStaticFields StaticFields { get; }

		static JavaInstance Self (IJavaPeerable self) => JavaHost.ResolveNotNull (self.PeerReference.Handle);

		public sealed unsafe class JniInstanceMethods
		{
			readonly JniPeerMembers members;

			internal JniInstanceMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			/// <summary>Makes the Java object for a new peer: of the bound Java class, or for a managed
			/// subclass, of the Java class generated from it.</summary>
			public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			{
				var className = declaringType == members.ManagedPeerType ? members.JniPeerTypeName : JavaHost.JavaNameOf (declaringType);
				// The constructor signature and arguments are ignored in this stub, unlike
				// Java.Interop, which passes them to the bound class's Java constructor when
				// declaringType is the managed peer type.
				return new JniObjectReference (JavaHost.NewRef (new JavaInstance (className)));
			}

			/// <summary>Runs the Java constructor; the host holds no Java constructor bodies, so the new
			/// object starts with Java's default field values.</summary>
			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
				Self (self);
			}

			object? Call (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				JavaHost.Call (Self (self), encodedMember, (long*) parameters);

			public JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				JavaHost.AsReference (Call (encodedMember, self, parameters));
			public void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				Call (encodedMember, self, parameters);
			public int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				JavaHost.AsValue<int> (Call (encodedMember, self, parameters));
			public long InvokeVirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				JavaHost.AsValue<long> (Call (encodedMember, self, parameters));
			public bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				JavaHost.AsValue<bool> (Call (encodedMember, self, parameters));

			public JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				JavaHost.AsReference (Call (encodedMember, self, parameters));
			public void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				Call (encodedMember, self, parameters);
			public int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				JavaHost.AsValue<int> (Call (encodedMember, self, parameters));
			public bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				JavaHost.AsValue<bool> (Call (encodedMember, self, parameters));
		}

		public sealed class JniInstanceFields
		{
			internal JniInstanceFields (JniPeerMembers members)
			{
			}

			public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self) =>
				new (JavaHost.NewRef (JavaHost.GetField (Self (self), encodedMember) as JavaInstance));
			public int GetInt32Value (string encodedMember, IJavaPeerable self) =>
				JavaHost.GetField (Self (self), encodedMember) is int v ? v : 0;
			public bool GetBooleanValue (string encodedMember, IJavaPeerable self) =>
				JavaHost.GetField (Self (self), encodedMember) is bool v && v;

			public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value) =>
				JavaHost.SetField (Self (self), encodedMember, JavaHost.Resolve (value.Handle));
			public void SetValue (string encodedMember, IJavaPeerable self, int value) =>
				JavaHost.SetField (Self (self), encodedMember, value);
			public void SetValue (string encodedMember, IJavaPeerable self, bool value) =>
				JavaHost.SetField (Self (self), encodedMember, value);
		}

		public sealed unsafe class JniStaticMethods
		{
			readonly JniPeerMembers members;

			internal JniStaticMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) =>
				JavaHost.AsReference (JavaHost.CallStatic (members.JniPeerTypeName, encodedMember, (long*) parameters));
		}

		public sealed class JniStaticFields
		{
			readonly JniPeerMembers members;

			internal JniStaticFields (JniPeerMembers members)
			{
				this.members = members;
			}

			public JniObjectReference GetObjectValue (string encodedMember) =>
				new (JavaHost.NewRef (JavaHost.GetStaticField (members.JniPeerTypeName, encodedMember) as JavaInstance));

			public void SetValue (string encodedMember, JniObjectReference value) =>
				JavaHost.SetStaticField (members.JniPeerTypeName, encodedMember, JavaHost.Resolve (value.Handle));
		}
	}
}
