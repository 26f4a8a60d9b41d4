/*
 * Exposes the Java callback com/torvaria/mfc/mfi/RemainedCardsEventCallback, adding to the base
 * error interface an onSuccess that receives one RemainedCards object.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/RemainedCardsEventCallback", "", "Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallbackInvoker")]
	public interface IRemainedCardsEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// The RemainedCards argument is declared non-nullable, and Java delivers it as a single
		/// object rather than an array.
		/// </summary>
		[Register ("onSuccess", "(Lcom/torvaria/mfc/mfi/RemainedCards;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_RemainedCards_Handler:Com.Torvaria.Mfc.Mfi.IRemainedCardsEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.RemainedCards p0);

	}
}
