/*
 * Lets managed code and Java call each other's implementations of the Java IMfiFelica interface
 * through the nested Default class, which wraps a Java object. Each Java method is reached two
 * ways. The public virtual method turns managed arguments into JNI values, calls the Java method
 * through _members by a name-plus-signature key, and wraps the returned reference. The static n_
 * method runs when Java calls into a managed peer: it unwraps the handles, calls the virtual
 * method, which may be a managed override, and returns a local handle. Each Get...Handler method
 * builds the n_ method's delegate once and keeps it in a cb_ field.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Torvaria.Mfc.Mfi {
	public partial interface IMfiFelica : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

		public partial class Default : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {

			/// <summary>
			/// Java calls this with a raw JNI environment, the peer handle and two reference
			/// handles. It turns them into managed values, runs the virtual ActivateFelica
			/// (possibly a managed override), and hands back a JNI handle to the result.
			/// </summary>
			static IntPtr n_ActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_packageName, IntPtr native_listener)
			{
				// DoNotTransfer is used because the incoming handles belong to the JNI call frame,
				// so the wrapper finds or creates a peer without taking over or freeing the
				// reference.
				IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// A null Java string handle yields null here. The null-forgiving operator on the
				// call below only silences the nullable warning, so a null can still reach
				// ActivateFelica.
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_packageName, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.IFelicaEventListener p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaEventListener> (native_listener, JniHandleOwnership.DoNotTransfer)!;
				// ToLocalJniHandle gives Java a new local reference to the result's Java object,
				// and a null result becomes a zero handle.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ActivateFelica (p0!, p1));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='activateFelica' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.torvaria.mfc.IFelicaEventListener']]"
			[Register ("activateFelica", "(Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo ActivateFelica (string packageName, global::Com.Torvaria.Mfc.IFelicaEventListener listener)
			{
				// Copies the managed string into a new Java string whose local reference is
				// released in the finally block. A null packageName yields a zero handle, which
				// Java sees as null.
				var native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
				try {
					// There are two slots because the JNI signature lists two parameters, a String
					// and a listener. The stack buffer lives only for this call.
					var __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_packageName);
					// A null listener becomes a zero handle, which is a Java null. A non-null
					// listener is cast to Java.Lang.Object to read its handle, so an
					// implementation that is not such a subclass throws InvalidCastException here.
					__args [1] = new JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					// The key joins the Java method name and its JNI signature with a dot, which
					// together pick exactly one Java overload. A virtual call means a Java
					// subclass's override runs.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("activateFelica.(Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					// TransferLocalRef hands the returned local reference to the wrapper, which
					// takes ownership of it. The return type here is declared non-nullable, but a
					// zero handle still makes GetObject return null.
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Deleting the string's local reference even when the Java call throws keeps
					// repeated calls from filling the thread's local reference table.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
					// Keeps the listener's managed peer reachable until Java has returned, so the
					// handle copied into __args cannot be collected or finalized mid-call.
					GC.KeepAlive (listener);
				}
			}

			/// <summary>
			/// Builds the delegate bound to n_AsBinder on first use and keeps it in cb_asBinder.
			/// Once set, every later call returns that same instance.
			/// </summary>
			static Delegate GetAsBinderHandler ()
			{
				// The delegate is created only while the field is null. The cast to
				// _JniMarshal_PP_L matches n_AsBinder's shape: two pointer arguments and a
				// returned handle.
				if (cb_asBinder == null)
					cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
				return cb_asBinder;
			}

			/// <summary>
			/// This is the Java-facing stub for asBinder. It looks up the peer without taking its
			/// reference, calls the virtual AsBinder, and returns a fresh local handle, or zero
			/// when the binder is null.
			/// </summary>
			static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AsBinder ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='asBinder' and count(parameter)=0]"
			[Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe global::Android.OS.IBinder? AsBinder ()
			{
				// The argument pointer is null because the JNI signature's empty parentheses mean
				// asBinder takes no parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("asBinder.()Landroid/os/IBinder;", this, null);
				// The wrapper adopts the returned reference. A null from Java gives null, matching
				// the nullable IBinder return type.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Uses the same lazy caching as the asBinder handler; the delegate kept in
			/// cb_cancelCardOperation is the one tied to the Java method through the Register
			/// attribute.
			/// </summary>
			static Delegate GetCancelCardOperationHandler ()
			{
				if (cb_cancelCardOperation == null)
					cb_cancelCardOperation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CancelCardOperation);
				return cb_cancelCardOperation;
			}

			/// <summary>
			/// Lets Java reach a managed override of CancelCardOperation, passing the result object
			/// back as a new local reference.
			/// </summary>
			static IntPtr n_CancelCardOperation (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CancelCardOperation ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='cancelCardOperation' and count(parameter)=0]"
			[Register ("cancelCardOperation", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelCardOperationHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CancelCardOperation ()
			{
				// No arguments are marshalled, so nothing needs releasing afterwards and no
				// try/finally surrounds the call.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("cancelCardOperation.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				// Wraps the returned FelicaResultInfo reference and takes ownership of it; a null
				// from Java stays null.
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Creates the cancelMfiOffline delegate on first request; later requests reuse
			/// cb_cancelMfiOffline.
			/// </summary>
			static Delegate GetCancelMfiOfflineHandler ()
			{
				if (cb_cancelMfiOffline == null)
					cb_cancelMfiOffline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CancelMfiOffline);
				return cb_cancelMfiOffline;
			}

			/// <summary>
			/// Java calls this when it invokes cancelMfiOffline on a managed peer. The peer lookup
			/// is marked non-null, so control goes straight to CancelMfiOffline.
			/// </summary>
			static IntPtr n_CancelMfiOffline (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CancelMfiOffline ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='cancelMfiOffline' and count(parameter)=0]"
			[Register ("cancelMfiOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelMfiOfflineHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CancelMfiOffline ()
			{
				// Uses the same zero-argument pattern as CancelCardOperation; only the key
				// differs, and it must match the Java method's name and signature exactly for the
				// lookup to find it.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("cancelMfiOffline.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Handler getter for cancelOffline, kept separate from cancelMfiOffline's getter with
			/// its own cb_cancelOffline cache.
			/// </summary>
			static Delegate GetCancelOfflineHandler ()
			{
				if (cb_cancelOffline == null)
					cb_cancelOffline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CancelOffline);
				return cb_cancelOffline;
			}

			/// <summary>
			/// Sends Java's cancelOffline call to the managed CancelOffline and returns the result
			/// as a local handle.
			/// </summary>
			static IntPtr n_CancelOffline (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CancelOffline ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='cancelOffline' and count(parameter)=0]"
			[Register ("cancelOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelOfflineHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CancelOffline ()
			{
				// Calls cancelOffline, a different Java method from cancelMfiOffline; each key
				// resolves to its own method.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("cancelOffline.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Caches the delegate for checkAndRecoverCrsState in cb_checkAndRecoverCrsState on
			/// first use.
			/// </summary>
			static Delegate GetCheckAndRecoverCrsStateHandler ()
			{
				if (cb_checkAndRecoverCrsState == null)
					cb_checkAndRecoverCrsState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CheckAndRecoverCrsState);
				return cb_checkAndRecoverCrsState;
			}

			/// <summary>
			/// Sends checkAndRecoverCrsState from Java to the managed override; the
			/// FelicaResultInfoBoolean result goes back as a local handle.
			/// </summary>
			static IntPtr n_CheckAndRecoverCrsState (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CheckAndRecoverCrsState ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='checkAndRecoverCrsState' and count(parameter)=0]"
			[Register ("checkAndRecoverCrsState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetCheckAndRecoverCrsStateHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean? CheckAndRecoverCrsState ()
			{
				// The return type in this key is FelicaResultInfoBoolean rather than
				// FelicaResultInfo, and the GetObject type below has to agree with it.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("checkAndRecoverCrsState.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Caches the delegate for checkChipFormatting in cb_checkChipFormatting.
			/// </summary>
			static Delegate GetCheckChipFormattingHandler ()
			{
				if (cb_checkChipFormatting == null)
					cb_checkChipFormatting = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CheckChipFormatting);
				return cb_checkChipFormatting;
			}

			/// <summary>
			/// Java-facing stub for checkChipFormatting that returns the FelicaResultInfoInt result
			/// as a local handle.
			/// </summary>
			static IntPtr n_CheckChipFormatting (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CheckChipFormatting ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='checkChipFormatting' and count(parameter)=0]"
			[Register ("checkChipFormatting", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetCheckChipFormattingHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt? CheckChipFormatting ()
			{
				// The signature's return type is FelicaResultInfoInt, the third result wrapper
				// type used in this class alongside FelicaResultInfo and FelicaResultInfoBoolean.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("checkChipFormatting.()Lcom/torvaria/mfc/FelicaResultInfoInt;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Caches the delegate for checkOnlineAccess in cb_checkOnlineAccess.
			/// </summary>
			static Delegate GetCheckOnlineAccessHandler ()
			{
				if (cb_checkOnlineAccess == null)
					cb_checkOnlineAccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CheckOnlineAccess);
				return cb_checkOnlineAccess;
			}

			/// <summary>
			/// Sends Java's checkOnlineAccess to the managed CheckOnlineAccess.
			/// </summary>
			static IntPtr n_CheckOnlineAccess (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CheckOnlineAccess ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='checkOnlineAccess' and count(parameter)=0]"
			[Register ("checkOnlineAccess", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCheckOnlineAccessHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? CheckOnlineAccess ()
			{
				// No parameters are passed, so __args is null and the call has no cleanup.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("checkOnlineAccess.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Uses the delegate type _JniMarshal_PPL_L, whose one extra L matches the single
			/// callback handle after n_ClearMemory's environment and peer pointers.
			/// </summary>
			static Delegate GetClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_Handler ()
			{
				if (cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ == null)
					cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_);
				return cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_;
			}

			/// <summary>
			/// Unwraps the callback handle into its managed interface wrapper and calls
			/// ClearMemory. The JNI frame still owns the callback reference, so it is not taken
			/// over.
			/// </summary>
			static IntPtr n_ClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
			{
				IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				// Whatever ClearMemory returns, including null, goes back to Java through
				// ToLocalJniHandle.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ClearMemory (p0));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='clearMemory' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.mfi.IMemoryClearEventCallback']]"
			[Register ("clearMemory", "(Lcom/torvaria/mfc/mfi/IMemoryClearEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? ClearMemory (global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback callback)
			{
				// The try block exists only so the callback stays alive for the whole call; there
				// is no Java string to delete.
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null callback becomes a Java null. Otherwise its handle is read through a
					// cast to Java.Lang.Object, which throws for any other implementation.
					__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("clearMemory.(Lcom/torvaria/mfc/mfi/IMemoryClearEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Stops the callback's peer from being collected before Java has finished
					// using the handle passed in __args.
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Caches the delegate for clearMfiAccount in cb_clearMfiAccount.
			/// </summary>
			static Delegate GetClearMfiAccountHandler ()
			{
				if (cb_clearMfiAccount == null)
					cb_clearMfiAccount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ClearMfiAccount);
				return cb_clearMfiAccount;
			}

			/// <summary>
			/// Sends Java's clearMfiAccount to the managed ClearMfiAccount and returns its result
			/// handle.
			/// </summary>
			static IntPtr n_ClearMfiAccount (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ClearMfiAccount ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='clearMfiAccount' and count(parameter)=0]"
			[Register ("clearMfiAccount", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetClearMfiAccountHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? ClearMfiAccount ()
			{
				// Calls clearMfiAccount with no arguments and wraps the result, taking ownership
				// of the returned reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("clearMfiAccount.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Caches the delegate for the Java close method in cb_close.
			/// </summary>
			static Delegate GetCloseHandler ()
			{
				if (cb_close == null)
					cb_close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Close);
				return cb_close;
			}

			/// <summary>
			/// Java-facing stub for close, which returns a FelicaResultInfo handle rather than
			/// nothing.
			/// </summary>
			static IntPtr n_Close (IntPtr jnienv, IntPtr native__this) => JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Close ());

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='close' and count(parameter)=0]"
			[Register ("close", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCloseHandler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Close ()
			{
				// Calls the Java close method by its key; the result reference is adopted below.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("close.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// With three reference arguments the delegate type is _JniMarshal_PPLLL_L. For
			/// example, card info, linkage string and callback are three L's after the two leading
			/// P's.
			/// </summary>
			static Delegate GetDelete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_Handler ()
			{
				if (cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ == null)
					cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_Delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_);
				return cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_;
			}

			/// <summary>
			/// Unwraps three handles in signature order (card info, linkage string, callback) and
			/// then calls Delete.
			/// </summary>
			static IntPtr n_Delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfo, IntPtr native_linkageData, IntPtr native__callback)
			{
				IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The card info is nullable here, but Delete below receives it with a
				// null-forgiving operator, so a Java null arrives as a null CardInfo.
				global::Com.Torvaria.Mfc.Mfi.CardInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_cardInfo, JniHandleOwnership.DoNotTransfer);
				// The linkage string may be null, and Delete accepts a string? for it.
				string? p1 = global::Android.Runtime.JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				// Delete's result, possibly null, goes back to Java as a new local handle or zero.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Delete (p0!, p1, p2));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='delete' and count(parameter)=3 and parameter[1][@type='com.torvaria.mfc.mfi.CardInfo'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.torvaria.mfc.mfi.ICardDeleteEventCallback']]"
			[Register ("delete", "(Lcom/torvaria/mfc/mfi/CardInfo;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDelete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? Delete (global::Com.Torvaria.Mfc.Mfi.CardInfo cardInfo, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback callback)
			{
				// A null linkageData yields a zero handle. The handle is deleted in the finally
				// block whether or not the call succeeds.
				var native_linkageData = global::Android.Runtime.JNIEnv.NewString (linkageData);
				try {
					// Holds three slots in signature order: CardInfo, String, then
					// ICardDeleteEventCallback.
					var __args = stackalloc JniArgumentValue [3];
					// CardInfo exposes Handle directly, so unlike the callback interface it needs
					// no cast.
					__args [0] = new JniArgumentValue ((cardInfo == null) ? IntPtr.Zero : cardInfo.Handle);
					__args [1] = new JniArgumentValue (native_linkageData);
					// The callback, being an interface, must be cast to Java.Lang.Object to reach
					// its handle.
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("delete.(Lcom/torvaria/mfc/mfi/CardInfo;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The string reference is freed first; the two KeepAlive calls then hold both
					// wrappers past the completed Java call.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (cardInfo);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// Two reference arguments, the linkage string and the callback, give the delegate type
			/// _JniMarshal_PPLL_L.
			/// </summary>
			static Delegate GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_Handler ()
			{
				if (cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ == null)
					cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_);
				return cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_;
			}

			/// <summary>
			/// Unwraps the linkage string and callback, then calls DeleteUnsupportMfiService1Card,
			/// returning its result as a local handle.
			/// </summary>
			static IntPtr n_DeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_linkageData, IntPtr native__callback)
			{
				IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeleteUnsupportMfiService1Card (p0, p1));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='deleteUnsupportMfiService1Card' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.torvaria.mfc.mfi.IUnsupportMfiService1CardDeleteEventCallback']]"
			[Register ("deleteUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? DeleteUnsupportMfiService1Card (string? linkageData, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback callback)
			{
				// Creates a Java copy of linkageData, or a zero handle for null, to be released in
				// finally.
				var native_linkageData = global::Android.Runtime.JNIEnv.NewString (linkageData);
				try {
					var __args = stackalloc JniArgumentValue [2];
					// The string goes in the first slot and the callback in the second, the same
					// order as the JNI signature.
					__args [0] = new JniArgumentValue (native_linkageData);
					__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("deleteUnsupportMfiService1Card.(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Release and KeepAlive run even if the Java method throws, so neither the
					// local reference nor the callback's lifetime depends on success.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// The signature takes String, String and ICardDeleteV2EventCallback, which is three
			/// L's, so _JniMarshal_PPLLL_L is used.
			/// </summary>
			static Delegate GetDeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_Handler ()
			{
				if (cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ == null)
					cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_DeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_);
				return cb_deleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_;
			}

			/// <summary>
			/// Unlike Delete, this receives the card info as a JSON string rather than a CardInfo
			/// object, so both the first and second handles are converted with GetString.
			/// </summary>
			static IntPtr n_DeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfoJson, IntPtr native_linkageData, IntPtr native__callback)
			{
				IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_cardInfoJson, JniHandleOwnership.DoNotTransfer);
				string? p1 = global::Android.Runtime.JNIEnv.GetString (native_linkageData, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback p2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				// Both strings may be null; DeleteV2 accepts string? for each.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeleteV2 (p0, p1, p2));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IMfiFelica']/method[@name='deleteV2' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.torvaria.mfc.mfi.ICardDeleteV2EventCallback']]"
			[Register ("deleteV2", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetDeleteV2_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteV2EventCallback_Handler")]
			public virtual unsafe global::Com.Torvaria.Mfc.FelicaResultInfo? DeleteV2 (string? cardInfoJson, string? linkageData, global::Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallback callback)
			{
				// Each string gets its own Java local reference, and both are freed in the finally
				// block.
				var native_cardInfoJson = global::Android.Runtime.JNIEnv.NewString (cardInfoJson);
				var native_linkageData = global::Android.Runtime.JNIEnv.NewString (linkageData);
				try {
					// Three slots: the JSON string, the linkage string and the callback.
					var __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_cardInfoJson);
					__args [1] = new JniArgumentValue (native_linkageData);
					__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("deleteV2.(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases both string references in the order they were created.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_cardInfoJson);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_linkageData);
					GC.KeepAlive (callback);
				}
			}

			/// <summary>
			/// With two reference arguments, CardInfo and the disable callback, the delegate type
			/// is _JniMarshal_PPLL_L.
			/// </summary>
			static Delegate GetDisable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_Handler ()
			{
				if (cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ == null)
					cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_);
				return cb_disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_;
			}

			/// <summary>
			/// Unwraps the card info and callback without taking their references, then calls
			/// Disable and returns its result handle.
			/// </summary>
			static IntPtr n_Disable_Lcom_torvaria_mfc_mfi_CardInfo_Lcom_torvaria_mfc_mfi_ICardDisableEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cardInfo, IntPtr native__callback)
			{
				IMfiFelica.Default __this = global::Java.Lang.Object.GetObject<IMfiFelica.Default> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The card info may come back null from a Java null, and it is passed on with a
				// null-forgiving operator.
				global::Com.Torvaria.Mfc.Mfi.CardInfo? p0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_cardInfo, JniHandleOwnership.DoNotTransfer);
				global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDisableEventCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
				// Disable's result, possibly null, goes back to Java as a new local handle or
				// zero.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Disable (p0!, p1));
				return __ret;
			}

		}
	}
}

#pragma warning restore 1591
