/*
 * Lets managed code call the methods of a Java object that implements IMfiFelica, and lets Java
 * call back into a managed implementation of the same interface, across JNI. Each interface method
 * comes as a pair. The public instance method looks up and caches its Java method ID on class_ref,
 * packs its arguments into a stack-allocated JValue array, calls CallObjectMethod on this object's
 * Handle and wraps the returned reference. The static n_ method is exposed through a lazily built,
 * cached delegate: it turns raw JNI handles into managed objects, calls the managed
 * implementation, and returns the result as a new local reference. Array arguments are copied back
 * after the call in both directions, and Java strings and arrays built for outgoing calls are
 * released once the call returns.
 */
using System;

using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Torvaria.Mfc.Mfi
{
	internal partial class IMfiFelicaInvoker : Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {
		/// <summary>
		/// Caches the delegate built for
		/// n_GetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_. The field is static,
		/// so all instances share one delegate, built the first time it is requested while the
		/// field is still null.
		/// </summary>
		static Delegate cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the cached callback delegate, creating it on the first call. The cast to the
		/// marshal delegate type fixes its shape to the n_ method's parameters: the JNI
		/// environment, the Java object, one int and one reference, returning a reference.
		/// JNINativeWrapper.CreateDelegate then wraps that method in the delegate handed out here.
		/// </summary>
		static Delegate GetGetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_Handler ()
		{
			if (cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ == null)
				cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_GetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_);
			return cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_;
		}

		/// <summary>
		/// Entry point for Java calling getGoogleTos on an object backed by a managed IMfiFelica.
		/// The handles arrive as raw pointers and are looked up with DoNotTransfer, because the
		/// Java caller owns them and they must not be released here.
		/// </summary>
		static IntPtr n_GetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Turns the managed result into a new local JNI reference, which is what Java receives
			// as the return value.
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetGoogleTos (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the Java method ID for getGoogleTos, resolved lazily; IntPtr.Zero means it has not
		/// been looked up yet. This is an instance field, so each invoker object resolves the ID
		/// once, on its own first call.
		/// </summary>
		IntPtr id_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_;
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetGoogleTos (int p0, global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback p1)
		{
			// The lookup uses the exact JNI signature string. If a parameter or return type in it
			// disagrees with the Java method, GetMethodID cannot find the method.
			if (id_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ == IntPtr.Zero)
				id_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ = JNIEnv.GetMethodID (class_ref, "getGoogleTos", "(ILcom/torvaria/mfc/mfi/IGoogleTosGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// Allocates two slots, one per Java parameter, in the order of the signature: the int
			// first, then the callback.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// A null callback is passed as IntPtr.Zero, which Java receives as null. Otherwise the
			// callback's existing Java handle is passed, without creating a new reference.
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// The Java method returns a local reference. TransferLocalRef hands ownership of it to
			// the wrapper that GetObject produces, which is why no DeleteLocalRef follows.
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetKeyVersion.
		/// </summary>
		static Delegate cb_getKeyVersion_III;
#pragma warning disable 0169
		static Delegate GetGetKeyVersion_IIIHandler ()
		{
			if (cb_getKeyVersion_III == null)
				cb_getKeyVersion_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetKeyVersion_III);
			return cb_getKeyVersion_III;
		}

		/// <summary>
		/// Java-side entry for getKeyVersion. The three ints arrive by value, so only the Java
		/// object needs to be mapped to its managed peer.
		/// </summary>
		static IntPtr n_GetKeyVersion_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetKeyVersion (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getKeyVersion_III;
		/// <summary>
		/// Forwards three ints, in the order given, to the Java getKeyVersion and returns its
		/// result wrapper. Ints need no conversion or cleanup, so nothing is released after the
		/// call.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt GetKeyVersion (int p0, int p1, int p2)
		{
			if (id_getKeyVersion_III == IntPtr.Zero)
				id_getKeyVersion_III = JNIEnv.GetMethodID (class_ref, "getKeyVersion", "(III)Lcom/torvaria/mfc/FelicaResultInfoInt;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfoInt __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getKeyVersion_III, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetKeyVersionV2, whose first
		/// parameter is an int array.
		/// </summary>
		static Delegate cb_getKeyVersionV2_arrayIII;
#pragma warning disable 0169
		static Delegate GetGetKeyVersionV2_arrayIIIHandler ()
		{
			if (cb_getKeyVersionV2_arrayIII == null)
				cb_getKeyVersionV2_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetKeyVersionV2_arrayIII);
			return cb_getKeyVersionV2_arrayIII;
		}

		/// <summary>
		/// Java-side entry for getKeyVersionV2, whose first argument is a Java int array.
		/// </summary>
		static IntPtr n_GetKeyVersionV2_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java array into a new managed int[]. The managed implementation
			// works on this copy, not on the Java array itself.
			int[] p0 = (int[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetKeyVersionV2 (p0, p1, p2));
			// Copies the managed elements back into the Java array after the call, so any element
			// the implementation changed is seen by the Java caller. This step is skipped when the
			// array was null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getKeyVersionV2_arrayIII;
		/// <summary>
		/// Calls the Java getKeyVersionV2 with p0 marshalled as a Java int array that the Java side
		/// may modify. For example, with p0 = {1, 2}, a two-element Java array holding 1 and 2 is
		/// created. If the Java method sets its first element to 5, the copy-back afterwards leaves
		/// p0 = {5, 2}.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray GetKeyVersionV2 (int[] p0, int p1, int p2)
		{
			if (id_getKeyVersionV2_arrayIII == IntPtr.Zero)
				id_getKeyVersionV2_arrayIII = JNIEnv.GetMethodID (class_ref, "getKeyVersionV2", "([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;");
			// Builds a separate Java array from p0. Java never sees the managed array itself,
			// which is why the copy-back below is needed.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			// The array goes in slot 0 because the signature "([III)" lists it first, ahead of the
			// two ints.
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getKeyVersionV2_arrayIII, __args), JniHandleOwnership.TransferLocalRef);
			// Both the copy-back and the release depend on p0 being non-null. The copy runs before
			// the release because it reads from native_p0.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetLinkageDataList.
		/// </summary>
		static Delegate cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_;
#pragma warning disable 0169
		static Delegate GetGetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_Handler ()
		{
			if (cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ == null)
				cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_L) n_GetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_);
			return cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_;
		}

		/// <summary>
		/// Java-side entry for getLinkageDataList. An int, a Java String array and a callback
		/// object arrive.
		/// </summary>
		static IntPtr n_GetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java String array into a managed string[] copy for the implementation
			// to use.
			string[] p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetLinkageDataList (p0, p1, p2));
			// Writes the managed strings back into the Java array after the call, so any
			// replacement the implementation made reaches the Java caller.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_;
		/// <summary>
		/// Calls the Java getLinkageDataList with an int, a string array and an optional callback.
		/// The array round-trips like the int array in GetKeyVersionV2, so any change the Java
		/// method makes to its elements appears in p1 afterwards.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetLinkageDataList (int p0, string[] p1, global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback p2)
		{
			if (id_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ == IntPtr.Zero)
				id_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ = JNIEnv.GetMethodID (class_ref, "getLinkageDataList", "(I[Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILinkageDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// Creates a Java String array from p1 for the duration of this call.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			// A null callback is passed to Java as null.
			__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// Copies back before releasing; a null p1 skips both steps.
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetLocalPartialCardInfoList, which
		/// takes a single string.
		/// </summary>
		static Delegate cb_getLocalPartialCardInfoList_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetLocalPartialCardInfoList_Ljava_lang_String_Handler ()
		{
			if (cb_getLocalPartialCardInfoList_Ljava_lang_String_ == null)
				cb_getLocalPartialCardInfoList_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetLocalPartialCardInfoList_Ljava_lang_String_);
			return cb_getLocalPartialCardInfoList_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-side entry for getLocalPartialCardInfoList. The Java string is read into a managed
		/// string without taking ownership of its reference.
		/// </summary>
		static IntPtr n_GetLocalPartialCardInfoList_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetLocalPartialCardInfoList (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getLocalPartialCardInfoList_Ljava_lang_String_;
		/// <summary>
		/// Passes one string to the Java getLocalPartialCardInfoList and returns the wrapped
		/// result. Unlike arrays, strings are not copied back.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray GetLocalPartialCardInfoList (string p0)
		{
			if (id_getLocalPartialCardInfoList_Ljava_lang_String_ == IntPtr.Zero)
				id_getLocalPartialCardInfoList_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getLocalPartialCardInfoList", "(Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;");
			// Creates a new Java string from p0, which must be released after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getLocalPartialCardInfoList_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			// Releases the string unconditionally once the call has returned, since the Java
			// method has finished using it by then.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetLocalPartialCardInfoListForList.
		/// It shares the single-reference marshal type with the string variant, because a Java
		/// array also arrives as one reference.
		/// </summary>
		static Delegate cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetLocalPartialCardInfoListForList_arrayLjava_lang_String_Handler ()
		{
			if (cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_ == null)
				cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetLocalPartialCardInfoListForList_arrayLjava_lang_String_);
			return cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java-side entry for the list variant. It takes a Java String array instead of a single
		/// string and copies it back after the managed call, as the other array entries do.
		/// </summary>
		static IntPtr n_GetLocalPartialCardInfoListForList_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetLocalPartialCardInfoListForList (p0));
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getLocalPartialCardInfoListForList_arrayLjava_lang_String_;
		/// <summary>
		/// Works like GetLocalPartialCardInfoList but with a string array. The array is marshalled
		/// to Java, copied back into p0 after the call, and then released.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray GetLocalPartialCardInfoListForList (string[] p0)
		{
			if (id_getLocalPartialCardInfoListForList_arrayLjava_lang_String_ == IntPtr.Zero)
				id_getLocalPartialCardInfoListForList_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getLocalPartialCardInfoListForList", "([Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getLocalPartialCardInfoListForList_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetMfiTosData. It has the same
		/// int-plus-callback shape as the getGoogleTos entry, so it uses the same marshal delegate
		/// type.
		/// </summary>
		static Delegate cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_;
#pragma warning disable 0169
		static Delegate GetGetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_Handler ()
		{
			if (cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ == null)
				cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_GetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_);
			return cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_;
		}

		/// <summary>
		/// Java-side entry for getMfiTosData. It maps the Java object and the callback to their
		/// managed peers before calling the implementation.
		/// </summary>
		static IntPtr n_GetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetMfiTosData (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_;
		/// <summary>
		/// Calls the Java getMfiTosData with an int and an optional callback. The callback is
		/// passed by its handle, so Java receives the callback's own Java peer.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetMfiTosData (int p0, global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback p1)
		{
			if (id_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ == IntPtr.Zero)
				id_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ = JNIEnv.GetMethodID (class_ref, "getMfiTosData", "(ILcom/torvaria/mfc/mfi/IMfiTosDataGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetNodeInformation.
		/// </summary>
		static Delegate cb_getNodeInformation_III;
#pragma warning disable 0169
		static Delegate GetGetNodeInformation_IIIHandler ()
		{
			if (cb_getNodeInformation_III == null)
				cb_getNodeInformation_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetNodeInformation_III);
			return cb_getNodeInformation_III;
		}

		/// <summary>
		/// Java-side entry for getNodeInformation. The three ints are passed straight through.
		/// </summary>
		static IntPtr n_GetNodeInformation_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetNodeInformation (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getNodeInformation_III;
		/// <summary>
		/// Forwards three ints to the Java getNodeInformation. It and GetPrivacyNodeInformation
		/// take the same arguments and return the same result type; they differ only in the Java
		/// method name they look up.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation GetNodeInformation (int p0, int p1, int p2)
		{
			if (id_getNodeInformation_III == IntPtr.Zero)
				id_getNodeInformation_III = JNIEnv.GetMethodID (class_ref, "getNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getNodeInformation_III, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetPrivacyNodeInformation. It is
		/// kept separate from the getNodeInformation delegate even though the two share a marshal
		/// type.
		/// </summary>
		static Delegate cb_getPrivacyNodeInformation_III;
#pragma warning disable 0169
		static Delegate GetGetPrivacyNodeInformation_IIIHandler ()
		{
			if (cb_getPrivacyNodeInformation_III == null)
				cb_getPrivacyNodeInformation_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_GetPrivacyNodeInformation_III);
			return cb_getPrivacyNodeInformation_III;
		}

		static IntPtr n_GetPrivacyNodeInformation_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetPrivacyNodeInformation (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getPrivacyNodeInformation_III;
		/// <summary>
		/// Uses the same marshalling as GetNodeInformation, but resolves and calls
		/// getPrivacyNodeInformation, with its own cached method ID.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation GetPrivacyNodeInformation (int p0, int p1, int p2)
		{
			if (id_getPrivacyNodeInformation_III == IntPtr.Zero)
				id_getPrivacyNodeInformation_III = JNIEnv.GetMethodID (class_ref, "getPrivacyNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getPrivacyNodeInformation_III, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed GetRemainedCards, whose only
		/// parameter is a callback.
		/// </summary>
		static Delegate cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_;
#pragma warning disable 0169
		static Delegate GetGetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_Handler ()
		{
			if (cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ == null)
				cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_);
			return cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_;
		}

		/// <summary>
		/// Java-side entry for getRemainedCards. Its single argument is the callback object.
		/// </summary>
		static IntPtr n_GetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetRemainedCards (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_;
		/// <summary>
		/// Calls the Java getRemainedCards with just a callback. If p0 is null, the Java method
		/// receives null.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetRemainedCards (global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback p0)
		{
			if (id_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ == IntPtr.Zero)
				id_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ = JNIEnv.GetMethodID (class_ref, "getRemainedCards", "(Lcom/torvaria/mfc/mfi/IRemainedCardsEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static Delegate cb_getSystemCodeList_II;
#pragma warning disable 0169
		static Delegate GetGetSystemCodeList_IIHandler ()
		{
			if (cb_getSystemCodeList_II == null)
				cb_getSystemCodeList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetSystemCodeList_II);
			return cb_getSystemCodeList_II;
		}

		/// <summary>
		/// Java-side entry for getSystemCodeList. Two ints are passed through to the managed
		/// implementation.
		/// </summary>
		static IntPtr n_GetSystemCodeList_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.GetSystemCodeList (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getSystemCodeList_II;
		/// <summary>
		/// Forwards two ints to the Java getSystemCodeList, in the order given, and wraps the
		/// returned object.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoIntArray GetSystemCodeList (int p0, int p1)
		{
			if (id_getSystemCodeList_II == IntPtr.Zero)
				id_getSystemCodeList_II = JNIEnv.GetMethodID (class_ref, "getSystemCodeList", "(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			global::Com.Torvaria.Mfc.FelicaResultInfoIntArray __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoIntArray> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getSystemCodeList_II, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for the parameterless Java method identifyService.
		/// </summary>
		static Delegate cb_identifyService;
#pragma warning disable 0169
		static Delegate GetIdentifyServiceHandler ()
		{
			if (cb_identifyService == null)
				cb_identifyService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_IdentifyService);
			return cb_identifyService;
		}

		/// <summary>
		/// Java-side entry for identifyService. Only the environment and the Java object arrive, so
		/// the peer lookup is the only step before the call.
		/// </summary>
		static IntPtr n_IdentifyService (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.IdentifyService ());
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_identifyService;
		/// <summary>
		/// Calls the Java identifyService with no arguments. The method is not unsafe, because it
		/// allocates no JValue array and uses the CallObjectMethod overload that takes no
		/// arguments.
		/// </summary>
		public global::Com.Torvaria.Mfc.FelicaResultInfoInt IdentifyService ()
		{
			if (id_identifyService == IntPtr.Zero)
				id_identifyService = JNIEnv.GetMethodID (class_ref, "identifyService", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
			global::Com.Torvaria.Mfc.FelicaResultInfoInt __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_identifyService), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static Delegate cb_inactivateFelica;
#pragma warning disable 0169
		static Delegate GetInactivateFelicaHandler ()
		{
			if (cb_inactivateFelica == null)
				cb_inactivateFelica = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InactivateFelica);
			return cb_inactivateFelica;
		}

		/// <summary>
		/// Java-side entry for inactivateFelica, which has no arguments.
		/// </summary>
		static IntPtr n_InactivateFelica (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.InactivateFelica ());
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_inactivateFelica;
		/// <summary>
		/// Calls the Java inactivateFelica with no arguments and returns the wrapped result. Like
		/// IdentifyService, it needs no argument marshalling or cleanup.
		/// </summary>
		public global::Com.Torvaria.Mfc.FelicaResultInfo InactivateFelica ()
		{
			if (id_inactivateFelica == IntPtr.Zero)
				id_inactivateFelica = JNIEnv.GetMethodID (class_ref, "inactivateFelica", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_inactivateFelica), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls into the managed Initialize, which takes a string and
		/// a callback, both as references.
		/// </summary>
		static Delegate cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_;
#pragma warning disable 0169
		static Delegate GetInitialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_Handler ()
		{
			if (cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ == null)
				cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_);
			return cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_;
		}

		/// <summary>
		/// Java-side entry for initialize. A Java string and a callback arrive, and both are
		/// converted without taking ownership.
		/// </summary>
		static IntPtr n_Initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.ToLocalJniHandle (__this.Initialize (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_;
		/// <summary>
		/// Calls the Java initialize with a string and an optional callback. The string is created
		/// as a new Java string and released after the call; the callback is passed by its existing
		/// handle and is not released.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Initialize (string p0, global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback p1)
		{
			if (id_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ == IntPtr.Zero)
				id_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ = JNIEnv.GetMethodID (class_ref, "initialize", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IInitializedEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// Releases the string only after CallObjectMethod has returned, since the call reads
			// it.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for Java calls to isChipInitialized.
		/// </summary>
		static Delegate cb_isChipInitialized;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for n_IsChipInitialized on first request and reuses it afterwards.
		/// It uses the same no-argument marshal delegate type as the identifyService and
		/// inactivateFelica entries.
		/// </summary>
		static Delegate GetIsChipInitializedHandler ()
		{
			if (cb_isChipInitialized == null)
				cb_isChipInitialized = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_IsChipInitialized);
			return cb_isChipInitialized;
		}
#pragma warning restore 0169
	}
}
