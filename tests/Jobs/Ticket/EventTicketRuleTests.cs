using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using Suica.Model.Enum;
using Suica.Model.EventTicket;
using Xunit;

namespace Suica.Tests.Jobs.Ticket;

/// <summary>The event ticket rules J26-J27 rest on: when a card may buy, where a refund may go, the chip reissue.</summary>
[Collection(TicketJobApp.Collection)]
public class EventTicketRuleTests
{
    [Fact]
    public async Task AnEndedSale_AndTodaysTicketHeld_StopAPurchase_AndATransferRefundNeedsAUsableAccount()
    {
        using var job = await TicketJobApp.StartAsync();
        var events = job.Resolve<IEventTicketService>();
        // Event 102 is past its sale end, so the purchase info gives that reason without needing
        // the last argument.
        Assert.Equal(eEventTicketDisableReason.SaleEnd, (await events.GetEventPurchaseInfo(PurchaseEventTicketInfoBusinessType.New, 102, null!)).DisableReason);

        // Holding today's pass for the same event blocks a second new purchase, because the pass
        // is not a package.
        job.HoldEventTicket(EventTicketJobTests.HarbourPass, 1200, "GooglePay");
        Assert.Equal(eEventTicketDisableReason.ValidPassPurchaseAndNotPackage,
            (await events.GetEventPurchaseInfo(PurchaseEventTicketInfoBusinessType.New, EventTicketJobTests.HarbourPass, null!)).DisableReason);

        var contents = new RequestEventRefundRequest.RefundInfoContents { RefundType = eRefundType.BankAccount, RefundFee = 220, RefundAmount = 980 };
        // Every bank field except the account number is filled, so the refusal can come only from
        // that missing number.
        var noAccountNumber = new RequestEventRefundRequest.BankAccount { BankCode = "0001", BranchCode = "001", AccountType = "1", AccountLastName = "ﾔﾏﾀﾞ" };
        await Assert.ThrowsAsync<WebApiWarningException>(() => events.RequestEventRefundAsync(TicketJobApp.CardIDm, job.Card.Cid, contents, noAccountNumber));
        // A refused refund must leave the held ticket in place.
        Assert.NotNull(job.Tickets.EventTicket);
    }

    [Fact]
    public async Task ATicketTheChipLacks_IsWrittenToIt_AndTheServerIsToldItIsDone()
    {
        using var job = await TicketJobApp.StartAsync();
        job.HoldEventTicket(EventTicketJobTests.HarbourPass, 1200, "creditCard");
        // This flags the chip as lacking the server's ticket. Reading the chip info must write the
        // ticket and clear the flag.
        job.Tickets.EventIcChipPending = true;

        Assert.Equal(BusinessResultCode.Succeeded, await job.Resolve<IEventTicketService>().GetEventIcChipInfo());
        Assert.False(job.Tickets.EventIcChipPending);
    }
}
