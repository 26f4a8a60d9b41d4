/*
 * Exposes the Java callback com/torvaria/mfc/mfi/CardDisableEventCallback, adding to the base
 * error interface an onSuccess that receives one Card.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/CardDisableEventCallback", "", "Com.Torvaria.Mfc.Mfi._CardDisableEventCallbackInvoker")]
	public interface _CardDisableEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._CardDisableEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// The Card argument is declared non-nullable, unlike the second Card of the enable
		/// callback.
		/// </summary>
		[Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/Card;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_Card_Handler:Com.Torvaria.Mfc.Mfi._CardDisableEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.Card p0);

	}
}
