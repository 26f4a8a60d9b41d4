/*
 * Exposes the Java CardIssueEventCallback interface to C#, letting managed code receive either an
 * error or one issued Card.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi;

[Register("com/torvaria/mfc/mfi/CardIssueEventCallback", "", "Com.Torvaria.Mfc.Mfi._CardIssueEventCallbackInvoker")]
public interface _CardIssueEventCallback : IBaseMfiEventCallback
{
    /// <summary>
    /// JNI signature (ILjava/lang/String;)V means a Java int and String in, void out.
    /// </summary>
    [Register("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._CardIssueEventCallbackInvoker, MFCBindingLibrary")]
    void OnError(int p0, string p1);

    [Register("onSuccess", "(Lcom/torvaria/mfc/mfi/Card;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_Card_Handler:Com.Torvaria.Mfc.Mfi._CardIssueEventCallbackInvoker, MFCBindingLibrary")]
    void OnSuccess(Card p0);
}
