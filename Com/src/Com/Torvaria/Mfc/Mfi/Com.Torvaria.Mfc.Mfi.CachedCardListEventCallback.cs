/*
 * Exposes the Java callback com/torvaria/mfc/mfi/CachedCardListEventCallback, which adds to the
 * base error interface an onSuccess that receives an array of CachedCard.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/CachedCardListEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICachedCardListEventCallbackInvoker")]
	public interface ICachedCardListEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.ICachedCardListEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// The array is declared non-nullable, but it may still hold zero elements.
		/// </summary>
		[Register ("onSuccess", "([Lcom/torvaria/mfc/mfi/CachedCard;)V", "GetOnSuccess_arrayLcom_torvaria_mfc_mfi_CachedCard_Handler:Com.Torvaria.Mfc.Mfi.ICachedCardListEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.CachedCard[] p0);

	}
}
