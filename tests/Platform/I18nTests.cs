using Android.Runtime;
using IO.Card.Payment.I18n;
using IO.Card.Payment.I18n.Locales;
using Xunit;

namespace Suica.Tests.Platform;

public class I18nTests
{
    [Fact]
    public void LocaleGivesItsNameAndTextsThroughTheBinding()
    {
        ISupportedLocale locale = new LocalizedStringsSV();

        // A key read from the Java enum, passed as a plain Java object through the interface bridge.
        Assert.Equal("Avbryt", locale.GetAdaptedDisplay(StringKey.Cancel, "SE"));
        Assert.Equal("Kortnummer", locale.GetAdaptedDisplay(StringKey.ValueOf("ENTRY_CARD_NUMBER"), null));

        // Java calling back into the locale reaches its managed side through the connector.
        var handle = ((Java.Lang.Object) locale).Handle;
        var getName = JNIEnv.GetMethodID(JNIEnv.GetObjectClass(handle), "getName", "()Ljava/lang/String;");
        Assert.Equal("sv", JNIEnv.GetString(JNIEnv.CallObjectMethod(handle, getName), JniHandleOwnership.TransferLocalRef));
        Assert.Equal("sv", locale.Name);
    }
}
