/*
 * Carries out the calls of a Java default class in both directions. Each public virtual method
 * packs its arguments into a stack array of JNI values and invokes the Java method with the same
 * name and signature on this object's peer. It then wraps the returned local reference as a
 * managed result object. Each static n_ method runs the other way: Java calls it through a
 * delegate that the matching Get…Handler method creates once and caches in a static field, and it
 * turns raw handles back into managed objects before calling the public virtual method. String and
 * array arguments become local references that are released in finally blocks, and array contents
 * are copied back across the boundary after each call in both directions.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi
{
	public partial interface IMfiFelica : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']"
		public partial class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica
		{
			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardAdditionalInfoList' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.ICardAdditionalInfoListEventCallback']]"
			[Register ("getCardAdditionalInfoList", "(Lcom/torvaria/mfc/mfi/ICardAdditionalInfoListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoList (global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback? callback)
			{
				// The key joins the Java method name and its JNI signature: one callback-interface
				// parameter and an object return. It must match the signature in the Register
				// attribute exactly, or no matching Java method is found.
				const string __id = "getCardAdditionalInfoList.(Lcom/torvaria/mfc/mfi/ICardAdditionalInfoListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// The try/finally makes sure the keep-alive below runs even when the Java call
				// throws.
				try {
					// One slot per Java parameter. Because the array is allocated on the stack,
					// the pointer is valid only for the rest of this call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null callback is passed as a zero handle, which Java sees as null. A
					// non-null callback is cast to Java.Lang.Object to reach its handle, so an
					// implementation that does not derive from that class throws
					// InvalidCastException here.
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					// The dispatch is virtual on the Java side, so a Java subclass override runs
					// if one exists.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// TransferLocalRef hands the returned local reference to the new wrapper,
					// which then owns and releases it. That is why no separate delete of the
					// result handle appears here.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Only the raw handle reached Java. Without this, the managed callback could
					// become unreachable and be collected while the call still uses its handle.
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardAdditionalInfoListV2' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.IPipeEventCallback']]"
			[Register ("getCardAdditionalInfoListV2", "(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListV2 (global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback)
			{
				// Same single-callback pattern as GetCardAdditionalInfoList, with a different Java
				// method name and a pipe callback in the signature.
				const string __id = "getCardAdditionalInfoListV2.(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardAdditionalInfoListV3' and count(parameter)=2 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='com.torvaria.mfc.mfi.IDataListEventCallback']]"
			[Register ("getCardAdditionalInfoListV3", "([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListV3 (string[]? cidList, global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback)
			{
				// Builds a Java String[] local reference holding the managed strings. This happens
				// before the try, so the handle already exists when the finally block copies and
				// deletes it.
				IntPtr native_cidList = JNIEnv.NewArray (cidList);
				const string __id = "getCardAdditionalInfoListV3.([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The array handle goes in slot 0 because the JNI signature lists the String[]
					// parameter first.
					__args [0] = new JniArgumentValue (native_cidList);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The copy-back and delete are skipped for null input, since there is no
					// managed array to copy into.
					if (cidList != null) {
						// Copies the Java array's elements back into cidList, so any element the
						// Java method replaced is visible to the caller. For example, if Java sets
						// element 0 to a new string, cidList[0] holds that string afterwards.
						JNIEnv.CopyArray (native_cidList, cidList);
						// The local reference is released only after the copy, because CopyArray
						// still reads from this handle.
						JNIEnv.DeleteLocalRef (native_cidList);
					}
					// Keeps both managed arguments reachable until the Java call and the copy-back
					// have finished.
					GC.KeepAlive (cidList);
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardAdditionalInfoListWithCidList' and count(parameter)=2 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='com.torvaria.mfc.mfi.IPipeEventCallback']]"
			[Register ("getCardAdditionalInfoListWithCidList", "([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListWithCidList (string[]? cidList, global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback)
			{
				// Same array-marshalling steps as GetCardAdditionalInfoListV3, but it reaches a
				// different Java method and passes a pipe callback.
				IntPtr native_cidList = JNIEnv.NewArray (cidList);
				const string __id = "getCardAdditionalInfoListWithCidList.([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cidList);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (cidList != null) {
						JNIEnv.CopyArray (native_cidList, cidList);
						JNIEnv.DeleteLocalRef (native_cidList);
					}
					GC.KeepAlive (cidList);
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardInfoListWithSpStatus' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.torvaria.mfc.mfi.IPipeEventCallback']]"
			[Register ("getCardInfoListWithSpStatus", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardInfoListWithSpStatus (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback)
			{
				// Converts serviceId to a Java string local reference before the try. The finally
				// block deletes it without a null check.
				IntPtr native_serviceId = JNIEnv.NewString (serviceId);
				const string __id = "getCardInfoListWithSpStatus.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_serviceId);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// A Java string cannot be changed by the callee, so nothing is copied back;
					// only the local reference is released.
					JNIEnv.DeleteLocalRef (native_serviceId);
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardInfoListWithSpStatusV3' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.torvaria.mfc.mfi.IDataListEventCallback']]"
			[Register ("getCardInfoListWithSpStatusV3", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardInfoListWithSpStatusV3 (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback)
			{
				// Same string-plus-callback steps as GetCardInfoListWithSpStatus, but it targets
				// the V3 Java method with a data-list callback.
				IntPtr native_serviceId = JNIEnv.NewString (serviceId);
				const string __id = "getCardInfoListWithSpStatusV3.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_serviceId);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_serviceId);
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardList' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.ICardListEventCallback']]"
			[Register ("getCardList", "(Lcom/torvaria/mfc/mfi/ICardListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardList (global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback? callback)
			{
				// Same single-callback pattern, targeting getCardList with a card-list callback in
				// the signature.
				const string __id = "getCardList.(Lcom/torvaria/mfc/mfi/ICardListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardListV2' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.IPipeEventCallback']]"
			[Register ("getCardListV2", "(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardListV2 (global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback)
			{
				// Same single-callback pattern, targeting getCardListV2 with a pipe callback.
				const string __id = "getCardListV2.(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getCardListV3' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.IDataListEventCallback']]"
			[Register ("getCardListV3", "(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo GetCardListV3 (global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback)
			{
				// Same single-callback pattern, targeting getCardListV3 with a data-list callback.
				const string __id = "getCardListV3.(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getContainerId' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
			[Register ("getContainerId", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerId_IIHandler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerId (int timeout, int retry)
			{
				// (II) in the signature means two Java ints. The return is a byte-array result
				// type rather than the plain result type used by the list methods.
				const string __id = "getContainerId.(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
				// There is no try/finally here. Both arguments are primitives, so there is no
				// local reference to delete and no managed object to keep alive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// timeout and retry are placed in declaration order. Swapping the two slots would
				// still compile and run, but each value would arrive in the other's place.
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (retry);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// As in the other outbound methods, the new wrapper owns the returned local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/class[@name='IMfiFelica.Default']/method[@name='getContainerIssueInformation' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
			[Register ("getContainerIssueInformation", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerIssueInformation_IIHandler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerIssueInformation (int timeout, int retry)
			{
				// Same two-int pattern as GetContainerId, with the same argument order, targeting
				// getContainerIssueInformation.
				const string __id = "getContainerIssueInformation.(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (retry);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Supplies the connector delegate that the Register attribute names for
			/// getCardAdditionalInfoListV2. The delegate is created on the first request and stored
			/// in a static field, so later requests return the same instance. The static reference
			/// also keeps the delegate from being collected while Java can still call it.
			/// </summary>
			static Delegate GetGetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
			{
				// The cast picks the delegate type that matches the n_ method's parameter list
				// (three IntPtr values) and its IntPtr return. JNINativeWrapper then wraps that
				// method for registration.
				if (cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
					cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
				return cb_getCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
			}

			/// <summary>
			/// Entry point when Java calls getCardAdditionalInfoListV2 on this object. It finds the
			/// managed peer, wraps the callback handle and calls the managed virtual method, so any
			/// managed override runs. It then returns the result to Java as a handle.
			/// </summary>
			static IntPtr n_GetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				// DoNotTransfer is used because the handles belong to the calling Java frame and
				// must not be released here. The null-forgiving operator assumes a managed peer
				// exists for native__this.
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// A zero handle yields a null callback, which the managed method accepts because
				// its parameter is nullable.
				global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle turns the managed result into a local reference that Java
				// receives as the return value.
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetCardAdditionalInfoListV2 (callback));
				return __ret;
			}

			/// <summary>
			/// Lazily creates and caches the connector for the String[]-plus-data-list-callback
			/// method. The delegate type is the one for four IntPtr parameters.
			/// </summary>
			static Delegate GetGetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
			{
				if (cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
					cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
				return cb_getCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
			}

			/// <summary>
			/// Entry point when Java calls getCardAdditionalInfoListV3. It rebuilds the array and
			/// callback as managed values, calls the managed method, then pushes any array changes
			/// back to Java.
			/// </summary>
			static IntPtr n_GetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cidList, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// GetArray builds a managed string array from the Java array without taking
				// ownership of the handle. The null check below covers a null result.
				string[]? cidList = (string[]?) JNIEnv.GetArray (native_cidList, JniHandleOwnership.DoNotTransfer, typeof (string));
				global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// The managed method sees only the managed copy, so any element it changes is not
				// yet in the Java array.
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetCardAdditionalInfoListV3 (cidList, callback));
				// Copies the managed elements back into the Java array, mirroring the copy-back in
				// the outbound method. For example, if managed code sets cidList[1] to "x",
				// element 1 of the caller's Java array reads "x" on return.
				if (cidList != null) {
					JNIEnv.CopyArray (cidList, native_cidList);
				}
				return __ret;
			}

			/// <summary>
			/// Lazily creates and caches the connector for getCardAdditionalInfoListWithCidList. It
			/// uses the same four-IntPtr delegate type as the V3 handler.
			/// </summary>
			static Delegate GetGetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
			{
				if (cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
					cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
				return cb_getCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
			}

			/// <summary>
			/// Same steps as the V3 entry point: build a managed copy of the array, call the
			/// managed override, copy the elements back. Only the pipe callback type differs.
			/// </summary>
			static IntPtr n_GetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cidList, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The handle stays owned by the Java caller. Only its contents are read here, and
				// they are written back after the call.
				string[]? cidList = (string[]?) JNIEnv.GetArray (native_cidList, JniHandleOwnership.DoNotTransfer, typeof (string));
				global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetCardAdditionalInfoListWithCidList (cidList, callback));
				if (cidList != null) {
					JNIEnv.CopyArray (cidList, native_cidList);
				}
				return __ret;
			}

			/// <summary>
			/// Lazily creates and caches the connector for getCardInfoListWithSpStatus, which takes
			/// a string and a pipe callback.
			/// </summary>
			static Delegate GetGetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
			{
				if (cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
					cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
				return cb_getCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
			}

			/// <summary>
			/// Entry point when Java calls getCardInfoListWithSpStatus. It converts the string and
			/// callback handles and forwards them to the managed virtual method.
			/// </summary>
			static IntPtr n_GetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceId, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// GetString reads the Java string into a managed string without releasing the
				// caller's handle. No copy-back follows, because a string cannot be changed in
				// place.
				string? serviceId = JNIEnv.GetString (native_serviceId, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetCardInfoListWithSpStatus (serviceId, callback));
				return __ret;
			}

			/// <summary>
			/// Lazily creates and caches the connector for getCardInfoListWithSpStatusV3.
			/// </summary>
			static Delegate GetGetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
			{
				if (cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
					cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
				return cb_getCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
			}

			/// <summary>
			/// Same string-and-callback conversion as the method above, passing a data-list
			/// callback to the V3 managed method.
			/// </summary>
			static IntPtr n_GetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceId, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? serviceId = JNIEnv.GetString (native_serviceId, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetCardInfoListWithSpStatusV3 (serviceId, callback));
				return __ret;
			}

			/// <summary>
			/// Lazily creates and caches the connector for getCardList. It uses the three-IntPtr
			/// delegate type shared by every single-callback method.
			/// </summary>
			static Delegate GetGetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_Handler ()
			{
				if (cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ == null)
					cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_);
				return cb_getCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_;
			}

			/// <summary>
			/// Entry point when Java calls getCardList. It resolves the peer and callback and
			/// returns the managed result as a local reference.
			/// </summary>
			static IntPtr n_GetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetCardList (callback));
				return __ret;
			}

			/// <summary>
			/// Lazily creates and caches the connector for getCardListV2.
			/// </summary>
			static Delegate GetGetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler ()
			{
				if (cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ == null)
					cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_);
				return cb_getCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_;
			}

			/// <summary>
			/// Entry point when Java calls getCardListV2. It converts the pipe callback handle and
			/// forwards it to the managed virtual method.
			/// </summary>
			static IntPtr n_GetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetCardListV2 (callback));
				return __ret;
			}

			/// <summary>
			/// Lazily creates and caches the connector for getCardListV3.
			/// </summary>
			static Delegate GetGetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
			{
				if (cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ == null)
					cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
				return cb_getCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
			}

			/// <summary>
			/// Entry point when Java calls getCardListV3. It converts the data-list callback handle
			/// and forwards it to the managed virtual method.
			/// </summary>
			static IntPtr n_GetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetCardListV3 (callback));
				return __ret;
			}

			/// <summary>
			/// Lazily creates and caches the connector for getContainerId. The delegate type
			/// matches the two int parameters that follow the environment and object pointers.
			/// </summary>
			static Delegate GetGetContainerId_IIHandler ()
			{
				if (cb_getContainerId_II == null)
					cb_getContainerId_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerId_II);
				return cb_getContainerId_II;
			}

			/// <summary>
			/// Java ints arrive as C# ints without conversion, so the only handle to resolve is the
			/// peer for native__this.
			/// </summary>
			static IntPtr n_GetContainerId_II (IntPtr jnienv, IntPtr native__this, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The byte-array result object goes back to Java as a new local reference. No
				// intermediate variable is needed, because there are no arguments to copy back.
				return JNIEnv.ToLocalJniHandle (__this.GetContainerId (timeout, retry));
			}

			/// <summary>
			/// Lazily creates and caches the connector for getContainerIssueInformation, using the
			/// same two-int delegate type as getContainerId.
			/// </summary>
			static Delegate GetGetContainerIssueInformation_IIHandler ()
			{
				if (cb_getContainerIssueInformation_II == null)
					cb_getContainerIssueInformation_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_GetContainerIssueInformation_II);
				return cb_getContainerIssueInformation_II;
			}

			/// <summary>
			/// Entry point when Java calls getContainerIssueInformation. It passes timeout and
			/// retry through unchanged and returns the wrapped result.
			/// </summary>
			static IntPtr n_GetContainerIssueInformation_II (IntPtr jnienv, IntPtr native__this, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.GetContainerIssueInformation (timeout, retry));
			}

			/// <summary>
			/// Lazily creates and caches the connector for the method that takes an int code and a
			/// callback. Its delegate type takes one int and one reference after the two pointers.
			/// </summary>
			static Delegate GetGetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_Handler ()
			{
				if (cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ == null)
					cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_GetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_);
				return cb_getGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_;
			}

			/// <summary>
			/// Unlike the other entry points, this one passes a primitive int and an object handle
			/// together. The int goes through as is, and only the callback needs wrapping.
			/// </summary>
			static IntPtr n_GetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_ (IntPtr jnienv, IntPtr native__this, int code, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// A zero callback handle becomes a null callback, which is passed on to the
				// managed method.
				global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// The managed virtual method of the same name produces the result, which returns
				// to Java as a local reference.
				var __ret = JNIEnv.ToLocalJniHandle (__this.GetGoogleTos (code, callback));
				return __ret;
			}
		}
	}
}
