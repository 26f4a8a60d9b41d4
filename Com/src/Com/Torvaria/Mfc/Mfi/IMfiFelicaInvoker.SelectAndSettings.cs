/*
 * Bridges managed code and a Java object that implements the Felica interface, with calls going
 * through JNI in both directions. For outbound calls, each public method looks up a Java method ID
 * on first use and caches it in a static field. It then packs its arguments into a stack-allocated
 * JValue array, calls the Java method on base.Handle, wraps the returned local reference as a
 * FelicaResultInfo, and frees the local references it created for strings or arrays. For inbound
 * calls, each n_ method is entered from Java with raw handles and converts them to managed objects
 * without taking ownership. It calls the matching interface method on the managed peer and returns
 * a new local reference. Each Get...Handler method builds the delegate that exposes its n_ method
 * to the runtime and caches it for reuse.
 */
using System;
using Android.Runtime;
using System.Linq;
using System.Text;
using Android.OS;
namespace Com.Torvaria.Mfc.Mfi {
	internal partial class IMfiFelicaInvoker : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {

		/// <summary>
		/// Takes no arguments, so it uses the CallObjectMethod overload without an argument array.
		/// </summary>
		public global::Com.Torvaria.Mfc.FelicaResultInfo Reset ()
		{
			// The descriptor must match the Java method exactly:
			// "()Lcom/torvaria/mfc/FelicaResultInfo;" means no parameters and an object return. A
			// mismatch surfaces when GetMethodID runs on the first call, not at build time.
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			// TransferLocalRef gives the wrapper ownership of the reference Java returned, so this
			// method does not delete it.
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_reset), JniHandleOwnership.TransferLocalRef);
		}
	
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate for n_SaveDelete on the first request and returns the cached
		/// instance afterward. JNINativeWrapper.CreateDelegate wraps the target in the runtime's
		/// handling for calls that arrive from Java.
		/// </summary>
		static Delegate GetSaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_Handler ()
		{
			if (cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ == null)
				cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_SaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_);
			return cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_;
		}

		/// <summary>
		/// Entry point when Java calls saveDelete on an object implemented in managed code. The
		/// incoming handles belong to the calling Java frame, so each is read with DoNotTransfer
		/// and none is deleted here.
		/// </summary>
		static IntPtr n_SaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// Resolves the managed object behind Java's this. The call below goes through the
			// interface, so whichever managed class implements IMfiFelica receives it.
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The callback is wrapped from its handle without taking ownership, and the nullable
			// type lets a Java null pass through to SaveDelete.
			global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback? p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle creates a fresh local reference to the result so Java gets a handle
			// that is valid in its own frame; a null result becomes a zero handle.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SaveDelete (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound call: both strings become new Java strings, the callback is passed by its
		/// existing handle, and saveDelete runs on the wrapped Java object.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SaveDelete (string? p0, string? p1, global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback? p2)
		{
			if (id_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ == IntPtr.Zero)
				id_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ = JNIEnv.GetMethodID (class_ref, "saveDelete", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardReissuableDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// NewString returns local references owned by this method. They must stay alive
			// through the Java call, so they are deleted only after CallObjectMethod returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// stackalloc keeps the argument block on the stack for the life of the method, which
			// is why the method is unsafe. The slots must follow the descriptor's order: string,
			// string, callback.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			// A null callback becomes a zero handle, which Java reads as null. A non-null callback
			// is passed by its existing Handle, so no reference is created for it and none is
			// deleted.
			__args [2] = new JValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// Frees the two string references once Java has returned. Without this they would stay
			// in the JNI local reference table until the enclosing native frame ends, and many
			// calls in one frame could fill that table.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
	
#pragma warning disable 0169
		/// <summary>
		/// Same lazily cached delegate pattern, here with PPI_L: two pointers, one int and a handle
		/// return.
		/// </summary>
		static Delegate GetSelect_IHandler ()
		{
			if (cb_select_I == null)
				cb_select_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Select_I);
			return cb_select_I;
		}

		/// <summary>
		/// Java passes the int by value, so unlike object arguments it needs no conversion before
		/// reaching Select.
		/// </summary>
		static IntPtr n_Select_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The result is returned as a new local reference for the calling Java frame.
			return JNIEnv.ToLocalJniHandle (__this.Select (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// An int needs no JNI reference, so there is nothing to delete after the call. Select(3),
		/// for example, stores 3 in the single JValue slot and Java's select receives 3.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Select (int p0)
		{
			if (id_select_I == IntPtr.Zero)
				id_select_I = JNIEnv.GetMethodID (class_ref, "select", "(I)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_select_I, __args), JniHandleOwnership.TransferLocalRef);
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPIL_L: an int followed by one string handle.
		/// </summary>
		static Delegate GetSelectWithCid_ILjava_lang_String_Handler ()
		{
			if (cb_selectWithCid_ILjava_lang_String_ == null)
				cb_selectWithCid_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_SelectWithCid_ILjava_lang_String_);
			return cb_selectWithCid_ILjava_lang_String_;
		}

		/// <summary>
		/// Inbound selectWithCid: the int arrives as is, and only the string handle is converted,
		/// without taking ownership.
		/// </summary>
		static IntPtr n_SelectWithCid_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SelectWithCid (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Of the two arguments, only the string allocates a local reference, so it is the one
		/// deleted after the call.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SelectWithCid (int p0, string? p1)
		{
			if (id_selectWithCid_ILjava_lang_String_ == IntPtr.Zero)
				id_selectWithCid_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "selectWithCid", "(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Slot 0 holds the int and slot 1 the string, in the order given by
			// "(ILjava/lang/String;)".
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_selectWithCid_ILjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPII_L: two int arguments and a handle return.
		/// </summary>
		static Delegate GetSelectWithTarget_IIHandler ()
		{
			if (cb_selectWithTarget_II == null)
				cb_selectWithTarget_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_SelectWithTarget_II);
			return cb_selectWithTarget_II;
		}

		/// <summary>
		/// Both ints arrive by value, so they go straight to the managed SelectWithTarget.
		/// </summary>
		static IntPtr n_SelectWithTarget_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SelectWithTarget (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes two ints in order. SelectWithTarget(1, 2) puts 1 in slot 0 and 2 in slot 1,
		/// matching "(II)". Because both are ints, JNI cannot detect swapped slots.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SelectWithTarget (int p0, int p1)
		{
			if (id_selectWithTarget_II == IntPtr.Zero)
				id_selectWithTarget_II = JNIEnv.GetMethodID (class_ref, "selectWithTarget", "(II)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_selectWithTarget_II, __args), JniHandleOwnership.TransferLocalRef);
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPI_L delegate for the single-int setMfiTosAgreement callback.
		/// </summary>
		static Delegate GetSetMfiTosAgreement_IHandler ()
		{
			if (cb_setMfiTosAgreement_I == null)
				cb_setMfiTosAgreement_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetMfiTosAgreement_I);
			return cb_setMfiTosAgreement_I;
		}

		/// <summary>
		/// Inbound setMfiTosAgreement: forwards the int unchanged to the managed implementation.
		/// </summary>
		static IntPtr n_SetMfiTosAgreement_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetMfiTosAgreement (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards the int unchanged. This method applies no range check, so any validation
		/// happens on the Java side.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetMfiTosAgreement (int p0)
		{
			if (id_setMfiTosAgreement_I == IntPtr.Zero)
				id_setMfiTosAgreement_I = JNIEnv.GetMethodID (class_ref, "setMfiTosAgreement", "(I)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_setMfiTosAgreement_I, __args), JniHandleOwnership.TransferLocalRef);
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPIII_L: three int arguments and a handle return.
		/// </summary>
		static Delegate GetSetNodeCodeSize_IIIHandler ()
		{
			if (cb_setNodeCodeSize_III == null)
				cb_setNodeCodeSize_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_SetNodeCodeSize_III);
			return cb_setNodeCodeSize_III;
		}

		/// <summary>
		/// Inbound setNodeCodeSize: the three ints keep the order Java used.
		/// </summary>
		static IntPtr n_SetNodeCodeSize_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetNodeCodeSize (p0, p1, p2));
		}
#pragma warning restore 0169

		/// <summary>
		/// All three ints have the same type, so the slot order alone decides which Java parameter
		/// gets which value. Reordering slots would still pass the descriptor lookup.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetNodeCodeSize (int p0, int p1, int p2)
		{
			if (id_setNodeCodeSize_III == IntPtr.Zero)
				id_setNodeCodeSize_III = JNIEnv.GetMethodID (class_ref, "setNodeCodeSize", "(III)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_setNodeCodeSize_III, __args), JniHandleOwnership.TransferLocalRef);
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPLII_L: one array handle, two ints and a handle return.
		/// </summary>
		static Delegate GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler ()
		{
			if (cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II == null)
				cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II);
			return cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
		}

		/// <summary>
		/// Inbound setPrivacy: the Java array is read into a new managed array. Element changes
		/// made by the managed implementation are copied back before returning, so Java sees them
		/// as if the array were shared.
		/// </summary>
		static IntPtr n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray builds a managed PrivacySettingData[] from the Java array; the typeof
			// argument gives the element type to wrap each element as.
			global::Com.Torvaria.Mfc.PrivacySettingData[]? p0 = (global::Com.Torvaria.Mfc.PrivacySettingData[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Torvaria.Mfc.PrivacySettingData));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPrivacy (p0, p1, p2));
			// The copy back into the Java array is skipped when Java passed no array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound: the managed array is copied into a new Java array. After Java returns, the
		/// elements are copied back into p0 so changes made on the Java side reach the caller. With
		/// a two-element p0, Java receives a two-element array, and if it replaces element 1, p0[1]
		/// holds the replacement afterward.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetPrivacy (global::Com.Torvaria.Mfc.PrivacySettingData[]? p0, int p1, int p2)
		{
			if (id_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II == IntPtr.Zero)
				id_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II = JNIEnv.GetMethodID (class_ref, "setPrivacy", "([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;");
			// NewArray creates a separate Java array, so Java never works on p0 directly; that is
			// why the copy-back step below is needed.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II, __args), JniHandleOwnership.TransferLocalRef);
			// Both the copy-back and the deletion of the array reference run only for a non-null
			// p0.
			if (p0 != null) {
				global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPLL_L: a listener handle, a string handle and a handle return.
		/// </summary>
		static Delegate GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler ()
		{
			if (cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ == null)
				cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_);
			return cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
		}

		/// <summary>
		/// Inbound setPushNotificationListener: both handles are read without ownership before the
		/// managed method is called.
		/// </summary>
		static IntPtr n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPushNotificationListener (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound: the listener is passed by its existing handle, and only the string gets a new
		/// local reference, which is deleted after the call.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetPushNotificationListener (global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener? p0, string? p1)
		{
			if (id_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ == IntPtr.Zero)
				id_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPushNotificationListener", "(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			// A null listener is sent as a zero handle, which Java reads as null.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (native_p1);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPI_L delegate for the single-int setSelectTimeout callback.
		/// </summary>
		static Delegate GetSetSelectTimeout_IHandler ()
		{
			if (cb_setSelectTimeout_I == null)
				cb_setSelectTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetSelectTimeout_I);
			return cb_setSelectTimeout_I;
		}

		/// <summary>
		/// Inbound setSelectTimeout: the int is forwarded without conversion.
		/// </summary>
		static IntPtr n_SetSelectTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetSelectTimeout (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// The value is forwarded as given; no unit conversion or range check happens here.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetSelectTimeout (int p0)
		{
			if (id_setSelectTimeout_I == IntPtr.Zero)
				id_setSelectTimeout_I = JNIEnv.GetMethodID (class_ref, "setSelectTimeout", "(I)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_setSelectTimeout_I, __args), JniHandleOwnership.TransferLocalRef);
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPLLIL_L: two strings, an int, then a callback handle.
		/// </summary>
		static Delegate GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_Handler ()
		{
			if (cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ == null)
				cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_L) n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_);
			return cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_;
		}

		/// <summary>
		/// Inbound silentStart: the int p2 arrives by value between the handles, and only the
		/// strings and the callback are converted.
		/// </summary>
		static IntPtr n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, IntPtr native_p3)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback? p3 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback> (native_p3, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStart (p0, p1, p2, p3));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound silentStart: two new strings, an int and the callback's existing handle, in the
		/// order "(String, String, I, callback)".
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SilentStart (string? p0, string? p1, int p2, global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback? p3)
		{
			if (id_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ == IntPtr.Zero)
				id_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ = JNIEnv.GetMethodID (class_ref, "silentStart", "(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/ISilentStartEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Four slots; the int goes in slot 2 between the strings and the callback, as the
			// descriptor requires.
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// Deletes both string references. The callback handle was not created here, so it is
			// left alone.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPLLZIL_L: Z marks the bool that sits between the strings and the int.
		/// </summary>
		static Delegate GetSilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
		{
			if (cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
				cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZIL_L) n_SilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
			return cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		}

		/// <summary>
		/// The bool arrives already converted from Java's boolean by the delegate signature, so it
		/// needs no handling here.
		/// </summary>
		static IntPtr n_SilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, int p3, IntPtr native_p4)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The callback is the fifth argument; it is wrapped without ownership like the others.
			global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? p4 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native_p4, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStartForMfiAdmin (p0, p1, p2, p3, p4));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same flow as SilentStart, with a bool before the int, which makes five slots.
		/// </summary>
		public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SilentStartForMfiAdmin (string? p0, string? p1, bool p2, int p3, global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? p4)
		{
			if (id_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == IntPtr.Zero)
				id_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNIEnv.GetMethodID (class_ref, "silentStartForMfiAdmin", "(Ljava/lang/String;Ljava/lang/String;ZILcom/torvaria/mfc/mfi/ISilentStartForMfiAdminEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			// JValue(bool) stores a Java boolean, matching the Z in the descriptor.
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			__args [4] = new JValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
			// The two strings are the only local references created, and they are freed right
			// after this call.
			global::Com.Torvaria.Mfc.FelicaResultInfo __ret = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
	
#pragma warning disable 0169
		/// <summary>
		/// PPLLZIIL_L: like the admin variant, but with a second int before the callback.
		/// </summary>
		static Delegate GetSilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
		{
			if (cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
				cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZIIL_L) n_SilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
			return cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
		}

		/// <summary>
		/// Inbound silentStartForMfiAdminV2: the bool and both ints arrive by value, while the
		/// strings and callback are converted with DoNotTransfer.
		/// </summary>
		static IntPtr n_SilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, int p3, int p4, IntPtr native_p5)
		{
			global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? p5 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native_p5, JniHandleOwnership.DoNotTransfer);
			// The result goes back to Java as a new local reference, or a zero handle if it is
			// null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStartForMfiAdminV2 (p0, p1, p2, p3, p4, p5));
			return __ret;
		}
#pragma warning restore 0169
	}
}
