/*
 * Managed peers for two Java classes in com/torvaria/mfc that implement Android's Parcelable:
 * AppInfo and AreaInformation. Each public member forwards to the Java method of the same name. It
 * does this by passing a name-and-JNI-signature key and packed JniArgumentValue arguments to the
 * class's static _members table. Calls from Java come back through the Register attributes, each
 * of which names a Get…Handler method. That method builds and caches a delegate over a static n_
 * method, which finds the managed peer and calls its virtual member. Instances come either from
 * the public constructors, which create the Java object, or from the protected constructor, which
 * wraps an existing Java reference.
 */
#nullable restore
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc {

	/// <summary>
	/// Binds the class to the Java class com/torvaria/mfc/AppInfo. DoNotGenerateAcw means no Java
	/// callable wrapper is produced, since the Java class already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/torvaria/mfc/AppInfo", DoNotGenerateAcw=true)]
	public class AppInfo : global::Java.Lang.Object, global::Android.OS.IParcelable {
		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				// Reads the Java static field CREATOR, whose JNI type is
				// android/os/Parcelable$Creator, on every access. TransferLocalRef hands the
				// returned local reference to the wrapper, which then owns it.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Shared by every member of the class. It resolves the Java class by its JNI name and
		/// caches the field and method IDs that are looked up by the string keys below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/AppInfo", typeof (AppInfo));

		/// <summary>
		/// The same handle as ThresholdClass: the reference to the Java class held by _members.
		/// </summary>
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
			// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
			// which managed type this wrapper binds.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object without running any Java constructor. The transfer
		/// argument tells the base how to treat the ownership of javaReference.
		/// </summary>
		protected AppInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate? cb_getPid;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this through the name in Pid's Register attribute. It creates the
		/// delegate on the first call and returns the cached one afterwards. Keeping it in a static
		/// field keeps it reachable while Java can still call it.
		/// </summary>
		static Delegate GetGetPidHandler ()
		{
			if (cb_getPid is null)
				cb_getPid = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPid);
			return cb_getPid;
		}

		static int n_GetPid (IntPtr jnienv, IntPtr native__this)
		{
			// Entry point for Java calls to getPid. native__this belongs to the JNI call, so
			// DoNotTransfer leaves it with the caller while the lookup returns the managed peer.
			global::Com.Torvaria.Mfc.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AppInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Goes through the virtual property, so an override in a managed subclass is what Java
			// receives.
			return __this.Pid;
		}
#pragma warning restore 0169

		public virtual unsafe int Pid {
			[Register ("getPid", "()I", "GetGetPidHandler")]
			get {

				// The key is the method name, a dot, then the JNI signature. "()I" means no
				// arguments and an int result.
				const string __id = "getPid.()I";
				try {

					// null stands for an empty argument list.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		[Register (".ctor", "(I)V", "")]
		public unsafe AppInfo (int pid)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the runtime activates this object for an existing Java
			// instance. In that case no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (pid);
				// StartCreateInstance returns a reference to the new Java object, which SetHandle
				// takes over. FinishCreateInstance then completes construction with the same
				// "(I)V" signature and the same pid argument, so these three calls must stay in
				// this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_describeContents;
		[Obsolete]
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler ()
		{
			// Created once and reused, as in GetGetPidHandler.
			if (cb_describeContents is null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
			return cb_describeContents;
		}

		[Obsolete]
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AppInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards Java's describeContents to the virtual managed method. It carries the
			// Obsolete mark because DescribeContents does.
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		[Obsolete ("deprecated")]
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{

			const string __id = "describeContents.()I";
			try {

				// No arguments are passed; the int comes straight from Java's describeContents.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			// Caches the delegate that Java's writeToParcel is routed to, which is named in
			// WriteToParcel's Register attribute.
			if (cb_writeToParcel_Landroid_os_Parcel_I is null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native__out, int native_flags)
		{
			global::Com.Torvaria.Mfc.AppInfo __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AppInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Parcel reference also stays with Java. If Java passed null, p0 is null and the !
			// only silences the nullable warning.
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native__out, JniHandleOwnership.DoNotTransfer);
			// Java's int becomes ParcelableWriteFlags by a plain cast, so bit values the enum does
			// not name pass through unchanged.
			var p1 = (global::Android.OS.ParcelableWriteFlags) native_flags;
			__this.WriteToParcel (p0!, p1);
		}
#pragma warning restore 0169

		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel @out, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{

			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				// Two slots, in the order of the "(Landroid/os/Parcel;I)V" signature: the Parcel
				// first, then the int flags.
				JniArgumentValue* __params = stackalloc JniArgumentValue [2];
				// A null Parcel is sent to Java as a null reference, IntPtr.Zero, rather than
				// failing on the managed side.
				__params [0] = new JniArgumentValue (@out == null ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
				__params [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __params);
			} finally {
				// Keeps the managed Parcel wrapper alive until the Java call returns, so its
				// handle in __params stays valid for the whole call.
				global::System.GC.KeepAlive (@out);
			}
		}

	}

	/// <summary>
	/// Follows the AppInfo pattern for com/torvaria/mfc/AreaInformation. It adds two int properties
	/// with Java getters and setters, plus a protected ReadFromParcel.
	/// </summary>
	[global::Android.Runtime.Register ("com/torvaria/mfc/AreaInformation", DoNotGenerateAcw=true)]
	public class AreaInformation : global::Java.Lang.Object, global::Android.OS.IParcelable {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='AreaInformation']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		[Obsolete ("deprecated")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				// Each read asks Java for the CREATOR field again, and the wrapper takes ownership
				// of the local reference.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cache of the Java class and its member IDs, separate from AppInfo's even though the keys
		/// repeat.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/AreaInformation", typeof (AreaInformation));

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
		/// Wraps an existing Java reference. It is used when the runtime surfaces a Java
		/// AreaInformation as a managed object.
		/// </summary>
		protected AreaInformation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate? cb_getAreaCode;
#pragma warning disable 0169
		static Delegate GetGetAreaCodeHandler ()
		{
			// Lazily builds the delegate behind Java's getAreaCode and keeps it in the static
			// field.
			if (cb_getAreaCode is null)
				cb_getAreaCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAreaCode);
			return cb_getAreaCode;
		}

		static int n_GetAreaCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.AreaInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AreaInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads through the virtual getter, so a managed override supplies the value Java gets
			// back.
			return __this.AreaCode;
		}
#pragma warning restore 0169

		static Delegate? cb_setAreaCode_I;
#pragma warning disable 0169
		static Delegate GetSetAreaCode_IHandler ()
		{
			// Caches the delegate for setAreaCode; the "_PPI_V" shape is env, this, one int and a
			// void result.
			if (cb_setAreaCode_I is null)
				cb_setAreaCode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetAreaCode_I);
			return cb_setAreaCode_I;
		}

		static void n_SetAreaCode_I (IntPtr jnienv, IntPtr native__this, int areaCode)
		{
			global::Com.Torvaria.Mfc.AreaInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AreaInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java's setAreaCode arrives here and assigns through the virtual setter, so a managed
			// override sees the value.
			__this.AreaCode = areaCode;
		}
#pragma warning restore 0169

		public virtual unsafe int AreaCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='AreaInformation']/method[@name='getAreaCode' and count(parameter)=0]"
			[Register ("getAreaCode", "()I", "GetGetAreaCodeHandler")]
			get {

				const string __id = "getAreaCode.()I";
				try {

					// Returns whatever the Java getter returns; nothing is stored on the managed
					// side.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='AreaInformation']/method[@name='setAreaCode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setAreaCode", "(I)V", "GetSetAreaCode_IHandler")]
			set {
				// "(I)V" is one int argument with a void result. The assigned value is packed as
				// that single argument.
				const string __id = "setAreaCode.(I)V";
				try {
					JniArgumentValue* __params = stackalloc JniArgumentValue [1];
					__params [0] = new JniArgumentValue (value);
					// The value is not kept in managed state. A later get reads it from Java
					// again.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __params);
				} finally {
				}
			}
		}

		static Delegate? cb_getEndServiceCode;
#pragma warning disable 0169
		static Delegate GetGetEndServiceCodeHandler ()
		{
			// Same lazy caching for the getEndServiceCode callback.
			if (cb_getEndServiceCode is null)
				cb_getEndServiceCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetEndServiceCode);
			return cb_getEndServiceCode;
		}

		static int n_GetEndServiceCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.AreaInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AreaInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java's getEndServiceCode is answered by the managed property, including any subclass
			// override.
			return __this.EndServiceCode;
		}
#pragma warning restore 0169

		static Delegate? cb_setEndServiceCode_I;
#pragma warning disable 0169
		static Delegate GetSetEndServiceCode_IHandler ()
		{
			// Same lazy caching for the setEndServiceCode callback.
			if (cb_setEndServiceCode_I is null)
				cb_setEndServiceCode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetEndServiceCode_I);
			return cb_setEndServiceCode_I;
		}

		static void n_SetEndServiceCode_I (IntPtr jnienv, IntPtr native__this, int endServiceCode)
		{
			global::Com.Torvaria.Mfc.AreaInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AreaInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns through the virtual setter, as n_SetAreaCode_I does.
			__this.EndServiceCode = endServiceCode;
		}
