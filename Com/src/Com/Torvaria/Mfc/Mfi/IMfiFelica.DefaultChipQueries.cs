/*
 * Lets managed code and Java call the same set of query and control methods on one Java object, in
 * both directions. Each public virtual method packs its arguments into a stack block of JNI values
 * and invokes the Java method named by its "name.signature" id through _members. It then wraps the
 * returned local reference as a managed result that owns that reference. Each static Get...Handler
 * builds a delegate to its n_ method once and caches it; the Register attribute names that handler
 * so Java can reach managed overrides. The n_ method finds the managed peer, converts handles to
 * managed values, calls the virtual method and returns a new local reference. Array arguments are
 * copied across and then copied back after the call, so changes made on either side reach the
 * caller.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi
{
	public partial interface IMfiFelica : global::Android.OS.IInterface, global::Java.Interop.IJavaPeerable
	{
		public partial class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica
		{
			/// <summary>
			/// The three Register values tie this method to its Java name, its JNI signature (an
			/// int and a callback object in, a FelicaResultInfo object out) and the connector that
			/// binds Java-side calls. Changing one of them without the others breaks that link.
			/// </summary>
			[Register ("getGoogleTos", "(ILcom/torvaria/mfc/mfi/IGoogleTosGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetGoogleTos (int code, global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback? callback)
			{
				// The id is the Java method name, a dot, then the JNI signature. _members resolves
				// the Java method from this text, so it must match the signature in Register
				// exactly.
				const string __id = "getGoogleTos.(ILcom/torvaria/mfc/mfi/IGoogleTosGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					// The block holds one slot per parameter, two here. It lives on the stack only
					// for this call, which is enough because InvokeVirtualObjectMethod returns
					// before the method exits.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (code);
					// A null callback is passed as a zero handle, which Java receives as null.
					// Otherwise the peer's JNI handle is passed, and that handle is only valid
					// while the managed object stays alive.
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// TransferLocalRef gives the returned local reference to the wrapper. Each
					// call therefore leaves no extra local reference behind.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps callback reachable until the Java call returns. Once its handle has
					// been packed, nothing else in this method uses the object, and the collector
					// could otherwise reclaim the peer during the call.
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector that Register names for getKeyVersion. The first call creates the delegate
			/// to n_GetKeyVersion_III and caches it in cb_getKeyVersion_III. The static field also
			/// keeps the delegate reachable while native code can still call it.
			/// </summary>
			static Delegate GetGetKeyVersion_IIIHandler ()
			{
				if (cb_getKeyVersion_III == null)
					cb_getKeyVersion_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, IntPtr>) n_GetKeyVersion_III);
				return cb_getKeyVersion_III;
			}

			/// <summary>
			/// Runs when Java calls getKeyVersion on this object: the JNI environment and receiver
			/// come first, then the three ints exactly as Java passed them.
			/// </summary>
			static IntPtr n_GetKeyVersion_III (IntPtr jnienv, IntPtr native__this, int serviceCode, int timeout, int retry)
			{
				// DoNotTransfer is used because native__this belongs to the Java caller. The
				// lookup returns the managed peer, so if a subclass overrides GetKeyVersion, that
				// override is the one that runs.
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// ToLocalJniHandle turns the managed result into a new local reference, which Java
				// takes over as the return value.
				return JNIEnv.ToLocalJniHandle (__this.GetKeyVersion (serviceCode, timeout, retry));
			}
#pragma warning restore 0169

			[Register ("getKeyVersion", "(III)Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetKeyVersion_IIIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? GetKeyVersion (int serviceCode, int timeout, int retry)
			{
				// In the signature, (III) means three int parameters, matching the three values
				// packed below. The L...; part is the object return type.
				const string __id = "getKeyVersion.(III)Lcom/torvaria/mfc/FelicaResultInfoInt;";
				// Only ints cross to Java here, so no JNI reference is created and the finally has
				// nothing to release.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (serviceCode);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getKeyVersionV2, with the same lazy create-and-cache pattern; the
			/// delegate type has an IntPtr slot for the int array handle.
			/// </summary>
			static Delegate GetGetKeyVersionV2_arrayIIIHandler ()
			{
				if (cb_getKeyVersionV2_arrayIII == null)
					cb_getKeyVersionV2_arrayIII = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, int, IntPtr>) n_GetKeyVersionV2_arrayIII);
				return cb_getKeyVersionV2_arrayIII;
			}

			static IntPtr n_GetKeyVersionV2_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_nodeCodeList, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the Java int array into a new managed array, which GetKeyVersionV2 works
				// on instead of the Java array itself.
				int[]? nodeCodeList = (int[]?) JNIEnv.GetArray (native_nodeCodeList, JniHandleOwnership.DoNotTransfer, typeof (int));
				// The result is converted before the copy-back below, so the return handle exists
				// even though the array is written afterward.
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetKeyVersionV2 (nodeCodeList, timeout, retry));
				// Writes the managed copy back into the Java array so Java sees any element
				// GetKeyVersionV2 changed. A null array has nothing to write back.
				if (nodeCodeList != null)
					JNIEnv.CopyArray (nodeCodeList, native_nodeCodeList);
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The signature [III means an int array followed by two ints; the result type is
			/// FelicaResultInfoKeyInformationArray.
			/// </summary>
			[Register ("getKeyVersionV2", "([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;", "GetGetKeyVersionV2_arrayIIIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray? GetKeyVersionV2 (int[]? nodeCodeList, int timeout, int retry)
			{
				const string __id = "getKeyVersionV2.([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;";
				// NewArray makes a Java int array holding a copy of nodeCodeList. It is created
				// before the try so the finally can refer to it whatever happens during the call.
				var native_nodeCodeList = JNIEnv.NewArray (nodeCodeList);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_nodeCodeList);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Only runs for non-null input. It copies the Java array back, so an element
					// the Java method changed, for example {a, b} rewritten to {a, c}, appears in
					// the caller's nodeCodeList. It then deletes the local reference.
					if (nodeCodeList != null) {
						JNIEnv.CopyArray (native_nodeCodeList, nodeCodeList);
						JNIEnv.DeleteLocalRef (native_nodeCodeList);
					}
					// Keeps the managed array reachable until the copy-back and the release are
					// finished.
					GC.KeepAlive (nodeCodeList);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getLinkageDataList. The delegate takes an int, a string array handle
			/// and a callback handle, and returns a result handle.
			/// </summary>
			static Delegate GetGetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_Handler ()
			{
				if (cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ == null)
					cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr>) n_GetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_);
				return cb_getLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_;
			}

			static IntPtr n_GetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, int actionType, IntPtr native_cid, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Converts the Java String[] into a managed string array. The copy-back after the
				// call relies on this array being a copy.
				string[]? cid = (string[]?) JNIEnv.GetArray (native_cid, JniHandleOwnership.DoNotTransfer, typeof (string));
				// The callback handle is resolved to its managed peer without taking ownership;
				// the argument is typed nullable and may be null.
				global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetLinkageDataList (actionType, cid, callback));
				// Pushes any change GetLinkageDataList made to cid back into the Java array before
				// returning.
				if (cid != null)
					JNIEnv.CopyArray (cid, native_cid);
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The signature reads: an int, a String array and an ILinkageDataListEventCallback
			/// object in, a FelicaResultInfo object out.
			/// </summary>
			[Register ("getLinkageDataList", "(I[Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILinkageDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetLinkageDataList (int actionType, string[]? cid, global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback? callback)
			{
				const string __id = "getLinkageDataList.(I[Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILinkageDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// Builds a Java String[] copy of cid as a local reference for the call.
				var native_cid = JNIEnv.NewArray (cid);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (actionType);
					__args [1] = new JniArgumentValue (native_cid);
					// As with the other callbacks, a null callback becomes a zero handle and
					// otherwise the peer's handle is passed.
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// For non-null cid, this copies any elements Java replaced back into cid, then
					// deletes the local array reference.
					if (cid != null) {
						JNIEnv.CopyArray (native_cid, cid);
						JNIEnv.DeleteLocalRef (native_cid);
					}
					// Both cid and callback must stay reachable until the call has finished, since
					// only their handles were passed.
					GC.KeepAlive (cid);
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getLocalPartialCardInfoList, which takes a single string handle.
			/// </summary>
			static Delegate GetGetLocalPartialCardInfoList_Ljava_lang_String_Handler ()
			{
				if (cb_getLocalPartialCardInfoList_Ljava_lang_String_ == null)
					cb_getLocalPartialCardInfoList_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLocalPartialCardInfoList_Ljava_lang_String_);
				return cb_getLocalPartialCardInfoList_Ljava_lang_String_;
			}

			static IntPtr n_GetLocalPartialCardInfoList_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceId)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// GetString reads the Java string into a managed string; DoNotTransfer leaves the
				// reference with the Java caller.
				string? serviceId = JNIEnv.GetString (native_serviceId, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetLocalPartialCardInfoList (serviceId));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Returns FelicaResultInfoStringArray, which lives in the Mfi namespace, unlike the
			/// FelicaResultInfo types used by most other methods here.
			/// </summary>
			[Register ("getLocalPartialCardInfoList", "(Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalPartialCardInfoList_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? GetLocalPartialCardInfoList (string? serviceId)
			{
				const string __id = "getLocalPartialCardInfoList.(Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;";
				// NewString creates a Java string from serviceId as a local reference owned by
				// this method.
				var native_serviceId = JNIEnv.NewString (serviceId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_serviceId);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs in finally, so the local string reference is deleted even if the Java
					// call throws. Strings are immutable, so unlike the array cases there is
					// nothing to copy back.
					JNIEnv.DeleteLocalRef (native_serviceId);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getLocalPartialCardInfoListForList, the array form of the
			/// single-string query above.
			/// </summary>
			static Delegate GetGetLocalPartialCardInfoListForList_arrayLjava_lang_String_Handler ()
			{
				if (cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_ == null)
					cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLocalPartialCardInfoListForList_arrayLjava_lang_String_);
				return cb_getLocalPartialCardInfoListForList_arrayLjava_lang_String_;
			}

			static IntPtr n_GetLocalPartialCardInfoListForList_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceIdList)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the Java string array into managed form for the call.
				string[]? serviceIdList = (string[]?) JNIEnv.GetArray (native_serviceIdList, JniHandleOwnership.DoNotTransfer, typeof (string));
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetLocalPartialCardInfoListForList (serviceIdList));
				// Writes any change to serviceIdList back to the Java array after the managed
				// call.
				if (serviceIdList != null)
					JNIEnv.CopyArray (serviceIdList, native_serviceIdList);
				return __ret;
			}
#pragma warning restore 0169

			[Register ("getLocalPartialCardInfoListForList", "([Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalPartialCardInfoListForList_arrayLjava_lang_String_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? GetLocalPartialCardInfoListForList (string[]? serviceIdList)
			{
				const string __id = "getLocalPartialCardInfoListForList.([Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;";
				// Creates a Java String[] copy of serviceIdList as a local reference.
				var native_serviceIdList = JNIEnv.NewArray (serviceIdList);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_serviceIdList);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// For non-null input, copies the Java array back into serviceIdList and then
					// deletes the local reference.
					if (serviceIdList != null) {
						JNIEnv.CopyArray (native_serviceIdList, serviceIdList);
						JNIEnv.DeleteLocalRef (native_serviceIdList);
					}
					// Keeps serviceIdList alive through the copy-back.
					GC.KeepAlive (serviceIdList);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getMfiTosData, which takes an int code and a callback.
			/// </summary>
			static Delegate GetGetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_Handler ()
			{
				if (cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ == null)
					cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_GetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_);
				return cb_getMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_;
			}

			static IntPtr n_GetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_ (IntPtr jnienv, IntPtr native__this, int code, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Resolves the IMfiTosDataGetEventCallback peer from its handle without taking
				// ownership of the reference.
				global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetMfiTosData (code, callback));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Same parameter shape as GetGoogleTos, an int and a callback returning
			/// FelicaResultInfo, but with a different Java method and callback type.
			/// </summary>
			[Register ("getMfiTosData", "(ILcom/torvaria/mfc/mfi/IMfiTosDataGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetMfiTosData (int code, global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback? callback)
			{
				// This id differs from the one in GetGoogleTos only in the method name and
				// callback type, and that difference selects which Java method runs.
				const string __id = "getMfiTosData.(ILcom/torvaria/mfc/mfi/IMfiTosDataGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (code);
					// Null becomes a zero handle, which Java receives as null.
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the callback peer alive until Java returns.
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getNodeInformation, taking three ints.
			/// </summary>
			static Delegate GetGetNodeInformation_IIIHandler ()
			{
				if (cb_getNodeInformation_III == null)
					cb_getNodeInformation_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, IntPtr>) n_GetNodeInformation_III);
				return cb_getNodeInformation_III;
			}

			/// <summary>
			/// Java-to-managed entry for getNodeInformation; the three ints pass through unchanged.
			/// </summary>
			static IntPtr n_GetNodeInformation_III (IntPtr jnienv, IntPtr native__this, int parentAreaCode, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.GetNodeInformation (parentAreaCode, timeout, retry));
			}
#pragma warning restore 0169

			/// <summary>
			/// Both this method and GetPrivacyNodeInformation take three ints and return
			/// FelicaResultInfoNodeInformation; only the Java name in the id tells them apart.
			/// </summary>
			[Register ("getNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetNodeInformation_IIIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation? GetNodeInformation (int parentAreaCode, int timeout, int retry)
			{
				const string __id = "getNodeInformation.(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;";
				// Only ints cross to Java, so there is nothing to release afterward.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (parentAreaCode);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getPrivacyNodeInformation, with the same delegate shape as the
			/// getNodeInformation connector.
			/// </summary>
			static Delegate GetGetPrivacyNodeInformation_IIIHandler ()
			{
				if (cb_getPrivacyNodeInformation_III == null)
					cb_getPrivacyNodeInformation_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, IntPtr>) n_GetPrivacyNodeInformation_III);
				return cb_getPrivacyNodeInformation_III;
			}

			/// <summary>
			/// Java-to-managed entry for getPrivacyNodeInformation; it dispatches to
			/// GetPrivacyNodeInformation, not to GetNodeInformation.
			/// </summary>
			static IntPtr n_GetPrivacyNodeInformation_III (IntPtr jnienv, IntPtr native__this, int parentAreaCode, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.GetPrivacyNodeInformation (parentAreaCode, timeout, retry));
			}
#pragma warning restore 0169

			[Register ("getPrivacyNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetPrivacyNodeInformation_IIIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation? GetPrivacyNodeInformation (int parentAreaCode, int timeout, int retry)
			{
				// The id must name getPrivacyNodeInformation. Reusing the getNodeInformation id
				// would call the other Java method with the same arguments.
				const string __id = "getPrivacyNodeInformation.(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (parentAreaCode);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getRemainedCards, whose only argument is a callback handle.
			/// </summary>
			static Delegate GetGetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_Handler ()
			{
				if (cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ == null)
					cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_);
				return cb_getRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_;
			}

			static IntPtr n_GetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Resolves the IRemainedCardsEventCallback peer, which may be null.
				global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetRemainedCards (callback));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The signature takes only an IRemainedCardsEventCallback object and returns
			/// FelicaResultInfo.
			/// </summary>
			[Register ("getRemainedCards", "(Lcom/torvaria/mfc/mfi/IRemainedCardsEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetRemainedCards (global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback? callback)
			{
				const string __id = "getRemainedCards.(Lcom/torvaria/mfc/mfi/IRemainedCardsEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The argument block has one slot for the callback's handle, or zero when it
					// is null.
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the callback reachable for the duration of the Java call.
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getSystemCodeList, taking two ints.
			/// </summary>
			static Delegate GetGetSystemCodeList_IIHandler ()
			{
				if (cb_getSystemCodeList_II == null)
					cb_getSystemCodeList_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr>) n_GetSystemCodeList_II);
				return cb_getSystemCodeList_II;
			}

			/// <summary>
			/// Java-to-managed entry: timeout and retry are passed straight to GetSystemCodeList.
			/// </summary>
			static IntPtr n_GetSystemCodeList_II (IntPtr jnienv, IntPtr native__this, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.GetSystemCodeList (timeout, retry));
			}
#pragma warning restore 0169

			/// <summary>
			/// (II) means two int parameters; the result is a FelicaResultInfoIntArray.
			/// </summary>
			[Register ("getSystemCodeList", "(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;", "GetGetSystemCodeList_IIHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoIntArray? GetSystemCodeList (int timeout, int retry)
			{
				const string __id = "getSystemCodeList.(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;";
				// Only two ints cross to Java, so the finally is empty.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (timeout);
					__args [1] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoIntArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for identifyService. The delegate takes only the JNI environment and
			/// receiver, because the Java method has no parameters.
			/// </summary>
			static Delegate GetIdentifyServiceHandler ()
			{
				if (cb_identifyService == null)
					cb_identifyService = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_IdentifyService);
				return cb_identifyService;
			}

			/// <summary>
			/// Java-to-managed entry with no arguments beyond the receiver.
			/// </summary>
			static IntPtr n_IdentifyService (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.IdentifyService ());
			}
#pragma warning restore 0169

			[Register ("identifyService", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetIdentifyServiceHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? IdentifyService ()
			{
				const string __id = "identifyService.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
				try {
					// Passes null instead of an argument block because the signature () has no
					// parameters.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for inactivateFelica, another method with no parameters.
			/// </summary>
			static Delegate GetInactivateFelicaHandler ()
			{
				if (cb_inactivateFelica == null)
					cb_inactivateFelica = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_InactivateFelica);
				return cb_inactivateFelica;
			}

			/// <summary>
			/// Java-to-managed entry that forwards to InactivateFelica and returns its result as a
			/// local reference.
			/// </summary>
			static IntPtr n_InactivateFelica (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.InactivateFelica ());
			}
#pragma warning restore 0169

			[Register ("inactivateFelica", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetInactivateFelicaHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? InactivateFelica ()
			{
				const string __id = "inactivateFelica.()Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					// A null argument block is passed for this parameterless method; the returned
					// reference is again owned by the wrapper.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for initialize, which takes a string and an IInitializedEventCallback.
			/// </summary>
			static Delegate GetInitialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_Handler ()
			{
				if (cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ == null)
					cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_);
				return cb_initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_;
			}

			/// <summary>
			/// Java-to-managed entry for initialize: a string handle followed by a callback handle.
			/// </summary>
			static IntPtr n_Initialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_linkageData, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Reads linkageData from the Java string without taking ownership of the
				// reference.
				string? linkageData = JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
				// Resolves the IInitializedEventCallback peer; it may be null.
				global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// The result of Initialize goes back to Java as a new local reference.
				var __ret = JNIEnv.ToLocalJniHandle (__this.Initialize (linkageData, callback));
				return __ret;
			}
#pragma warning restore 0169
		}
	}
}
