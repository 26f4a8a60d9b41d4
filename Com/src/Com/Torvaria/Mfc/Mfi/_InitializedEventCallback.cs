/*
 * Exposes the Java InitializedEventCallback interface to C#. Success carries no data, and errors
 * arrive as an int and a string.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi;

[Register("com/torvaria/mfc/mfi/InitializedEventCallback", "", "Com.Torvaria.Mfc.Mfi._InitializedEventCallbackInvoker")]
public interface _InitializedEventCallback : IBaseMfiEventCallback
{
    [Register("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._InitializedEventCallbackInvoker, MFCBindingLibrary")]
    void OnError(int p0, string p1);

    /// <summary>
    /// JNI signature ()V means no arguments and a void return.
    /// </summary>
    [Register("onSuccess", "()V", "GetOnSuccessHandler:Com.Torvaria.Mfc.Mfi._InitializedEventCallbackInvoker, MFCBindingLibrary")]
    void OnSuccess();
}
