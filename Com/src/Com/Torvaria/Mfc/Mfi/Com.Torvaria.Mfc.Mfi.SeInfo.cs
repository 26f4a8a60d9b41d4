/*
 * Wraps a Java SeInfo object, which holds four strings and implements Android's Parcelable so it
 * can travel inside a Parcel. A managed caller builds one from the four strings, or in a subclass
 * from a Parcel. Each property read and each Parcelable call goes through the shared _members
 * table to the Java method named in its id. The static cb_ and n_ pairs carry calls from Java back
 * to a managed subclass's overrides, converting strings, parcels and flags at the boundary.
 * Nothing is cached on the managed side, so every property read crosses into Java again.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']"
namespace Com.Torvaria.Mfc.Mfi {
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/SeInfo", DoNotGenerateAcw=true)]
	public class SeInfo : global::Java.Lang.Object, global::Android.OS.IParcelable {
		/// <summary>
		/// Peer table for the Java class. All property reads, Parcelable calls, the constructors
		/// and the CREATOR read below look up their Java members through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/SeInfo", typeof (SeInfo));

		/// <summary>
		/// Raw JNI class handle from the same peer table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers   JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this names the Java class and managed type this wrapper
		/// stands for. The runtime uses them when a managed subclass is in play.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. transfer decides whether this wrapper owns the given
		/// reference.
		/// </summary>
		protected SeInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Android reads a Parcelable class's static CREATOR to rebuild objects from a Parcel. This
		/// property reads that Java field on every access and wraps the returned local reference,
		/// which the wrapper then owns.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/constructor[@name='SeInfo' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		protected unsafe SeInfo (global::Android.OS.Parcel? @in) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when one is already bound, as when Java created this
			// instance through a subclass.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null parcel reaches the Java constructor as a null reference.
				__args [0] = new JniArgumentValue (@in == null ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
				// The handle is set between the two steps so that managed overrides called from
				// the Java constructor already find this peer.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Parcel;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Parcel;)V", this, __args);
			} finally {
				// Keeps the Parcel wrapper alive until the Java constructor has returned, since
				// only its handle was passed.
				GC.KeepAlive (@in);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/field[@name='SE_TYPE_00']"
		[Register ("SE_TYPE_00")]
		public const string SeType00 = (string) "00";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/field[@name='SE_TYPE_10']"
		[Register ("SE_TYPE_10")]
		public const string SeType10 = (string) "10";

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/constructor[@name='SeInfo' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe SeInfo (string? seId, string? sepId, string? platformType, string? seType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the Parcel constructor: an already bound handle means no new Java
			// object is made.
			if (Handle != IntPtr.Zero)
				return;

			// Each string becomes a Java string held as a local reference. The finally block
			// releases them whether or not the constructor call succeeds.
			IntPtr native_seId = JNIEnv.NewString (seId);
			IntPtr native_sepId = JNIEnv.NewString (sepId);
			IntPtr native_platformType = JNIEnv.NewString (platformType);
			IntPtr native_seType = JNIEnv.NewString (seType);
			try {
				// Argument order follows the JNI signature: seId, sepId, platformType, seType.
				// Swapping two of them would still pass the type check but store the values in the
				// wrong fields.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_seId);
				__args [1] = new JniArgumentValue (native_sepId);
				__args [2] = new JniArgumentValue (native_platformType);
				__args [3] = new JniArgumentValue (native_seType);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Only non-zero handles are released, so an argument that produced no Java string
				// is skipped.
				if (native_seId != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_seId);
				if (native_sepId != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_sepId);
				if (native_platformType != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_platformType);
				if (native_seType != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_seType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/method[@name='getPlatformType' and count(parameter)=0]"
		public virtual unsafe string? PlatformType {
			[Register ("getPlatformType", "()Ljava/lang/String;", "GetGetPlatformTypeHandler")]
			get {
				const string __id = "getPlatformType.()Ljava/lang/String;";
				try {
					// Each read calls the Java getter. GetString copies the result into a managed
					// string and releases the local reference it came in.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/method[@name='getSeId' and count(parameter)=0]"
		public virtual unsafe string? SeId {
			[Register ("getSeId", "()Ljava/lang/String;", "GetGetSeIdHandler")]
			get {
				const string __id = "getSeId.()Ljava/lang/String;";
				try {
					// Same path as PlatformType: a fresh Java call and a string copy on every
					// read.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/method[@name='getSeType' and count(parameter)=0]"
		public virtual unsafe string? SeType {
			[Register ("getSeType", "()Ljava/lang/String;", "GetGetSeTypeHandler")]
			get {
				const string __id = "getSeType.()Ljava/lang/String;";
				try {
					// Same path as PlatformType. The value is returned as Java gives it, with no
					// check against SeType00 or SeType10.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/method[@name='getSepId' and count(parameter)=0]"
		public virtual unsafe string? SepId {
			[Register ("getSepId", "()Ljava/lang/String;", "GetGetSepIdHandler")]
			get {
				const string __id = "getSepId.()Ljava/lang/String;";
				try {
					// Same path as PlatformType, reading through getSepId.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/method[@name='describeContents' and count(parameter)=0"
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			// The signature "()I" is what lets the peer table find the int-returning method.
			const string __id = "describeContents.()I";
			try {
				// An int comes back as a plain value, so unlike the string getters there is no
				// reference to release.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/class[@name='SeInfo']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']"
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel? @out, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flag)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (@out == null ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
				__args [1] = new JniArgumentValue ((int) flag);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Parcel wrapper alive until the Java call returns, since only its
				// handle was passed.
				GC.KeepAlive (@out);
			}
		}

		/// <summary>
		/// Lazily built delegate for calls from Java to getPlatformType. The other cb_ fields below
		/// follow the same pattern.
		/// </summary>
		static Delegate? cb_getPlatformType;
#pragma warning disable 0169
		static Delegate GetGetPlatformTypeHandler ()
		{
			if (cb_getPlatformType == null)
				cb_getPlatformType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPlatformType);
			return cb_getPlatformType;
		}

		/// <summary>
		/// Called from Java. It finds the managed peer without taking over the caller's reference
		/// and reads the virtual property, so a subclass override runs. The result goes back as a
		/// new Java string, returned as a local reference.
		/// </summary>
		static IntPtr n_GetPlatformType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.SeInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.PlatformType);
		}
#pragma warning restore 0169

		static Delegate? cb_getSeId;
#pragma warning disable 0169
		static Delegate GetGetSeIdHandler ()
		{
			if (cb_getSeId == null)
				cb_getSeId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSeId);
			return cb_getSeId;
		}

		/// <summary>
		/// Same conversion as n_GetPlatformType, for SeId.
		/// </summary>
		static IntPtr n_GetSeId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.SeInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.SeId);
		}
#pragma warning restore 0169

		static Delegate? cb_getSeType;
#pragma warning disable 0169
		static Delegate GetGetSeTypeHandler ()
		{
			if (cb_getSeType == null)
				cb_getSeType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSeType);
			return cb_getSeType;
		}

		/// <summary>
		/// Same conversion as n_GetPlatformType, for SeType.
		/// </summary>
		static IntPtr n_GetSeType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.SeInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.SeType);
		}
#pragma warning restore 0169

		static Delegate? cb_getSepId;
#pragma warning disable 0169
		static Delegate GetGetSepIdHandler ()
		{
			if (cb_getSepId == null)
				cb_getSepId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSepId);
			return cb_getSepId;
		}

		/// <summary>
		/// Same conversion as n_GetPlatformType, for SepId.
		/// </summary>
		static IntPtr n_GetSepId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.SeInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.SepId);
		}
#pragma warning restore 0169

		static Delegate? cb_describeContents;
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
			return cb_describeContents;
		}

		/// <summary>
		/// Returns the override's int directly, since no conversion is needed.
		/// </summary>
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.SeInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// The parcel is wrapped without taking ownership. native_flag is cast back to
		/// ParcelableWriteFlags, reversing the int conversion in WriteToParcel, before the virtual
		/// call reaches any override.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native__out, int native_flag)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.SeInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var @out = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native__out, JniHandleOwnership.DoNotTransfer);
			var flag = (global::Android.OS.ParcelableWriteFlags) native_flag;
			__this.WriteToParcel (@out, flag);
		}
#pragma warning restore 0169

	}
}
