/*
 * Exposes the Java SilentStartEventCallback interface to C#. Besides an int-and-string error or a
 * User on success, the Java side can pass an Intent through OnRequestActivity.
 */
using Android.Content;
using Android.Runtime;

namespace Com.Torvaria.Mfc.Mfi;

[Register("com/torvaria/mfc/mfi/SilentStartEventCallback", "", "Com.Torvaria.Mfc.Mfi._SilentStartEventCallbackInvoker")]
public interface _SilentStartEventCallback : IBaseMfiEventCallback
{
    [Register("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Torvaria.Mfc.Mfi._SilentStartEventCallbackInvoker, MFCBindingLibrary")]
    void OnError(int p0, string p1);

    /// <summary>
    /// Unlike the other parameters here, the Intent is declared nullable, so implementations should
    /// handle null.
    /// </summary>
    [Register("onRequestActivity", "(Landroid/content/Intent;)V", "GetOnRequestActivity_Landroid_content_Intent_Handler:Com.Torvaria.Mfc.Mfi._SilentStartEventCallbackInvoker, MFCBindingLibrary")]
    void OnRequestActivity(Intent? p0);

    [Register("onSuccess", "(Lcom/torvaria/mfc/mfi/User;)V", "GetOnSuccess_Lcom_torvaria_mfc_mfi_User_Handler:Com.Torvaria.Mfc.Mfi._SilentStartEventCallbackInvoker, MFCBindingLibrary")]
    void OnSuccess(User p0);
}