#pragma warning restore 0169

		public virtual unsafe int EndServiceCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='AreaInformation']/method[@name='getEndServiceCode' and count(parameter)=0]"
			[Register ("getEndServiceCode", "()I", "GetGetEndServiceCodeHandler")]
			get {

				const string __id = "getEndServiceCode.()I";
				try {

					// Reads from the Java object each time, like AreaCode.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='AreaInformation']/method[@name='setEndServiceCode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setEndServiceCode", "(I)V", "GetSetEndServiceCode_IHandler")]
			set {
				const string __id = "setEndServiceCode.(I)V";
				try {
					JniArgumentValue* __params = stackalloc JniArgumentValue [1];
					// value is the only argument, matching the "(I)V" signature.
					__params [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __params);
				} finally {
				}
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='AreaInformation']/constructor[@name='AreaInformation' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register (".ctor", "(II)V", "")]
		public unsafe AreaInformation (int areaCode, int endServiceCode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips construction when the runtime has already attached a Java instance, as in
			// AppInfo's constructor.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Arguments go in declaration order: areaCode in slot 0 and endServiceCode in slot
				// 1, matching "(II)V". For example, new AreaInformation(5, 9) passes 5 then 9.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (areaCode);
				__args [1] = new JniArgumentValue (endServiceCode);
				// Allocates the Java object, then SetHandle binds it. FinishCreateInstance runs
				// the "(II)V" constructor with the same argument array.
				var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(II)V", this, __args);
			} finally {
			}
		}

		static Delegate? cb_describeContents;
		[Obsolete]
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler ()
		{
			// Lazily builds the describeContents callback for this class, separate from AppInfo's.
			if (cb_describeContents is null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
			return cb_describeContents;
		}

		[Obsolete]
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.AreaInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AreaInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the result of the virtual DescribeContents to Java.
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		[Obsolete ("deprecated")]
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{

			const string __id = "describeContents.()I";
			try {

				// The int is whatever Java's describeContents returns.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_readFromParcel_Landroid_os_Parcel_;
#pragma warning disable 0169
		static Delegate GetReadFromParcel_Landroid_os_Parcel_Handler ()
		{
			// Caches the delegate for readFromParcel. "_PPL_V" means env, this, one object
			// reference and a void result.
			if (cb_readFromParcel_Landroid_os_Parcel_ is null)
				cb_readFromParcel_Landroid_os_Parcel_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ReadFromParcel_Landroid_os_Parcel_);
			return cb_readFromParcel_Landroid_os_Parcel_;
		}

		static void n_ReadFromParcel_Landroid_os_Parcel_ (IntPtr jnienv, IntPtr native__this, IntPtr native__in)
		{
			global::Com.Torvaria.Mfc.AreaInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AreaInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Parcel reference is borrowed from Java; p0 is null if Java passed null.
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native__in, JniHandleOwnership.DoNotTransfer);
			__this.ReadFromParcel (p0!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected, so only this class and its subclasses call it directly. Java can still reach
		/// an override through the registered callback.
		/// </summary>
		[Register ("readFromParcel", "(Landroid/os/Parcel;)V", "GetReadFromParcel_Landroid_os_Parcel_Handler")]
		protected virtual unsafe void ReadFromParcel (global::Android.OS.Parcel @in)
		{

			const string __id = "readFromParcel.(Landroid/os/Parcel;)V";
			try {
				JniArgumentValue* __params = stackalloc JniArgumentValue [1];
				// Sends a null Parcel as a null JNI reference.
				__params [0] = new JniArgumentValue (@in == null ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __params);
			} finally {
				// Holds the Parcel wrapper until the Java call finishes, so its handle stays
				// valid.
				global::System.GC.KeepAlive (@in);
			}
		}

		static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
		[Obsolete]
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			// Same lazy caching as AppInfo's writeToParcel handler.
			if (cb_writeToParcel_Landroid_os_Parcel_I is null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		[Obsolete]
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native__out, int native_flag)
		{
			global::Com.Torvaria.Mfc.AreaInformation __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.AreaInformation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native__out, JniHandleOwnership.DoNotTransfer);
			// Converts the raw int into ParcelableWriteFlags by a cast, with no check of its bits.
			var p1 = (global::Android.OS.ParcelableWriteFlags) native_flag;
			__this.WriteToParcel (p0!, p1);
		}
#pragma warning restore 0169

		[Obsolete ("deprecated")]
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel @out, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flag)
		{

			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __params = stackalloc JniArgumentValue [2];
				// The Parcel handle goes first, or IntPtr.Zero for null, then the flag as an int.
				__params [0] = new JniArgumentValue (@out == null ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
				__params [1] = new JniArgumentValue ((int) flag);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __params);
			} finally {
				// Keeps the Parcel wrapper reachable until the call has returned.
				global::System.GC.KeepAlive (@out);
			}
		}

	}
}
