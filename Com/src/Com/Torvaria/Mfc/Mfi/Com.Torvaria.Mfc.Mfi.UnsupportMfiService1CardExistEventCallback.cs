/*
 * Exposes the Java callback com/torvaria/mfc/mfi/UnsupportMfiService1CardExistEventCallback,
 * adding to the base error interface an onSuccess that receives a flag and a card-info object.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/UnsupportMfiService1CardExistEventCallback", "", "Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallbackInvoker")]
	public interface IUnsupportMfiService1CardExistEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// Signature (ZLcom/torvaria/mfc/mfi/LocalPartialCardInfo;)V takes a Java boolean mapped to
		/// bool, then a LocalPartialCardInfo declared non-nullable.
		/// </summary>
		[Register ("onSuccess", "(ZLcom/torvaria/mfc/mfi/LocalPartialCardInfo;)V", "GetOnSuccess_ZLcom_torvaria_mfc_mfi_LocalPartialCardInfo_Handler:Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardExistEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (bool p0, global::Com.Torvaria.Mfc.Mfi.LocalPartialCardInfo p1);

	}
}
