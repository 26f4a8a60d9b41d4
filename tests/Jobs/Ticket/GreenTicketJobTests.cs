using MobileSuicaNGAPI.API.NAKHGR;
using Suica.Model.Enum;
using Suica.Model.GreenTicket;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.ApplicationStates;
using Xunit;

namespace Suica.Tests.Jobs.Ticket;

/// <summary>J22-J25: green tickets through the app's own services over the real web API client.</summary>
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

        var quoted = await Suica.Model.Utils.ObservableExtensions.GetValueOrDefault(buy.TicketFaceSubject);
        var held = job.Tickets.GreenTicket!;
        Assert.Equal(("東京", "横浜", quoted!.Fare), (held.DepartureStation, held.ArrivalStation, (int?)held.Fare));
        Assert.Equal(DateTime.Today, held.PurchaseDate.Date);
        Assert.Contains(job.Tickets.GreenHistory, h => h.ArrivalStation == "横浜" && h.PurchasedDateTime.Date == DateTime.Today);
    }
}
