/*
 * Exposes the Java class com/torvaria/mfc/Block to C# as a managed peer: C# code can create one,
 * read and set its block number and service code, read its type, run checkFormat and write it to
 * an Android Parcel. Every member resolves its Java method, field or constructor through the one
 * static _members table, using a "name.signature" string. Calls from C# go out through
 * InvokeVirtual methods. Calls from Java into a managed subclass come back through the cached
 * handler delegates and the n_ methods, which find the managed peer and forward to the same
 * virtual members. The TYPE_ constants copy Java int fields: each _ENCRYPTED value is one below
 * its plain sibling, for example 15 and 16 for the PIN-for-cyclic pair.
 */
#pragma warning disable 1591
#nullable restore
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/Block", DoNotGenerateAcw=true)]
	public class Block : global::Java.Lang.Object, global::Android.OS.IParcelable {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_CYCLIC']"
		[Register ("TYPE_CYCLIC")]
		public const int TypeCyclic = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_CYCLIC_READ_ONLY']"
		[Register ("TYPE_CYCLIC_READ_ONLY")]
		public const int TypeCyclicReadOnly = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_AREA']"
		[Register ("TYPE_PIN_FOR_AREA")]
		public const int TypePinForArea = (int) 10;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_AREA_APPENDABLE']"
		[Register ("TYPE_PIN_FOR_AREA_APPENDABLE")]
		public const int TypePinForAreaAppendable = (int) 9;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_CYCLIC']"
		[Register ("TYPE_PIN_FOR_CYCLIC")]
		public const int TypePinForCyclic = (int) 16;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_CYCLIC_ENCRYPTED']"
		[Register ("TYPE_PIN_FOR_CYCLIC_ENCRYPTED")]
		public const int TypePinForCyclicEncrypted = (int) 15;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_CYCLIC_READ_ONLY']"
		[Register ("TYPE_PIN_FOR_CYCLIC_READ_ONLY")]
		public const int TypePinForCyclicReadOnly = (int) 18;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_CYCLIC_READ_ONLY_ENCRYPTED']"
		[Register ("TYPE_PIN_FOR_CYCLIC_READ_ONLY_ENCRYPTED")]
		public const int TypePinForCyclicReadOnlyEncrypted = (int) 17;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_PURSE']"
		[Register ("TYPE_PIN_FOR_PURSE")]
		public const int TypePinForPurse = (int) 20;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_PURSE_CASH_BACK']"
		[Register ("TYPE_PIN_FOR_PURSE_CASH_BACK")]
		public const int TypePinForPurseCashBack = (int) 22;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_PURSE_CASH_BACK_ENCRYPTED']"
		[Register ("TYPE_PIN_FOR_PURSE_CASH_BACK_ENCRYPTED")]
		public const int TypePinForPurseCashBackEncrypted = (int) 21;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_PURSE_DECREMENT']"
		[Register ("TYPE_PIN_FOR_PURSE_DECREMENT")]
		public const int TypePinForPurseDecrement = (int) 24;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_PURSE_DECREMENT_ENCRYPTED']"
		[Register ("TYPE_PIN_FOR_PURSE_DECREMENT_ENCRYPTED")]
		public const int TypePinForPurseDecrementEncrypted = (int) 23;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_PURSE_ENCRYPTED']"
		[Register ("TYPE_PIN_FOR_PURSE_ENCRYPTED")]
		public const int TypePinForPurseEncrypted = (int) 19;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_PURSE_READ_ONLY']"
		[Register ("TYPE_PIN_FOR_PURSE_READ_ONLY")]
		public const int TypePinForPurseReadOnly = (int) 26;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_PURSE_READ_ONLY_ENCRYPTED']"
		[Register ("TYPE_PIN_FOR_PURSE_READ_ONLY_ENCRYPTED")]
		public const int TypePinForPurseReadOnlyEncrypted = (int) 25;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_RANDOM']"
		[Register ("TYPE_PIN_FOR_RANDOM")]
		public const int TypePinForRandom = (int) 12;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_RANDOM_ENCRYPTED']"
		[Register ("TYPE_PIN_FOR_RANDOM_ENCRYPTED")]
		public const int TypePinForRandomEncrypted = (int) 11;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_RANDOM_READ_ONLY']"
		[Register ("TYPE_PIN_FOR_RANDOM_READ_ONLY")]
		public const int TypePinForRandomReadOnly = (int) 14;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PIN_FOR_RANDOM_READ_ONLY_ENCRYPTED']"
		[Register ("TYPE_PIN_FOR_RANDOM_READ_ONLY_ENCRYPTED")]
		public const int TypePinForRandomReadOnlyEncrypted = (int) 13;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PURSE']"
		[Register ("TYPE_PURSE")]
		public const int TypePurse = (int) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PURSE_CASH_BACK']"
		[Register ("TYPE_PURSE_CASH_BACK")]
		public const int TypePurseCashBack = (int) 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PURSE_DECREMENT']"
		[Register ("TYPE_PURSE_DECREMENT")]
		public const int TypePurseDecrement = (int) 7;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_PURSE_READ_ONLY']"
		[Register ("TYPE_PURSE_READ_ONLY")]
		public const int TypePurseReadOnly = (int) 8;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_RANDOM']"
		[Register ("TYPE_RANDOM")]
		public const int TypeRandom = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/field[@name='TYPE_RANDOM_READ_ONLY']"
		[Register ("TYPE_RANDOM_READ_ONLY")]
		public const int TypeRandomReadOnly = (int) 2;

		/// <summary>
		/// The static Java CREATOR field is read again on every access instead of being cached.
		/// TransferLocalRef gives the wrapper returned by GetObject ownership of the local
		/// reference that GetObjectValue produced.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		[global::System.Obsolete ("deprecated")]
		public static global::Android.OS.IParcelableCreator? Creator {
			get {
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI class handle for com/torvaria/mfc/Block, taken from the shared _members table so
		/// no second class lookup is made.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object machinery this class's member table, so inherited calls
		/// resolve against com/torvaria/mfc/Block rather than java/lang/Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper was
		/// generated for. The runtime compares an instance against them to tell a plain wrapper
		/// from a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The type is written as global::System.Type because inside this class the bare name Type
		/// refers to the int property declared further down.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists, so no Java constructor
		/// runs. The transfer argument decides whether the wrapper takes over javaReference or
		/// leaves it with the caller.
		/// </summary>
		protected Block (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/constructor[@name='Block' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register (".ctor", "(I)V", "")]
		public unsafe Block (int serviceCode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when the Java object came first, for instance when Java
			// constructs a managed subclass and the runtime builds its peer. Returning here keeps
			// one Java object per managed instance.
			if (Handle != IntPtr.Zero)
				return;

			// One stack-allocated slot holding serviceCode, matching the single int in the "(I)V"
			// signature. The same buffer is passed to both the start and the finish call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (serviceCode);
			// GetType() is passed instead of typeof(Block), so a managed subclass gets a Java
			// object of its own registered class. SetHandle makes this peer the owner of the
			// returned local reference before FinishCreateInstance, which takes this, completes
			// construction with the same arguments.
			var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/constructor[@name='Block' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register (".ctor", "(II)V", "")]
		public unsafe Block (int serviceCode, int blockNo) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Same sequence as the one-argument constructor with signature "(II)V". The slots must
			// stay in Java parameter order, so new Block(7, 2) sends 7 as serviceCode and 2 as
			// blockNo.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (serviceCode);
			__args [1] = new JniArgumentValue (blockNo);
			var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(II)V", this, __args);
		}

		/// <summary>
		/// Holds the delegate created on first request. GetGetBlockNoHandler is named in the
		/// BlockNo getter's Register attribute, so the runtime calls it when binding Java's
		/// getBlockNo to a managed override. Warning 0169 is silenced because no C# code calls
		/// these members.
		/// </summary>
		static Delegate? cb_getBlockNo;
#pragma warning disable 0169
		static Delegate GetGetBlockNoHandler ()
		{
			// The null check builds the delegate once per process. If two threads race, each
			// builds an equivalent delegate and the last assignment wins.
			if (cb_getBlockNo == null)
				cb_getBlockNo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I)n_GetBlockNo);
			return cb_getBlockNo;
		}

		/// <summary>
		/// Entry point for Java calls. native__this is borrowed from the caller, hence
		/// DoNotTransfer. The call goes through the virtual BlockNo, so an overriding subclass runs
		/// its own code; the ! only silences the nullable warning.
		/// </summary>
		static int n_GetBlockNo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Block __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Block> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.BlockNo;
		}
#pragma warning restore 0169

		static Delegate? cb_setBlockNo_I;
#pragma warning disable 0169
		static Delegate GetSetBlockNo_IHandler ()
		{
			if (cb_setBlockNo_I == null)
				cb_setBlockNo_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V)n_SetBlockNo_I);
			return cb_setBlockNo_I;
		}

		/// <summary>
		/// Setter counterpart of n_GetBlockNo. The Java int reaches the virtual BlockNo setter
		/// unchanged.
		/// </summary>
		static void n_SetBlockNo_I (IntPtr jnienv, IntPtr native__this, int blockNo)
		{
			global::Com.Torvaria.Mfc.Block __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Block> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BlockNo = blockNo;
		}
