using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']"
	/// <summary>
	/// The chip service. Apps bind to it with Context.BindService and get the instance through
	/// LocalBinder; every member is a call into the Java service.
	/// </summary>
	[global::Android.Runtime.Register ("com/torvaria/mfc/Felica", DoNotGenerateAcw=true)]
	public class Felica : global::Java.Lang.Object {
		/// <summary>
		/// Every method call below is looked up by name and signature against this Java class, so
		/// the string must stay in step with it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/Felica", typeof (Felica));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java Felica object, for example the one returned by
		/// LocalBinder.Instance. transfer says whether this wrapper owns the reference.
		/// </summary>
		protected Felica (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica.LocalBinder']"
		/// <summary>
		/// The binder handed to OnServiceConnected when the service runs in the app's own process.
		/// </summary>
		[global::Android.Runtime.Register ("com/torvaria/mfc/Felica$LocalBinder", DoNotGenerateAcw=true)]
		public class LocalBinder : global::Android.OS.Binder {
			/// <summary>
			/// The "$" form is the JNI name of the nested Java class, which differs from the dotted
			/// name Java source uses.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/Felica$LocalBinder", typeof (LocalBinder));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected LocalBinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica.LocalBinder']/method[@name='getInstance' and count(parameter)=0]"
			public virtual unsafe global::Com.Torvaria.Mfc.Felica? Instance {
				[Register ("getInstance", "()Lcom/torvaria/mfc/Felica;", "")]
				get {
					const string __id = "getInstance.()Lcom/torvaria/mfc/Felica;";
					// The returned local reference belongs to this call frame until GetObject
					// takes it over below.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands the local reference to the wrapper, so it is not
					// deleted here. A null Java result comes back as null.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Felica> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='isFelicaSupported' and count(parameter)=0]"
		public virtual unsafe bool IsFelicaSupported {
			[Register ("isFelicaSupported", "()Z", "")]
			get {
				const string __id = "isFelicaSupported.()Z";
				// Nothing is cached, so each read asks the Java side again.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='getMfiClient' and count(parameter)=0]"
		public virtual unsafe global::Com.Torvaria.Mfc.Mfi.MfiClient? MfiClient {
			[Register ("getMfiClient", "()Lcom/torvaria/mfc/mfi/MfiClient;", "")]
			get {
				const string __id = "getMfiClient.()Lcom/torvaria/mfc/mfi/MfiClient;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.MfiClient> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='getMFCVersion' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getMFCVersion", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public virtual unsafe string? GetMFCVersion (global::Android.Content.Context? context)
		{
			const string __id = "getMFCVersion.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as a null reference rather than rejected here.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// This keeps the managed wrapper alive until the Java call returns, so the GC
				// cannot collect it after its Handle has been read.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='getMfiClientVersion' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getMfiClientVersion", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public virtual unsafe string? GetMfiClientVersion (global::Android.Content.Context? context)
		{
			const string __id = "getMfiClientVersion.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='activateFelica' and count(parameter)=2 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='com.torvaria.mfc.FelicaEventListener']]"
		[Register ("activateFelica", "([Ljava/lang/String;Lcom/torvaria/mfc/FelicaEventListener;)V", "")]
		public virtual unsafe void ActivateFelica (string[]? permit, global::Com.Torvaria.Mfc._FelicaEventListener? listener)
		{
			const string __id = "activateFelica.([Ljava/lang/String;Lcom/torvaria/mfc/FelicaEventListener;)V";
			// This copies permit into a new Java String[]. Later changes to the managed array are
			// not seen by Java.
			IntPtr native_permit = JNIEnv.NewArray (permit);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_permit);
				__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// A null permit yields no Java array, so a delete is needed only when one was
				// made.
				if (permit != null)
					JNIEnv.DeleteLocalRef (native_permit);
				// Because of the finally block, the array copy is released and both arguments stay
				// alive even when the Java call throws.
				global::System.GC.KeepAlive (permit);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='inactivateFelica' and count(parameter)=0]"
		[Register ("inactivateFelica", "()V", "")]
		public virtual unsafe void InactivateFelica ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("inactivateFelica.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='open' and count(parameter)=0]"
		[Register ("open", "()V", "")]
		public virtual unsafe void Open ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("open.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "")]
		public virtual unsafe void Close ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("close.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='select' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("select", "(I)V", "")]
		public virtual unsafe void Select (int systemCode)
		{
			// systemCode is passed unchanged as a Java int. Any range check happens on the Java
			// side.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (systemCode);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("select.(I)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='select' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("select", "(ILjava/lang/String;)V", "")]
		public virtual unsafe void Select (int systemCode, string? cid)
		{
			// The Java string is a local reference. It is released in finally so that repeated
			// calls do not fill the JNI local reference table.
			IntPtr native_cid = JNIEnv.NewString (cid);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (systemCode);
				__args [1] = new JniArgumentValue (native_cid);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("select.(ILjava/lang/String;)V", this, __args);
			} finally {
				// This runs whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_cid);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='getIDm' and count(parameter)=0]"
		[Register ("getIDm", "()[B", "")]
		public virtual unsafe byte[]? GetIDm ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getIDm.()[B", this, null);
			// GetArray copies the Java byte[] into a new managed array and takes over the returned
			// reference. A null result gives null.
			return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='getICCode' and count(parameter)=0]"
		[Register ("getICCode", "()[B", "")]
		public virtual unsafe byte[]? GetICCode ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getICCode.()[B", this, null);
			// This copies the bytes the same way GetIDm does. Changing the returned array does not
			// change the Java side.
			return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Felica']/method[@name='read' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.BlockList']]"
		[Register ("read", "(Lcom/torvaria/mfc/BlockList;)[Lcom/torvaria/mfc/Data;", "")]
		public virtual unsafe global::Com.Torvaria.Mfc.Data[]? Read (global::Com.Torvaria.Mfc.BlockList? blockList)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((blockList == null) ? IntPtr.Zero : ((global::Java.Lang.Object) blockList).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("read.(Lcom/torvaria/mfc/BlockList;)[Lcom/torvaria/mfc/Data;", this, __args);
				// Each element becomes a managed Data wrapper. A null Java array gives null.
				return (global::Com.Torvaria.Mfc.Data[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Torvaria.Mfc.Data));
			} finally {
				// blockList is kept alive until the call returns, so its handle stays valid while
				// Java uses it.
				global::System.GC.KeepAlive (blockList);
			}
		}
	}
}
