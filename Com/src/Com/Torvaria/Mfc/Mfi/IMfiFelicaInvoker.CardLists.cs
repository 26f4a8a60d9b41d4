/*
 * Forwards card-list and container queries from managed code to a Java object that implements
 * com.torvaria.mfc.mfi.IMfiFelica over JNI, and lets Java call managed implementations of the same
 * interface. Each outgoing method resolves its Java method ID once into an instance field. It then
 * packs its arguments into a stack-allocated JValue array, calls CallObjectMethod on this object's
 * Handle, and wraps the returned local reference as a FelicaResultInfo or
 * FelicaResultInfoByteArray. Each incoming path pairs a static n_ method, which unwraps the JNI
 * handles and calls the interface method on the managed peer, with a Get...Handler method that
 * creates that n_ delegate once and caches it in a static field. String and string-array arguments
 * become Java objects for the call and are released afterwards, and string arrays are copied back
 * so element changes made on the other side reach the caller.
 */
namespace Com.Torvaria.Mfc.Mfi;

using System;
using System.Text;
using Android.OS;
using Android.Runtime;
using Com.Torvaria.Mfc;
using Java.Interop;


internal partial class IMfiFelicaInvoker : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {

	/// <summary>
	/// Calls Java getCachedCardList with one callback and returns the wrapped result. A null
	/// callback is sent as a null Java reference rather than raising an exception here.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCachedCardList (global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback p0)
	{
		// The ID is looked up by name and JNI signature on class_ref only while the cached field
		// is still IntPtr.Zero, so later calls skip the lookup. The signature string must match
		// the Java declaration exactly, parameter and return types included, or GetMethodID cannot
		// find the method.
		if (id_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == IntPtr.Zero)
			id_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCachedCardList", "(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		// One JValue slot per Java parameter, allocated on the stack. The slots are valid only
		// until this method returns, which is long enough because CallObjectMethod reads them
		// synchronously.
		JValue* __args = stackalloc JValue [1];
		// Only the handle of the callback's Java peer is passed. The cast to Java.Lang.Object
		// throws InvalidCastException if a non-null p0 is not backed by a Java.Lang.Object.
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		// TransferLocalRef gives the wrapper ownership of the local reference Java returned, so
		// this method does not delete it. The wrapper is a managed FelicaResultInfo for that Java
		// object.
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		return __ret;
	}


	/// <summary>
	/// Static cache for the delegate that lets Java reach n_GetCardAdditionalInfoList..., so one
	/// delegate is shared by every instance and stays referenced by the field.
	/// </summary>
	static Delegate? cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_;
#pragma warning disable 0169
	/// <summary>
	/// Builds the delegate on the first request and returns the same instance afterwards. The
	/// _JniMarshal_PPL_L cast requires a target with n_GetCardAdditionalInfoList's shape: JNIEnv
	/// pointer, object pointer and one reference argument, returning a reference.
	/// </summary>
	static Delegate GetGetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_Handler ()
	{
		if (cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ == null)
			cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_);
		return cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_;
	}

	/// <summary>
	/// Runs when Java calls getCardAdditionalInfoList on an object whose implementation is managed.
	/// Both handles are resolved with DoNotTransfer because the references belong to the JNI caller
	/// and must not be released here.
	/// </summary>
	static IntPtr n_GetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// ToLocalJniHandle returns a new local reference to the result's Java peer, which the JNI
		// caller then owns.
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardAdditionalInfoList (p0));
		return __ret;
	}
