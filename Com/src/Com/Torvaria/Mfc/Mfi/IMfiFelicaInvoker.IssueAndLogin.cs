/*
 * Bridges the Java interface com/torvaria/mfc/mfi/IMfiFelica and its managed IMfiFelica
 * counterpart, in both directions. The public instance methods call into the Java object behind
 * base.Handle through JNI. Each one looks up its Java method ID from class_ref on first use and
 * caches it in a static id_ field. The static n_ methods are entry points that Java calls: each
 * resolves the managed IMfiFelica for native__this, converts the JNI arguments, calls the managed
 * member and returns any result as a new local reference. The Get…Handler methods build the
 * delegate for each n_ method once and keep it in a static cb_ field. Local references created for
 * string and array arguments are deleted after the call, and returned objects are wrapped with
 * TransferLocalRef.
 */
using System;
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {

	[Register("com/torvaria/mfc/mfi/IMfiFelica", DoNotGenerateAcw=true)]
	internal partial class IMfiFelicaInvoker : Java.Lang.Object, IMfiFelica
	{
		/// <summary>
		/// Java-to-managed entry for isChipInitialized. DoNotTransfer leaves native__this owned by
		/// the JNI caller. The result is handed back as a fresh local reference, which JNI releases
		/// when this native call returns to Java.
		/// </summary>
		static IntPtr n_IsChipInitialized (IntPtr jnienv, IntPtr native__this)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (target.IsChipInitialized ());
		}

		/// <summary>
		/// Calls the Java isChipInitialized with no arguments. The method ID is resolved against
		/// class_ref on the first call and reused afterwards, so class_ref must already be valid
		/// then.
		/// </summary>
		public FelicaResultInfoBoolean IsChipInitialized ()
		{
			if (id_isChipInitialized == IntPtr.Zero)
				id_isChipInitialized = JNIEnv.GetMethodID (class_ref, "isChipInitialized", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;");
			// TransferLocalRef makes the returned wrapper own the local reference that
			// CallObjectMethod produced, so nothing is deleted by hand here.
			return Java.Lang.Object.GetObject<FelicaResultInfoBoolean> (JNIEnv.CallObjectMethod (base.Handle, id_isChipInitialized), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Creates the delegate for n_IsLoginedAccount once and caches it. Because the static field
		/// holds it, the delegate stays alive for as long as Java may call it.
		/// </summary>
		static Delegate GetIsLoginedAccount_Ljava_lang_String_Handler ()
		{
			if (cb_isLoginedAccount_Ljava_lang_String_ == null)
				cb_isLoginedAccount_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_IsLoginedAccount_Ljava_lang_String_));
			return cb_isLoginedAccount_Ljava_lang_String_;
		}

		static IntPtr n_IsLoginedAccount_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string. DoNotTransfer leaves native_p0 owned
			// by the Java caller.
			string account = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.IsLoginedAccount (account));
			return result;
		}

		/// <summary>
		/// Passes p0 as the single String argument to Java isLoginedAccount and wraps the boolean
		/// result object that comes back.
		/// </summary>
		public unsafe FelicaResultInfoBoolean IsLoginedAccount (string p0)
		{
			if (id_isLoginedAccount_Ljava_lang_String_ == IntPtr.Zero)
				id_isLoginedAccount_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "isLoginedAccount", "(Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfoBoolean;");
			// NewString creates a local reference for the Java copy of the string. It must stay
			// valid until CallObjectMethod returns, and it is deleted right after.
			IntPtr accountHandle = JNIEnv.NewString (p0);
			// Argument slots follow the JNI signature order. A slot count or order that differs
			// from the signature would pass the wrong values to Java.
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (accountHandle);
			var result = Java.Lang.Object.GetObject<FelicaResultInfoBoolean> (JNIEnv.CallObjectMethod (base.Handle, id_isLoginedAccount_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
			// Deleting the string reference here stops repeated calls from accumulating local
			// references on the calling thread's frame.
			JNIEnv.DeleteLocalRef (accountHandle);
			return result;
		}

		/// <summary>
		/// Same cached-delegate pattern as the isLoginedAccount handler, applied to the
		/// two-argument issueCard entry point.
		/// </summary>
		static Delegate GetIssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_Handler ()
		{
			if (cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ == null)
				cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_IssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_));
			return cb_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_;
		}

		static IntPtr n_IssueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string text = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java callback as the managed ICardIssueEventCallback without taking
			// ownership of native_p1, so the managed IssueCard can call back through it.
			var callback = Java.Lang.Object.GetObject<ICardIssueEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.IssueCard (text, callback));
			return result;
		}

		/// <summary>
		/// Sends the string and the callback to Java issueCard. Only the string gets a new local
		/// reference; p1.Handle is borrowed from the existing wrapper and is not deleted.
		/// </summary>
		public unsafe FelicaResultInfo IssueCard (string p0, ICardIssueEventCallback p1)
		{
			if (id_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ == IntPtr.Zero)
				id_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_ = JNIEnv.GetMethodID (class_ref, "issueCard", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr textHandle = JNIEnv.NewString (p0);
			JValue* args = stackalloc JValue [2];
			args [0] = new JValue (textHandle);
			// A null callback is passed to Java as a null reference (IntPtr.Zero) rather than
			// rejected here.
			args [1] = new JValue (p1 == null ? IntPtr.Zero : p1.Handle);
			var result = Java.Lang.Object.GetObject<FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_issueCard_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueEventCallback_, args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (textHandle);
			return result;
		}

		/// <summary>
		/// Delegate for the issueCardV2 entry point; it is kept apart from issueCard's because the
		/// callback type differs.
		/// </summary>
		static Delegate GetIssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler ()
		{
			if (cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ == null)
				cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_IssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_));
			return cb_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
		}

		static IntPtr n_IssueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string text = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the callback as the managed ICardIssueV2EventCallback type.
			var callback = Java.Lang.Object.GetObject<ICardIssueV2EventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.IssueCardV2 (text, callback));
			return result;
		}

		/// <summary>
		/// Follows the same steps as IssueCard; only the Java method name, the signature and the
		/// callback type differ, so the two method IDs are cached separately.
		/// </summary>
		public unsafe FelicaResultInfo IssueCardV2 (string p0, ICardIssueV2EventCallback p1)
		{
			if (id_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ == IntPtr.Zero)
				id_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ = JNIEnv.GetMethodID (class_ref, "issueCardV2", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr textHandle = JNIEnv.NewString (p0);
			JValue* args = stackalloc JValue [2];
			args [0] = new JValue (textHandle);
			args [1] = new JValue (p1 == null ? IntPtr.Zero : p1.Handle);
			var result = Java.Lang.Object.GetObject<FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_issueCardV2_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_, args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (textHandle);
			return result;
		}

		/// <summary>
		/// Delegate for issueCardWithOtp, whose entry point takes three reference arguments.
		/// </summary>
		static Delegate GetIssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_Handler ()
		{
			if (cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ == null)
				cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_L (n_IssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_));
			return cb_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_;
		}

		/// <summary>
		/// Converts the arguments in parameter order: the first string comes from native_p0, the
		/// second from native_p1, and the callback from native_p2.
		/// </summary>
		static IntPtr n_IssueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string first = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string second = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			var callback = Java.Lang.Object.GetObject<ICardIssueV2EventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.IssueCardWithOtp (first, second, callback));
			return result;
		}

		/// <summary>
		/// Calls Java issueCardWithOtp with two strings and a V2 callback.
		/// </summary>
		public unsafe FelicaResultInfo IssueCardWithOtp (string p0, string p1, ICardIssueV2EventCallback p2)
		{
			if (id_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ == IntPtr.Zero)
				id_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_ = JNIEnv.GetMethodID (class_ref, "issueCardWithOtp", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardIssueV2EventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			// Each string gets its own local reference, and each is deleted after the call; if
			// only one were deleted, the other would stay held until the thread's frame is
			// released.
			IntPtr firstHandle = JNIEnv.NewString (p0);
			IntPtr secondHandle = JNIEnv.NewString (p1);
			JValue* args = stackalloc JValue [3];
			args [0] = new JValue (firstHandle);
			args [1] = new JValue (secondHandle);
			// The callback fills the third slot, matching its position in the signature.
			args [2] = new JValue (p2 == null ? IntPtr.Zero : p2.Handle);
			var result = Java.Lang.Object.GetObject<FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_issueCardWithOtp_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardIssueV2EventCallback_, args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (firstHandle);
			JNIEnv.DeleteLocalRef (secondHandle);
			return result;
		}

		/// <summary>
		/// Delegate for the login entry point; it has the same argument shape as issueCardWithOtp.
		/// </summary>
		static Delegate GetLogin_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_Handler ()
		{
			if (cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ == null)
				cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_L (n_Login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_));
			return cb_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_;
		}

		/// <summary>
		/// Login arrives from Java with two strings and an ILoginEventCallback, which are converted
		/// in parameter order.
		/// </summary>
		static IntPtr n_Login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string first = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string second = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			var callback = Java.Lang.Object.GetObject<ILoginEventCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.Login (first, second, callback));
			return result;
		}

		/// <summary>
		/// Calls Java login with two strings and a login callback. The same two-string cleanup as
		/// IssueCardWithOtp follows the call.
		/// </summary>
		public unsafe FelicaResultInfo Login (string p0, string p1, ILoginEventCallback p2)
		{
			if (id_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ == IntPtr.Zero)
				id_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_ = JNIEnv.GetMethodID (class_ref, "login", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ILoginEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			IntPtr firstHandle = JNIEnv.NewString (p0);
			IntPtr secondHandle = JNIEnv.NewString (p1);
			JValue* args = stackalloc JValue [3];
			args [0] = new JValue (firstHandle);
			args [1] = new JValue (secondHandle);
			args [2] = new JValue (p2 == null ? IntPtr.Zero : p2.Handle);
			var result = Java.Lang.Object.GetObject<FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_login_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ILoginEventCallback_, args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (firstHandle);
			JNIEnv.DeleteLocalRef (secondHandle);
			return result;
		}

		/// <summary>
		/// Delegate for logout, whose Java signature starts with a boolean.
		/// </summary>
		static Delegate GetLogout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_Handler ()
		{
			if (cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ == null)
				cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZL_L (n_Logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_));
			return cb_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_;
		}

		/// <summary>
		/// The Java boolean arrives directly as a managed bool, so only the callback needs
		/// wrapping.
		/// </summary>
		static IntPtr n_Logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var callback = Java.Lang.Object.GetObject<ILogoutEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.Logout (p0, callback));
			return result;
		}

		/// <summary>
		/// Creates no new local references: the bool is passed by value and the callback handle is
		/// borrowed, so nothing needs deleting afterwards.
		/// </summary>
		public unsafe FelicaResultInfo Logout (bool p0, ILogoutEventCallback p1)
		{
			if (id_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ == IntPtr.Zero)
				id_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_ = JNIEnv.GetMethodID (class_ref, "logout", "(ZLcom/torvaria/mfc/mfi/ILogoutEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* args = stackalloc JValue [2];
			// JValue(bool) fills the jboolean slot for the leading Z in the signature.
			args [0] = new JValue (p0);
			args [1] = new JValue (p1 == null ? IntPtr.Zero : p1.Handle);
			var result = Java.Lang.Object.GetObject<FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_logout_ZLcom_torvaria_mfc_mfi_ILogoutEventCallback_, args), JniHandleOwnership.TransferLocalRef);
			return result;
		}

		/// <summary>
		/// Delegate for notifyError; it returns nothing to Java.
		/// </summary>
		static Delegate GetNotifyError_Ljava_lang_String_Handler ()
		{
			if (cb_notifyError_Ljava_lang_String_ == null)
				cb_notifyError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_NotifyError_Ljava_lang_String_));
			return cb_notifyError_Ljava_lang_String_;
		}

		/// <summary>
		/// Void entry point: the message is copied into a managed string and forwarded, and no
		/// handle is returned.
		/// </summary>
		static void n_NotifyError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string message = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			target.NotifyError (message);
		}

		/// <summary>
		/// Calls the void Java notifyError with one string, then frees that string's local
		/// reference.
		/// </summary>
		public unsafe void NotifyError (string p0)
		{
			if (id_notifyError_Ljava_lang_String_ == IntPtr.Zero)
				id_notifyError_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "notifyError", "(Ljava/lang/String;)V");
			IntPtr messageHandle = JNIEnv.NewString (p0);
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (messageHandle);
			JNIEnv.CallVoidMethod (base.Handle, id_notifyError_Ljava_lang_String_, args);
			JNIEnv.DeleteLocalRef (messageHandle);
		}

		/// <summary>
		/// Delegate for notifyResult, which takes a byte array.
		/// </summary>
		static Delegate GetNotifyResult_arrayBHandler ()
		{
			if (cb_notifyResult_arrayB == null)
				cb_notifyResult_arrayB = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_NotifyResult_arrayB));
			return cb_notifyResult_arrayB;
		}

		/// <summary>
		/// The Java byte array is copied into a new managed byte[]. After the managed NotifyResult
		/// returns, its contents are copied back into native_p0, so the Java caller sees any
		/// changes. A null Java array gives null and skips the copy-back.
		/// </summary>
		static void n_NotifyResult_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var data = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			target.NotifyResult (data);
			if (data != null)
				JNIEnv.CopyArray (data, native_p0);
		}

		/// <summary>
		/// Copies p0 into a new Java byte array, calls notifyResult, then copies the Java array
		/// back into p0. For example, if Java sets element 0 to 5, p0[0] reads 5 afterwards.
		/// </summary>
		public unsafe void NotifyResult (byte[] p0)
		{
			if (id_notifyResult_arrayB == IntPtr.Zero)
				id_notifyResult_arrayB = JNIEnv.GetMethodID (class_ref, "notifyResult", "([B)V");
			IntPtr dataHandle = JNIEnv.NewArray (p0);
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (dataHandle);
			JNIEnv.CallVoidMethod (base.Handle, id_notifyResult_arrayB, args);
			// The copy-back and the reference deletion both run only for a non-null p0.
			if (p0 != null) {
				JNIEnv.CopyArray (dataHandle, p0);
				JNIEnv.DeleteLocalRef (dataHandle);
			}
		}

		/// <summary>
		/// Delegate for open, which takes no arguments.
		/// </summary>
		static Delegate GetOpenHandler ()
		{
			if (cb_open == null)
				cb_open = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Open));
			return cb_open;
		}

		/// <summary>
		/// Java-to-managed entry for open; the result object goes back to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_Open (IntPtr jnienv, IntPtr native__this)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (target.Open ());
		}

		/// <summary>
		/// Open takes no arguments, so it builds no argument array and creates no local references.
		/// </summary>
		public FelicaResultInfo Open ()
		{
			if (id_open == IntPtr.Zero)
				id_open = JNIEnv.GetMethodID (class_ref, "open", "()Lcom/torvaria/mfc/FelicaResultInfo;");
			return Java.Lang.Object.GetObject<FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_open), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for provisionServerOperation, whose single argument is a callback.
		/// </summary>
		static Delegate GetProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_Handler ()
		{
			if (cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ == null)
				cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_ProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_));
			return cb_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_;
		}

		/// <summary>
		/// Wraps only the callback, without taking ownership of native_p0, and forwards it.
		/// </summary>
		static IntPtr n_ProvisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var callback = Java.Lang.Object.GetObject<IServerOperationEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.ProvisionServerOperation (callback));
			return result;
		}

		/// <summary>
		/// Passes the callback to Java provisionServerOperation; a null callback is sent as a Java
		/// null.
		/// </summary>
		public unsafe FelicaResultInfo ProvisionServerOperation (IServerOperationEventCallback p0)
		{
			if (id_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ == IntPtr.Zero)
				id_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_ = JNIEnv.GetMethodID (class_ref, "provisionServerOperation", "(Lcom/torvaria/mfc/mfi/IServerOperationEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			var result = Java.Lang.Object.GetObject<FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_provisionServerOperation_Lcom_torvaria_mfc_mfi_IServerOperationEventCallback_, args), JniHandleOwnership.TransferLocalRef);
			return result;
		}

		/// <summary>
		/// Delegate for push, which takes one PushSegmentParcelableWrapper.
		/// </summary>
		static Delegate GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler ()
		{
			if (cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ == null)
				cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_));
			return cb_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_;
		}

		static IntPtr n_Push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The segment is wrapped as the managed PushSegmentParcelableWrapper type, and
			// native_p0 stays owned by Java.
			var segment = Java.Lang.Object.GetObject<PushSegmentParcelableWrapper> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.Push (segment));
			return result;
		}

		/// <summary>
		/// Passes the segment's existing handle to Java push, so there is no local reference to
		/// delete afterwards.
		/// </summary>
		public unsafe FelicaResultInfo Push (PushSegmentParcelableWrapper p0)
		{
			if (id_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ == IntPtr.Zero)
				id_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_ = JNIEnv.GetMethodID (class_ref, "push", "(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;");
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			var result = Java.Lang.Object.GetObject<FelicaResultInfo> (JNIEnv.CallObjectMethod (base.Handle, id_push_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_, args), JniHandleOwnership.TransferLocalRef);
			return result;
		}

		/// <summary>
		/// Delegate for read, whose signature is one object followed by two ints.
		/// </summary>
		static Delegate GetRead_Lcom_torvaria_mfc_BlockList_IIHandler ()
		{
			if (cb_read_Lcom_torvaria_mfc_BlockList_II == null)
				cb_read_Lcom_torvaria_mfc_BlockList_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLII_L (n_Read_Lcom_torvaria_mfc_BlockList_II));
			return cb_read_Lcom_torvaria_mfc_BlockList_II;
		}

		/// <summary>
		/// The two int arguments pass through unchanged; only the BlockList reference needs
		/// wrapping.
		/// </summary>
		static IntPtr n_Read_Lcom_torvaria_mfc_BlockList_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var blocks = Java.Lang.Object.GetObject<BlockList> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr result = JNIEnv.ToLocalJniHandle (target.Read (blocks, p1, p2));
			return result;
		}

		/// <summary>
		/// Fills the slots in the order of (Lcom/torvaria/mfc/BlockList;II): the list handle first,
		/// then p1 and p2 as Java ints, all copied by value.
		/// </summary>
		public unsafe FelicaResultInfoDataArray Read (BlockList p0, int p1, int p2)
		{
			if (id_read_Lcom_torvaria_mfc_BlockList_II == IntPtr.Zero)
				id_read_Lcom_torvaria_mfc_BlockList_II = JNIEnv.GetMethodID (class_ref, "read", "(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;");
			JValue* args = stackalloc JValue [3];
			args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			args [1] = new JValue (p1);
			args [2] = new JValue (p2);
			// The Java result is wrapped as FelicaResultInfoDataArray rather than the plain
			// FelicaResultInfo used by most other calls.
			var result = Java.Lang.Object.GetObject<FelicaResultInfoDataArray> (JNIEnv.CallObjectMethod (base.Handle, id_read_Lcom_torvaria_mfc_BlockList_II, args), JniHandleOwnership.TransferLocalRef);
			return result;
		}

		/// <summary>
		/// Delegate for reset, built and cached in the same way as the one for open.
		/// </summary>
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Reset));
			return cb_reset;
		}

		/// <summary>
		/// Java-to-managed entry for reset: it takes no arguments and returns the managed result to
		/// Java as a new local reference.
		/// </summary>
		static IntPtr n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			var target = Java.Lang.Object.GetObject<IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (target.Reset ());
		}
	}

}
