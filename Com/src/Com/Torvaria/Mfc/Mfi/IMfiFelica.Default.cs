/*
 * Bridges a Java interface's default implementation to .NET in both directions. Each public
 * virtual method packs its arguments into JNI values, calls the Java method with the matching name
 * and signature on the Java object behind this wrapper, and wraps the returned Java object. Each
 * static n_ method is the reverse entry point: Java calls it to run the managed method, through a
 * delegate that a Get...Handler method creates once and caches in a cb_ field. Strings become
 * temporary Java strings that are freed in finally blocks. Object arguments pass their Handle, and
 * GC.KeepAlive holds those wrappers until the call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	public partial interface IMfiFelica {

		public partial class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {

			/// <summary>
			/// The attribute holds the Java method name, its JNI signature and the name of the
			/// static method that supplies the Java-to-managed delegate. These three strings,
			/// together with the __id constant below, must stay in step. Renaming the C# method
			/// alone changes nothing on the Java side.
			/// </summary>
			[Register ("push", "(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Push (global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper? pushSegmentParcelableWrapper)
			{
				// __id is the Java name and signature joined by a dot. The member cache looks up
				// the Java method ID by this exact text, so it must match the Register attribute
				// character for character.
				const string __id = "push.(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					// The argument block lives only on this call's stack and has one slot per Java
					// parameter. Its size, here 1, must equal the parameter count in the
					// signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null wrapper becomes a zero JNI reference, so Java receives null.
					// Otherwise the wrapper's Handle refers to the existing Java object, which is
					// passed by reference rather than rebuilt.
					__args [0] = new JniArgumentValue ((pushSegmentParcelableWrapper == null) ? IntPtr.Zero : pushSegmentParcelableWrapper.Handle);
					// __rm holds a local JNI reference to whatever Java object the call returned.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// TransferLocalRef hands ownership of that local reference to GetObject. That
					// lets it reuse or create the managed wrapper for the object, and the caller
					// must not delete the reference itself.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Handle was read before the Java call. Keeping the wrapper reachable until
					// here stops the collector from finalizing it and releasing its Java reference
					// while Java may still be using the object.
					GC.KeepAlive (pushSegmentParcelableWrapper);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Supplies the delegate that Java uses to reach n_Read. Casting to _JniMarshal_PPLII_L
			/// fixes the native shape: two pointers (JNI environment and this), one object handle,
			/// two ints, and an object handle returned. This is the same order as n_Read's
			/// parameters.
			/// </summary>
			static Delegate GetRead_Lcom_torvaria_mfc_BlockList_IIHandler ()
			{
				// The delegate is built only on the first request. Later requests return the same
				// cached instance.
				if (cb_read_Lcom_torvaria_mfc_BlockList_II == null)
					cb_read_Lcom_torvaria_mfc_BlockList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_Read_Lcom_torvaria_mfc_BlockList_II);
				return cb_read_Lcom_torvaria_mfc_BlockList_II;
			}

			/// <summary>
			/// Java calls this when read runs on the Java object. It turns raw JNI values into
			/// managed ones and calls the virtual Read, so a C# subclass override is the code that
			/// actually runs.
			/// </summary>
			static IntPtr n_Read_Lcom_torvaria_mfc_BlockList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_blockList, int timeout, int retry)
			{
				// DoNotTransfer is used because the Java caller still owns the references it
				// passed in, so the wrappers must not release them. native__this maps back to the
				// managed peer of the Java object.
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// A zero handle from Java gives a null blockList.
				global::Com.Torvaria.Mfc.BlockList? blockList = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockList> (native_blockList, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle creates a fresh local reference to the result's Java object,
				// and that handle becomes Java's return value.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Read (blockList, timeout, retry));
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// The signature reads as one BlockList object (L...;), then two ints (II). It returns
			/// FelicaResultInfoDataArray, unlike the FelicaResultInfo that the other methods here
			/// return.
			/// </summary>
			[Register ("read", "(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;", "GetRead_Lcom_torvaria_mfc_BlockList_IIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoDataArray? Read (global::Com.Torvaria.Mfc.BlockList? blockList, int timeout, int retry)
			{
				const string __id = "read.(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;";
				try {
					// The three slots follow the Java parameter order: blockList, timeout, retry.
					// The ints are copied by value.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((blockList == null) ? IntPtr.Zero : blockList.Handle);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoDataArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (blockList);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// The delegate type _JniMarshal_PP_L carries only the environment and this pointers,
			/// because reset takes no arguments.
			/// </summary>
			static Delegate GetResetHandler ()
			{
				if (cb_reset == null)
					cb_reset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Reset);
				return cb_reset;
			}

			/// <summary>
			/// With no arguments to convert, the managed result goes straight back to Java as a new
			/// local handle.
			/// </summary>
			static IntPtr n_Reset (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Reset ());
			}

#pragma warning restore 0169

			[Register ("reset", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetResetHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Reset ()
			{
				const string __id = "reset.()Lcom/torvaria/mfc/FelicaResultInfo;";
				// A null argument block is passed because reset has no parameters. No try/finally
				// is needed, since nothing was allocated or needs keeping alive.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PPLLL_L has three object handles after the two pointers: the two strings
			/// and the callback, in Java parameter order.
			/// </summary>
			static Delegate GetSaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_Handler ()
			{
				if (cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ == null)
					cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_SaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_);
				return cb_saveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_;
			}

			/// <summary>
			/// The Java strings are copied into .NET strings before SaveDelete runs. With
			/// DoNotTransfer, Java's own references stay valid and are not freed here.
			/// </summary>
			static IntPtr n_SaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfoJson, IntPtr native_linkageData, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? cardInfoJson = JNIEnv.GetString (native_cardInfoJson, JniHandleOwnership.DoNotTransfer);
				string? linkageData = JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
				// The callback arrives as a managed interface wrapper for the Java object Java
				// passed, or null when Java passed null.
				global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SaveDelete (cardInfoJson, linkageData, _callback));
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// The signature is two java.lang.String values followed by the
			/// ICardReissuableDeleteEventCallback interface. It returns FelicaResultInfo.
			/// </summary>
			[Register ("saveDelete", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardReissuableDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SaveDelete (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback? callback)
			{
				const string __id = "saveDelete.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardReissuableDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// NewString creates a Java copy of each .NET string as a local reference. This
				// method owns both references and releases them in the finally block.
				IntPtr native_cardInfoJson = JNIEnv.NewString (cardInfoJson);
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					__args [1] = new JniArgumentValue (native_linkageData);
					// The callback is typed as an interface, so it is cast to Java.Lang.Object to
					// reach Handle. An implementation that is not a Java.Lang.Object makes this
					// cast throw InvalidCastException before Java is called.
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// JNI local references are limited per native frame. Deleting these two here,
					// even when the Java call throws, keeps repeated calls from piling them up.
					JNIEnv.DeleteLocalRef (native_cardInfoJson);
					JNIEnv.DeleteLocalRef (native_linkageData);
					// Only the callback needs KeepAlive. The strings were already copied into Java
					// strings and are not referenced by handle.
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PPI_L adds a single int after the two pointers, matching select's one
			/// int parameter.
			/// </summary>
			static Delegate GetSelect_IHandler ()
			{
				if (cb_select_I == null)
					cb_select_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Select_I);
				return cb_select_I;
			}

			/// <summary>
			/// systemCode is a plain Java int and arrives unchanged, with no conversion or
			/// reference handling.
			/// </summary>
			static IntPtr n_Select_I (IntPtr jnienv, IntPtr native__this, int systemCode)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Select (systemCode));
			}

#pragma warning restore 0169

			[Register ("select", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelect_IHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Select (int systemCode)
			{
				const string __id = "select.(I)Lcom/torvaria/mfc/FelicaResultInfo;";
				// The only argument is an int, so no try/finally is needed: nothing is allocated,
				// and no wrapper must stay alive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (systemCode);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PPIL_L puts the int before the object handle, matching the
			/// (ILjava/lang/String;) order of selectWithCid.
			/// </summary>
			static Delegate GetSelectWithCid_ILjava_lang_String_Handler ()
			{
				if (cb_selectWithCid_ILjava_lang_String_ == null)
					cb_selectWithCid_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_SelectWithCid_ILjava_lang_String_);
				return cb_selectWithCid_ILjava_lang_String_;
			}

			/// <summary>
			/// native_cid is copied into a .NET string, and a zero handle gives a null cid.
			/// </summary>
			static IntPtr n_SelectWithCid_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int systemCode, IntPtr native_cid)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? cid = JNIEnv.GetString (native_cid, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SelectWithCid (systemCode, cid));
				return __ret;
			}

#pragma warning restore 0169

			[Register ("selectWithCid", "(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithCid_ILjava_lang_String_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SelectWithCid (int systemCode, string? cid)
			{
				const string __id = "selectWithCid.(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// The Java string for cid is a local reference owned here. It is freed in finally
				// whether or not the Java call succeeds.
				IntPtr native_cid = JNIEnv.NewString (cid);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (systemCode);
					__args [1] = new JniArgumentValue (native_cid);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cid);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PPII_L carries two ints, target then systemCode, in the order Java
			/// passes them.
			/// </summary>
			static Delegate GetSelectWithTarget_IIHandler ()
			{
				if (cb_selectWithTarget_II == null)
					cb_selectWithTarget_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_SelectWithTarget_II);
				return cb_selectWithTarget_II;
			}

			static IntPtr n_SelectWithTarget_II (IntPtr jnienv, IntPtr native__this, int target, int systemCode)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SelectWithTarget (target, systemCode));
			}

#pragma warning restore 0169

			[Register ("selectWithTarget", "(II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithTarget_IIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SelectWithTarget (int target, int systemCode)
			{
				const string __id = "selectWithTarget.(II)Lcom/torvaria/mfc/FelicaResultInfo;";
				// Both arguments are ints, so swapping these two slots would still compile and run
				// but would send each value to the wrong Java parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (target);
				__args [1] = new JniArgumentValue (systemCode);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

#pragma warning disable 0169
			/// <summary>
			/// This handler has the same PPI_L shape as select's, but it keeps its own delegate in
			/// its own cb_ field so each Java method is bound separately.
			/// </summary>
			static Delegate GetSetMfiTosAgreement_IHandler ()
			{
				if (cb_setMfiTosAgreement_I == null)
					cb_setMfiTosAgreement_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetMfiTosAgreement_I);
				return cb_setMfiTosAgreement_I;
			}

			/// <summary>
			/// The int code passes through unchanged to the managed SetMfiTosAgreement.
			/// </summary>
			static IntPtr n_SetMfiTosAgreement_I (IntPtr jnienv, IntPtr native__this, int code)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetMfiTosAgreement (code));
			}

#pragma warning restore 0169

			[Register ("setMfiTosAgreement", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetMfiTosAgreement_IHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetMfiTosAgreement (int code)
			{
				const string __id = "setMfiTosAgreement.(I)Lcom/torvaria/mfc/FelicaResultInfo;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (code);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PPIII_L carries three ints in the order nodeCodeSize, timeout, retry.
			/// </summary>
			static Delegate GetSetNodeCodeSize_IIIHandler ()
			{
				if (cb_setNodeCodeSize_III == null)
					cb_setNodeCodeSize_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_SetNodeCodeSize_III);
				return cb_setNodeCodeSize_III;
			}

			static IntPtr n_SetNodeCodeSize_III (IntPtr jnienv, IntPtr native__this, int nodeCodeSize, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetNodeCodeSize (nodeCodeSize, timeout, retry));
			}

#pragma warning restore 0169

			[Register ("setNodeCodeSize", "(III)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetNodeCodeSize_IIIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetNodeCodeSize (int nodeCodeSize, int timeout, int retry)
			{
				const string __id = "setNodeCodeSize.(III)Lcom/torvaria/mfc/FelicaResultInfo;";
				// setNodeCodeSize ends with the same timeout and retry pair as read and
				// setPrivacy. All three values pass by value in Java parameter order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (nodeCodeSize);
				__args [1] = new JniArgumentValue (timeout);
				__args [2] = new JniArgumentValue (retry);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

#pragma warning disable 0169
			/// <summary>
			/// This uses the PPLII_L shape, the same as read's handler, because the whole array
			/// crosses JNI as one object handle followed by two ints.
			/// </summary>
			static Delegate GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler ()
			{
				if (cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II == null)
					cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II);
				return cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
			}

			/// <summary>
			/// Java calls this for setPrivacy. The Java array is turned into a managed array, the
			/// virtual SetPrivacy runs, and the elements are then written back.
			/// </summary>
			static IntPtr n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II (IntPtr jnienv, IntPtr native__this, IntPtr native_privacySettingData, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// GetArray copies the Java array's elements into a new managed PrivacySettingData
				// array. Changes to that array do not reach Java by themselves.
				global::Com.Torvaria.Mfc.PrivacySettingData[]? privacySettingData = (global::Com.Torvaria.Mfc.PrivacySettingData[]?) JNIEnv.GetArray (native_privacySettingData, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Torvaria.Mfc.PrivacySettingData));
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPrivacy (privacySettingData, timeout, retry));
				// After SetPrivacy returns, the managed array is copied back into the Java array,
				// so elements the override replaced are seen by the Java caller. This step is
				// skipped when Java passed null.
				if (privacySettingData != null)
					JNIEnv.CopyArray (privacySettingData, native_privacySettingData);
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// The [L...; descriptor marks an array of PrivacySettingData, followed by the int
			/// timeout and int retry.
			/// </summary>
			[Register ("setPrivacy", "([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetPrivacy (global::Com.Torvaria.Mfc.PrivacySettingData[]? privacySettingData, int timeout, int retry)
			{
				const string __id = "setPrivacy.([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;";
				// NewArray builds a Java array holding the elements' Java objects, and this method
				// owns the local reference to it.
				IntPtr native_privacySettingData = JNIEnv.NewArray (privacySettingData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_privacySettingData);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The copy-back and delete run only when a managed array was given. A null
					// argument leaves nothing to copy or free.
					if (privacySettingData != null) {
						// The Java array is read back before its reference is deleted. Any element
						// changes Java made land in the caller's managed array.
						JNIEnv.CopyArray (native_privacySettingData, privacySettingData);
						JNIEnv.DeleteLocalRef (native_privacySettingData);
					}
					// Keeping the array reachable also keeps its element wrappers alive while Java
					// reads them.
					GC.KeepAlive (privacySettingData);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PPLL_L carries two object handles, the listener and then the app
			/// identification string.
			/// </summary>
			static Delegate GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler ()
			{
				if (cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ == null)
					cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_);
				return cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
			}

			/// <summary>
			/// The listener and string are converted with DoNotTransfer, so Java keeps ownership of
			/// both incoming references.
			/// </summary>
			static IntPtr n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener, IntPtr native_appIdentificationCode)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener? listener = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener> (native_listener, JniHandleOwnership.DoNotTransfer);
				string? appIdentificationCode = JNIEnv.GetString (native_appIdentificationCode, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPushNotificationListener (listener, appIdentificationCode));
				return __ret;
			}

#pragma warning restore 0169

			[Register ("setPushNotificationListener", "(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetPushNotificationListener (global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener? listener, string? appIdentificationCode)
			{
				const string __id = "setPushNotificationListener.(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_appIdentificationCode = JNIEnv.NewString (appIdentificationCode);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The listener is cast to Java.Lang.Object like the callbacks above, and a
					// null listener becomes a zero handle.
					__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					__args [1] = new JniArgumentValue (native_appIdentificationCode);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The temporary Java string is freed, and the listener wrapper is kept alive
					// until the Java call has finished with its handle.
					JNIEnv.DeleteLocalRef (native_appIdentificationCode);
					GC.KeepAlive (listener);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// This uses the same single-int PPI_L shape as select and setMfiTosAgreement, with its
			/// own cached delegate.
			/// </summary>
			static Delegate GetSetSelectTimeout_IHandler ()
			{
				if (cb_setSelectTimeout_I == null)
					cb_setSelectTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetSelectTimeout_I);
				return cb_setSelectTimeout_I;
			}

			static IntPtr n_SetSelectTimeout_I (IntPtr jnienv, IntPtr native__this, int timeout)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetSelectTimeout (timeout));
			}

#pragma warning restore 0169

			[Register ("setSelectTimeout", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetSelectTimeout_IHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetSelectTimeout (int timeout)
			{
				// The one int timeout is the whole argument list, so the method needs no cleanup
				// block.
				const string __id = "setSelectTimeout.(I)Lcom/torvaria/mfc/FelicaResultInfo;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (timeout);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PPLLIL_L spells out the parameter order: string, string, int, then the
			/// callback object, matching silentStart's signature.
			/// </summary>
			static Delegate GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_Handler ()
			{
				if (cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ == null)
					cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_L) n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_);
				return cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_;
			}

			/// <summary>
			/// The two strings are copied to .NET, code stays an int, and the callback is wrapped.
			/// Then the virtual SilentStart runs with them in Java order.
			/// </summary>
			static IntPtr n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountIssuer, IntPtr native_accountName, int code, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? accountIssuer = JNIEnv.GetString (native_accountIssuer, JniHandleOwnership.DoNotTransfer);
				string? accountName = JNIEnv.GetString (native_accountName, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStart (accountIssuer, accountName, code, _callback));
				return __ret;
			}

#pragma warning restore 0169

			[Register ("silentStart", "(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/ISilentStartEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SilentStart (string? accountIssuer, string? accountName, int code, global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback? callback)
			{
				const string __id = "silentStart.(Ljava/lang/String;Ljava/lang/String;ILcom/torvaria/mfc/mfi/ISilentStartEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_accountIssuer = JNIEnv.NewString (accountIssuer);
				IntPtr native_accountName = JNIEnv.NewString (accountName);
				try {
					// There are four slots in signature order: accountIssuer, accountName, code,
					// callback. The two strings are the local references freed in finally.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (native_accountIssuer);
					__args [1] = new JniArgumentValue (native_accountName);
					__args [2] = new JniArgumentValue (code);
					// As with SaveDelete, the callback's Handle is reached through a cast to
					// Java.Lang.Object, and a null callback becomes a zero handle.
					__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_accountIssuer);
					JNIEnv.DeleteLocalRef (native_accountName);
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// The Z in the name is JNI's descriptor for a Java boolean. _JniMarshal_PPLLZIL_L
			/// therefore reads as two strings, a boolean, an int and a callback handle.
			/// </summary>
			static Delegate GetSilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
			{
				// The delegate is created on the first request and cached in its cb_ field, like
				// every other handler here.
				if (cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
					cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZIL_L) n_SilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
				return cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
			}
#pragma warning restore 0169
		}
	}
}
