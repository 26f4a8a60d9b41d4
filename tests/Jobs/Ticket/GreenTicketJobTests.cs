using MFCCommonLibrary.Interfaces;
using System.Reactive.Linq;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using Suica.Model.Enum;
using Suica.Model.GreenTicket;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.BusinessEntity.Tickets;
using Suica.ViewModel;
using ApiServer;
using Xunit;

namespace Suica.Tests.Jobs.Ticket;

/// <summary>J22-J25: green tickets, J22 on its screens through the console's runner, the others through the app's own services over the real web API client.</summary>
[Collection(TicketJobApp.Collection)]
public class GreenTicketJobTests
{
    [Fact]
    public async Task J22_ASectionFoundByItsReadings_BoughtWithTheCardsCreditCard_IsOnTheChip_AndOnTheCardTab()
    {
        using var job = await TicketJobApp.LoginOnScreensAsync(state =>
        {
            // Paying by credit needs a card registered to this IDm and the card's registered flag.
            // The number ends in 1111, which the held ticket must keep.
            state.Account.CreditCards.Add(new RegisteredCreditCard { IDm = TicketJobApp.CardIDm, BrandType = "01", CardType = "VISA", TokenVersion = "1", CardNumber = "4111110000001111", CardPeriod = "209912" });
            state.FindCardByIDm(TicketJobApp.CardIDm)!.Value.card.CreditCardRegistered = true;
        });
        // No green face is shown before the purchase, so the later Contains proves the purchase
        // added one.
        Assert.DoesNotContain(Assert.IsType<SuicaMainViewModel>(job.Runner.Current).CurrentCardTicketFaces.Items, f => f.TicketType == TicketType.Green);

        // The station search takes kana readings, and SearchResultObservable[0] is the first
        // match. The asserts below expect those matches to be 東京 and 小田原.
        await job.Type("run Cmd_FooterButton_Click", "answer ShowTicketDialogInteraction", "open TicketMenuDialogViewModel", "run Cmd_PurchaseNewGreenTicket_Click",
            "run SelectBuyNewGreenTicketView", "run Departure_Click", "set EnterStationText とうきょう", "run EnteraingStation_TextChanged",
            "set SelectedStation SearchResultObservable[0]", "run SearchStationAdapter_StationSelected", "run Arrival_Click", "set EnterStationText おだ",
            "run EnteraingStation_TextChanged", "set SelectedStation SearchResultObservable[0]", "run SearchStationAdapter_StationSelected",
            "run FooterButton_Click", "run PayByCreditButton_Click", "answer PurchaseConfirm true", "answer PurchaseSuccess", "open SuicaMainViewModel");

        var held = job.Tickets.GreenTicket!;
        // The held ticket keeps the paying card's brand and only its last four digits.
        Assert.Equal(("東京", "小田原", DateTime.Today, "VISA", "1111"), (held.DepartureStation, held.ArrivalStation, held.PurchaseDate.Date, held.CardType, held.CreditCardNumber));
        var chip = (await job.Resolve<IFelicaProvider>().GetCardProperties(new List<string> { job.Card.Cid })).Single();
        // The chip's green sale info must not be all zeros, which shows the purchase was written
        // to the chip. The ticket must also still be unused.
        Assert.Equal((false, false), (chip.GreenSaleInfo == "00000000000000000000", chip.IsGreenCarTicketUsed));
        Assert.Contains(Assert.IsType<SuicaMainViewModel>(job.Runner.Current).CurrentCardTicketFaces.Items, f => f.TicketType == TicketType.Green && f.TicketDisplay == "東京～小田原");
    }

    [Fact]
    public async Task J23_AFavouriteSection_IsSavedOnTheServer_AndDeletedAgain()
    {
        using var job = await TicketJobApp.StartAsync();
        var favorites = job.Resolve<IFavoriteGreenSectionManager>();

        // The register call reports success only in its header, so the list is read back from the
        // server to prove the section was stored.
        Assert.True(WebApiUtil.Succeeded((await favorites.RegisterFavoriteSectionAsync("品川", "小田原")).Header));
        await favorites.GetGreenTicketInfoAsync();
        Assert.Contains(favorites.FavoriteSectionLists, s => s.DepartureStation == "品川" && s.ArrivalStation == "小田原");

        // Deleting must clear both the server's record and the manager's own list.
        Assert.True(await favorites.DeleteFavoriteSectionAsync(new() { new() { DepartureStation = "品川", ArrivalStation = "小田原" } }));
        Assert.DoesNotContain(job.Tickets.FavoriteSections, s => s.ArrivalStation == "小田原");
        Assert.DoesNotContain(favorites.FavoriteSectionLists, s => s.ArrivalStation == "小田原");
    }

    [Fact]
    public async Task J24_RefundingTodaysTicket_RemovesIt_AndRefundsTheFareLessTheFee_ToTheCreditCard()
    {
        using var job = await TicketJobApp.StartAsync();
        var held = job.HoldGreenTicket("東京", "大船", 750);
        (held.CardType, held.CreditCardNumber) = ("VISA", "1111");
        // Bought with that card, and the Suica's credit card changed since (J03).
        job.State.Account.CreditCards.Add(new RegisteredCreditCard { IDm = TicketJobApp.CardIDm, CardType = "AX", CardNumber = "3782820000000005" });
        var refund = job.Resolve<IRefundGreenTicketService>();

        // The card and ticket-face observables are only read after the refund info has been
        // fetched.
        Assert.Equal(BusinessResultCode.Succeeded, await refund.GetGreenRefundInfo());
        // The refund names the card that paid: its brand and last four digits.
        var card = await refund.CreditCard.FirstAsync();
        Assert.Equal((eCreditCardType.VISA, "1111"), (card.CardType, card.CardNumber));
        // The refund screen's fare-type label, as the purchase screen shows it.
        Assert.Equal("（平日料金）", ValueConverters.PriceTypeConverter((await refund.TicketFace.FirstAsync()).FareType?.ToString()));
        Assert.Equal(BusinessResultCode.Succeeded, await refund.RequestGreenRefund());

        Assert.Null(job.Tickets.GreenTicket);
        var record = Assert.Single(job.Tickets.Refunds);
        // The 750 fare less the 220 fee leaves 530, which goes back to the credit card.
        Assert.Equal(("green", 750 - 220, "CreditCard"), (record.Kind, record.Amount, record.RefundType));
    }

    [Fact]
    public async Task J25_ReceivingAPresent_PutsAPresentTicketForTheChosenSectionOnTheCard()
    {
        using var job = await TicketJobApp.StartAsync();
        var favorites = job.Resolve<IFavoriteGreenSectionManager>();
        await favorites.GetGreenTicketInfoAsync();
        var receive = job.Resolve<IGreenTicketPresentReceiveService>();

        // The seed holds exactly one present. The section comes from the two station subjects, not
        // from the present.
        receive.SelectedPresent.OnNext(Assert.Single(favorites.PresentLists));
        receive.ReceiveTicketDeparture.OnNext("上野");
        receive.RcceiveTicketArrival.OnNext("大宮");
        // The fare for the chosen section is fetched before the present is received.
        Assert.True(await receive.GetGreenTicketFare(TicketJobApp.CardIDm, job.Card.Cid));
        Assert.True(await receive.ReceivePresent(TicketJobApp.CardIDm, job.Card.Cid));

        var held = job.Tickets.GreenTicket!;
        Assert.Equal(("上野", "大宮", "present"), (held.DepartureStation, held.ArrivalStation, held.FareType));
        // Receiving uses up the present.
        Assert.Empty(job.Tickets.Presents);
    }
}
