/*
 * Exposes the Java callback com/torvaria/mfc/mfi/UnsupportMfiService1CardDeleteEventCallback. Like
 * the other delete callback, it pairs the inherited onError with an argument-free onSuccess, but
 * its Java type and invoker differ, so implementations of the two are not interchangeable.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/UnsupportMfiService1CardDeleteEventCallback", "", "Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallbackInvoker")]
	public interface IUnsupportMfiService1CardDeleteEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		[Register ("onSuccess", "()V", "GetOnSuccessHandler:Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess ();

	}
}
