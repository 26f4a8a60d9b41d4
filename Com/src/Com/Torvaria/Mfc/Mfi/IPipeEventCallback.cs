/*
 * Keeps the obsolete abstract class PipeEventCallback, whose only member is the interface
 * descriptor string.
 */
namespace Com.Torvaria.Mfc.Mfi {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.torvaria.mfc.mfi']/interface[@name='PipeEventCallback']"
	[global::System.Obsolete ("Use the 'Com.Torvaria.Mfc.Mfi.IPipeEventCallback' type. This class will be removed in a future release.")]
	[global::Android.Runtime.Register ("com/torvaria/mfc/mfi/IPipeEventCallback", DoNotGenerateAcw=true)]
	public abstract class PipeEventCallback : global::Java.Lang.Object {

		/// <summary>
		/// Registered as the Java field DESCRIPTOR. Callers are pointed to
		/// IPipeEventCallback.Descriptor instead.
		/// </summary>
		[global::Android.Runtime.Register ("DESCRIPTOR")]
		[global::System.Obsolete ("Use 'Com.Torvaria.Mfc.Mfi.IPipeEventCallback.Descriptor'. This class will be removed in a future release.")]
		public const string Descriptor = (string) "com.torvaria.mfc.mfi.IPipeEventCallback";

		/// <summary>
		/// The constructor is internal, so only code in this assembly can derive from this abstract
		/// class.
		/// </summary>
		internal PipeEventCallback ()
		{
		}
	}
}
