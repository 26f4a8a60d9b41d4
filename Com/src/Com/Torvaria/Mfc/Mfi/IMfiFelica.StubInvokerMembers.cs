using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi
{
	public partial interface IMfiFelica
	{
		internal partial class StubInvoker
		{
			/// <summary>
			/// Forwards to the Java access method with two strings and an optional callback. The
			/// strings become local references owned and freed here; the callback is only borrowed
			/// for the duration of the call.
			/// </summary>
			[Register ("access", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardAccessEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetAccess_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Access (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback? callback)
			{
				// Both Java strings are created before the try and stay valid for the whole call.
				// The finally block frees both, so neither may be moved out of this method.
				IntPtr native_cardInfoJson = JNIEnv.NewString (cardInfoJson);
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					// The argument block lives only on this stack frame, so it needs no pinning.
					// Its length and slot order must match the parameter list in the signature:
					// two strings, then the callback.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					__args [1] = new JniArgumentValue (native_linkageData);
					// The explicit cast throws InvalidCastException if callback implements the
					// interface without deriving from Java.Lang.Object. A null callback reaches
					// Java as null.
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					// The key has the form "javaName.(JNI signature)" and must match the Register
					// attribute above character for character. _members resolves the method by
					// this key, so a mismatch shows up when the method is called, not when the
					// project is built.
					const string __id = "access.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardAccessEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
					// InvokeAbstractObjectMethod dispatches virtually on the Java object behind
					// this, so the Java class must implement access with exactly this signature.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// TransferLocalRef gives GetObject ownership of the returned local reference,
					// and GetObject releases it. Deleting __rm's handle here as well would free it
					// twice. A null Java result comes back as IntPtr.Zero and yields null.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// NewString created a JNI local reference, and this method owns it. It is
					// released in finally so that an exception thrown from the Java side does not
					// leak it. Leaked local references pile up until the native frame returns and
					// can overflow the local reference table.
					JNIEnv.DeleteLocalRef (native_cardInfoJson);
					JNIEnv.DeleteLocalRef (native_linkageData);
					// callback's Handle went to Java as a bare IntPtr, so nothing else keeps the
					// managed peer reachable during the call. KeepAlive holds it until the Java
					// method has returned; without it the GC could finalize the peer while Java is
					// still using the handle.
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// activateFelica takes a package name string and a listener. Only the string creates a
			/// local reference; the listener is borrowed.
			/// </summary>
			[Register ("activateFelica", "(Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo ActivateFelica (string packageName, global::Com.Torvaria.Mfc.IFelicaEventListener listener)
			{
				// This global-qualified JNIEnv is the same one used elsewhere in this file; the
				// local reference is released in finally as in Access.
				var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
				try {
					var __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_packageName);
					// listener is passed by its Handle and is held by the KeepAlive in finally,
					// not by the argument slot.
					__args [1] = new JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("activateFelica.(Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					// The ! only suppresses the nullability warning. If Java returns null,
					// GetObject still yields null here despite the non-nullable return type.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
					GC.KeepAlive (listener);
				}
			}

			/// <summary>
			/// Takes no arguments, so the only JNI reference involved is the result, which
			/// GetObject takes over.
			/// </summary>
			[Register ("cancelCardOperation", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelCardOperationHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CancelCardOperation ()
			{
				// With no arguments, null is passed for the block and no local reference is
				// created, so no try/finally is needed.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("cancelCardOperation.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("cancelMfiOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelMfiOfflineHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CancelMfiOffline ()
			{
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("cancelMfiOffline.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("cancelOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelOfflineHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CancelOffline ()
			{
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("cancelOffline.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("checkAndRecoverCrsState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetCheckAndRecoverCrsStateHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean? CheckAndRecoverCrsState ()
			{
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("checkAndRecoverCrsState.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("checkChipFormatting", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetCheckChipFormattingHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? CheckChipFormatting ()
			{
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("checkChipFormatting.()Lcom/torvaria/mfc/FelicaResultInfoInt;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("checkOnlineAccess", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCheckOnlineAccessHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CheckOnlineAccess ()
			{
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("checkOnlineAccess.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// No strings or arrays are converted here, so the finally only has to keep callback
			/// reachable until Java returns.
			/// </summary>
			[Register ("clearMemory", "(Lcom/torvaria/mfc/mfi/IMemoryClearEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? ClearMemory (global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback callback)
			{
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("clearMemory.(Lcom/torvaria/mfc/mfi/IMemoryClearEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			[Register ("clearMfiAccount", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetClearMfiAccountHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? ClearMfiAccount ()
			{
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("clearMfiAccount.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("close", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCloseHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Close ()
			{
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("close.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			public override unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoString? CurrentAccountHash {
				[global::Android.Runtime.Register ("getCurrentAccountHash", "()Lcom/torvaria/mfc/mfi/FelicaResultInfoString;", "GetGetCurrentAccountHashHandler")]
				get {
					const string __id = "getCurrentAccountHash.()Lcom/torvaria/mfc/mfi/FelicaResultInfoString;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoString> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Two managed peers go to Java by handle, cardInfo and callback, and both must stay
			/// alive until the call returns, hence the two KeepAlive calls. Only linkageData
			/// creates a local reference.
			/// </summary>
			[Register ("delete", "(Lcom/torvaria/mfc/mfi/CardInfo;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDelete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Delete (global::Com.Torvaria.Mfc.Mfi.CardInfo cardInfo, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback callback)
			{
				var native_linkageData = global::Android.Runtime.JNIEnv.NewString (linkageData);
				try {
					var __args = stackalloc JniArgumentValue [3];
					// A null cardInfo is sent as a Java null; it is not rejected here.
					__args [0] = new JniArgumentValue ((cardInfo == null) ? IntPtr.Zero : cardInfo.Handle);
					__args [1] = new JniArgumentValue (native_linkageData);
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("delete.(Lcom/torvaria/mfc/mfi/CardInfo;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_linkageData);
					// cardInfo needs the same protection as callback because its Handle was also
					// passed as a raw pointer.
					GC.KeepAlive (cardInfo);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// One string and one borrowed callback: the string is freed in finally, and the
			/// callback is kept alive there.
			/// </summary>
			[Register ("deleteUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? DeleteUnsupportMfiService1Card (string? linkageData, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback callback)
			{
				var native_linkageData = global::Android.Runtime.JNIEnv.NewString (linkageData);
				try {
					var __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_linkageData);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("deleteUnsupportMfiService1Card.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Same shape as Access: two strings owned and freed here, and one callback kept alive.
			/// </summary>
			[Register ("deleteV2", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? DeleteV2 (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback callback)
			{
				var native_cardInfoJson = global::Android.Runtime.JNIEnv.NewString (cardInfoJson);
				var native_linkageData = global::Android.Runtime.JNIEnv.NewString (linkageData);
				try {
					var __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					__args [1] = new JniArgumentValue (native_linkageData);
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("deleteV2.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_cardInfoJson);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Neither argument creates a local reference. Both are passed by handle, so finally
			/// only keeps them alive.
			/// </summary>
			[Register ("disable", "(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardDisableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDisable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Disable (global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo, global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback? callback)
			{
				const string __id = "disable.(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardDisableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// cardInfo goes through the same Java.Lang.Object cast as callback; a null
					// value becomes a Java null.
					__args [0] = new JniArgumentValue ((cardInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cardInfo).Handle);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (cardInfo);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// The string version of disable takes cardInfoJson instead of a CardInfo peer, so
			/// there is a local string reference to free instead of a peer to keep alive.
			/// </summary>
			[Register ("disableV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDisableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? DisableV2 (string? cardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback? callback)
			{
				const string __id = "disableV2.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDisableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_cardInfoJson = JNIEnv.NewString (cardInfoJson);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cardInfoJson);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Mirrors Disable: two peers passed by handle, and no local references to release.
			/// </summary>
			[Register ("enable", "(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Enable (global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo, global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback? callback)
			{
				const string __id = "enable.(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((cardInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cardInfo).Handle);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (cardInfo);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// One owned string reference and one borrowed callback.
			/// </summary>
			[Register ("enableCachedCard", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICachedCardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? EnableCachedCard (string? cachedCardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback? callback)
			{
				const string __id = "enableCachedCard.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICachedCardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_cachedCardInfoJson = JNIEnv.NewString (cachedCardInfoJson);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cachedCardInfoJson);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cachedCardInfoJson);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Mirrors DisableV2 with a different callback type.
			/// </summary>
			[Register ("enableV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardEnableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? EnableV2 (string? cardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback? callback)
			{
				const string __id = "enableV2.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardEnableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_cardInfoJson = JNIEnv.NewString (cardInfoJson);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cardInfoJson);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// commandPacket is copied into a new Java byte[] and copied back afterwards, so the
			/// caller's array can change as a result of the call. timeout and retry are passed
			/// through with no range check here.
			/// </summary>
			[Register ("executeFelicaCommand", "([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetExecuteFelicaCommand_arrayBIIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? ExecuteFelicaCommand (byte[]? commandPacket, int timeout, int retry)
			{
				const string __id = "executeFelicaCommand.([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
				// A Java array is created only for a non-null commandPacket; the finally block
				// uses that same null test to decide whether to copy back and release.
				IntPtr native_commandPacket = JNIEnv.NewArray (commandPacket);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_commandPacket);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// A null commandPacket gets no copy back and no release.
					if (commandPacket != null) {
						// Java may write into the array during the call, and this copy is the only
						// way those writes reach commandPacket. It must run before DeleteLocalRef
						// because it reads through that reference.
						JNIEnv.CopyArray (native_commandPacket, commandPacket);
						JNIEnv.DeleteLocalRef (native_commandPacket);
					}
					GC.KeepAlive (commandPacket);
				}
			}

			[Register ("existEmptySlot", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetExistEmptySlotHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? ExistEmptySlot ()
			{
				const string __id = "existEmptySlot.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("existService", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetExistServiceHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean? ExistService ()
			{
				const string __id = "existService.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("existUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardExistEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? ExistUnsupportMfiService1Card (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback? callback)
			{
				const string __id = "existUnsupportMfiService1Card.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardExistEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_serviceId = JNIEnv.NewString (serviceId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_serviceId);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_serviceId);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Same round trip as ExecuteFelicaCommand, for an int[]. nodeCodeList may come back
			/// modified.
			/// </summary>
			[Register ("getBlockCountInformation", "([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;", "GetGetBlockCountInformation_arrayIIIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray? GetBlockCountInformation (int[]? nodeCodeList, int timeout, int retry)
			{
				const string __id = "getBlockCountInformation.([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;";
				IntPtr native_nodeCodeList = JNIEnv.NewArray (nodeCodeList);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_nodeCodeList);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Without the null test, a null nodeCodeList would reach CopyArray.
					if (nodeCodeList != null) {
						JNIEnv.CopyArray (native_nodeCodeList, nodeCodeList);
						JNIEnv.DeleteLocalRef (native_nodeCodeList);
					}
					GC.KeepAlive (nodeCodeList);
				}
			}

			/// <summary>
			/// Only the callback is passed, so there is nothing to free.
			/// </summary>
			[Register ("getCachedCardList", "(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetCachedCardList (global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback)
			{
				const string __id = "getCachedCardList.(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// The return type is non-nullable, but no ! is applied and GetObject may still give
			/// null.
			/// </summary>
			[Register ("getCardAdditionalInfoList", "(Lcom/torvaria/mfc/mfi/ICardAdditionalInfoListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoList (global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback? callback)
			{
				const string __id = "getCardAdditionalInfoList.(Lcom/torvaria/mfc/mfi/ICardAdditionalInfoListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Same shape as GetCardAdditionalInfoList, with a pipe callback.
			/// </summary>
			[Register ("getCardAdditionalInfoListV2", "(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListV2 (global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback)
			{
				const string __id = "getCardAdditionalInfoListV2.(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// cidList becomes a Java String[]. The copy-back rewrites the caller's elements with
			/// whatever the Java array holds after the call.
			/// </summary>
			[Register ("getCardAdditionalInfoListV3", "([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListV3_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListV3 (string[]? cidList, global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback)
			{
				// The array is built before the const key is declared; the order of these two
				// lines does not matter, but the array must exist before the try so that finally
				// can see it.
				IntPtr native_cidList = JNIEnv.NewArray (cidList);
				const string __id = "getCardAdditionalInfoListV3.([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cidList);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (cidList != null) {
						// Strings are immutable, but array slots are not; if Java replaced any
						// element, cidList now holds the replacement.
						JNIEnv.CopyArray (native_cidList, cidList);
						JNIEnv.DeleteLocalRef (native_cidList);
					}
					GC.KeepAlive (cidList);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Same array round trip as GetCardAdditionalInfoListV3, with a pipe callback in place
			/// of a data-list callback.
			/// </summary>
			[Register ("getCardAdditionalInfoListWithCidList", "([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardAdditionalInfoListWithCidList_arrayLjava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardAdditionalInfoListWithCidList (string[]? cidList, global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback)
			{
				IntPtr native_cidList = JNIEnv.NewArray (cidList);
				const string __id = "getCardAdditionalInfoListWithCidList.([Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cidList);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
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

			/// <summary>
			/// One owned string and one borrowed callback. serviceId may be null and is then passed
			/// to Java as null.
			/// </summary>
			[Register ("getCardInfoListWithSpStatus", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardInfoListWithSpStatus_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardInfoListWithSpStatus (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback)
			{
				IntPtr native_serviceId = JNIEnv.NewString (serviceId);
				const string __id = "getCardInfoListWithSpStatus.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_serviceId);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_serviceId);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Same as GetCardInfoListWithSpStatus except for the callback type in the signature.
			/// </summary>
			[Register ("getCardInfoListWithSpStatusV3", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardInfoListWithSpStatusV3_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardInfoListWithSpStatusV3 (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback)
			{
				IntPtr native_serviceId = JNIEnv.NewString (serviceId);
				const string __id = "getCardInfoListWithSpStatusV3.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_serviceId);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_serviceId);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Callback-only call; the result object is returned as soon as Java returns, whatever
			/// the callback does later.
			/// </summary>
			[Register ("getCardList", "(Lcom/torvaria/mfc/mfi/ICardListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardList_Lcom_torvaria_mfc_mfi_ICardListEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardList (global::Com.Torvaria.Mfc.Mfi.ICardListEventCallback? callback)
			{
				const string __id = "getCardList.(Lcom/torvaria/mfc/mfi/ICardListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// The Java object receives the callback's handle. The KeepAlive only covers this call,
			/// so the caller must keep the callback referenced if Java invokes it afterwards.
			/// </summary>
			[Register ("getCardListV2", "(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardListV2_Lcom_torvaria_mfc_mfi_IPipeEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardListV2 (global::Com.Torvaria.Mfc.Mfi.IPipeEventCallback? callback)
			{
				const string __id = "getCardListV2.(Lcom/torvaria/mfc/mfi/IPipeEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Same shape as GetCardListV2, with the data-list callback type.
			/// </summary>
			[Register ("getCardListV3", "(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCardListV3_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo GetCardListV3 (global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback)
			{
				const string __id = "getCardListV3.(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Only primitives are passed, so nothing is owned or borrowed and no try block is
			/// needed. The slot order is timeout then retry, matching (II).
			/// </summary>
			[Register ("getContainerId", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerId_IIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerId (int timeout, int retry)
			{
				const string __id = "getContainerId.(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (retry);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Same two primitive slots as GetContainerId, in the same order.
			/// </summary>
			[Register ("getContainerIssueInformation", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerIssueInformation_IIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerIssueInformation (int timeout, int retry)
			{
				const string __id = "getContainerIssueInformation.(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (retry);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// code occupies slot 0 as a JNI int, and the callback slot 1, matching (ILcom/...;).
			/// </summary>
			[Register ("getGoogleTos", "(ILcom/torvaria/mfc/mfi/IGoogleTosGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetGoogleTos_ILcom_torvaria_mfc_mfi_IGoogleTosGetEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetGoogleTos (int code, global::Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallback? callback)
			{
				const string __id = "getGoogleTos.(ILcom/torvaria/mfc/mfi/IGoogleTosGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (code);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Three int slots in signature order: serviceCode, timeout, retry. Swapping any two
			/// still compiles and still calls Java.
			/// </summary>
			[Register ("getKeyVersion", "(III)Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetKeyVersion_IIIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? GetKeyVersion (int serviceCode, int timeout, int retry)
			{
				const string __id = "getKeyVersion.(III)Lcom/torvaria/mfc/FelicaResultInfoInt;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (serviceCode);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// nodeCodeList makes the same round trip as in GetBlockCountInformation, including the
			/// copy-back into the caller's array.
			/// </summary>
			[Register ("getKeyVersionV2", "([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;", "GetGetKeyVersionV2_arrayIIIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray? GetKeyVersionV2 (int[]? nodeCodeList, int timeout, int retry)
			{
				const string __id = "getKeyVersionV2.([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;";
				var native_nodeCodeList = JNIEnv.NewArray (nodeCodeList);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_nodeCodeList);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (nodeCodeList != null) {
						JNIEnv.CopyArray (native_nodeCodeList, nodeCodeList);
						JNIEnv.DeleteLocalRef (native_nodeCodeList);
					}
					GC.KeepAlive (nodeCodeList);
				}
			}

			/// <summary>
			/// actionType is slot 0 and cid is slot 1, matching (I[Ljava/lang/String;...). The cid
			/// array is copied back after the call.
			/// </summary>
			[Register ("getLinkageDataList", "(I[Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILinkageDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetLinkageDataList_IarrayLjava_lang_String_Lcom_torvaria_mfc_mfi_ILinkageDataListEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetLinkageDataList (int actionType, string[]? cid, global::Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallback? callback)
			{
				const string __id = "getLinkageDataList.(I[Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILinkageDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				var native_cid = JNIEnv.NewArray (cid);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (actionType);
					__args [1] = new JniArgumentValue (native_cid);
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// A null cid produced no Java array, so the copy-back and the delete are both
					// skipped.
					if (cid != null) {
						JNIEnv.CopyArray (native_cid, cid);
						JNIEnv.DeleteLocalRef (native_cid);
					}
					GC.KeepAlive (cid);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// One owned string reference released in finally; nothing else has to be kept alive.
			/// </summary>
			[Register ("getLocalPartialCardInfoList", "(Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalPartialCardInfoList_Ljava_lang_String_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? GetLocalPartialCardInfoList (string? serviceId)
			{
				const string __id = "getLocalPartialCardInfoList.(Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;";
				var native_serviceId = JNIEnv.NewString (serviceId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_serviceId);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_serviceId);
				}
			}

			/// <summary>
			/// serviceIdList is the array counterpart of GetLocalPartialCardInfoList and is copied
			/// back after the call.
			/// </summary>
			[Register ("getLocalPartialCardInfoListForList", "([Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalPartialCardInfoListForList_arrayLjava_lang_String_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? GetLocalPartialCardInfoListForList (string[]? serviceIdList)
			{
				const string __id = "getLocalPartialCardInfoListForList.([Ljava/lang/String;)Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;";
				var native_serviceIdList = JNIEnv.NewArray (serviceIdList);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_serviceIdList);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (serviceIdList != null) {
						JNIEnv.CopyArray (native_serviceIdList, serviceIdList);
						JNIEnv.DeleteLocalRef (native_serviceIdList);
					}
					GC.KeepAlive (serviceIdList);
				}
			}

			/// <summary>
			/// Same argument layout as GetGoogleTos: an int code followed by a borrowed callback.
			/// </summary>
			[Register ("getMfiTosData", "(ILcom/torvaria/mfc/mfi/IMfiTosDataGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetMfiTosData_ILcom_torvaria_mfc_mfi_IMfiTosDataGetEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetMfiTosData (int code, global::Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallback? callback)
			{
				const string __id = "getMfiTosData.(ILcom/torvaria/mfc/mfi/IMfiTosDataGetEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (code);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// parentAreaCode, timeout and retry are passed as three JNI ints in that order.
			/// </summary>
			[Register ("getNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetNodeInformation_IIIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation? GetNodeInformation (int parentAreaCode, int timeout, int retry)
			{
				const string __id = "getNodeInformation.(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (parentAreaCode);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Same argument layout as GetNodeInformation.
			/// </summary>
			[Register ("getPrivacyNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetPrivacyNodeInformation_IIIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation? GetPrivacyNodeInformation (int parentAreaCode, int timeout, int retry)
			{
				const string __id = "getPrivacyNodeInformation.(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (parentAreaCode);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Callback-only call, like GetCardList.
			/// </summary>
			[Register ("getRemainedCards", "(Lcom/torvaria/mfc/mfi/IRemainedCardsEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetRemainedCards_Lcom_torvaria_mfc_mfi_IRemainedCardsEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? GetRemainedCards (global::Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallback? callback)
			{
				const string __id = "getRemainedCards.(Lcom/torvaria/mfc/mfi/IRemainedCardsEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Two int slots: timeout, then retry.
			/// </summary>
			[Register ("getSystemCodeList", "(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;", "GetGetSystemCodeList_IIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoIntArray? GetSystemCodeList (int timeout, int retry)
			{
				const string __id = "getSystemCodeList.(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (timeout);
					__args [1] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoIntArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Register on the accessor binds the Java getter getICCode to this property. Each read
			/// makes a new Java call, and nothing is cached.
			/// </summary>
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? ICCode {
				[global::Android.Runtime.Register ("getICCode", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetICCodeHandler")]
				get {
					const string __id = "getICCode.()Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Like ICCode, every read of IDm calls Java again and returns a new wrapper for the
			/// result.
			/// </summary>
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? IDm {
				[global::Android.Runtime.Register ("getIDm", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetIDmHandler")]
				get {
					const string __id = "getIDm.()Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// No arguments and nothing to release.
			/// </summary>
			[Register ("identifyService", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetIdentifyServiceHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? IdentifyService ()
			{
				const string __id = "identifyService.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// No arguments and nothing to release.
			/// </summary>
			[Register ("inactivateFelica", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetInactivateFelicaHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? InactivateFelica ()
			{
				const string __id = "inactivateFelica.()Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// linkageData is the only owned reference; callback is borrowed and kept alive until
			/// Java returns.
			/// </summary>
			[Register ("initialize", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IInitializedEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetInitialize_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IInitializedEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Initialize (string? linkageData, global::Com.Torvaria.Mfc.Mfi.IInitializedEventCallback? callback)
			{
				const string __id = "initialize.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IInitializedEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_linkageData);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// The non-nullable return type rests only on the !; a null Java result still
					// reaches the caller as null.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// The Java name is getInterface; the C# property drops the get prefix but keeps the
			/// name Interface.
			/// </summary>
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? Interface {
				[global::Android.Runtime.Register ("getInterface", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetInterfaceHandler")]
				get {
					const string __id = "getInterface.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// No arguments. The non-nullable return type rests on the ! below.
			/// </summary>
			[Register ("isChipInitialized", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetIsChipInitializedHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean IsChipInitialized ()
			{
				const string __id = "isChipInitialized.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// As with Open and Initialize, the ! does not turn a null Java result into a
				// value.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// accountName becomes a local string reference freed in finally. There is no callback,
			/// so there is no KeepAlive.
			/// </summary>
			[Register ("isLoginedAccount", "(Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetIsLoginedAccount_Ljava_lang_String_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean IsLoginedAccount (string? accountName)
			{
				const string __id = "isLoginedAccount.(Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfoBoolean;";
				IntPtr native_accountName = JNIEnv.NewString (accountName);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_accountName);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_accountName);
				}
			}

			/// <summary>
			/// Same shape as Initialize: one owned string and one borrowed callback.
			/// </summary>
			[Register ("issueCard", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo IssueCard (string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardIssueEventCallback? callback)
			{
				const string __id = "issueCard.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_linkageData);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Same as IssueCard apart from the callback type in the signature.
			/// </summary>
			[Register ("issueCardV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo IssueCardV2 (string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback? callback)
			{
				const string __id = "issueCardV2.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_linkageData);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Two owned strings, linkageData and otp, both freed in finally. The callback type is
			/// the same one IssueCardV2 uses.
			/// </summary>
			[Register ("issueCardWithOtp", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetIssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo IssueCardWithOtp (string? linkageData, string? otp, global::Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallback? callback)
			{
				const string __id = "issueCardWithOtp.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				IntPtr native_otp = JNIEnv.NewString (otp);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_linkageData);
					__args [1] = new JniArgumentValue (native_otp);
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_linkageData);
					JNIEnv.DeleteLocalRef (native_otp);
					GC.KeepAlive (callback);
				}
			}

			public override unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? LocalCidList {
				[global::Android.Runtime.Register ("getLocalCidList", "()Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalCidListHandler")]
				get {
					const string __id = "getLocalCidList.()Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			public override unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray? LocalCidListV2 {
				[global::Android.Runtime.Register ("getLocalCidListV2", "()Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;", "GetGetLocalCidListV2Handler")]
				get {
					const string __id = "getLocalCidListV2.()Lcom/torvaria/mfc/mfi/FelicaResultInfoStringArray;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoStringArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// accountIssuer is slot 0 and accountName slot 1, matching the two String parameters
			/// in signature order.
			/// </summary>
			[Register ("login", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILoginEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetLogin_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Login (string? accountIssuer, string? accountName, global::Com.Torvaria.Mfc.Mfi.ILoginEventCallback? callback)
			{
				const string __id = "login.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILoginEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_accountIssuer = JNIEnv.NewString (accountIssuer);
				IntPtr native_accountName = JNIEnv.NewString (accountName);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_accountIssuer);
					__args [1] = new JniArgumentValue (native_accountName);
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_accountIssuer);
					JNIEnv.DeleteLocalRef (native_accountName);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// autoMfiServerLogout travels as a JNI boolean, which is the Z in the signature.
			/// </summary>
			[Register ("logout", "(ZLcom/torvaria/mfc/mfi/ILogoutEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetLogout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Logout (bool autoMfiServerLogout, global::Com.Torvaria.Mfc.Mfi.ILogoutEventCallback? callback)
			{
				const string __id = "logout.(ZLcom/torvaria/mfc/mfi/ILogoutEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (autoMfiServerLogout);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// A void Java method uses the void invoke variant, so there is no result reference to
			/// take over.
			/// </summary>
			[Register ("notifyError", "(Ljava/lang/String;)V", "GetNotifyError_Ljava_lang_String_Handler")]
			public override unsafe void NotifyError (string? msg)
			{
				const string __id = "notifyError.(Ljava/lang/String;)V";
				IntPtr native_msg = JNIEnv.NewString (msg);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_msg);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_msg);
				}
			}

			/// <summary>
			/// Void method; the only reference to manage is the byte array built from result.
			/// </summary>
			[Register ("notifyResult", "([B)V", "GetNotifyResult_arrayBHandler")]
			public override unsafe void NotifyResult (byte[]? result)
			{
				const string __id = "notifyResult.([B)V";
				// The ! only silences the compiler's nullability check; a null result is still
				// passed on unchanged. The finally block below then skips the copy-back and the
				// delete.
				IntPtr native_result = JNIEnv.NewArray (result!);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_result);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					if (result != null) {
						// Anything the Java side writes into the array reaches result only through
						// this copy, which runs before the reference is released.
						JNIEnv.CopyArray (native_result, result);
						JNIEnv.DeleteLocalRef (native_result);
					}
					GC.KeepAlive (result);
				}
			}

			/// <summary>
			/// No arguments. The ! covers a possible null result only for the compiler.
			/// </summary>
			[Register ("open", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetOpenHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Open ()
			{
				const string __id = "open.()Lcom/torvaria/mfc/FelicaResultInfo;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Callback-only call with a non-nullable return type asserted by the !.
			/// </summary>
			[Register ("provisionServerOperation", "(Lcom/torvaria/mfc/mfi/IServerOperationEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo ProvisionServerOperation (global::Com.Torvaria.Mfc.Mfi.IServerOperationEventCallback? callback)
			{
				const string __id = "provisionServerOperation.(Lcom/torvaria/mfc/mfi/IServerOperationEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// The wrapper is passed by its Handle and kept alive like a callback. A null wrapper
			/// is sent to Java as null.
			/// </summary>
			[Register ("push", "(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Push (global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper? pushSegmentParcelableWrapper)
			{
				const string __id = "push.(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((pushSegmentParcelableWrapper == null) ? IntPtr.Zero : pushSegmentParcelableWrapper.Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (pushSegmentParcelableWrapper);
				}
			}

			/// <summary>
			/// The getter maps to getRFSState, and each read makes a new Java call.
			/// </summary>
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean? RFSState {
				[global::Android.Runtime.Register ("getRFSState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetGetRFSStateHandler")]
				get {
					const string __id = "getRFSState.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// blockList is passed by Handle and kept alive until Java returns; timeout and retry
			/// follow it in slots 1 and 2.
			/// </summary>
			[Register ("read", "(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;", "GetRead_Lcom_torvaria_mfc_BlockList_IIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoDataArray? Read (global::Com.Torvaria.Mfc.BlockList? blockList, int timeout, int retry)
			{
				const string __id = "read.(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((blockList == null) ? IntPtr.Zero : blockList.Handle);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoDataArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (blockList);
				}
			}

			/// <summary>
			/// No arguments and nothing to release.
			/// </summary>
			[Register ("reset", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetResetHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Reset ()
			{
				const string __id = "reset.()Lcom/torvaria/mfc/FelicaResultInfo;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Same layout as Access and DeleteV2: two owned strings and one borrowed callback.
			/// </summary>
			[Register ("saveDelete", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardReissuableDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSaveDelete_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardReissuableDeleteEventCallback_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SaveDelete (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallback? callback)
			{
				const string __id = "saveDelete.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardReissuableDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_cardInfoJson = JNIEnv.NewString (cardInfoJson);
				IntPtr native_linkageData = JNIEnv.NewString (linkageData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					__args [1] = new JniArgumentValue (native_linkageData);
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cardInfoJson);
					JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// The Java getter is spelled getSeInfomation, and the property keeps that spelling so
			/// that the binding matches.
			/// </summary>
			public override unsafe global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoSeInfo? SeInfomation {
				[global::Android.Runtime.Register ("getSeInfomation", "()Lcom/torvaria/mfc/mfi/FelicaResultInfoSeInfo;", "GetGetSeInfomationHandler")]
				get {
					const string __id = "getSeInfomation.()Lcom/torvaria/mfc/mfi/FelicaResultInfoSeInfo;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.FelicaResultInfoSeInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// A single int argument needs no try block, because nothing is allocated that must be
			/// freed.
			/// </summary>
			[Register ("select", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelect_IHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Select (int systemCode)
			{
				const string __id = "select.(I)Lcom/torvaria/mfc/FelicaResultInfo;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (systemCode);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Each read calls getSelectTimeout on the Java object; nothing is stored on the
			/// managed side.
			/// </summary>
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? SelectTimeout {
				[global::Android.Runtime.Register ("getSelectTimeout", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSelectTimeoutHandler")]
				get {
					const string __id = "getSelectTimeout.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// systemCode goes first and cid second, matching (ILjava/lang/String;). Only cid needs
			/// releasing.
			/// </summary>
			[Register ("selectWithCid", "(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithCid_ILjava_lang_String_Handler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SelectWithCid (int systemCode, string? cid)
			{
				const string __id = "selectWithCid.(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_cid = JNIEnv.NewString (cid);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (systemCode);
					__args [1] = new JniArgumentValue (native_cid);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cid);
				}
			}

			/// <summary>
			/// target comes before systemCode both in the signature and in the argument block.
			/// Exchanging them would still compile and still call Java.
			/// </summary>
			[Register ("selectWithTarget", "(II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithTarget_IIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SelectWithTarget (int target, int systemCode)
			{
				const string __id = "selectWithTarget.(II)Lcom/torvaria/mfc/FelicaResultInfo;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (target);
				__args [1] = new JniArgumentValue (systemCode);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// One int slot; the result is handled like every other FelicaResultInfo here.
			/// </summary>
			[Register ("setMfiTosAgreement", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetMfiTosAgreement_IHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetMfiTosAgreement (int code)
			{
				const string __id = "setMfiTosAgreement.(I)Lcom/torvaria/mfc/FelicaResultInfo;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (code);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// nodeCodeSize, timeout and retry are passed as three ints in signature order, with no
			/// validation here.
			/// </summary>
			[Register ("setNodeCodeSize", "(III)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetNodeCodeSize_IIIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetNodeCodeSize (int nodeCodeSize, int timeout, int retry)
			{
				const string __id = "setNodeCodeSize.(III)Lcom/torvaria/mfc/FelicaResultInfo;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (nodeCodeSize);
				__args [1] = new JniArgumentValue (timeout);
				__args [2] = new JniArgumentValue (retry);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// privacySettingData becomes a Java object array and is copied back after the call. A
			/// null array skips both the copy-back and the delete.
			/// </summary>
			[Register ("setPrivacy", "([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler")]
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? SetPrivacy (global::Com.Torvaria.Mfc.PrivacySettingData[]? privacySettingData, int timeout, int retry)
			{
				const string __id = "setPrivacy.([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;";
				IntPtr native_privacySettingData = JNIEnv.NewArray (privacySettingData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_privacySettingData);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (privacySettingData != null) {
						JNIEnv.CopyArray (native_privacySettingData, privacySettingData);
						JNIEnv.DeleteLocalRef (native_privacySettingData);
					}
					GC.KeepAlive (privacySettingData);
				}
			}

			/// <summary>
			/// Maps to getSystemCode, and each read is a separate Java call.
			/// </summary>
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? SystemCode {
				[global::Android.Runtime.Register ("getSystemCode", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSystemCodeHandler")]
				get {
					const string __id = "getSystemCode.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Maps to getUnsupportMfiService1CardPosition, and each read is a separate Java call.
			/// </summary>
			public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? UnsupportMfiService1CardPosition {
				[global::Android.Runtime.Register ("getUnsupportMfiService1CardPosition", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetUnsupportMfiService1CardPositionHandler")]
				get {
					const string __id = "getUnsupportMfiService1CardPosition.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}
	}
}
