using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKHGR;
using System.Reactive.Linq;
using MobileSuicaNGAPI.Util;
using Suica.Model.Enum;
using Suica.Model.GreenTicket;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.Utils;
using Xunit;

namespace Suica.Tests.Jobs.Ticket;

/// <summary>J22-J25: green tickets through the app's own services over the real web API client.</summary>
[Collection(TicketJobApp.Collection)]
public class GreenTicketJobTests
{
    private static async Task BuyAsync(IBuyNewGreenTicketService buy, string departure, string arrival)
    {
        buy.DecidedDeparture.OnNext(departure);
        buy.DecidedArrival.OnNext(arrival);
        buy.PurchaseGreenWay.OnNext(PurchaseGreenWay.New);
        Assert.Equal(BusinessResultCode.Succeeded, await buy.GetGreenFareAsync());
        buy.SettlementInfoMode.OnNext(RequestGreenPurchaseRequest.eSettlementInfoMode.googlePay);
        Assert.Equal(BusinessResultCode.Succeeded, await buy.PurchaseGreenTicket("wallet-token", null!));
    }

    [Fact]
    public async Task J22_BuyingASection_PutsTodaysTicketOnTheCard_AtTheQuotedFare()
    {
        using var job = await TicketJobApp.StartAsync();
        var buy = job.Resolve<IBuyNewGreenTicketService>();

        await BuyAsync(buy, "東京", "横浜");

        var quoted = await buy.TicketFaceSubject.GetValueOrDefault();
        var held = job.Tickets.GreenTicket!;
        Assert.Equal(("東京", "横浜", quoted!.Fare), (held.DepartureStation, held.ArrivalStation, (int?)held.Fare));
        Assert.Equal(DateTime.Today, held.PurchaseDate.Date);
        Assert.Contains(job.Tickets.GreenHistory, h => h.ArrivalStation == "横浜" && h.PurchasedDateTime.Date == DateTime.Today);
        // The chip's green block holds the ticket, unused, so the screens offer its refund.
        var chip = (await job.Resolve<IFelicaProvider>().GetCardProperties(new List<string> { job.Card.Cid })).Single();
        Assert.Equal((false, false), (chip.GreenSaleInfo == "00000000000000000000", chip.IsGreenCarTicketUsed));
    }

    [Fact]
    public async Task J23_AFavouriteSection_IsSavedOnTheServer_AndDeletedAgain()
    {
        using var job = await TicketJobApp.StartAsync();
        var favorites = job.Resolve<IFavoriteGreenSectionManager>();

        Assert.True(WebApiUtil.Succeeded((await favorites.RegisterFavoriteSectionAsync("品川", "小田原")).Header));
        await favorites.GetGreenTicketInfoAsync();
        Assert.Contains(favorites.FavoriteSectionLists, s => s.DepartureStation == "品川" && s.ArrivalStation == "小田原");

        Assert.True(await favorites.DeleteFavoriteSectionAsync(new() { new() { DepartureStation = "品川", ArrivalStation = "小田原" } }));
        Assert.DoesNotContain(job.Tickets.FavoriteSections, s => s.ArrivalStation == "小田原");
        Assert.DoesNotContain(favorites.FavoriteSectionLists, s => s.ArrivalStation == "小田原");
    }

    [Fact]
    public async Task J24_RefundingTodaysTicket_RemovesIt_AndRefundsTheFareLessTheFee_ToTheCreditCard()
    {
        using var job = await TicketJobApp.StartAsync();
        job.HoldGreenTicket("東京", "大船", 750);
        var refund = job.Resolve<IRefundGreenTicketService>();

        Assert.Equal(BusinessResultCode.Succeeded, await refund.GetGreenRefundInfo());
        Assert.Equal(BusinessResultCode.Succeeded, await refund.RequestGreenRefund());

        Assert.Null(job.Tickets.GreenTicket);
        var record = Assert.Single(job.Tickets.Refunds);
        Assert.Equal(("green", 750 - 220, "CreditCard"), (record.Kind, record.Amount, record.RefundType));
    }

    [Fact]
    public async Task J25_ReceivingAPresent_PutsAPresentTicketForTheChosenSectionOnTheCard()
    {
        using var job = await TicketJobApp.StartAsync();
        var favorites = job.Resolve<IFavoriteGreenSectionManager>();
        await favorites.GetGreenTicketInfoAsync();
        var receive = job.Resolve<IGreenTicketPresentReceiveService>();

        receive.SelectedPresent.OnNext(Assert.Single(favorites.PresentLists));
        receive.ReceiveTicketDeparture.OnNext("上野");
        receive.RcceiveTicketArrival.OnNext("大宮");
        Assert.True(await receive.GetGreenTicketFare(TicketJobApp.CardIDm, job.Card.Cid));
        Assert.True(await receive.ReceivePresent(TicketJobApp.CardIDm, job.Card.Cid));

        var held = job.Tickets.GreenTicket!;
        Assert.Equal(("上野", "大宮", "present"), (held.DepartureStation, held.ArrivalStation, held.FareType));
        Assert.Empty(job.Tickets.Presents);
    }
}