#pragma warning restore 0169

		/// <summary>
		/// Both accessors forward straight to Java; nothing is stored on the managed side. Each
		/// __id must match the Java name and JNI signature exactly, or method lookup fails when the
		/// accessor is first used.
		/// </summary>
		public virtual unsafe int BlockNo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/method[@name='getBlockNo' and count(parameter)=0]"
			[Register ("getBlockNo", "()I", "GetGetBlockNoHandler")]
			get {
				const string __id = "getBlockNo.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/method[@name='setBlockNo' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setBlockNo", "(I)V", "GetSetBlockNo_IHandler")]
			set {
				// The value goes to Java unchecked, so any int, including negatives or zero,
				// reaches setBlockNo.
				const string __id = "setBlockNo.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// ServiceCode's getter and setter callbacks follow the same lazily cached delegate and n_
		/// forwarding pattern as BlockNo.
		/// </summary>
		static Delegate? cb_getServiceCode;
#pragma warning disable 0169
		static Delegate GetGetServiceCodeHandler ()
		{
			if (cb_getServiceCode == null)
				cb_getServiceCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I)n_GetServiceCode);
			return cb_getServiceCode;
		}

		static int n_GetServiceCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Block __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Block> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ServiceCode;
		}
#pragma warning restore 0169

		static Delegate? cb_setServiceCode_I;
