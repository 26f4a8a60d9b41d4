/*
 * Bridges calls that Java makes on a com/torvaria/mfc/mfi/IMfiFelica$Stub object into the managed
 * IMfiFelica.Stub, which extends Android.OS.Binder and implements IMfiFelica. Each Get…Handler
 * method builds a delegate around its matching static n_ method once, caches it in a cb_ field,
 * and returns it for use as the native entry point of the Java method. When Java calls in, the n_
 * method finds the managed Stub from the this handle and converts each JNI argument into a managed
 * string, array or wrapper object without taking ownership. It then calls the managed member of
 * the same name and turns the result back into a local JNI reference. Java getters such as getIDm
 * reach managed properties, and stop returns nothing.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Torvaria.Mfc.Mfi {
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/IMfiFelica", "", "Com.Torvaria.Mfc.Mfi.IMfiFelicaInvoker")]
	public partial interface IMfiFelica : Android.OS.IInterface {

		[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/IMfiFelica$Stub", DoNotGenerateAcw=true)]
		public abstract partial class Stub : global::Android.OS.Binder, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {
			#pragma warning disable 0169

			/// <summary>
			/// Entry point for Java selectWithCid(int, String). The device int needs no conversion,
			/// but cid arrives as a JNI string handle and must be read into a managed string before
			/// SelectWithCid can run.
			/// </summary>
			static IntPtr n_SelectWithCid_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int device, IntPtr native_cid)
			{
				// Finds the managed Stub behind the Java this reference. DoNotTransfer leaves the
				// handle owned by the Java caller, so the lookup does not release it. The trailing
				// ! only silences the nullable warning and checks nothing.
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the Java string into a managed string. A null Java string gives null, and
				// the ! on the next line passes that null on to SelectWithCid unchanged instead of
				// rejecting it.
				string? cid = Android.Runtime.JNIEnv.GetString (native_cid, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle turns the managed result into a local JNI reference, which is
				// what Java receives as the return value. A null result comes back as IntPtr.Zero,
				// which Java sees as null.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SelectWithCid (device, cid!));
				return __ret;
			}

			/// <summary>
			/// Builds the delegate for selectWithTarget(int, int). The cast to _JniMarshal_PPII_L
			/// must match the shape of n_SelectWithTarget_II: env and this pointers, two ints, and
			/// a reference return.
			/// </summary>
			static Delegate GetSelectWithTarget_IIHandler ()
			{
				// Only the first call creates the delegate, and later calls return the cached one.
				// Keeping it in a static field keeps it reachable, so it is not collected while
				// Java may still call through it. CreateDelegate wraps the target so that a
				// managed exception is raised in Java instead of unwinding through JNI.
				if (cb_selectWithTarget_II == null)
					cb_selectWithTarget_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_SelectWithTarget_II);
				return cb_selectWithTarget_II;
			}

			/// <summary>
			/// Both ints pass through unchanged, so the only conversions are the lookup of this and
			/// the returned reference.
			/// </summary>
			static IntPtr n_SelectWithTarget_II (IntPtr jnienv, IntPtr native__this, int device, int target)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// There is nothing to copy back, so the converted result is returned directly
				// without a local variable.
				return JNIEnv.ToLocalJniHandle (__this.SelectWithTarget (device, target));
			}

			/// <summary>
			/// Uses the _JniMarshal_PPI_L shape, the same one as the setSelectTimeout handler,
			/// because both methods take one int and return a reference. Only the wrapped method
			/// differs.
			/// </summary>
			static Delegate GetSetMfiTosAgreement_IHandler ()
			{
				if (cb_setMfiTosAgreement_I == null)
					cb_setMfiTosAgreement_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetMfiTosAgreement_I);
				return cb_setMfiTosAgreement_I;
			}

			/// <summary>
			/// The device value goes to SetMfiTosAgreement as given. No range check happens here,
			/// so any int, including negatives, reaches the managed implementation.
			/// </summary>
			static IntPtr n_SetMfiTosAgreement_I (IntPtr jnienv, IntPtr native__this, int device)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetMfiTosAgreement (device));
			}

			/// <summary>
			/// Three int parameters give the PPIII_L shape.
			/// </summary>
			static Delegate GetSetNodeCodeSize_IIIHandler ()
			{
				if (cb_setNodeCodeSize_III == null)
					cb_setNodeCodeSize_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_SetNodeCodeSize_III);
				return cb_setNodeCodeSize_III;
			}

			/// <summary>
			/// serviceCode and blockMax are both int, so swapping them would still compile. They
			/// must stay in the Java order (device, serviceCode, blockMax), because JNI passes
			/// arguments by position only.
			/// </summary>
			static IntPtr n_SetNodeCodeSize_III (IntPtr jnienv, IntPtr native__this, int device, int serviceCode, int blockMax)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetNodeCodeSize (device, serviceCode, blockMax));
			}

			/// <summary>
			/// Handler for setPrivacy(PrivacySettingData[], int, int). The array arrives as one
			/// reference followed by two ints, which gives the _JniMarshal_PPLII_L shape.
			/// </summary>
			static Delegate GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler ()
			{
				if (cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II == null)
					cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II);
				return cb_setPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II;
			}

			/// <summary>
			/// This is the only n_ method here that copies data back into a Java argument after the
			/// managed call returns.
			/// </summary>
			static IntPtr n_SetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_II (IntPtr jnienv, IntPtr native__this, IntPtr native_privacySettingData, int device, int target)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// GetArray builds a managed PrivacySettingData[] from the Java array, using the
				// element type given as the third argument. A null Java array yields null, and
				// that null is passed on to SetPrivacy.
				global::Com.Torvaria.Mfc.PrivacySettingData[]? privacySettingData = (global::Com.Torvaria.Mfc.PrivacySettingData[]?) JNIEnv.GetArray (native_privacySettingData, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Torvaria.Mfc.PrivacySettingData));
				// The managed call runs first and its result is converted at once, so the
				// copy-back below cannot change what is returned.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPrivacy (privacySettingData, device, target));
				// CopyArray writes the managed array's elements back into the Java array, so slots
				// that SetPrivacy replaced are visible to the Java caller. The step is skipped
				// when the Java array was null, since there is nothing to write into.
				if (privacySettingData != null)
					JNIEnv.CopyArray (privacySettingData, native_privacySettingData);
				return __ret;
			}

			/// <summary>
			/// Two references in and one out give the PPLL_L shape: the listener object and the
			/// systemCode string.
			/// </summary>
			static Delegate GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler ()
			{
				if (cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ == null)
					cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_);
				return cb_setPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_;
			}

			static IntPtr n_SetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener, IntPtr native_systemCode)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Resolves the listener handle to a managed IFelicaPushAppNotificationListener
				// wrapper. If Java passed null, listener is null and is forwarded as such.
				global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener? listener = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener> (native_listener, JniHandleOwnership.DoNotTransfer)!;
				// systemCode stays a string and is not parsed here, so any format check is left to
				// SetPushNotificationListener.
				string? systemCode = Android.Runtime.JNIEnv.GetString (native_systemCode, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPushNotificationListener (listener!, systemCode!));
				return __ret;
			}

			/// <summary>
			/// Second use of the PPI_L shape. The cb_setSelectTimeout_I cache is still separate
			/// from the setMfiTosAgreement one, because each delegate wraps a different method.
			/// </summary>
			static Delegate GetSetSelectTimeout_IHandler ()
			{
				if (cb_setSelectTimeout_I == null)
					cb_setSelectTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetSelectTimeout_I);
				return cb_setSelectTimeout_I;
			}

			/// <summary>
			/// milliSeconds is passed as a raw int with no unit conversion or bounds check, so 0 or
			/// a negative value reaches SetSelectTimeout unchanged.
			/// </summary>
			static IntPtr n_SetSelectTimeout_I (IntPtr jnienv, IntPtr native__this, int milliSeconds)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetSelectTimeout (milliSeconds));
			}

			/// <summary>
			/// The shape letters follow the Java parameters: two Strings (LL), an int (I), a
			/// callback (L), and a reference return (L), giving _JniMarshal_PPLLIL_L.
			/// </summary>
			static Delegate GetSilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_Handler ()
			{
				if (cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ == null)
					cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_L) n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_);
				return cb_silentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_;
			}

			/// <summary>
			/// The order appId, inputData, device, callbackEvent must match the Java declaration,
			/// because JNI matches arguments by position and not by name.
			/// </summary>
			static IntPtr n_SilentStart_Ljava_lang_String_Ljava_lang_String_ILcom_torvaria_mfc_mfi_ISilentStartEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appId, IntPtr native_inputData, int device, IntPtr native_callbackEvent)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? appId = Android.Runtime.JNIEnv.GetString (native_appId, JniHandleOwnership.DoNotTransfer);
				string? inputData = Android.Runtime.JNIEnv.GetString (native_inputData, JniHandleOwnership.DoNotTransfer);
				// The callback reference is resolved through the ISilentStartEventCallback
				// interface, so any Java object implementing that interface is accepted.
				global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback? callbackEvent = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartEventCallback> (native_callbackEvent, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStart (appId!, inputData!, device, callbackEvent!));
				return __ret;
			}

			/// <summary>
			/// The Z in PPLLZIL_L is the boolean isLedOn, which sits between the two strings and
			/// the device int.
			/// </summary>
			static Delegate GetSilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
			{
				if (cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
					cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZIL_L) n_SilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
				return cb_silentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
			}

			/// <summary>
			/// isLedOn comes in directly as a bool, because the delegate shape declares it as Z, so
			/// no conversion step is needed for it.
			/// </summary>
			static IntPtr n_SilentStartForMfiAdmin_Ljava_lang_String_Ljava_lang_String_ZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appId, IntPtr native_inputData, bool isLedOn, int device, IntPtr native_callbackEvent)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? appId = Android.Runtime.JNIEnv.GetString (native_appId, JniHandleOwnership.DoNotTransfer);
				string? inputData = Android.Runtime.JNIEnv.GetString (native_inputData, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callbackEvent = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native_callbackEvent, JniHandleOwnership.DoNotTransfer)!;
				// Both admin-callback variants below reuse the
				// ISilentStartForMfiAdminEventCallback type, so one implementation can serve all
				// three methods.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStartForMfiAdmin (appId!, inputData!, isLedOn, device, callbackEvent!));
				return __ret;
			}

			static Delegate GetSilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
			{
				if (cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
					cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZIIL_L) n_SilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
				return cb_silentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
			}

			/// <summary>
			/// validLockAntenna comes right after device. Both are int, so only their position
			/// tells them apart.
			/// </summary>
			static IntPtr n_SilentStartForMfiAdminV2_Ljava_lang_String_Ljava_lang_String_ZIILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appId, IntPtr native_inputData, bool isLedOn, int device, int validLockAntenna, IntPtr native_callbackEvent)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? appId = Android.Runtime.JNIEnv.GetString (native_appId, JniHandleOwnership.DoNotTransfer);
				string? inputData = Android.Runtime.JNIEnv.GetString (native_inputData, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callbackEvent = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native_callbackEvent, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStartForMfiAdminV2 (appId!, inputData!, isLedOn, device, validLockAntenna, callbackEvent!));
				return __ret;
			}

			/// <summary>
			/// V3 puts a second boolean before device instead of an extra int, giving PPLLZZIL_L.
			/// </summary>
			static Delegate GetSilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_Handler ()
			{
				if (cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ == null)
					cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZZIL_L) n_SilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_);
				return cb_silentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_;
			}

			/// <summary>
			/// isLedOn and isLockUi are both bool, so swapping them would compile without any
			/// warning. They must stay in this order to match the Java method.
			/// </summary>
			static IntPtr n_SilentStartForMfiAdminV3_Ljava_lang_String_Ljava_lang_String_ZZILcom_torvaria_mfc_mfi_ISilentStartForMfiAdminEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appId, IntPtr native_inputData, bool isLedOn, bool isLockUi, int device, IntPtr native_callbackEvent)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? appId = Android.Runtime.JNIEnv.GetString (native_appId, JniHandleOwnership.DoNotTransfer);
				string? inputData = Android.Runtime.JNIEnv.GetString (native_inputData, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback? callbackEvent = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallback> (native_callbackEvent, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SilentStartForMfiAdminV3 (appId!, inputData!, isLedOn, isLockUi, device, callbackEvent!));
				return __ret;
			}

			/// <summary>
			/// Four reference parameters and a reference return give PPLLLL_L. The parameters are
			/// the appId string, a DeviceList, an IFSCEventListener and an IMfiFelica.
			/// </summary>
			static Delegate GetStart_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_Handler ()
			{
				if (cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ == null)
					cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_L) n_Start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_);
				return cb_start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_;
			}

			/// <summary>
			/// mfiFelica is passed separately from this, so Start receives two IMfiFelica values:
			/// the Stub being called and the argument.
			/// </summary>
			static IntPtr n_Start_Ljava_lang_String_Lcom_torvaria_mfc_DeviceList_Lcom_torvaria_mfc_IFSCEventListener_Lcom_torvaria_mfc_mfi_IMfiFelica_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appId, IntPtr native_deviceList, IntPtr native_fscListener, IntPtr native_mfiFelica)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? appId = Android.Runtime.JNIEnv.GetString (native_appId, JniHandleOwnership.DoNotTransfer);
				// DeviceList is resolved as a class wrapper, while the two arguments after it are
				// resolved through interface types.
				global::Com.Torvaria.Mfc.DeviceList? deviceList = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.DeviceList> (native_deviceList, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.IFSCEventListener? fscListener = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFSCEventListener> (native_fscListener, JniHandleOwnership.DoNotTransfer)!;
				// mfiFelica is resolved through the IMfiFelica interface, independently of __this,
				// so it can be any Java object that implements the interface.
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica? mfiFelica = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (native_mfiFelica, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Start (appId!, deviceList!, fscListener!, mfiFelica!));
				return __ret;
			}

			/// <summary>
			/// stop takes no arguments and returns void, giving _JniMarshal_PP_V. It is the only
			/// handler here whose shape ends in V.
			/// </summary>
			static Delegate GetStopHandler ()
			{
				if (cb_stop == null)
					cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
				return cb_stop;
			}

			/// <summary>
			/// Because the method is void, no local reference is created and Java receives no
			/// value.
			/// </summary>
			static void n_Stop (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.Stop ();
			}

			/// <summary>
			/// The delete and disable upload handlers share the PPL_L shape: one callback reference
			/// in, one reference out.
			/// </summary>
			static Delegate GetUploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler ()
			{
				if (cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ == null)
					cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_);
				return cb_uploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
			}

			/// <summary>
			/// The callback is the only argument, and its wrapper is handed straight to
			/// UploadCardsToDelete.
			/// </summary>
			static IntPtr n_UploadCardsToDelete_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackEvent)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callbackEvent = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback> (native_callbackEvent, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UploadCardsToDelete (callbackEvent!));
				return __ret;
			}

			static Delegate GetUploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_Handler ()
			{
				if (cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ == null)
					cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_);
				return cb_uploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_;
			}

			/// <summary>
			/// Matches the delete path line for line. Only the called member, UploadCardsToDisable,
			/// differs.
			/// </summary>
			static IntPtr n_UploadCardsToDisable_Lcom_torvaria_mfc_mfi_ICardsUploadEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackEvent)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback? callbackEvent = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallback> (native_callbackEvent, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UploadCardsToDisable (callbackEvent!));
				return __ret;
			}

			/// <summary>
			/// write(BlockDataList, int, int) uses the same PPLII_L shape as setPrivacy, but here
			/// the reference is a single BlockDataList object rather than an array.
			/// </summary>
			static Delegate GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler ()
			{
				if (cb_write_Lcom_torvaria_mfc_BlockDataList_II == null)
					cb_write_Lcom_torvaria_mfc_BlockDataList_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_Write_Lcom_torvaria_mfc_BlockDataList_II);
				return cb_write_Lcom_torvaria_mfc_BlockDataList_II;
			}

			/// <summary>
			/// Unlike the setPrivacy array path, no copy-back step follows the managed call here.
			/// </summary>
			static IntPtr n_Write_Lcom_torvaria_mfc_BlockDataList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_writeBDL, int device, int blockNumberMax)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.BlockDataList? writeBDL = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.BlockDataList> (native_writeBDL, JniHandleOwnership.DoNotTransfer)!;
				// blockNumberMax is passed third, after device, in the order the Java method
				// declares.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Write (writeBDL!, device, blockNumberMax));
				return __ret;
			}

			/// <summary>
			/// The handlers from here to the end serve Java getters. They take nothing beyond env
			/// and this and return a reference, so all of them use PP_L.
			/// </summary>
			static Delegate GetGetCurrentAccountHashHandler ()
			{
				if (cb_getCurrentAccountHash == null)
					cb_getCurrentAccountHash = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentAccountHash);
				return cb_getCurrentAccountHash;
			}

			/// <summary>
			/// Java getCurrentAccountHash is served by the managed CurrentAccountHash property. An
			/// implementation supplies a property getter here, not a method.
			/// </summary>
			static IntPtr n_GetCurrentAccountHash (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Reading the property and converting the result happen in one expression, since
				// nothing else needs cleanup.
				return JNIEnv.ToLocalJniHandle (__this.CurrentAccountHash);
			}

			static Delegate GetGetICCodeHandler ()
			{
				if (cb_getICCode == null)
					cb_getICCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetICCode);
				return cb_getICCode;
			}

			/// <summary>
			/// Reads the ICCode property, so each call from Java evaluates the getter again.
			/// </summary>
			static IntPtr n_GetICCode (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.ICCode);
			}

			static Delegate GetGetIDmHandler ()
			{
				if (cb_getIDm == null)
					cb_getIDm = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIDm);
				return cb_getIDm;
			}

			/// <summary>
			/// Reads the IDm property. The result goes back to Java as a local reference, or
			/// IntPtr.Zero when it is null.
			/// </summary>
			static IntPtr n_GetIDm (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.IDm);
			}

			static Delegate GetGetInterfaceHandler ()
			{
				if (cb_getInterface == null)
					cb_getInterface = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInterface);
				return cb_getInterface;
			}

			/// <summary>
			/// Java getInterface is served by the managed Interface property of this Stub.
			/// </summary>
			static IntPtr n_GetInterface (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Interface);
			}

			static Delegate GetGetLocalCidListHandler ()
			{
				if (cb_getLocalCidList == null)
					cb_getLocalCidList = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocalCidList);
				return cb_getLocalCidList;
			}

			/// <summary>
			/// LocalCidList and LocalCidListV2 are separate properties, each with its own cached
			/// delegate, so each Java getter reads only its own property.
			/// </summary>
			static IntPtr n_GetLocalCidList (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.LocalCidList);
			}

			static Delegate GetGetLocalCidListV2Handler ()
			{
				if (cb_getLocalCidListV2 == null)
					cb_getLocalCidListV2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocalCidListV2);
				return cb_getLocalCidListV2;
			}

			/// <summary>
			/// Reads LocalCidListV2. Nothing here combines it with or falls back to LocalCidList.
			/// </summary>
			static IntPtr n_GetLocalCidListV2 (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.LocalCidListV2);
			}

			static Delegate GetGetRFSStateHandler ()
			{
				if (cb_getRFSState == null)
					cb_getRFSState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRFSState);
				return cb_getRFSState;
			}

			/// <summary>
			/// Reads RFSState and returns whatever the implementation reports, without checking or
			/// mapping the value.
			/// </summary>
			static IntPtr n_GetRFSState (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.RFSState);
			}

			static Delegate GetGetSeInfomationHandler ()
			{
				if (cb_getSeInfomation == null)
					cb_getSeInfomation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSeInfomation);
				return cb_getSeInfomation;
			}

			static IntPtr n_GetSeInfomation (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Reads the SeInfomation property and returns its reference unchanged.
				return JNIEnv.ToLocalJniHandle (__this.SeInfomation);
			}

			static Delegate GetGetSelectTimeoutHandler ()
			{
				if (cb_getSelectTimeout == null)
					cb_getSelectTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSelectTimeout);
				return cb_getSelectTimeout;
			}

			/// <summary>
			/// This getter pairs with setSelectTimeout: the setter path calls the SetSelectTimeout
			/// method, while this path reads the SelectTimeout property. Its shape ends in L, so
			/// the value goes back to Java as a reference, not a raw int.
			/// </summary>
			static IntPtr n_GetSelectTimeout (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SelectTimeout);
			}

			static Delegate GetGetSystemCodeHandler ()
			{
				if (cb_getSystemCode == null)
					cb_getSystemCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSystemCode);
				return cb_getSystemCode;
			}

			static IntPtr n_GetSystemCode (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Reads SystemCode. Note that setPushNotificationListener takes a system code as a
				// string argument, but nothing here links that argument to this property.
				return JNIEnv.ToLocalJniHandle (__this.SystemCode);
			}

			static Delegate GetGetUnsupportMfiService1CardPositionHandler ()
			{
				if (cb_getUnsupportMfiService1CardPosition == null)
					cb_getUnsupportMfiService1CardPosition = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUnsupportMfiService1CardPosition);
				return cb_getUnsupportMfiService1CardPosition;
			}

			/// <summary>
			/// Reads UnsupportMfiService1CardPosition and converts it like the other getters, with
			/// null becoming IntPtr.Zero.
			/// </summary>
			static IntPtr n_GetUnsupportMfiService1CardPosition (IntPtr jnienv, IntPtr native__this)
			{
				Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub __this = global::Java.Lang.Object.GetObject<Com.Torvaria.Mfc.Mfi.IMfiFelica.Stub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.UnsupportMfiService1CardPosition);
			}

			/// <summary>
			/// The Java class name here must equal the one in the Register attribute on Stub.
			/// JniPeerMembers uses it to resolve the members of
			/// com/torvaria/mfc/mfi/IMfiFelica$Stub.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/mfi/IMfiFelica$Stub", typeof (Stub));
		}
	}
}
