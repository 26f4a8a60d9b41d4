/*
 * Exposes the Java callback com/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback, which has
 * four entry points instead of two. These are the inherited onError, onRequestActivity carrying an
 * Android Intent, and two success forms: one with a User and an MfiAdmin, and one with only an
 * MfiAdmin.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/SilentStartForMfiAdminEventCallback", "", "Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallbackInvoker")]
	public interface ISilentStartForMfiAdminEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// The Intent parameter is nullable, so an implementation must check it before starting
		/// anything with it.
		/// </summary>
		[Register ("onRequestActivity", "(Landroid/content/Intent;)V", "GetOnRequestActivity_Landroid_content_Intent_Handler:Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallbackInvoker, MFCBindingLibrary")]
		void OnRequestActivity (global::Android.Content.Intent? p0);

		[Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/User;Lcom/torvaria/mfc/mfi/MfiAdmin;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_User_Lcom_torvaria_mfc_mfi_MfiAdmin_Handler:Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.User p0, global::Com.Torvaria.Mfc.Mfi.MfiAdmin p1);

		/// <summary>
		/// The no-login success path supplies only the MfiAdmin, with no User argument.
		/// </summary>
		[Register ("onSuccessNoLogin", "(Lcom/torvaria/mfc/mfi/MfiAdmin;)V", "GetOnSuccessNoLogin_Lcom_torvaria_mfc_mfi_MfiAdmin_Handler:Com.Torvaria.Mfc.Mfi.ISilentStartForMfiAdminEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccessNoLogin (global::Com.Torvaria.Mfc.Mfi.MfiAdmin p0);

	}
}
