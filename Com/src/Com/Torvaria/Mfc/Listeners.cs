using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc']/interface[@name='IFelicaEventListener']"
	[Register ("com/torvaria/mfc/IFelicaEventListener", "", "Com.Torvaria.Mfc.IFelicaEventListenerInvoker")]
	public interface IFelicaEventListener : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc']/interface[@name='IFelicaPushAppNotificationListener']"
	[Register ("com/torvaria/mfc/IFelicaPushAppNotificationListener", "", "Com.Torvaria.Mfc.IFelicaPushAppNotificationListenerInvoker")]
	public interface IFelicaPushAppNotificationListener : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}
}
