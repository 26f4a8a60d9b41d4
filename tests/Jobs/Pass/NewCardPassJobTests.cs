using ApiServer;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Pass;

/// <summary>J14: a new card issued into the phone with a commuter pass on it, through the screens.</summary>
[Collection(nameof(PassJobTests))]
public class NewCardPassJobTests
{
    [Fact]
    public async Task J14_ANewCard_IsIssuedWithThePassBoughtOnTheRouteChosen()
    {
        using var app = await PassApp.StartAsync();
        var start = DateTime.Today.AddDays(2);
        var heldPass = app.Card.Pass;

        app.Show<SelectNewIssueSuicaCardViewModel>();
        await app.RunAsync("set IssueMode CommuterPass");
        await app.RunAsync("run FooterButton_Click");
        await app.RunAsync("set SuicaName 通勤定期");
        await app.RunAsync("run FooterButton_Click");
        await app.RunAsync("set Mode Cancel");
        await app.RunAsync("run FooterButtonClick");
        await app.RunAsync("run CommuterPassButton_Click");
        await app.RunAsync("run GoNext");
        Assert.IsType<CommuterPassInputStation_WhenIssueNewSuicaViewModel>(app.Runner.Current);

        await app.RunAsync("run GoDepartureStationSearch");
        await app.PickStationAsync("東京");
        await app.RunAsync("run GoArrivalStationSearch");
        await app.PickStationAsync("新宿");
        await app.RunAsync("run GetRoutesCommand");
        Assert.IsType<CommuterPassSelectRoute_WhenIssueNewSuicaViewModel>(app.Runner.Current);

        // Two routes join the stations: take the second (via Shinagawa and Shibuya).
        await app.RunAsync("set SelectedIndex 1");
        await app.RunAsync("run GoSelectPeriodPage");
        await app.RunAsync("run RadioButtonThreeMonth_Click");
        await app.RunAsync($"set UsingStartDate {start:yyyy-MM-dd}");
        await app.RunAsync("run FooterButton_Click");
        Assert.IsType<ConfirmPurchaseCommuterPass_WhenIssueNewSuicaViewModel>(app.Runner.Current);

        await app.RunAsync("run GPayButton_Click", ("PaymentConfirmInteraction", "true"), ("GooglePaymentInteraction", PassApp.PaymentToken), ("NotifyWalletAppSettingInteraction", "false"));
        // The member's new card, as the chip reported it once written, carries the pass.
        var card = Assert.Single(app.State.FindCardByIDm(PassApp.IDm)!.Value.member.Cards, c => c.SuicaCardName == "通勤定期");
        var pass = app.State.PassesOf(card.IDm).Pass!;
        Assert.Equal(("R0002", 3, 21_090, start, PassDelivery.OnCard), (pass.PassRouteInfo, pass.TermOfValidity, pass.Fare, pass.StartDate, pass.Delivery));
        // The card the phone held keeps its own pass.
        Assert.Same(heldPass, app.Card.Pass);
    }
}
