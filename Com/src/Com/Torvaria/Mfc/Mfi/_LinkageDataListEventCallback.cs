/*
 * Exposes the Java LinkageDataListEventCallback interface to C#, letting managed code receive
 * either an error or a list of strings.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi;

[Register("com/torvaria/mfc/mfi/LinkageDataListEventCallback", "", "Com.Torvaria.Mfc.Mfi._LinkageDataListEventCallbackInvoker")]
public interface _LinkageDataListEventCallback : IBaseMfiEventCallback
{
    [Register("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._LinkageDataListEventCallbackInvoker, MFCBindingLibrary")]
    void OnError(int p0, string p1);

    /// <summary>
    /// JNI type [Ljava/lang/String; is a Java String array, mapped to string[].
    /// </summary>
    [Register("onSuccess", "([Ljava/lang/String;)V", "GetOnSuccess_arrayLjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._LinkageDataListEventCallbackInvoker, MFCBindingLibrary")]
    void OnSuccess(string[] p0);
}
