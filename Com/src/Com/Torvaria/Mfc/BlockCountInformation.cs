/*
 * Exposes the Java class com/torvaria/mfc/BlockCountInformation to C# as a managed peer that
 * carries two block counts and can move through an Android Parcel. The counts are read and written
 * through Java getter and setter methods, except for EmptyBlocks, which touches the Java field
 * emptyBlocks directly. As in the other bindings, the static _members table resolves every Java
 * member by "name.signature", and the cached handler delegates with their n_ methods route calls
 * from Java into managed overrides.
 */
#pragma warning disable 1591
#nullable restore
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='BlockCountInformation']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/BlockCountInformation", DoNotGenerateAcw=true)]
	public class BlockCountInformation : global::Java.Lang.Object, global::Android.OS.IParcelable {
		/// <summary>
		/// The static CREATOR field is read anew on each access. Ownership of the local reference
		/// passes to the wrapper returned by GetObject.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		[global::System.Obsolete ("deprecated")]
		public static global::Android.OS.IParcelableCreator? Creator {
			get {
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads and writes the Java int field emptyBlocks directly, without calling any Java
		/// method, so an override of getFreeBlocks or setFreeBlocks is not involved.
		/// </summary>
		[global::Android.Runtime.Register ("emptyBlocks")]
		protected int EmptyBlocks {
			get { return _members.InstanceFields.GetInt32Value ("emptyBlocks.I", this); }
			set { _members.InstanceFields.SetValue ("emptyBlocks.I", this, value); }
		}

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
		/// Wraps an existing Java object without running a Java constructor. The transfer argument
		/// decides who owns javaReference.
		/// </summary>
		protected BlockCountInformation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='BlockCountInformation']/constructor[@name='BlockCountInformation' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register (".ctor", "(II)V", "")]
		public unsafe BlockCountInformation (int assignedBlocks, int emptyBlocks) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once if a Java object already backs this peer, such as one created from
			// the Java side for a managed subclass.
			if (Handle != IntPtr.Zero)
				return;

			// Slot order follows the "(II)V" constructor: assignedBlocks first, then emptyBlocks.
			// For example, new BlockCountInformation(3, 5) sends 3 then 5.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (assignedBlocks);
			__args [1] = new JniArgumentValue (emptyBlocks);
			// GetType() lets a subclass get its own Java class. The handle is set before
			// FinishCreateInstance, which receives this, runs the Java constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(II)V", this, __args);
		}

		/// <summary>
		/// Lazily cached delegate for Java's getAssignedBlocks. It is named in the getter's
		/// Register attribute so a managed override can be bound.
		/// </summary>
		static Delegate? cb_getAssignedBlocks;
#pragma warning disable 0169
		static Delegate GetGetAssignedBlocksHandler ()
		{
			if (cb_getAssignedBlocks == null)
				cb_getAssignedBlocks = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I)n_GetAssignedBlocks);
			return cb_getAssignedBlocks;
		}

		/// <summary>
		/// native__this is borrowed, hence DoNotTransfer. The call goes through the virtual
		/// property, so an override runs.
		/// </summary>
		static int n_GetAssignedBlocks (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.BlockCountInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockCountInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.AssignedBlocks;
		}
#pragma warning restore 0169

		static Delegate? cb_setAssignedBlocks_I;
#pragma warning disable 0169
		static Delegate GetSetAssignedBlocks_IHandler ()
		{
			if (cb_setAssignedBlocks_I == null)
				cb_setAssignedBlocks_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V)n_SetAssignedBlocks_I);
			return cb_setAssignedBlocks_I;
		}

		static void n_SetAssignedBlocks_I (IntPtr jnienv, IntPtr native__this, int assignedBlocks)
		{
			global::Com.Torvaria.Mfc.BlockCountInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockCountInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AssignedBlocks = assignedBlocks;
		}
#pragma warning restore 0169

		/// <summary>
		/// No managed copy is kept: both accessors go to the Java methods, and setting passes any
		/// int unchecked.
		/// </summary>
		public virtual unsafe int AssignedBlocks {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='BlockCountInformation']/method[@name='getAssignedBlocks' and count(parameter)=0]"
			[Register ("getAssignedBlocks", "()I", "GetGetAssignedBlocksHandler")]
			get {
				const string __id = "getAssignedBlocks.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='BlockCountInformation']/method[@name='setAssignedBlocks' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setAssignedBlocks", "(I)V", "GetSetAssignedBlocks_IHandler")]
			set {
				const string __id = "setAssignedBlocks.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Callback setup for getFreeBlocks, following the same lazily cached pattern as
		/// AssignedBlocks.
		/// </summary>
		static Delegate? cb_getFreeBlocks;
#pragma warning disable 0169
		static Delegate GetGetFreeBlocksHandler ()
		{
			if (cb_getFreeBlocks == null)
				cb_getFreeBlocks = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I)n_GetFreeBlocks);
			return cb_getFreeBlocks;
		}

		static int n_GetFreeBlocks (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.BlockCountInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockCountInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.FreeBlocks;
		}
#pragma warning restore 0169

		static Delegate? cb_setFreeBlocks_I;
