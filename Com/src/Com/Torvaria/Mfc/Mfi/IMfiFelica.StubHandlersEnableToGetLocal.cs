/*
 * Routes Java-side calls on this Binder stub to their managed implementations. For each interface
 * method, a static Get…Handler builds a delegate on first use and caches it in a static field that
 * all Stub instances share. That delegate points at a static n_ method. Each n_ method finds the
 * managed Stub from the Java this handle, converts the JNI arguments to managed values, calls the
 * abstract interface member, and returns the Result as a local JNI reference. Array arguments are
 * copied into managed arrays before the call and written back to the Java array afterwards.
 */
using System;
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi;

public partial interface IMfiFelica : global::Android.OS.IInterface {

	public abstract partial class Stub : global::Android.OS.Binder, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {

#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate for the EnableV2 connector. The cast to _JniMarshal_PPLL_L fixes
		/// its native shape, which matches n_EnableV2 argument for argument: two pointers
		/// (environment and this), two object references, and an object reference as the return
		/// value.
		/// </summary>
		static Delegate GetEnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_Handler ()
		{
			// The null check means the delegate is created once and then reused. Because the field
			// is static, every later call on any Stub instance gets the same delegate.
			if (cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ == null)
				cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_EnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_);
			return cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_;
		}

		/// <summary>
		/// Runs when Java invokes EnableV2. native__this is the Java peer of the Stub, native_p0 a
		/// java.lang.String reference, and native_p1 the callback reference. The returned IntPtr is
		/// a JNI reference to the Result.
		/// </summary>
		static IntPtr n_EnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer leaves ownership of the incoming reference with the JNI caller, so
			// resolving the wrapper does not release native__this. The ! only suppresses the
			// nullable warning.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Creates a managed string from the Java string. A null reference gives null, and the
			// p0! below forwards that null unchanged, because ! performs no check at run time.
			string? p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Maps the callback reference to its managed interface wrapper without taking
			// ownership of the handle.
			global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			// This is the only point where work happens. The concrete Stub subclass supplies
			// EnableV2, and an exception thrown there leaves this method before any Result is
			// converted.
			global::Com.Torvaria.Mfc.Result __retval = __this.EnableV2 (p0!, p1!);
			// Produces a fresh local reference that the JNI caller receives. A null Result becomes
			// a zero handle.
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches into its own field like the other handlers. _JniMarshal_PPLII_L matches
		/// n_ExecuteFelicaCommand_arrayBII: pointer, pointer, one reference for the byte array, two
		/// ints, and a reference returned.
		/// </summary>
		static Delegate GetExecuteFelicaCommand_arrayBIIHandler ()
		{
			if (cb_executeFelicaCommand_arrayBII == null)
				cb_executeFelicaCommand_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_ExecuteFelicaCommand_arrayBII);
			return cb_executeFelicaCommand_arrayBII;
		}

		/// <summary>
		/// p1 and p2 arrive as plain Java ints and pass through unchanged. Only the byte array
		/// reference needs marshalling.
		/// </summary>
		static IntPtr n_ExecuteFelicaCommand_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetArray builds a managed byte[] holding a copy of the Java array's elements. Writes
			// made by the implementation touch only this copy until it is copied back. A null
			// reference gives null.
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Com.Torvaria.Mfc.Result __retval = __this.ExecuteFelicaCommand (p0!, p1, p2);
			// Copying the managed array back into native_p0 makes the implementation's writes
			// visible in the Java caller's array. For example, if the implementation sets p0[0] =
			// 5, the Java array's first element reads 5 only after this step. With no array there
			// is nothing to write into, so the copy is skipped.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			// The copy-back happens before the Result is returned, so the caller sees the updated
			// array and the status together.
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PP_L fits a call with nothing beyond the environment and this, returning one
		/// object reference.
		/// </summary>
		static Delegate GetExistEmptySlotHandler ()
		{
			if (cb_existEmptySlot == null)
				cb_existEmptySlot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ExistEmptySlot);
			return cb_existEmptySlot;
		}

		/// <summary>
		/// Only the receiver has to be resolved here. No argument needs converting or copying back.
		/// </summary>
		static IntPtr n_ExistEmptySlot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Result __retval = __this.ExistEmptySlot ();
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Same shape as the ExistEmptySlot handler and the same _JniMarshal_PP_L signature. It
		/// caches into a separate field, so each interface method keeps its own delegate.
		/// </summary>
		static Delegate GetExistServiceHandler ()
		{
			if (cb_existService == null)
				cb_existService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ExistService);
			return cb_existService;
		}

		/// <summary>
		/// Resolves the Stub, calls ExistService, and wraps its Result. No arguments are
		/// marshalled.
		/// </summary>
		static IntPtr n_ExistService (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Result __retval = __this.ExistService ();
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// A string-plus-callback connector with the same PPLL_L shape as the EnableV2 handler,
		/// cached in a field of its own.
		/// </summary>
		static Delegate GetExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_Handler ()
		{
			if (cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ == null)
				cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_);
			return cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_;
		}

		/// <summary>
		/// Both arguments are references. The string becomes a managed copy, and the callback
		/// becomes its interface wrapper.
		/// </summary>
		static IntPtr n_ExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Like the other callback lookups, this does not take ownership, so the Java side
			// still owns native_p1 after the call.
			global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			// A null string or null callback from Java reaches the implementation as null. The !
			// operators only quiet the compiler.
			global::Com.Torvaria.Mfc.Result __retval = __this.ExistUnsupportMfiService1Card (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Uses the same PPLII_L shape as the byte-array connector. Here the array reference
		/// carries ints instead of bytes.
		/// </summary>
		static Delegate GetGetBlockCountInformation_arrayIIIHandler ()
		{
			if (cb_getBlockCountInformation_arrayIII == null)
				cb_getBlockCountInformation_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetBlockCountInformation_arrayIII);
			return cb_getBlockCountInformation_arrayIII;
		}

		/// <summary>
		/// The array is the first argument and the two ints follow it, matching the order of the
		/// letters in the signature name.
		/// </summary>
		static IntPtr n_GetBlockCountInformation_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// typeof(int) tells GetArray which element type to build, giving a managed int[] copy
			// of the Java array.
			int[]? p0 = (int[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
			global::Com.Torvaria.Mfc.Result __retval = __this.GetBlockCountInformation (p0!, p1, p2);
			// Writes the int[] back so that values stored by GetBlockCountInformation reach the
			// Java array. Skipped when Java passed null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPL_L: environment, this, and one object reference, with a reference
		/// returned.
		/// </summary>
		static Delegate GetGetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
		{
			if (cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
				cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
			return cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		}

		/// <summary>
		/// A single-callback connector. Nothing is copied back, because a callback reference is
		/// handed over, not an array.
		/// </summary>
		static IntPtr n_GetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed wrapper refers to the same Java callback object, so calls on it from the
			// implementation go back to the Java object.
			global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCachedCardList (p0!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Same single-reference PPL_L shape, cached separately for GetCardAdditionalInfoList.
		/// </summary>
		static Delegate GetGetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_Handler ()
		{
			if (cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ == null)
				cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_);
			return cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_;
		}

		/// <summary>
		/// Resolves the Stub and the callback, then forwards the call. The Result is the only value
		/// returned through JNI.
		/// </summary>
		static IntPtr n_GetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardAdditionalInfoList (p0!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Same PPL_L shape, but the argument is an IPipeEventCallback instead of a list callback.
		/// </summary>
		static Delegate GetGetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
		{
			if (cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
				cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
			return cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
		}

		/// <summary>
		/// Identical steps to the other single-callback connectors. Only the callback interface
		/// type differs.
		/// </summary>
		static IntPtr n_GetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardAdditionalInfoListV2 (p0!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// A string array plus a callback, both references, so the signature is PPLL_L.
		/// </summary>
		static Delegate GetGetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
		{
			if (cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
				cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
			return cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		}

		/// <summary>
		/// native_p0 is a Java String[] and native_p1 the callback.
		/// </summary>
		static IntPtr n_GetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Builds a managed string[] copy, one managed string per element. A null array
			// reference gives null.
			string[]? p0 = (string[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardAdditionalInfoListV3 (p0!, p1!);
			// Copies the managed string array back element by element. If the implementation
			// replaces an entry, the Java String[] holds the new string afterwards.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// PPLL_L again: a string array and a pipe callback.
		/// </summary>
		static Delegate GetGetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
		{
			if (cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
				cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
			return cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
		}

		/// <summary>
		/// Same marshalling as the V3 connector, with IPipeEventCallback in place of
		/// IDataListEventCallback.
		/// </summary>
		static IntPtr n_GetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The string array is copied in and, after the call, copied back.
			string[]? p0 = (string[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardAdditionalInfoListWithCidList (p0!, p1!);
			// The guard avoids writing into a null Java array reference when Java passed none.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// A string argument and a pipe callback, both references, giving PPLL_L.
		/// </summary>
		static Delegate GetGetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
		{
			if (cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
				cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
			return cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
		}

		static IntPtr n_GetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Unlike the string-array connectors, a single string is immutable on the managed
			// side, so nothing is copied back after the call.
			string? p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardInfoListWithSpStatus (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Same shape as GetCardInfoListWithSpStatus, with IDataListEventCallback as the callback
		/// type.
		/// </summary>
		static Delegate GetGetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
		{
			if (cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
				cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
			return cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		}

		static IntPtr n_GetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the string argument into a managed copy. Null stays null.
			string? p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardInfoListWithSpStatusV3 (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// A single-callback connector; PPL_L covers the environment, this, and the callback
		/// reference.
		/// </summary>
		static Delegate GetGetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_Handler ()
		{
			if (cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ == null)
				cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_);
			return cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_;
		}

		/// <summary>
		/// The callback wrapper is resolved without ownership transfer, so the Java side still
		/// holds its own reference afterwards.
		/// </summary>
		static IntPtr n_GetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardList (p0!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Single pipe-callback connector with the same delegate shape as GetCardList.
		/// </summary>
		static Delegate GetGetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
		{
			if (cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
				cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
			return cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
		}

		static IntPtr n_GetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardListV2 (p0!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Single list-callback connector. It shares the PPL_L delegate type but keeps its own
		/// cache field.
		/// </summary>
		static Delegate GetGetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
		{
			if (cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
				cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
			return cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		}

		static IntPtr n_GetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetCardListV3 (p0!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPII_L: two ints passed by value after the environment and this.
		/// </summary>
		static Delegate GetGetContainerId_IIHandler ()
		{
			if (cb_getContainerId_II == null)
				cb_getContainerId_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerId_II);
			return cb_getContainerId_II;
		}

		/// <summary>
		/// Both ints pass straight through. Apart from this, no references are resolved and nothing
		/// is copied back.
		/// </summary>
		static IntPtr n_GetContainerId_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Result __retval = __this.GetContainerId (p0, p1);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Same two-int PPII_L shape as GetContainerId, cached in a separate field.
		/// </summary>
		static Delegate GetGetContainerIssueInformation_IIHandler ()
		{
			if (cb_getContainerIssueInformation_II == null)
				cb_getContainerIssueInformation_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerIssueInformation_II);
			return cb_getContainerIssueInformation_II;
		}

		/// <summary>
		/// Forwards both ints unchanged and wraps the Result.
		/// </summary>
		static IntPtr n_GetContainerIssueInformation_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Result __retval = __this.GetContainerIssueInformation (p0, p1);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// The signature letters follow argument order. PPIL_L means the int comes first and the
		/// callback reference second.
		/// </summary>
		static Delegate GetGetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_Handler ()
		{
			if (cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ == null)
				cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_GetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_);
			return cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_;
		}

		/// <summary>
		/// p0 is already an int, so only native_p1 needs converting. Its name keeps position 1 even
		/// though it is the only reference.
		/// </summary>
		static IntPtr n_GetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetGoogleTos (p0, p1!);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPIII_L: three ints by value.
		/// </summary>
		static Delegate GetGetKeyVersion_IIIHandler ()
		{
			if (cb_getKeyVersion_III == null)
				cb_getKeyVersion_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetKeyVersion_III);
			return cb_getKeyVersion_III;
		}

		/// <summary>
		/// All three ints pass straight through; the only conversions are of this and the Result.
		/// </summary>
		static IntPtr n_GetKeyVersion_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Result __retval = __this.GetKeyVersion (p0, p1, p2);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Shares the PPLII_L shape with GetBlockCountInformation: an int array followed by two
		/// ints.
		/// </summary>
		static Delegate GetGetKeyVersionV2_arrayIIIHandler ()
		{
			if (cb_getKeyVersionV2_arrayIII == null)
				cb_getKeyVersionV2_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetKeyVersionV2_arrayIII);
			return cb_getKeyVersionV2_arrayIII;
		}

		/// <summary>
		/// native_p0 is the Java int[] reference. p1 and p2 are ints passed by value.
		/// </summary>
		static IntPtr n_GetKeyVersionV2_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Builds a managed int[] copy that the implementation may fill in.
			int[]? p0 = (int[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
			global::Com.Torvaria.Mfc.Result __retval = __this.GetKeyVersionV2 (p0!, p1, p2);
			// Copies the implementation's changes back into the Java int[] before the Result is
			// returned.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPILL_L: an int, then a string array reference, then a callback reference.
		/// </summary>
		static Delegate GetGetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_Handler ()
		{
			if (cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ == null)
				cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_L) n_GetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_);
			return cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_;
		}

		/// <summary>
		/// The array is the second argument, so here the native array handle is native_p1, not
		/// native_p0.
		/// </summary>
		static IntPtr n_GetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Builds the managed string[] copy from native_p1. A null reference gives null.
			string[]? p1 = (string[]?) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback? p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Result __retval = __this.GetLinkageDataList (p0, p1!, p2!);
			// The copy-back must target native_p1, the handle the array came from. Writing to a
			// different handle would not update the caller's array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return JNIEnv.ToLocalJniHandle (__retval);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds and caches the delegate for GetLocalPartialCardInfoList. Its _JniMarshal_PPL_L
		/// signature takes one object reference after the environment and this, and returns one.
		/// </summary>
		static Delegate GetGetLocalPartialCardInfoList_Ljava_lang_String_Handler ()
		{
			if (cb_getLocalPartialCardInfoList_Ljava_lang_String_ == null)
				cb_getLocalPartialCardInfoList_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetLocalPartialCardInfoList_Ljava_lang_String_);
			return cb_getLocalPartialCardInfoList_Ljava_lang_String_;
		}
#pragma warning restore 0169
	}
}
