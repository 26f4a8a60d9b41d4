/*
 * Exposes the Java CardListEventCallback interface to C#, letting managed code receive either an
 * error or an array of Card objects.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi;

[Register("com/torvaria/mfc/mfi/CardListEventCallback", "", "Com.Torvaria.Mfc.Mfi._CardListEventCallbackInvoker")]
public interface _CardListEventCallback : IBaseMfiEventCallback
{
    [Register("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._CardListEventCallbackInvoker, MFCBindingLibrary")]
    void OnError(int p0, string p1);

    /// <summary>
    /// The leading [ in the JNI signature marks a Java Card array.
    /// </summary>
    [Register("onSuccess", "([Lcom/torvaria/mfc/mfi/Card;)V", "GetOnSuccess_arrayLcom_torvaria_mfc_mfi_Card_Handler:Com.Torvaria.Mfc.Mfi._CardListEventCallbackInvoker, MFCBindingLibrary")]
    void OnSuccess(Card[] p0);
}
