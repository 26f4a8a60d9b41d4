using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.Constants;
using Suica.Model.Enum;
using Suica.Model.EventTicket;
using Suica.Model.Utils;
using Xunit;

namespace Suica.Tests.Jobs.Ticket;

/// <summary>J26-J27: event tickets through EventTicketService over the real web API client.</summary>
[Collection(TicketJobApp.Collection)]
public class EventTicketJobTests
{
    internal const int HarbourPass = 101;

    private static async Task BuyAsync(IEventTicketService events)
    {
        Assert.True(await events.GetEventMenuInfo());
        // A null result is what a new purchase is expected to return.
        Assert.Null(await events.GetEventPurchaseInfo(PurchaseEventTicketInfoBusinessType.New, HarbourPass, null!));
        // Pays exactly the amount that the ticket face offers.
        var amount = (await events.PurchaseTicketFace.GetValueOrDefault())!.Amount!.Value;
        Assert.Equal(BusinessResultCode.Succeeded, await events.EventPurchase(HarbourPass, amount, eSettlementInfoMode.GooglePay, "wallet-token", null!));
    }

    [Fact]
    public async Task J26_BuyingAnEventTicket_PutsTodaysTicketOnTheCard_AndTheMenuShowsIt()
    {
        using var job = await TicketJobApp.StartAsync();
        var events = job.Resolve<IEventTicketService>();

        await BuyAsync(events);

        // The bought ticket starts today.
        Assert.Equal((HarbourPass, DateTime.Today), (job.Tickets.EventTicket!.EventCode, job.Tickets.EventTicket.StartDate));
        Assert.True(await events.GetEventMenuInfo());
        Assert.Equal(HarbourPass, (await events.TicketFace.GetValueOrDefault())!.EventCode);
        Assert.True((await events.Condition.GetValueOrDefault())!.RefundFlag);
    }

    [Fact]
    public async Task J27_ATicketPaidByToken_IsRefundedByBankTransfer_ToTheAccountGiven()
    {
        using var job = await TicketJobApp.StartAsync();
        // Held as paid by token with 1200, which is what makes transfer to an account the refund
        // route.
        job.HoldEventTicket(HarbourPass, 1200, "GooglePay");
        var events = job.Resolve<IEventTicketService>();

        Assert.Equal(BusinessResultCode.Succeeded, await events.GetRefundEventTicketInfo());
        var refund = (await events.RefundInfo.GetValueOrDefault())!.Event;
        Assert.True(refund.TransferAccountFlg);
        // Fee and amount are sent back exactly as the server quoted them.
        var contents = new RequestEventRefundRequest.RefundInfoContents
        {
            RefundType = eRefundType.BankAccount, RefundFee = refund.Contents.RefundFee, RefundAmount = refund.Contents.RefundAmount,
        };
        var account = new RequestEventRefundRequest.BankAccount
        {
            BankCode = "0001", BranchCode = "001", AccountType = "1", AccountNumber = "1234567", AccountLastName = "ﾔﾏﾀﾞ", AccountFirstName = "ﾀﾛｳ",
        };
        Assert.Equal(BusinessResultCode.Succeeded, await events.RequestEventRefundAsync(TicketJobApp.CardIDm, job.Card.Cid, contents, account));

        Assert.Null(job.Tickets.EventTicket);
        var record = Assert.Single(job.Tickets.Refunds);
        // 1200 less the 220 fee leaves 980.
        Assert.Equal(("event", 1200 - 220, "BankAccount", "1234567"), (record.Kind, record.Amount, record.RefundType, record.AccountNumber));
    }
}
