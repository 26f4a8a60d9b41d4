using MFCCommonLibrary.Models;
using Xunit;

namespace Suica.Tests.MFCCommonLibrary;

public class BlockCodecTests
{
    [Fact]
    public void GateAndExpressBlocks_ReadBackWhatWasStored()
    {
        // Storing and then parsing must give back both flags and the time.
        var gate = TicketGateLogInfo.Parse(new TicketGateLogInfo
        {
            IsEnter = true,
            IsBulletTrain = true,
            DateTime = new DateTime(2024, 3, 5, 8, 41, 0),
        }.Store());
        Assert.True(gate.IsEnter);
        Assert.True(gate.IsBulletTrain);
        Assert.Equal(new DateTime(2024, 3, 5, 8, 41, 0), gate.DateTime);

        var express = ExpressTicketInfo.Parse(new ExpressTicketInfo { IsGreen = true, GreenSaleInfo = [0x12, 0x34] }.Store());
        Assert.True(express.IsGreen);
        // The two stored bytes come back padded with zeros to ten.
        Assert.Equal(new byte[] { 0x12, 0x34, 0, 0, 0, 0, 0, 0, 0, 0 }, express.GreenSaleInfo);
    }
}
