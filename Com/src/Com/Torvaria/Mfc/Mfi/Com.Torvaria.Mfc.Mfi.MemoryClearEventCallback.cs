/*
 * Exposes the Java callback com/torvaria/mfc/mfi/MemoryClearEventCallback, which adds an
 * argument-free onSuccess beside the inherited onError. The base interface it extends declares
 * TYPE_CANNOT_MEMORY_CLEAR_BY_NOT_INITIALIZE (247) among its codes.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/MemoryClearEventCallback", "", "Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallbackInvoker")]
	public interface IMemoryClearEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		[Register ("onSuccess", "()V", "GetOnSuccessHandler:Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess ();

	}
}
