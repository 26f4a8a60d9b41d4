/*
 * Exposes the Java callback com/torvaria/mfc/mfi/CardAdditionalInfoListEventCallback, extending
 * the base error interface with an onSuccess that receives CardAdditionalInfo objects.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/CardAdditionalInfoListEventCallback", "", "Com.Torvaria.Mfc.Mfi._CardAdditionalInfoListEventCallbackInvoker")]
	public interface _CardAdditionalInfoListEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._CardAdditionalInfoListEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// Signature ([Lcom/torvaria/mfc/mfi/CardAdditionalInfo;)V is a Java object array; it
		/// surfaces as a non-nullable C# array that can still be empty.
		/// </summary>
		[Register ("onSuccess", "([Lcom/torvaria/mfc/mfi/CardAdditionalInfo;)V", "GetOnSuccess_arrayLcom_torvaria_mfc_mfi_CardAdditionalInfo_Handler:Com.Torvaria.Mfc.Mfi._CardAdditionalInfoListEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::Com.Torvaria.Mfc.Mfi.CardAdditionalInfo[] p0);

	}
}
