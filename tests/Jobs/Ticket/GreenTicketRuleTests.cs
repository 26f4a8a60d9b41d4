using MobileSuicaNGAPI.API.NAKHGR;
using MobileSuicaNGAPI.Exceptions;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.GreenTicket;
using Suica.Model.SearchBank;
using Suica.Model.Utils;
using Xunit;

namespace Suica.Tests.Jobs.Ticket;

/// <summary>The green ticket rules J22-J24 rest on: when a card may buy, what a section costs, how it is paid and refunded, the favourites' limit.</summary>
[Collection(TicketJobApp.Collection)]
public class GreenTicketRuleTests
{
    /// <summary>
    /// Sets the section and a new purchase, asks the server for the fare, and returns the fare on
    /// the ticket face. A section the server refuses throws out of GetGreenFareAsync.
    /// </summary>
    private static async Task<int> FareAsync(IBuyNewGreenTicketService buy, string departure, string arrival)
    {
        buy.DecidedDeparture.OnNext(departure);
        buy.DecidedArrival.OnNext(arrival);
        buy.PurchaseGreenWay.OnNext(PurchaseGreenWay.New);
        await buy.GetGreenFareAsync();
        return (await buy.TicketFaceSubject.GetValueOrDefault())!.Fare!.Value;
    }

    [Fact]
    public async Task RightAfterAPurchaseOrRefund_TheConditionSaysWait_AndAnotherPurchaseIsRefused()
    {
        using var job = await TicketJobApp.StartAsync();
        // A change made just now falls inside the wait the server requires between purchases or
        // refunds.
        job.Tickets.LastGreenChange = DateTime.Now;
        var buy = job.Resolve<IBuyNewGreenTicketService>();
        await FareAsync(buy, "東京", "横浜");
        // Google Pay needs no registered card, so the only grounds for refusal is the elapsed
        // time.
        buy.SettlementInfoMode.OnNext(RequestGreenPurchaseRequest.eSettlementInfoMode.googlePay);

        var condition = await job.Resolve<IFavoriteGreenSectionManager>().GetGreenTicketConditionObservable();
        Assert.Equal(CheckGreenConditionResponse.ePurchaseState.lackOfElapsedTime, condition.CardList![0].GreenTicketInfo!.Condition!.PurchaseState);
        // Nothing may be held after the refused purchase.
        await Assert.ThrowsAsync<WebApiWarningException>(() => buy.PurchaseGreenTicket("wallet-token", null!));
        Assert.Null(job.Tickets.GreenTicket);
    }

    [Fact]
    public async Task ASectionOver50Km_CostsTheNextTier_AndASectionNotSoldIsRefused()
    {
        using var job = await TicketJobApp.StartAsync();
        var buy = job.Resolve<IBuyNewGreenTicketService>();

        // The test name says 東京 to 小田原 is over 50 km and 東京 to 横浜 is not.
        Assert.True(await FareAsync(buy, "東京", "小田原") > await FareAsync(buy, "東京", "横浜"));
        // Two lines meet at the terminal: 新宿 (10.3 km) to 大船 (46.5 km) is 56.8 km.
        Assert.Equal(await FareAsync(buy, "東京", "小田原"), await FareAsync(buy, "新宿", "大船"));
        // A section from a station to itself is not sold.
        await Assert.ThrowsAsync<WebApiWarningException>(() => FareAsync(buy, "東京", "東京"));
    }

    [Fact]
    public async Task PayingByCreditCard_NeedsOneRegisteredToTheCard()
    {
        using var job = await TicketJobApp.StartAsync();
        var buy = job.Resolve<IBuyNewGreenTicketService>();
        await FareAsync(buy, "東京", "横浜");
        buy.SettlementInfoMode.OnNext(RequestGreenPurchaseRequest.eSettlementInfoMode.creditCard);

        // The seed registers no credit card, so a credit purchase is refused and nothing is held.
        await Assert.ThrowsAsync<WebApiWarningException>(() => buy.PurchaseGreenTicket(null!, "tdsr-1"));
        Assert.Null(job.Tickets.GreenTicket);
    }

    [Fact]
    public async Task FavouriteSections_AreFiveAtMost_EachOnce()
    {
        using var job = await TicketJobApp.StartAsync();
        var favorites = job.Resolve<IFavoriteGreenSectionManager>();

        // The seed already holds 東京 to 大宮, so registering it again is refused.
        await Assert.ThrowsAsync<WebApiWarningException>(() => favorites.RegisterFavoriteSectionAsync("東京", "大宮"));
        foreach (var arrival in new[] { "横浜", "大船", "藤沢", "小田原" })
        {
            await favorites.RegisterFavoriteSectionAsync("東京", arrival);
        }
        // The four new sections plus the seeded one make five, the limit, so a sixth is refused.
        await Assert.ThrowsAsync<WebApiWarningException>(() => favorites.RegisterFavoriteSectionAsync("東京", "宇都宮"));
        Assert.Equal(5, job.Tickets.FavoriteSections.Count);
    }

    [Fact]
    public async Task ARefundReservedToABankAccount_IsSentToTheAccountEntered()
    {
        using var job = await TicketJobApp.StartAsync();
        job.HoldGreenTicket("東京", "横浜", 750).RefundReservationState = "bankAccount";
        // The reservation is set on the server's ticket, so the chip is refreshed for the app to
        // read it.
        await job.Resolve<IAppStateService>().RefleshChip();
        var refund = job.Resolve<IRefundGreenTicketService>();

        Assert.Equal(BusinessResultCode.Succeeded, await refund.GetGreenRefundInfo());
        // A refund reserved to a bank account offers no credit card.
        Assert.Null(await refund.CreditCard.GetValueOrDefault());
        refund.DecideBankInfo.OnNext(new BankInfo { Code = "0001" });
        refund.DecideBranchInfo.OnNext(new BankInfo { Code = "001" });
        refund.SelectedAccountType.OnNext(1);
        refund.InputAccountNumber.OnNext("7654321");
        refund.InputAccountLastName.OnNext("ﾔﾏﾀﾞ");
        Assert.Equal(BusinessResultCode.Succeeded, await refund.RequestGreenRefund());

        var record = Assert.Single(job.Tickets.Refunds);
        Assert.Equal(("BankAccount", "0001", "7654321"), (record.RefundType, record.BankCode, record.AccountNumber));
    }
}