#pragma warning disable 0169
		static Delegate GetSetFreeBlocks_IHandler ()
		{
			if (cb_setFreeBlocks_I == null)
				cb_setFreeBlocks_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V)n_SetFreeBlocks_I);
			return cb_setFreeBlocks_I;
		}

		/// <summary>
		/// The Java argument is named emptyBlocks here, but it is passed to the FreeBlocks setter,
		/// which calls setFreeBlocks rather than writing the field directly.
		/// </summary>
		static void n_SetFreeBlocks_I (IntPtr jnienv, IntPtr native__this, int emptyBlocks)
		{
			global::Com.Torvaria.Mfc.BlockCountInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockCountInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.FreeBlocks = emptyBlocks;
		}
#pragma warning restore 0169

		/// <summary>
		/// Goes through getFreeBlocks and setFreeBlocks, unlike EmptyBlocks, which accesses the
		/// emptyBlocks field directly.
		/// </summary>
		public virtual unsafe int FreeBlocks {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='BlockCountInformation']/method[@name='getFreeBlocks' and count(parameter)=0]"
			[Register ("getFreeBlocks", "()I", "GetGetFreeBlocksHandler")]
			get {
				const string __id = "getFreeBlocks.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='BlockCountInformation']/method[@name='setFreeBlocks' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setFreeBlocks", "(I)V", "GetSetFreeBlocks_IHandler")]
			set {
				const string __id = "setFreeBlocks.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

#pragma warning disable 0618
		/// <summary>
		/// Warning 0618 is silenced because this callback refers to the Obsolete DescribeContents.
		/// </summary>
		[global::System.Obsolete]
		static Delegate? cb_describeContents;
#pragma warning disable 0169
		[global::System.Obsolete]
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I)n_DescribeContents);
			return cb_describeContents;
		}

		[global::System.Obsolete]
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.BlockCountInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockCountInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}
#pragma warning restore 0169
#pragma warning restore 0618

		[global::System.Obsolete ("deprecated")]
		// Metadata.xml XPath method reference: path="/api/package[@name='android.os']/class[@name='Parcelable']/method[@name='describeContents' and count(parameter)=0]"
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			// Returns Java describeContents's int unchanged.
			const string __id = "describeContents.()I";
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Callback path for readFromParcel, so a managed subclass can override ReadFromParcel and
		/// be called from Java.
		/// </summary>
		static Delegate? cb_readFromParcel_Landroid_os_Parcel_;
#pragma warning disable 0169
		static Delegate GetReadFromParcel_Landroid_os_Parcel_Handler ()
		{
			if (cb_readFromParcel_Landroid_os_Parcel_ == null)
				cb_readFromParcel_Landroid_os_Parcel_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V)n_ReadFromParcel_Landroid_os_Parcel_);
			return cb_readFromParcel_Landroid_os_Parcel_;
		}

		static void n_ReadFromParcel_Landroid_os_Parcel_ (IntPtr jnienv, IntPtr native__this, IntPtr native__in)
		{
			global::Com.Torvaria.Mfc.BlockCountInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockCountInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The incoming Parcel is borrowed and may map to null; the ! only silences the
			// compiler warning.
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native__in, JniHandleOwnership.DoNotTransfer);
			__this.ReadFromParcel (p0!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.os']/class[@name='Parcelable']/method[@name='readFromParcel' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[Register ("readFromParcel", "(Landroid/os/Parcel;)V", "GetReadFromParcel_Landroid_os_Parcel_Handler")]
		protected virtual unsafe void ReadFromParcel (global::Android.OS.Parcel @in)
		{
			// Protected, so only subclasses can call it from C#. A null @in goes to Java as
			// IntPtr.Zero.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (@in == null ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
				const string __id = "readFromParcel.(Landroid/os/Parcel;)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Parcel wrapper alive for the whole Java call, including when it
				// throws.
				global::System.GC.KeepAlive (@in);
			}
		}

#pragma warning disable 0618
		[global::System.Obsolete]
		static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		[global::System.Obsolete]
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V)n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		[global::System.Obsolete]
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native__out, int native_flag)
		{
			global::Com.Torvaria.Mfc.BlockCountInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockCountInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The flag int is cast to ParcelableWriteFlags with no check on its bits.
			global::Android.OS.Parcel? p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native__out, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.ParcelableWriteFlags p2 = (global::Android.OS.ParcelableWriteFlags) native_flag;
			__this.WriteToParcel (p1!, p2);
		}
#pragma warning restore 0169
#pragma warning restore 0618

		[global::System.Obsolete ("deprecated")]
		// Metadata.xml XPath method reference: path="/api/package[@name='android.os']/class[@name='Parcelable']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel @out, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flag)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null @out becomes IntPtr.Zero, and the flag goes to Java as its raw int.
				__args [0] = new JniArgumentValue (@out == null ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
				__args [1] = new JniArgumentValue ((int) flag);
				const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps @out reachable so its handle stays valid until writeToParcel returns.
				global::System.GC.KeepAlive (@out);
			}
		}

		/// <summary>
		/// Must name the same Java class as the Register attribute, since every member above
		/// resolves through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/BlockCountInformation", typeof (global::Com.Torvaria.Mfc.BlockCountInformation));
	}
}
