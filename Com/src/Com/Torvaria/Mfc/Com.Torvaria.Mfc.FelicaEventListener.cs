/*
 * Exposes the Java interface com/torvaria/mfc/FelicaEventListener to .NET with its TYPE_ constants
 * and the errorOccurred and finished callbacks, each routed through the handler getter named in
 * its Register connector on _FelicaEventListenerInvoker. TYPE_UNKNOWN_ERROR,
 * TYPE_INTERRUPTED_ERROR and TYPE_HTTP_ERROR have the same names and values as in the FSC listener
 * (1, 2 and 3), but they are separate constants.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc {
	[Register ("com/torvaria/mfc/FelicaEventListener", "", "Com.Torvaria.Mfc._FelicaEventListenerInvoker")]
	public interface _FelicaEventListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("TYPE_HTTP_ERROR")]
		public const int TypeHttpError = 3;

		[Register ("TYPE_INTERRUPTED_ERROR")]
		[global::System.Obsolete ("deprecated")]
		public const int TypeInterruptedError = 2;

		[Register ("TYPE_INVALID_APP_ERROR")]
		[global::System.Obsolete ("deprecated")]
		public const int TypeInvalidAppError = 6;

		[Register ("TYPE_MFC_VERSION_ERROR")]
		public const int TypeMfcVersionError = 8;

		[Register ("TYPE_MFICLIENT_NOT_PERMIT")]
		public const int TypeMficlientNotPermit = 101;

		[Register ("TYPE_MFICLIENT_VERSION_ERROR")]
		public const int TypeMficlientVersionError = 100;

		[Register ("TYPE_NOT_FOUND_ERROR")]
		public const int TypeNotFoundError = 4;

		[Register ("TYPE_REVOKED_ERROR")]
		[global::System.Obsolete ("deprecated")]
		public const int TypeRevokedError = 5;

		[Register ("TYPE_UNKNOWN_ERROR")]
		public const int TypeUnknownError = 1;

		[Register ("TYPE_USED_BY_OTHER_APP")]
		public const int TypeUsedByOtherApp = 7;

		[Register ("TYPE_UTILITY_VERSION_ERROR")]
		public const int TypeUtilityVersionError = 9;

		/// <summary>
		/// Takes a third argument that the FSC listener's errorOccurred lacks: an AppInfo, which
		/// may be null.
		/// </summary>
		[Register ("errorOccurred", "(ILjava/lang/String;Lcom/torvaria/mfc/AppInfo;)V", "GetErrorOccurred_ILjava_lang_String_Lcom_torvaria_mfc_AppInfo_Handler:Com.Torvaria.Mfc._FelicaEventListenerInvoker, MFCBindingLibrary")]
		void ErrorOccurred (int p0, string? p1, global::Com.Torvaria.Mfc.AppInfo? p2);

		[Register ("finished", "()V", "GetFinishedHandler:Com.Torvaria.Mfc._FelicaEventListenerInvoker, MFCBindingLibrary")]
		void Finished ();

	}
}
