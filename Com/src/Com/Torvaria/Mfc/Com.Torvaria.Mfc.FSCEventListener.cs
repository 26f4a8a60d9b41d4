/*
 * Exposes the Java interface com/torvaria/mfc/FSCEventListener to .NET so that Java code can call
 * a .NET implementation, together with its integer TYPE_ constants. Each method's Register
 * attribute pairs the Java name and JNI signature with a static handler getter on
 * _FSCEventListenerInvoker in the MFCBindingLibrary assembly, and the Java-to-.NET call is
 * resolved through that string, so renaming either side breaks it.
 */
using Android.Runtime;

namespace Com.Torvaria.Mfc {
	[Register ("com/torvaria/mfc/FSCEventListener", "", "Com.Torvaria.Mfc._FSCEventListenerInvoker")]
	public interface _FSCEventListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		[Register ("TYPE_HTTP_ERROR")]
		public const int TypeHttpError = 3;

		[Register ("TYPE_INTERRUPTED_ERROR")]
		public const int TypeInterruptedError = 2;

		[Register ("TYPE_PROTOCOL_ERROR")]
		public const int TypeProtocolError = 4;

		[Register ("TYPE_TCAP_IMMEDIATE_STOP")]
		public const int TypeTcapImmediateStop = 100;

		[Register ("TYPE_UNKNOWN_ERROR")]
		public const int TypeUnknownError = 1;

		[Register ("errorOccurred", "(ILjava/lang/String;)V", "GetErrorOccurred_ILjava_lang_String_Handler:Com.Torvaria.Mfc._FSCEventListenerInvoker, MFCBindingLibrary")]
		void ErrorOccurred (int p0, string? p1);

		[Register ("finished", "(I)V", "GetFinished_IHandler:Com.Torvaria.Mfc._FSCEventListenerInvoker, MFCBindingLibrary")]
		void Finished (int p0);

		/// <summary>
		/// Signature (ILjava/lang/String;[B)[B takes an int, a string and a byte array, and returns
		/// a byte array; the returned array may be null.
		/// </summary>
		[Register ("operationRequested", "(ILjava/lang/String;[B)[B", "GetOperationRequested_ILjava_lang_String_arrayBHandler:Com.Torvaria.Mfc._FSCEventListenerInvoker, MFCBindingLibrary")]
		byte[]? OperationRequested (int p0, string? p1, byte[]? p2);

	}
}
