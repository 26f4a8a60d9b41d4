/*
 * Exposes the Java callback com/torvaria/mfc/mfi/StopEventCallback, extending the base error
 * interface with only an argument-free onSuccess, so it reports the outcome but no data. Java
 * calls reach it through its invoker, IStopEventCallbackInvoker.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/StopEventCallback", "", "Com.Torvaria.Mfc.Mfi.IStopEventCallbackInvoker")]
	public interface IStopEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IStopEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		[Register ("onSuccess", "()V", "GetOnSuccessHandler:Com.Torvaria.Mfc.Mfi.IStopEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess ();

	}
}
