using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc.Mfi {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICachedCardEnableEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICachedCardEnableEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICachedCardEnableEventCallbackInvoker")]
	public interface ICachedCardEnableEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardAccessEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardAccessEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardAccessEventCallbackInvoker")]
	public interface ICardAccessEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardAdditionalInfoListEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardAdditionalInfoListEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardAdditionalInfoListEventCallbackInvoker")]
	public interface ICardAdditionalInfoListEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardDeleteEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardDeleteEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallbackInvoker")]
	public interface ICardDeleteEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardDeleteV2EventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardDeleteV2EventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardDeleteV2EventCallbackInvoker")]
	public interface ICardDeleteV2EventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardDisableV2EventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardDisableV2EventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardDisableV2EventCallbackInvoker")]
	public interface ICardDisableV2EventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardEnableEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardEnableEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardEnableEventCallbackInvoker")]
	public interface ICardEnableEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardEnableV2EventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardEnableV2EventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardEnableV2EventCallbackInvoker")]
	public interface ICardEnableV2EventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardIssueEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardIssueEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardIssueEventCallbackInvoker")]
	public interface ICardIssueEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardIssueV2EventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardIssueV2EventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardIssueV2EventCallbackInvoker")]
	public interface ICardIssueV2EventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardListEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardListEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardListEventCallbackInvoker")]
	public interface ICardListEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardReissuableDeleteEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardReissuableDeleteEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardReissuableDeleteEventCallbackInvoker")]
	public interface ICardReissuableDeleteEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ICardsUploadEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ICardsUploadEventCallback", "", "Com.Torvaria.Mfc.Mfi.ICardsUploadEventCallbackInvoker")]
	public interface ICardsUploadEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IDataListEventCallback']"
	[Register ("com/torvaria/mfc/mfi/IDataListEventCallback", "", "Com.Torvaria.Mfc.Mfi.IDataListEventCallbackInvoker")]
	public interface IDataListEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IInitializedEventCallback']"
	[Register ("com/torvaria/mfc/mfi/IInitializedEventCallback", "", "Com.Torvaria.Mfc.Mfi.IInitializedEventCallbackInvoker")]
	public interface IInitializedEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ILinkageDataListEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ILinkageDataListEventCallback", "", "Com.Torvaria.Mfc.Mfi.ILinkageDataListEventCallbackInvoker")]
	public interface ILinkageDataListEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ILoginEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ILoginEventCallback", "", "Com.Torvaria.Mfc.Mfi.ILoginEventCallbackInvoker")]
	public interface ILoginEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='ILogoutEventCallback']"
	[Register ("com/torvaria/mfc/mfi/ILogoutEventCallback", "", "Com.Torvaria.Mfc.Mfi.ILogoutEventCallbackInvoker")]
	public interface ILogoutEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IPipeEventCallback']"
	[Register ("com/torvaria/mfc/mfi/IPipeEventCallback", "", "Com.Torvaria.Mfc.Mfi.IPipeEventCallbackInvoker")]
	public interface IPipeEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IServerOperationEventCallback']"
	[Register ("com/torvaria/mfc/mfi/IServerOperationEventCallback", "", "Com.Torvaria.Mfc.Mfi.IServerOperationEventCallbackInvoker")]
	public interface IServerOperationEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='IGoogleTosGetEventCallback']"
	[Register ("com/torvaria/mfc/mfi/IGoogleTosGetEventCallback", "", "Com.Torvaria.Mfc.Mfi.IGoogleTosGetEventCallbackInvoker")]
	public interface IGoogleTosGetEventCallback : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}
}
