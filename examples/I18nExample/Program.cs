// Example for IOCardPaymentI18n: a locale's Name and its text for a key, through the binding and the host
// Java VM of stubs/Android. Usage: I18nExample [LOCALE] [KEY] [COUNTRY], e.g. sv SCAN_GUIDE SE.
using IO.Card.Payment.I18n;
using IO.Card.Payment.I18n.Locales;

ISupportedLocale locale = (args.Length > 0 ? args [0] : "pt_BR") switch {
	"ru" => new LocalizedStringsRU (),
	"sv" => new LocalizedStringsSV (),
	"th" => new LocalizedStringsTH (),
	_ => new LocalizedStringsPT_BR (),
};
StringKey key = StringKey.ValueOf (args.Length > 1 ? args [1] : "MANUAL_ENTRY_TITLE");
string? country = args.Length > 2 ? args [2] : null;

Console.WriteLine ($"locale: {locale.Name}");
Console.WriteLine ($"{key.Name ()}: {locale.GetAdaptedDisplay (key, country)}");

// The scanner's Java code reads the texts the same way: a JNI call that reaches the locale's
// managed side through its registered connector.
var javaLocale = (Java.Lang.Object) locale;
IntPtr method = Android.Runtime.JNIEnv.GetMethodID (Android.Runtime.JNIEnv.GetObjectClass (javaLocale.Handle), "getName", "()Ljava/lang/String;");
string? name = Android.Runtime.JNIEnv.GetString (Android.Runtime.JNIEnv.CallObjectMethod (javaLocale.Handle, method), Android.Runtime.JniHandleOwnership.TransferLocalRef);
Console.WriteLine ($"getName() from Java: {name}");
