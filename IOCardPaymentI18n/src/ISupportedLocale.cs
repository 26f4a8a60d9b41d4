using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Card.Payment.I18n
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.card.payment.i18n']/interface[@name='SupportedLocale']"
	/// <summary>
	/// A locale the card scanner can show its texts in: its name, and the text of a StringKey,
	/// adapted to a country where the locale has a country-specific wording.
	/// </summary>
	[Register ("io/card/payment/i18n/SupportedLocale", DoNotGenerateAcw=true)]
	public partial interface ISupportedLocale : IJavaObject, IJavaPeerable {
		string? Name { get; }

		string? GetAdaptedDisplay (global::Java.Lang.Object p0, string? p1);
	}
}
