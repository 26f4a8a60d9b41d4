/*
 * Exposes the Java callback com/torvaria/mfc/mfi/CardEnableEventCallback, adding to the base error
 * interface an onSuccess that receives two Card objects.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/CardEnableEventCallback", "", "Com.Torvaria.Mfc.Mfi._CardEnableEventCallbackInvoker")]
	public interface _CardEnableEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._CardEnableEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// Only the second Card is marked nullable, so an implementation must handle p1 being null
		/// while p0 is declared present.
		/// </summary>
		[Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/Card;Lcom/torvaria/mfc/mfi/Card;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_Card_Lcom_torvaria_mfc_mfi_Card_Handler:Com.Torvaria.Mfc.Mfi._CardEnableEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.Card p0, global::Com.Torvaria.Mfc.Mfi.Card? p1);

	}
}