#pragma warning disable 0169
		static Delegate GetSetServiceCode_IHandler ()
		{
			if (cb_setServiceCode_I == null)
				cb_setServiceCode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V)n_SetServiceCode_I);
			return cb_setServiceCode_I;
		}

		static void n_SetServiceCode_I (IntPtr jnienv, IntPtr native__this, int serviceCode)
		{
			global::Com.Torvaria.Mfc.Block __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Block> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ServiceCode = serviceCode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Like BlockNo, the value is held only by the Java object: the getter calls getServiceCode
		/// and the setter calls setServiceCode.
		/// </summary>
		public virtual unsafe int ServiceCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/method[@name='getServiceCode' and count(parameter)=0]"
			[Register ("getServiceCode", "()I", "GetGetServiceCodeHandler")]
			get {
				const string __id = "getServiceCode.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/method[@name='setServiceCode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setServiceCode", "(I)V", "GetSetServiceCode_IHandler")]
			set {
				const string __id = "setServiceCode.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Only a getter callback exists for Type, because the Java side registers getType alone.
		/// </summary>
		static Delegate? cb_getType;
#pragma warning disable 0169
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I)n_GetType);
			return cb_getType;
		}

		static int n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Block __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Block> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Type;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only: the int comes from Java getType with no managed mapping, so nothing here
		/// limits it to the TYPE_ constants above.
		/// </summary>
		public virtual unsafe int Type {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/method[@name='getType' and count(parameter)=0]"
			[Register ("getType", "()I", "GetGetTypeHandler")]
			get {
				const string __id = "getType.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Callback path for checkFormat, letting a managed subclass override CheckFormat and be
		/// reached from Java.
		/// </summary>
		static Delegate? cb_checkFormat;
#pragma warning disable 0169
		static Delegate GetCheckFormatHandler ()
		{
			if (cb_checkFormat == null)
				cb_checkFormat = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V)n_CheckFormat);
			return cb_checkFormat;
		}

		static void n_CheckFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Block __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Block> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CheckFormat ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/class[@name='Block']/method[@name='checkFormat' and count(parameter)=0]"
		[Register ("checkFormat", "()V", "GetCheckFormatHandler")]
		public virtual unsafe void CheckFormat ()
		{
			// Takes no arguments and returns nothing, so its outcome shows only through the Java
			// object's state or a Java exception that surfaces as a managed exception.
			const string __id = "checkFormat.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

#pragma warning disable 0618
		/// <summary>
		/// Warning 0618 is silenced because these Obsolete callbacks refer to the Obsolete
		/// DescribeContents and WriteToParcel.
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
			global::Com.Torvaria.Mfc.Block __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Block> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}
#pragma warning restore 0169
#pragma warning restore 0618

		/// <summary>
		/// Implements Parcelable.describeContents by returning the Java method's int unchanged.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		// Metadata.xml XPath method reference: path="/api/package[@name='android.os']/class[@name='Parcelable']/method[@name='describeContents' and count(parameter)=0]"
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			const string __id = "describeContents.()I";
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

#pragma warning disable 0618
		/// <summary>
		/// Callback path that lets a managed subclass override WriteToParcel when Android asks the
		/// Java object to write itself.
		/// </summary>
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
			// The Parcel arrives as a borrowed reference and may map to null. The ! only quiets
			// the compiler, and native_flag is cast to ParcelableWriteFlags without checking its
			// bits.
			global::Com.Torvaria.Mfc.Block __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Block> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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
			// A null @out is sent to Java as IntPtr.Zero, since no managed check stops it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (@out == null ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
				__args [1] = new JniArgumentValue ((int) flag);
				const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Parcel wrapper reachable until the Java call returns, so its handle
				// cannot be finalized mid-call. It sits in finally so this holds even when the
				// call throws.
				global::System.GC.KeepAlive (@out);
			}
		}

		/// <summary>
		/// The JNI class name must match the Register attribute on the class. Every constructor,
		/// property and method above looks up its Java member through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/Block", typeof (global::Com.Torvaria.Mfc.Block));
	}
}
