/*
 * Exposes the Java ServerOperationEventCallback interface to C#. OnSuccess takes no arguments, so
 * success carries no data beyond the call itself.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi;

[Register("com/torvaria/mfc/mfi/ServerOperationEventCallback", "", "Com.Torvaria.Mfc.Mfi._ServerOperationEventCallbackInvoker")]
public interface _ServerOperationEventCallback : IBaseMfiEventCallback
{
    /// <summary>
    /// Same int-and-String signature as the other callbacks' OnError.
    /// </summary>
    [Register("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._ServerOperationEventCallbackInvoker, MFCBindingLibrary")]
    void OnError(int p0, string p1);

    [Register("onSuccess", "()V", "GetOnSuccessHandler:Com.Torvaria.Mfc.Mfi._ServerOperationEventCallbackInvoker, MFCBindingLibrary")]
    void OnSuccess();
}
