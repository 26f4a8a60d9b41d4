/*
 * Exposes the Java callback com/torvaria/mfc/mfi/CardAccessEventCallback. Besides the inherited
 * error codes and the redeclared onError, it adds an onSuccess with JNI signature ()V, so a
 * successful call delivers no data at all.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/CardAccessEventCallback", "", "Com.Torvaria.Mfc.Mfi._CardAccessEventCallbackInvoker")]
	public interface _CardAccessEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._CardAccessEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		[Register ("onSuccess", "()V", "GetOnSuccessHandler:Com.Torvaria.Mfc.Mfi._CardAccessEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess ();

	}
}
