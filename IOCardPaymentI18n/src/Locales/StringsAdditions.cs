/*
 * Gives four locale classes the explicit ISupportedLocale member that takes a plain Java object,
 * converts it to StringKey and forwards it with p1 to the class's typed GetAdaptedDisplay.
 */
using Java.Interop;

namespace IO.Card.Payment.I18n.Locales;

public partial class LocalizedStringsPT_BR
{
    string ISupportedLocale.GetAdaptedDisplay(Java.Lang.Object p0, string? p1)
    {
        // JavaCast converts by the underlying Java object's type, where a C# cast would only check
        // the managed wrapper.
        return GetAdaptedDisplay(Java.Interop.JavaObjectExtensions.JavaCast<StringKey>(p0), p1);
    }
}

public partial class LocalizedStringsRU
{
    string ISupportedLocale.GetAdaptedDisplay(Java.Lang.Object p0, string? p1)
    {
        return GetAdaptedDisplay(Java.Interop.JavaObjectExtensions.JavaCast<StringKey>(p0), p1);
    }
}

public partial class LocalizedStringsSV
{
    string ISupportedLocale.GetAdaptedDisplay(Java.Lang.Object p0, string? p1)
    {
        return GetAdaptedDisplay(Java.Interop.JavaObjectExtensions.JavaCast<StringKey>(p0), p1);
    }
}

public partial class LocalizedStringsTH
{
    string ISupportedLocale.GetAdaptedDisplay(Java.Lang.Object p0, string? p1)
    {
        // Same forwarding as the other locales, with p1 passed through unchanged.
        return GetAdaptedDisplay(Java.Interop.JavaObjectExtensions.JavaCast<StringKey>(p0), p1);
    }
}
