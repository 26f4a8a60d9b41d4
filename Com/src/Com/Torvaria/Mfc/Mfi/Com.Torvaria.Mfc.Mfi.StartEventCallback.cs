/*
 * Exposes the Java callback com/torvaria/mfc/mfi/StartEventCallback, adding to the base error
 * interface an onSuccess that receives one User.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/StartEventCallback", "", "Com.Torvaria.Mfc.Mfi.IStartEventCallbackInvoker")]
	public interface IStartEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IStartEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// Unlike the silent-start callback, success here carries a non-nullable User and no
		/// MfiAdmin, and there is no no-login variant.
		/// </summary>
		[Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/User;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_User_Handler:Com.Torvaria.Mfc.Mfi.IStartEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.User p0);

	}
}
