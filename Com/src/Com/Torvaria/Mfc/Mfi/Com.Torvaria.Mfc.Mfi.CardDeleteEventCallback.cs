/*
 * Exposes the Java callback com/torvaria/mfc/mfi/CardDeleteEventCallback. It has the same shape as
 * the card-access callback, an argument-free onSuccess plus the inherited onError, but it is a
 * separate Java type with its own invoker, so one cannot stand in for the other.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/CardDeleteEventCallback", "", "Com.Torvaria.Mfc.Mfi._CardDeleteEventCallbackInvoker")]
	public interface _CardDeleteEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._CardDeleteEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		[Register ("onSuccess", "()V", "GetOnSuccessHandler:Com.Torvaria.Mfc.Mfi._CardDeleteEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess ();

	}
}