#pragma warning restore 0169

	/// <summary>
	/// Per-instance cache of the Java method ID. Zero means it has not been resolved yet, so each
	/// invoker instance performs its own first lookup.
	/// </summary>
	IntPtr id_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_;
	/// <summary>
	/// Same one-callback shape as GetCachedCardList, targeting getCardAdditionalInfoList. The
	/// nullable parameter reflects that null is accepted and sent as a null reference.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoList (global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback? p0)
	{
		if (id_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ == IntPtr.Zero)
			id_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardAdditionalInfoList", "(Lcom/torvaria/mfc/mfi/ICardAdditionalInfoListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		return __ret;
	}

	/// <summary>
	/// Static delegate cache for the V2 variant, filled by the handler method below on first use.
	/// </summary>
	static Delegate? cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
#pragma warning disable 0169
	static Delegate GetGetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
	{
		if (cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
			cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
		return cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
	}

	/// <summary>
	/// The ! operators only silence nullable warnings. If Java passes a null callback, GetObject
	/// yields null and GetCardAdditionalInfoListV2 receives null.
	/// </summary>
	static IntPtr n_GetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardAdditionalInfoListV2 (p0));
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
	/// <summary>
	/// Differs from GetCardAdditionalInfoList only in taking an IPipeEventCallback and targeting
	/// getCardAdditionalInfoListV2. Its ID is cached separately because each JNI method ID belongs
	/// to one name and signature.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListV2 (global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? p0)
	{
		if (id_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == IntPtr.Zero)
			id_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardAdditionalInfoListV2", "(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		return __ret;
	}

	static Delegate? cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
#pragma warning disable 0169
	/// <summary>
	/// The _JniMarshal_PPLL_L shape adds a second reference argument, matching the string array and
	/// callback that n_GetCardAdditionalInfoListV3 receives.
	/// </summary>
	static Delegate GetGetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
	{
		if (cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
			cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
		return cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
	}

	/// <summary>
	/// Entry point for Java calls to getCardAdditionalInfoListV3. The string array is handled by
	/// copying, so it needs work both before and after the managed call.
	/// </summary>
	static IntPtr n_GetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// GetArray builds a new managed string array from the Java array's elements. It is null
		// when native_p0 is null, and the ! on the call below does not change that.
		string[]? p0 = (string[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
		global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardAdditionalInfoListV3 (p0!, p1));
		// Writes the managed elements back into the Java array after the call, so any element the
		// managed implementation reassigned is seen by the Java caller. Skipped when Java passed
		// no array.
		if (p0 != null)
			JNIEnv.CopyArray (p0, native_p0);
		return __ret;
	}
#pragma warning restore 0169

	/// <summary>
	/// Method ID cache for the two-argument V3 call, resolved against the
	/// "([Ljava/lang/String;...)" signature below.
	/// </summary>
	IntPtr id_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListV3 (string[] p0, global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? p1)
	{
		if (id_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == IntPtr.Zero)
			id_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardAdditionalInfoListV3", "([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		// Creates a Java String[] holding p0's elements as a local reference that this method is
		// responsible for deleting once the call returns.
		IntPtr native_p0 = JNIEnv.NewArray (p0);
		JValue* __args = stackalloc JValue [2];
		// Array first, callback second, matching the parameter order in the JNI signature.
		__args [0] = new JValue (native_p0);
		__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		// After the call, copies the Java array's elements back into p0 and then deletes the local
		// reference. For example, with p0 = {"a", "b"}, if Java sets element 1 to "c", p0 ends as
		// {"a", "c"}. Both steps run only for a non-null p0.
		if (p0 != null) {
			JNIEnv.CopyArray (native_p0, p0);
			JNIEnv.DeleteLocalRef (native_p0);
		}
		return __ret;
	}

	static Delegate? cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
#pragma warning disable 0169
	static Delegate GetGetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
	{
		if (cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
			cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
		return cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
	}

	/// <summary>
	/// Same array round trip as n_GetCardAdditionalInfoListV3, except that the second argument is
	/// resolved as an IPipeEventCallback.
	/// </summary>
	static IntPtr n_GetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		string[]? p0 = (string[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
		global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardAdditionalInfoListWithCidList (p0!, p1));
		// Copy-back keeps the Java caller's array in step with any element the managed
		// GetCardAdditionalInfoListWithCidList reassigned.
		if (p0 != null)
			JNIEnv.CopyArray (p0, native_p0);
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
	/// <summary>
	/// Outgoing twin of the entry point above: the string array crosses as a fresh Java array and
	/// is copied back afterwards.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListWithCidList (string[] p0, global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? p1)
	{
		if (id_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == IntPtr.Zero)
			id_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardAdditionalInfoListWithCidList", "([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		// Local reference owned by this method until the delete below. The callback handle in slot
		// 1 is borrowed from p1's peer and is not deleted.
		IntPtr native_p0 = JNIEnv.NewArray (p0);
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (native_p0);
		__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		// The copy runs before DeleteLocalRef because native_p0 is no longer usable once its
		// reference is deleted.
		if (p0 != null) {
			JNIEnv.CopyArray (native_p0, p0);
			JNIEnv.DeleteLocalRef (native_p0);
		}
		return __ret;
	}

	static Delegate? cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
#pragma warning disable 0169
	static Delegate GetGetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
	{
		if (cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
			cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
		return cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
	}

	/// <summary>
	/// Entry point for Java calls to getCardInfoListWithSpStatus, taking one string and one
	/// IPipeEventCallback.
	/// </summary>
	static IntPtr n_GetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// GetString copies the Java string into a managed string. The ! only suppresses warnings,
		// so a null Java string arrives as null.
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardInfoListWithSpStatus (p0, p1));
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
	/// <summary>
	/// Strings are immutable on both sides, so unlike the array-taking methods nothing is copied
	/// back after the call.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardInfoListWithSpStatus (string p0, global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? p1)
	{
		if (id_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == IntPtr.Zero)
			id_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardInfoListWithSpStatus", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		// NewString creates a Java string local reference holding p0's characters. It is needed
		// only for the duration of the call.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (native_p0);
		__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		// Releases the temporary Java string once the result has been wrapped. The result's own
		// reference is not affected.
		JNIEnv.DeleteLocalRef (native_p0);
		return __ret;
	}

	static Delegate? cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
#pragma warning disable 0169
	static Delegate GetGetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
	{
		if (cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
			cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
		return cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
	}

	/// <summary>
	/// Same string-plus-callback unwrapping as n_GetCardInfoListWithSpStatus, with the callback
	/// resolved as an IDataListEventCallback for the V3 method.
	/// </summary>
	static IntPtr n_GetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardInfoListWithSpStatusV3 (p0, p1));
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
	/// <summary>
	/// Mirrors GetCardInfoListWithSpStatus, but sends an IDataListEventCallback to
	/// getCardInfoListWithSpStatusV3.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardInfoListWithSpStatusV3 (string p0, global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? p1)
	{
		if (id_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == IntPtr.Zero)
			id_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardInfoListWithSpStatusV3", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		// Temporary Java string for slot 0, released after the call returns.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (native_p0);
		__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		JNIEnv.DeleteLocalRef (native_p0);
		return __ret;
	}

	/// <summary>
	/// Static delegate cache for Java calls into the managed GetCardList.
	/// </summary>
	static Delegate? cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_;
#pragma warning disable 0169
	static Delegate GetGetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_Handler ()
	{
		if (cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ == null)
			cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_);
		return cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_;
	}

	/// <summary>
	/// Resolves the managed target and its ICardListEventCallback without taking ownership of
	/// either JNI reference, then returns the result as a new local reference.
	/// </summary>
	static IntPtr n_GetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardList (p0));
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_;
	/// <summary>
	/// Single-callback call to Java getCardList. The result is wrapped with TransferLocalRef like
	/// every other outgoing method here.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardList (global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback? p0)
	{
		if (id_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ == IntPtr.Zero)
			id_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardList", "(Lcom/torvaria/mfc/mfi/ICardListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		return __ret;
	}

	static Delegate? cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
#pragma warning disable 0169
	static Delegate GetGetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
	{
		if (cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
			cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
		return cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
	}

	/// <summary>
	/// Entry point for Java calls to getCardListV2, resolving the argument as an
	/// IPipeEventCallback.
	/// </summary>
	static IntPtr n_GetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardListV2 (p0));
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
	/// <summary>
	/// p0 is declared non-nullable, but the check below still sends a null argument as a null Java
	/// reference instead of throwing.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardListV2 (global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback p0)
	{
		if (id_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == IntPtr.Zero)
			id_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardListV2", "(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		JValue* __args = stackalloc JValue [1];
		// The handle is read from p0's existing Java peer, so no new reference is created and
		// nothing needs deleting after the call.
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		return __ret;
	}

	static Delegate? cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
#pragma warning disable 0169
	static Delegate GetGetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
	{
		if (cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
			cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
		return cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
	}

	/// <summary>
	/// Entry point for Java calls to getCardListV3, resolving the argument as an
	/// IDataListEventCallback.
	/// </summary>
	static IntPtr n_GetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardListV3 (p0));
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
	/// <summary>
	/// Same shape as GetCardListV2, with an IDataListEventCallback and the getCardListV3 method ID.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardListV3 (global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback p0)
	{
		if (id_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == IntPtr.Zero)
			id_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNIEnv.GetMethodID (class_ref, "getCardListV3", "(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
		return __ret;
	}

	static Delegate? cb_getContainerId_II;
#pragma warning disable 0169
	/// <summary>
	/// The _JniMarshal_PPII_L shape carries two ints by value instead of references, matching
	/// n_GetContainerId_II.
	/// </summary>
	static Delegate GetGetContainerId_IIHandler ()
	{
		if (cb_getContainerId_II == null)
			cb_getContainerId_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerId_II);
		return cb_getContainerId_II;
	}

	/// <summary>
	/// Int arguments arrive as plain values, so native__this is the only handle to resolve. The
	/// result is returned as a new local reference to its Java peer.
	/// </summary>
	static IntPtr n_GetContainerId_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.GetContainerId (p0, p1));
	}
#pragma warning restore 0169

	IntPtr id_getContainerId_II;
	/// <summary>
	/// Returns a FelicaResultInfoByteArray rather than a FelicaResultInfo, matching the return type
	/// in the "(II)" JNI signature.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerId (int p0, int p1)
	{
		if (id_getContainerId_II == IntPtr.Zero)
			id_getContainerId_II = JNIEnv.GetMethodID (class_ref, "getContainerId", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;");
		JValue* __args = stackalloc JValue [2];
		// Ints go into JValue directly, with no references to create or release. GetContainerId(3,
		// 7) sends 3 as the first and 7 as the second Java int, in that order.
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		// The only owned reference in this call is the returned one, and TransferLocalRef hands it
		// to the wrapper.
		global::Com.Torvaria.Mfc.FelicaResultInfoByteArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getContainerId_II, __args), JniHandleOwnership.TransferLocalRef);
		return __ret;
	}

	static Delegate? cb_getContainerIssueInformation_II;
#pragma warning disable 0169
	static Delegate GetGetContainerIssueInformation_IIHandler ()
	{
		if (cb_getContainerIssueInformation_II == null)
			cb_getContainerIssueInformation_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerIssueInformation_II);
		return cb_getContainerIssueInformation_II;
	}

	/// <summary>
	/// Entry point for Java calls to getContainerIssueInformation. Both ints pass straight through
	/// to the managed implementation.
	/// </summary>
	static IntPtr n_GetContainerIssueInformation_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
	{
		global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.GetContainerIssueInformation (p0, p1));
	}
#pragma warning restore 0169

	IntPtr id_getContainerIssueInformation_II;
	/// <summary>
	/// Same two-int call as GetContainerId, against getContainerIssueInformation, with its own
	/// cached method ID.
	/// </summary>
	public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerIssueInformation (int p0, int p1)
	{
		if (id_getContainerIssueInformation_II == IntPtr.Zero)
			id_getContainerIssueInformation_II = JNIEnv.GetMethodID (class_ref, "getContainerIssueInformation", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;");
		JValue* __args = stackalloc JValue [2];
		// Argument order must follow the Java parameter order, since JNI matches arguments by
		// position.
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		global::Com.Torvaria.Mfc.FelicaResultInfoByteArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getContainerIssueInformation_II, __args), JniHandleOwnership.TransferLocalRef);
		return __ret;
	}

}
