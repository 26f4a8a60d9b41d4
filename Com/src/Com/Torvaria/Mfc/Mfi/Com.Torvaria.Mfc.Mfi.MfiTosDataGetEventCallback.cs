/*
 * Exposes the Java callback com/torvaria/mfc/mfi/MfiTosDataGetEventCallback, adding to the base
 * error interface an onSuccess that receives a map and a flag.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi {
	[Register ("com/torvaria/mfc/mfi/MfiTosDataGetEventCallback", "", "Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallbackInvoker")]
	public interface IMfiTosDataGetEventCallback : global::Com.Torvaria.Mfc.Mfi.IBaseMfiEventCallback, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallbackInvoker, MFCBindingLibrary")]
		void OnError (int p0, string? p1);

		/// <summary>
		/// Signature (Ljava/util/Map;Z)V: the java.util.Map surfaces as an IDictionary from string
		/// keys to MfiTosData, and Z is a Java boolean mapped to bool.
		/// </summary>
		[Register ("onSuccess", "(Ljava/util/Map;Z)V", "GetOnSuccess_Ljava_util_Map_ZHandler:Com.Torvaria.Mfc.Mfi.IMfiTosDataGetEventCallbackInvoker, MFCBindingLibrary")]
		void OnSuccess (global::System.Collections.Generic.IDictionary<string, global::Com.Torvaria.Mfc.Mfi.MfiTosData> p0, bool p1);

	}
}
