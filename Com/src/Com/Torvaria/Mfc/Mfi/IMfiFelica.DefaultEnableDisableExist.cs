/*
 * Connects a Java FeliCa interface's default implementation to .NET in both directions for the
 * disable, enable, cached-card, command, existence-check, block-count and list calls. Outgoing
 * calls go through the public virtual methods. Each one packs its arguments into a stack array of
 * JniArgumentValue, invokes the Java method named by its JNI id through _members, and wraps the
 * returned reference in a result object. Incoming calls from Java reach the static n_ callbacks,
 * which the Get...Handler connectors wrap in a delegate cached in a static cb_ field. Each
 * callback rebuilds managed values from the handles, calls the matching virtual method so that a
 * managed override runs, and returns the result as a local reference. Arrays are copied across the
 * boundary and back again, so in-place changes survive the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	public partial interface IMfiFelica : global::Android.OS.IInterface {
		public partial class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {
#pragma warning disable 0169
			/// <summary>
			/// The Register attribute on DisableV2 names this connector, and the runtime looks it
			/// up by that name to get the delegate that Java calls. The first call builds the
			/// delegate with JNINativeWrapper.CreateDelegate and stores it in the static field.
			/// Later calls return the stored instance without building another.
			/// </summary>
			static global::System.Delegate GetDisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_Handler ()
			{
				if (cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ is null)
					cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_);
				return cb_disableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_;
			}

			/// <summary>
			/// Java calls this when disableV2 is invoked on the peer. All incoming handles are
			/// borrowed (DoNotTransfer), so this method must not release them. It resolves the
			/// managed peer, converts the string and the callback, then dispatches through the
			/// virtual DisableV2 so that a subclass override handles the call.
			/// </summary>
			static IntPtr n_DisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfoJson, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? cardInfoJson = JNIEnv.GetString (native_cardInfoJson, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// The managed result is turned into a new local reference, which Java receives as
				// the method's return value.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DisableV2 (cardInfoJson, _callback));
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// The three strings are the Java method name, its JNI signature and the connector
			/// method name. Renaming the connector without updating the third string breaks the
			/// lookup that wires Java calls to n_DisableV2.
			/// </summary>
			[global::Android.Runtime.Register ("disableV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDisableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDisableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDisableV2EventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo? DisableV2 (string? cardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallback? callback)
			{
				// The id is the Java name, a dot, then the signature. _members resolves the Java
				// method from it, so it must match the Register signature exactly.
				const string __id = "disableV2.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDisableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// The Java copy of the string is a local reference owned by this method, so the
				// finally block deletes it even when the Java call throws.
				IntPtr native_cardInfoJson = JNIEnv.NewString (cardInfoJson);
				try {
					// Slots follow the Java parameter order: the JSON string first, then the
					// callback.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					// A null callback is sent as a zero handle, which Java receives as null.
					// Otherwise the wrapper's existing handle is passed and no new reference is
					// made.
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					// The call is virtual, so the Java-side disableV2 that this object's class
					// resolves to is the one that runs.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// TransferLocalRef gives the wrapper ownership of the returned local
					// reference, so no separate DeleteLocalRef is needed for it.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cardInfoJson);
					// Keeps the callback's managed wrapper reachable until Java returns, so its
					// handle cannot be collected while Java may still be using it.
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Both arguments are existing Java objects passed by handle. Unlike the string-taking
			/// methods, this one creates no local reference, so its finally block only keeps the
			/// arguments alive.
			/// </summary>
			[global::Android.Runtime.Register ("disable", "(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardDisableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDisable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo? Disable (global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo, global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback? callback)
			{
				const string __id = "disable.(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardDisableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null cardInfo becomes a zero handle, which Java sees as null.
					__args [0] = new JniArgumentValue ((cardInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cardInfo).Handle);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// cardInfo is kept alive alongside callback because both of their handles are
					// in use during the Java call.
					GC.KeepAlive (cardInfo);
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Same lazy-cache connector pattern as for disableV2, serving the enable method.
			/// </summary>
			static Delegate GetEnable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_Handler ()
			{
				if (cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ is null)
					cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_);
				return cb_enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_;
			}

			/// <summary>
			/// Incoming enable call from Java. The CardInfo and callback handles are borrowed and
			/// resolved to managed wrappers before the virtual Enable runs.
			/// </summary>
			static IntPtr n_Enable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfo, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_cardInfo, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				// Dispatching through the instance lets a managed override of Enable supply the
				// result returned to Java.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Enable (cardInfo, _callback));
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// Maps Enable to Java enable with a CardInfo and callback signature. The connector
			/// name must match GetEnable_..._Handler exactly.
			/// </summary>
			[global::Android.Runtime.Register ("enable", "(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardEnableEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo? Enable (global::Com.Torvaria.Mfc.Mfi.CardInfo? cardInfo, global::Com.Torvaria.Mfc.Mfi.ICardEnableEventCallback? callback)
			{
				const string __id = "enable.(Lcom/torvaria/mfc/mfi/CardInfo;Lcom/torvaria/mfc/mfi/ICardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Passing the wrapper's handle directly means Java receives the same Java
					// object that the managed CardInfo wraps.
					__args [0] = new JniArgumentValue ((cardInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cardInfo).Handle);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					// No string or array is converted here, so nothing needs deleting after the
					// call.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (cardInfo);
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for enableCachedCard, built once and cached in its static cb_ field.
			/// </summary>
			static global::System.Delegate GetEnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_Handler ()
			{
				if (cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ is null)
					cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_EnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_);
				return cb_enableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_;
			}

			/// <summary>
			/// Converts the borrowed Java string to a managed string and resolves the callback,
			/// then forwards both to the virtual EnableCachedCard.
			/// </summary>
			static IntPtr n_EnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cachedCardInfoJson, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? cachedCardInfoJson = JNIEnv.GetString (native_cachedCardInfoJson, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.EnableCachedCard (cachedCardInfoJson, _callback));
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// The signature takes a JSON string rather than a CardInfo object, which is why this
			/// path creates and deletes a string reference.
			/// </summary>
			[global::Android.Runtime.Register ("enableCachedCard", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICachedCardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnableCachedCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICachedCardEnableEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo? EnableCachedCard (string? cachedCardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallback? callback)
			{
				const string __id = "enableCachedCard.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICachedCardEnableEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// A new local reference is created for the string, and the finally block releases
				// it.
				IntPtr native_cachedCardInfoJson = JNIEnv.NewString (cachedCardInfoJson);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cachedCardInfoJson);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The returned reference is owned by the wrapper, which receives it through
					// TransferLocalRef.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cachedCardInfoJson);
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for enableV2. Like the others, it is cached after the first call.
			/// </summary>
			static global::System.Delegate GetEnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_Handler ()
			{
				if (cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ is null)
					cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_EnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_);
				return cb_enableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_;
			}

			/// <summary>
			/// Incoming enableV2 call. It has the same shape as the disableV2 callback: a borrowed
			/// JSON string and callback, and a result returned as a new local reference.
			/// </summary>
			static IntPtr n_EnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfoJson, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? cardInfoJson = JNIEnv.GetString (native_cardInfoJson, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.EnableV2 (cardInfoJson, _callback));
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// enableV2 takes the same parameter kinds as disableV2 but a different callback
			/// interface, so its signature string differs only in that type.
			/// </summary>
			[global::Android.Runtime.Register ("enableV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardEnableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetEnableV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardEnableV2EventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo? EnableV2 (string? cardInfoJson, global::Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallback? callback)
			{
				const string __id = "enableV2.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardEnableV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// The local string reference must be released in finally. Without that, each call
				// would hold one more local reference until the JNI frame ends.
				IntPtr native_cardInfoJson = JNIEnv.NewString (cardInfoJson);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_cardInfoJson);
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// This connector uses a different marshal delegate from the callback-taking methods
			/// because the Java signature has an array followed by two ints.
			/// </summary>
			static global::System.Delegate GetExecuteFelicaCommand_arrayBIIHandler ()
			{
				if (cb_executeFelicaCommand_arrayBII is null)
					cb_executeFelicaCommand_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_ExecuteFelicaCommand_arrayBII);
				return cb_executeFelicaCommand_arrayBII;
			}

			/// <summary>
			/// Java's byte array is copied into a new managed array before the managed method runs.
			/// Afterwards the managed contents are copied back into the Java array, so changes an
			/// override makes to commandPacket in place reach the Java caller. timeout and retry
			/// arrive as plain ints.
			/// </summary>
			static IntPtr n_ExecuteFelicaCommand_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_commandPacket, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				byte[]? commandPacket = (byte[]?) JNIEnv.GetArray (native_commandPacket, JniHandleOwnership.DoNotTransfer, typeof (byte));
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ExecuteFelicaCommand (commandPacket, timeout, retry));
				// The copy-back is skipped when Java passed null, since the managed array is then
				// null too.
				if (commandPacket != null)
					JNIEnv.CopyArray (commandPacket, native_commandPacket);
				return __ret;
			}

#pragma warning restore 0169

			[global::Android.Runtime.Register ("executeFelicaCommand", "([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetExecuteFelicaCommand_arrayBIIHandler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfoByteArray? ExecuteFelicaCommand (byte[]? commandPacket, int timeout, int retry)
			{
				const string __id = "executeFelicaCommand.([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;";
				// NewArray makes a Java copy of the managed bytes. That copy is a local reference
				// owned by this method.
				IntPtr native_commandPacket = JNIEnv.NewArray (commandPacket);
				try {
					// Three slots in signature order: the array handle, timeout, then retry.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_commandPacket);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// After the call, anything Java wrote into its array is copied back into the
					// caller's managed array. The local reference is deleted only in this branch.
					if (commandPacket != null) {
						JNIEnv.CopyArray (native_commandPacket, commandPacket);
						JNIEnv.DeleteLocalRef (native_commandPacket);
					}
					// Keeps the managed array reachable until the copy-back and cleanup above have
					// finished.
					GC.KeepAlive (commandPacket);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for the no-argument existEmptySlot call.
			/// </summary>
			static global::System.Delegate GetExistEmptySlotHandler ()
			{
				if (cb_existEmptySlot is null)
					cb_existEmptySlot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ExistEmptySlot);
				return cb_existEmptySlot;
			}

			/// <summary>
			/// Only the environment and the peer handle arrive, so the callback just resolves the
			/// peer and converts its result.
			/// </summary>
			static IntPtr n_ExistEmptySlot (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.ExistEmptySlot ());
			}

#pragma warning restore 0169

			/// <summary>
			/// Returns an int-carrying result object. The empty parentheses in the signature mean
			/// Java expects no arguments.
			/// </summary>
			[global::Android.Runtime.Register ("existEmptySlot", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetExistEmptySlotHandler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfoInt? ExistEmptySlot ()
			{
				const string __id = "existEmptySlot.()Lcom/torvaria/mfc/FelicaResultInfoInt;";
				// A null argument pointer is passed because there are no parameters. There is also
				// no try/finally, since nothing is created or borrowed that needs releasing or
				// keeping alive.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for existService, cached like the others.
			/// </summary>
			static global::System.Delegate GetExistServiceHandler ()
			{
				if (cb_existService is null)
					cb_existService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ExistService);
				return cb_existService;
			}

			/// <summary>
			/// Forwards Java's existService to the managed virtual method and returns its
			/// boolean-carrying result as a local reference.
			/// </summary>
			static IntPtr n_ExistService (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.ExistService ());
			}

#pragma warning restore 0169

			/// <summary>
			/// Same no-argument shape as ExistEmptySlot, but Java returns a boolean-carrying result
			/// type.
			/// </summary>
			[global::Android.Runtime.Register ("existService", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetExistServiceHandler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfoBoolean? ExistService ()
			{
				const string __id = "existService.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;";
				// Invoked with no arguments, and the returned reference is wrapped with ownership
				// transferred.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for existUnsupportMfiService1Card, which takes a service id string and a
			/// callback.
			/// </summary>
			static global::System.Delegate GetExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_Handler ()
			{
				if (cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ is null)
					cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_);
				return cb_existUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_;
			}

			/// <summary>
			/// Converts the borrowed serviceId string and callback before dispatching to the
			/// virtual method.
			/// </summary>
			static IntPtr n_ExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceId, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? serviceId = JNIEnv.GetString (native_serviceId, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ExistUnsupportMfiService1Card (serviceId, _callback));
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// Uses the same string-plus-callback shape as EnableV2, with serviceId as the string
			/// argument.
			/// </summary>
			[global::Android.Runtime.Register ("existUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardExistEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetExistUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardExistEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo? ExistUnsupportMfiService1Card (string? serviceId, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallback? callback)
			{
				const string __id = "existUnsupportMfiService1Card.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardExistEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				// The serviceId string becomes a local reference that is deleted in finally.
				IntPtr native_serviceId = JNIEnv.NewString (serviceId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_serviceId);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_serviceId);
					// The callback stays alive until the Java call returns. serviceId needs no
					// KeepAlive because Java only holds the separately created string reference.
					GC.KeepAlive (callback);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getBlockCountInformation, whose array parameter holds ints rather than
			/// bytes.
			/// </summary>
			static global::System.Delegate GetGetBlockCountInformation_arrayIIIHandler ()
			{
				if (cb_getBlockCountInformation_arrayIII is null)
					cb_getBlockCountInformation_arrayIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_L) n_GetBlockCountInformation_arrayIII);
				return cb_getBlockCountInformation_arrayIII;
			}

			/// <summary>
			/// Same two-way array handling as the byte-command callback: Java ints are copied into
			/// a managed array, passed to the override, and copied back afterwards.
			/// </summary>
			static IntPtr n_GetBlockCountInformation_arrayIII (IntPtr jnienv, IntPtr native__this, IntPtr native_nodeCodeList, int timeout, int retry)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				int[]? nodeCodeList = (int[]?) JNIEnv.GetArray (native_nodeCodeList, JniHandleOwnership.DoNotTransfer, typeof (int));
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetBlockCountInformation (nodeCodeList, timeout, retry));
				// A null Java array yields a null managed array, so there is nothing to copy back.
				if (nodeCodeList != null)
					JNIEnv.CopyArray (nodeCodeList, native_nodeCodeList);
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// Takes a list of node codes plus timeout and retry, and returns an
			/// array-of-block-count result object.
			/// </summary>
			[global::Android.Runtime.Register ("getBlockCountInformation", "([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;", "GetGetBlockCountInformation_arrayIIIHandler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray? GetBlockCountInformation (int[]? nodeCodeList, int timeout, int retry)
			{
				const string __id = "getBlockCountInformation.([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;";
				// Creates a Java int array copy of nodeCodeList as a local reference.
				IntPtr native_nodeCodeList = JNIEnv.NewArray (nodeCodeList);
				try {
					// Slots follow the Java signature: the int array, timeout, then retry.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_nodeCodeList);
					__args [1] = new JniArgumentValue (timeout);
					__args [2] = new JniArgumentValue (retry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Values Java changed in the array are copied back into nodeCodeList before
					// the local reference is freed.
					if (nodeCodeList != null) {
						JNIEnv.CopyArray (native_nodeCodeList, nodeCodeList);
						JNIEnv.DeleteLocalRef (native_nodeCodeList);
					}
					GC.KeepAlive (nodeCodeList);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Connector for getCachedCardList. Its delegate type differs because the only
			/// parameter is one callback.
			/// </summary>
			static global::System.Delegate GetGetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler ()
			{
				if (cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ is null)
					cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_);
				return cb_getCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_;
			}

			/// <summary>
			/// Resolves only the callback handle, then forwards it to the virtual
			/// GetCachedCardList.
			/// </summary>
			static IntPtr n_GetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCachedCardList (_callback));
				return __ret;
			}

#pragma warning restore 0169

			/// <summary>
			/// The results are delivered through the IDataListEventCallback passed in, while the
			/// returned FelicaResultInfo carries the immediate outcome.
			/// </summary>
			[global::Android.Runtime.Register ("getCachedCardList", "(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetGetCachedCardList_Lcom_torvaria_mfc_mfi_IDataListEventCallback_Handler")]
			public unsafe virtual global::Com.Torvaria.Mfc.FelicaResultInfo? GetCachedCardList (global::Com.Torvaria.Mfc.Mfi.IDataListEventCallback? callback)
			{
				const string __id = "getCachedCardList.(Lcom/torvaria/mfc/mfi/IDataListEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;";
				try {
					// One slot for the single callback parameter.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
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
			/// Connector for getCardAdditionalInfoList, cached after the first call like the
			/// others.
			/// </summary>
			static global::System.Delegate GetGetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_Handler ()
			{
				if (cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ is null)
					cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_);
				return cb_getCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_;
			}

			/// <summary>
			/// Java's getCardAdditionalInfoList lands here. The borrowed callback handle is
			/// resolved and passed to the virtual GetCardAdditionalInfoList, and its result goes
			/// back to Java as a new local reference.
			/// </summary>
			static IntPtr n_GetCardAdditionalInfoList_Lcom_torvaria_mfc_mfi_ICardAdditionalInfoListEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCardAdditionalInfoList (_callback));
				return __ret;
			}

#pragma warning restore 0169
		}
	}
}
