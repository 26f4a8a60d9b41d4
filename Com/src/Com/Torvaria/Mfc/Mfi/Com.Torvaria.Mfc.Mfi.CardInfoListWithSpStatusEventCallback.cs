/*
 * Exposes the Java callback com/torvaria/mfc/mfi/CardInfoListWithSpStatusEventCallback, adding to
 * the base error interface an onSuccess that delivers CardInfoWithSpStatus entries.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/CardInfoListWithSpStatusEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardInfoListWithSpStatusEventCallbackInvoker")]
	public interface ICardInfoListWithSpStatusEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.ICardInfoListWithSpStatusEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// The Java array arrives as a non-nullable C# array of CardInfoWithSpStatus, and a
		/// zero-length array is still a valid value for it.
		/// </summary>
		[Register ("onSuccess", "([Lcom/torvaria/mfc/mfi/CardInfoWithSpStatus;)V", "GetOnSuccess_arrayLcom_torvaria_mfc_mfi_CardInfoWithSpStatus_Handler:Com.Torvaria.Mfc.Mfi.ICardInfoListWithSpStatusEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.CardInfoWithSpStatus[] p0);

	}
}
