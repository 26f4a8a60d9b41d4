/*
 * Declares three managed enums, each registered against a nested Java enum type in the
 * com.torvaria.mfc.felica package. DoNotGenerateAcw=true means no Android callable wrapper is
 * generated for these types. Each member's Register attribute pairs it with the Java constant it
 * names.
 */
using Java.Interop;
using Android.Runtime;

namespace Com.Torvaria.Mfc.FelicaPackage {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.felica']/class[@name='ErrorInfo.MessageType']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/felica/ErrorInfo$MessageType", DoNotGenerateAcw=true)]
	public enum ErrorInfoMessageType {
		/// <summary>
		/// The managed member name and the registered Java name are kept identical in all three
		/// enums.
		/// </summary>
		[Register ("ALERT")]
		ALERT,
		[Register ("CONFIRM")]
		CONFIRM,
		[Register ("NORMAL")]
		NORMAL,
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.felica']/class[@name='FelicaResultInfo.ResultType']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/felica/FelicaResultInfo$ResultType", DoNotGenerateAcw=true)]
	public enum FelicaResultInfoResultType {
		/// <summary>
		/// FelicaResultInfoResultType has two members, ERROR and NORMAL.
		/// </summary>
		[Register ("ERROR")]
		ERROR,
		[Register ("NORMAL")]
		NORMAL,
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.torvaria.mfc.felica']/class[@name='PushSegmentParcelableWrapper.PaymentResult']"
	[global::Android.Runtime.Register ("com/torvaria/mfc/felica/PushSegmentParcelableWrapper$PaymentResult", DoNotGenerateAcw=true)]
	public enum PushSegmentParcelableWrapperPaymentResult {
		/// <summary>
		/// PushSegmentParcelableWrapperPaymentResult has three members: CANCEL, ERROR and SUCCESS.
		/// </summary>
		[Register ("CANCEL")]
		CANCEL,
		[Register ("ERROR")]
		ERROR,
		[Register ("SUCCESS")]
		SUCCESS,
	}
}
