/*
 * Bridges the IMfiFelica interface to a Java object that implements it, in both directions. Each
 * operation has a cached JNI method ID, a cached delegate, a static n_ entry point that Java calls
 * into, and a public method that calls into Java. Both directions follow the same steps: turn
 * managed arguments into JNI handles (strings and arrays into new local references, objects into
 * their Handle), make the call, wrap the returned object, and release the temporary references.
 * Method IDs and delegates are filled in on first use and reused for every later call on any
 * instance.
 */
using System;
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi
{
	internal partial class IMfiFelicaInvoker : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {

		/// <summary>
		/// JNI method ID for Java deleteV2, looked up once against class_ref. IntPtr.Zero means it
		/// has not been resolved yet.
		/// </summary>
		static IntPtr id_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_;
		/// <summary>
		/// Holds the delegate around n_DeleteV2 once it has been created, so every registration
		/// request gets the same delegate object.
		/// </summary>
		static Delegate cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on first call and returns the cached one after that. The cast fixes
		/// the native shape: env and this pointers, three object references, and an object
		/// reference as the return value.
		/// </summary>
		static Delegate GetDeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_Handler ()
		{
			if (cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ == null)
				cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_DeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_);
			return cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_;
		}

		/// <summary>
		/// Entry point when Java calls deleteV2 on a managed implementation. The raw handles are
		/// borrowed from the calling Java frame, so every lookup uses DoNotTransfer and nothing
		/// here frees them.
		/// </summary>
		static IntPtr n_DeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// Finds the managed object behind the Java this reference. The `!` only silences
			// nullability warnings; this line does no check.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Turns the Java string handle into a managed string. A null Java reference gives a
			// null p0, which the `!` below passes on unchanged.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback? p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
			// The managed implementation does the actual work. This method only converts arguments
			// and the result.
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.DeleteV2 (p0!, p1!, p2!);
			// Hands the result back to Java as a new local reference, which Java then owns for the
			// rest of its frame.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		/// <summary>
		/// Managed-to-Java call. Both strings become new Java strings that exist only for this
		/// call, while the callback is passed by its existing Handle.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo DeleteV2 (string p0, string p1, global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback p2)
		{
			// The descriptor must match the Java method exactly: two Strings and a callback in,
			// FelicaResultInfo out. Otherwise no method ID is found.
			if (id_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ == IntPtr.Zero)
				id_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ = JNIEnv.GetMethodID (class_ref, "deleteV2", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Three slots, one for each Java parameter, in declaration order. The size and order
			// must stay in step with the descriptor.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			// A null callback becomes IntPtr.Zero, which Java receives as null. The cast to
			// Java.Lang.Object reaches Handle through the interface type.
			__args [2] = new JValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// TransferLocalRef gives the returned local reference to the wrapper, so the caller
			// does not delete it.
			global::Com.Torvaria.Mfc.FelicaResultInfo? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// The string references are deleted only after the call returns, because Java reads
			// them during the call.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			// Whatever GetObject produced is returned as is. The `!` adds no runtime check.
			return __ret!;
		}

		/// <summary>
		/// Cached method ID for Java disable(CardInfo, callback), resolved on the first call to
		/// Disable.
		/// </summary>
		static IntPtr id_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_;
		static Delegate cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Same caching pattern as the other handlers. Here the delegate shape has two
		/// object-reference parameters.
		/// </summary>
		static Delegate GetDisable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_Handler ()
		{
			if (cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ == null)
				cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_);
			return cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge for disable. The CardInfo and callback are looked up as managed
		/// wrappers and are not copied.
		/// </summary>
		static IntPtr n_Disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A zero handle gives a null CardInfo, which is then passed to Disable through the
			// `!`.
			global::Com.Torvaria.Mfc.Mfi.CardInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.Disable (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		/// <summary>
		/// Unlike the string-taking overloads, no local references are created here. Both arguments
		/// already have Java handles, so there is nothing to delete afterwards.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Disable (global::Com.Torvaria.Mfc.Mfi.CardInfo p0, global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback p1)
		{
			// Descriptor for disable: a CardInfo and an ICardDisableEventCallback in,
			// FelicaResultInfo out.
			if (id_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ == IntPtr.Zero)
				id_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ = JNIEnv.GetMethodID (class_ref, "disable", "(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardDisableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [2];
			// A null CardInfo is sent to Java as a null reference rather than rejected here.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret!;
		}

		/// <summary>
		/// Method ID for disableV2, which identifies the card by a String rather than a CardInfo
		/// object.
		/// </summary>
		static IntPtr id_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_;
		static Delegate cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_;
#pragma warning disable 0169
		static Delegate GetDisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_Handler ()
		{
			if (cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ == null)
				cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_);
			return cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge for disableV2: string id plus V2 callback, result passed back as
		/// a local handle.
		/// </summary>
		static IntPtr n_DisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.DisableV2 (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		/// <summary>
		/// Same steps as DeleteV2 with one string: create the Java string, call, then delete the
		/// string.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo DisableV2 (string p0, global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback p1)
		{
			if (id_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ == IntPtr.Zero)
				id_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ = JNIEnv.GetMethodID (class_ref, "disableV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDisableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// The only temporary local reference in this call, released after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// Deleting after CallObjectMethod keeps the string valid for the whole Java call.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret!;
		}

		/// <summary>
		/// Method ID for enable(CardInfo, callback). This is the CardInfo-based counterpart of
		/// enableV2.
		/// </summary>
		static IntPtr id_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_;
		static Delegate cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_;
#pragma warning disable 0169
		static Delegate GetEnable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_Handler ()
		{
			if (cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ == null)
				cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_);
			return cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge for enable. It borrows the handles and returns the managed result
		/// as a fresh local reference.
		/// </summary>
		static IntPtr n_Enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Torvaria.Mfc.Mfi.CardInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.Enable (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		/// <summary>
		/// Passes existing handles only, so no cleanup follows the call, unlike EnableV2 and
		/// EnableCachedCard.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Enable (global::Com.Torvaria.Mfc.Mfi.CardInfo p0, global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback p1)
		{
			if (id_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ == IntPtr.Zero)
				id_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ = JNIEnv.GetMethodID (class_ref, "enable", "(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [2];
			// Null CardInfo maps to a zero handle. Any null check belongs to the Java side.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret!;
		}

		/// <summary>
		/// Method ID for enableCachedCard, which takes a String and an
		/// ICachedCardEnableEventCallback.
		/// </summary>
		static IntPtr id_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_;
		static Delegate cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_;
#pragma warning disable 0169
		static Delegate GetEnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_Handler ()
		{
			if (cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ == null)
				cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_EnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_);
			return cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge for enableCachedCard. It uses the same borrow, call and
		/// return-local-handle steps as the other string overloads.
		/// </summary>
		static IntPtr n_EnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.EnableCachedCard (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		/// <summary>
		/// Creates a temporary Java string for p0, calls, then deletes the string before returning.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo EnableCachedCard (string p0, global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback p1)
		{
			if (id_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ == IntPtr.Zero)
				id_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ = JNIEnv.GetMethodID (class_ref, "enableCachedCard", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICachedCardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret!;
		}

		/// <summary>
		/// Method ID for enableV2 (String, ICardEnableV2EventCallback).
		/// </summary>
		static IntPtr id_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_;
		static Delegate cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_;
#pragma warning disable 0169
		static Delegate GetEnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_Handler ()
		{
			if (cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ == null)
				cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_EnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_);
			return cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge for enableV2.
		/// </summary>
		static IntPtr n_EnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.EnableV2 (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		/// <summary>
		/// Same argument handling as DisableV2. Only the Java method name and the callback type
		/// differ.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo EnableV2 (string p0, global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback p1)
		{
			if (id_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ == IntPtr.Zero)
				id_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ = JNIEnv.GetMethodID (class_ref, "enableV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardEnableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret!;
		}

		/// <summary>
		/// Method ID for executeFelicaCommand. The suffix matches the descriptor "([BII)": a byte
		/// array and two ints.
		/// </summary>
		static IntPtr id_executeFelicaCommand_arrayBII;
		static Delegate cb_executeFelicaCommand_arrayBII;
#pragma warning disable 0169
		/// <summary>
		/// The delegate shape here has one object reference and two ints, matching the n_ signature
		/// below.
		/// </summary>
		static Delegate GetExecuteFelicaCommand_arrayBIIHandler ()
		{
			if (cb_executeFelicaCommand_arrayBII == null)
				cb_executeFelicaCommand_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_ExecuteFelicaCommand_arrayBII);
			return cb_executeFelicaCommand_arrayBII;
		}

		/// <summary>
		/// Java-to-managed bridge. The two ints arrive as plain values, and only the byte array
		/// needs converting.
		/// </summary>
		static IntPtr n_ExecuteFelicaCommand_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java byte array into a new managed array, so the managed method works on
			// a copy.
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The result is converted to a handle before the copy-back below. The managed call
			// runs first and may change p0.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ExecuteFelicaCommand (p0!, p1, p2));
			// Writes the managed array back into the Java array, so changes made by the managed
			// implementation reach the Java caller. For example, if p0[0] is set to 5, Java then
			// sees 5 at index 0. This is skipped when Java passed null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169
		/// <summary>
		/// Array arguments go both ways: p0 is copied into a new Java array, and after the call the
		/// Java contents are copied back into p0, so p0 may be changed on return.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray ExecuteFelicaCommand (byte[] p0, int p1, int p2)
		{
			if (id_executeFelicaCommand_arrayBII == IntPtr.Zero)
				id_executeFelicaCommand_arrayBII = JNIEnv.GetMethodID (class_ref, "executeFelicaCommand", "([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			// The Java method runs against the copied array, not against p0 itself.
			global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (JNIEnv.CallObjectMethod (Handle, id_executeFelicaCommand_arrayBII, __args), JniHandleOwnership.TransferLocalRef);
			// Copy-back and delete both depend on p0 being non-null. Both must happen after the
			// call, and the copy must come before the delete so the Java array is still valid when
			// read.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret!;
		}

		/// <summary>
		/// Method ID for existEmptySlot, which takes no arguments.
		/// </summary>
		static IntPtr id_existEmptySlot;
		static Delegate cb_existEmptySlot;
#pragma warning disable 0169
		static Delegate GetExistEmptySlotHandler ()
		{
			if (cb_existEmptySlot == null)
				cb_existEmptySlot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ExistEmptySlot);
			return cb_existEmptySlot;
		}

		/// <summary>
		/// Java-to-managed bridge with no arguments beyond the receiver. The managed result is
		/// returned as a local handle.
		/// </summary>
		static IntPtr n_ExistEmptySlot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ExistEmptySlot ());
		}
#pragma warning restore 0169
		/// <summary>
		/// No arguments means no JValue buffer, so this method and ExistService do not need unsafe.
		/// </summary>
		public global::Com.Torvaria.Mfc.FelicaResultInfoInt ExistEmptySlot ()
		{
			if (id_existEmptySlot == IntPtr.Zero)
				id_existEmptySlot = JNIEnv.GetMethodID (class_ref, "existEmptySlot", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
			// Calls the argument-less CallObjectMethod overload and gives the returned local
			// reference to the FelicaResultInfoInt wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod (Handle, id_existEmptySlot), JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Method ID for existService. Its result type is FelicaResultInfoBoolean.
		/// </summary>
		static IntPtr id_existService;
		static Delegate cb_existService;
#pragma warning disable 0169
		static Delegate GetExistServiceHandler ()
		{
			if (cb_existService == null)
				cb_existService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ExistService);
			return cb_existService;
		}

		static IntPtr n_ExistService (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ExistService ());
		}
#pragma warning restore 0169
		/// <summary>
		/// Same steps as ExistEmptySlot. Only the Java method name and the wrapped result type
		/// differ.
		/// </summary>
		public global::Com.Torvaria.Mfc.FelicaResultInfoBoolean ExistService ()
		{
			if (id_existService == IntPtr.Zero)
				id_existService = JNIEnv.GetMethodID (class_ref, "existService", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;");
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (JNIEnv.CallObjectMethod (Handle, id_existService), JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Method ID for existUnsupportMfiService1Card (String plus its own event callback type).
		/// </summary>
		static IntPtr id_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_;
		static Delegate cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_;
#pragma warning disable 0169
		static Delegate GetExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_Handler ()
		{
			if (cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ == null)
				cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_);
			return cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge. The string and callback are borrowed with DoNotTransfer, and the
		/// result becomes a local handle.
		/// </summary>
		static IntPtr n_ExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.ExistUnsupportMfiService1Card (p0!, p1!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		/// <summary>
		/// Follows the one-string pattern: the temporary Java string is created before the call and
		/// deleted after it.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo ExistUnsupportMfiService1Card (string p0, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback p1)
		{
			if (id_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ == IntPtr.Zero)
				id_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ = JNIEnv.GetMethodID (class_ref, "existUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardExistEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret!;
		}

		/// <summary>
		/// Method ID for getBlockCountInformation. The descriptor "([III)" reads as an int array
		/// followed by two ints.
		/// </summary>
		static IntPtr id_getBlockCountInformation_arrayIII;
		static Delegate cb_getBlockCountInformation_arrayIII;
#pragma warning disable 0169
		static Delegate GetGetBlockCountInformation_arrayIIIHandler ()
		{
			if (cb_getBlockCountInformation_arrayIII == null)
				cb_getBlockCountInformation_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetBlockCountInformation_arrayIII);
			return cb_getBlockCountInformation_arrayIII;
		}

		/// <summary>
		/// Java-to-managed bridge, the int-array version of n_ExecuteFelicaCommand. The array is
		/// copied in and then written back after the managed call.
		/// </summary>
		static IntPtr n_GetBlockCountInformation_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java int array into a new managed int[] that the managed method can
			// change.
			int[]? p0 = (int[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetBlockCountInformation (p0!, p1, p2));
			// Pushes any changes the managed method made to p0 back into the Java array the caller
			// passed.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169
		/// <summary>
		/// The int array goes both ways, as in ExecuteFelicaCommand: element changes made on the
		/// Java side are copied back into p0.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray GetBlockCountInformation (int[] p0, int p1, int p2)
		{
			if (id_getBlockCountInformation_arrayIII == IntPtr.Zero)
				id_getBlockCountInformation_arrayIII = JNIEnv.GetMethodID (class_ref, "getBlockCountInformation", "([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			// The result wrapper takes ownership of the returned local reference.
			global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray? __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray> (JNIEnv.CallObjectMethod (Handle, id_getBlockCountInformation_arrayIII, __args), JniHandleOwnership.TransferLocalRef);
			// A null p0 skips both the copy-back and the delete.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret!;
		}

		/// <summary>
		/// Method ID slot for getCachedCardList, whose only parameter is an IDataListEventCallback.
		/// </summary>
		static IntPtr id_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		static Delegate cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
#pragma warning disable 0169
		static Delegate GetGetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
		{
			if (cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
				cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
			return cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge taking only a callback. It has a single object-reference
		/// parameter, matching the _JniMarshal_PPL_L delegate shape.
		/// </summary>
		static IntPtr n_GetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The callback wrapper is looked up without taking ownership. A zero handle becomes
			// null and is passed on through the `!`.
			global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed implementation gets the callback as is. Whatever it returns is sent back
			// to Java as a new local reference.
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = __this.GetCachedCardList (p0!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
	}
}
