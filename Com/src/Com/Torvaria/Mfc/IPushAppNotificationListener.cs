using System;
using Android.Runtime;

namespace Com.Torvaria.Mfc {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc']/interface[@name='PushAppNotificationListener']"
	[Register ("com/torvaria/mfc/PushAppNotificationListener", "", "Com.Torvaria.Mfc.IPushAppNotificationListenerInvoker")]
	[global::System.Obsolete ("This class is obsoleted in this android platform")]
	public interface IPushAppNotificationListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.torvaria.mfc']/interface[@name='PushAppNotificationListener']/method[@name='pushAppNotified' and count(parameter)=1 and parameter[1][@type='com.torvaria.mfc.PushNotifyAppSegment']]"
		[Register ("pushAppNotified", "(Lcom/torvaria/mfc/PushNotifyAppSegment;)V", "GetPushAppNotified_Lcom_torvaria_mfc_PushNotifyAppSegment_Handler:Com.Torvaria.Mfc.IPushAppNotificationListenerInvoker, MFCBindingLibrary")]
		void PushAppNotified (global::Com.Torvaria.Mfc.PushNotifyAppSegment p0);

	}
}
