/*
 * Exposes the Java CardReissuableDeleteEventCallback interface to C#. Like the issue callback, its
 * success path carries one Card and its error path an int and a string.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi;

[Register("com/torvaria/mfc/mfi/CardReissuableDeleteEventCallback", "", "Com.Torvaria.Mfc.Mfi._CardReissuableDeleteEventCallbackInvoker")]
public interface _CardReissuableDeleteEventCallback : IBaseMfiEventCallback
{
    [Register("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._CardReissuableDeleteEventCallbackInvoker, MFCBindingLibrary")]
    void OnError(int p0, string p1);

    /// <summary>
    /// The JNI signature takes one Card object and returns void.
    /// </summary>
    [Register("onSuccess", "(Lcom/torvaria/mfc/mfi/Card;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_Card_Handler:Com.Torvaria.Mfc.Mfi._CardReissuableDeleteEventCallbackInvoker, MFCBindingLibrary")]
    void OnSuccess(Card p0);
}
