using MobileSuicaNGAPI.Constants;
using Suica.Model.Enum;
using Xunit;

namespace Suica.Tests.SuicaModel;

public class BusinessResultCodeTests
{
    [Fact]
    public void EveryResultCodeOfTheApiConvertsToTheMemberOfItsName()
    {
        // Every ResultCode constant is a string whose field name must also name a
        // BusinessResultCode member, so a new code without a matching member fails here.
        foreach (var field in typeof(ResultCode).GetFields())
        {
            Assert.Equal(field.Name, BusinessResultCodeConverter.Convert((string)field.GetValue(null)!).ToString());
        }
    }

    [Fact]
    public void NullAndUnlistedCodesAreUnknown()
    {
        Assert.Equal(BusinessResultCode.Unknown, BusinessResultCodeConverter.Convert(null!));
        Assert.Equal(BusinessResultCode.Unknown, BusinessResultCodeConverter.Convert("1234"));
    }

    [Fact]
    public void OnlySuccessAndNoticesLetATaskGoOn()
    {
        Assert.True(BusinessResultCodeConverter.Convert("0000").IsSuccessCode());
        // Besides 0000, 1300 also counts as success; 2100, 9305 and Unknown do not.
        Assert.True(BusinessResultCodeConverter.Convert("1300").IsSuccessCode());
        Assert.False(BusinessResultCodeConverter.Convert("2100").IsSuccessCode());
        Assert.False(BusinessResultCodeConverter.Convert("9305").IsSuccessCode());
        Assert.False(BusinessResultCode.Unknown.IsSuccessCode());
    }
}
