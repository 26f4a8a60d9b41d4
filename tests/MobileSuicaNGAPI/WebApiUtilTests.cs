using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Exceptions;
using MobileSuicaNGAPI.Util;
using Xunit;

namespace Suica.Tests.MobileSuicaNGAPI;

public class WebApiUtilTests
{
    private static CommonResponseHeader Header(string code) => new(code, "", "", "1");

    [Fact]
    public void SucceededOnlyFor0000()
    {
        Assert.True(WebApiUtil.Succeeded(Header("0000")));
        Assert.False(WebApiUtil.Succeeded(Header("9305")));
        // A null header counts as not succeeded and does not throw.
        Assert.False(WebApiUtil.Succeeded(null!));
    }

    [Fact]
    public void CheckSSSErrorOnlyFor9305()
    {
        Assert.True(WebApiUtil.CheckSSSError(Header("9305")));
        Assert.False(WebApiUtil.CheckSSSError(Header("0000")));
    }

    [Fact]
    public void ThrowIfErrorThrowsWebApiExceptionUnlessSucceeded()
    {
        WebApiUtil.ThrowIfError(Header("0000"));
        Assert.Throws<WebApiException>(() => WebApiUtil.ThrowIfError(Header("3300")));
        // The predicate decides what counts as an error, so here even 0000 throws.
        Assert.Throws<WebApiException>(() => WebApiUtil.ThrowIfError(Header("0000"), h => h.ResultCode == "0000"));
    }
}
