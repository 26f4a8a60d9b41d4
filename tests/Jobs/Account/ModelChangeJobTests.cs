using ApiServer;
using MFCCommonLibrary.Interfaces;
using System.Reactive.Linq;
using MobileSuicaNGAPI.Exceptions;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.UseCaseSessionProviders;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>J34: cards moved from an old phone onto this chip, through the screens from the splash and by the app's model-change service.</summary>
[Collection(AccountJobsCollection.Name)]
public class ModelChangeJobTests
{
    [Fact]
    public async Task J34_ModelChange_FromTheSplashOnAnEmptyChip_MovesTheChosenOldPhoneCardWithItsBalance()
    {
        using var jobs = new AccountJobs(walletJson: "[]");
        // Seeded under an IDm of the old phone's cards. After the move they must be found under
        // the moved card's IDm.
        jobs.State.PassesOf("5555666677778888").Pass = new CommuterPass { PassRouteInfo = "R0002" };
        jobs.State.Account.CreditCards.Add(new RegisteredCreditCard { IDm = "5555666677778888", CardNumber = "4111110000001111" });
        jobs.State.TicketsOf(jobs.State.FindMemberByMail("oldphone@example.jp")!.Cards[1]).GreenTicket =
            new HeldGreenTicket { DepartureStation = "新橋", ArrivalStation = "藤沢", PurchaseDate = new DateTime(2026, 12, 14), Fare = 750 };
        var runner = jobs.Screens();
        // LaunchView runs before and after onboarding. Only the second run reaches first login.
        runner.Show(jobs.App.Start());
        // A new phone: the splash asks the server, which sends a chip with no card to first login.
        foreach (var line in new[] { "run LaunchView", "run FinishOnboarding", "run LaunchView" })
        {
            await runner.ExecuteAsync(line);
        }
        Assert.IsType<FirstLoginViewModel>(runner.Current);

        foreach (var line in new[]
        {
            "run ModelChangeButton_Click", "run FooterButton_Click", "run IPhoneButton_Click", "run btInitializeTerminal_Click",
            "set MailAddress oldphone@example.jp", "set Password Kishu5678", "run LoginButton_Click",
            "set LastSelectedSuicaIndex 1", "run FooterMainButton_Click",
        })
        {
            await runner.ExecuteAsync(line);
        }
        Assert.IsType<ModelChangeCompleteViewModel>(runner.Current);

        var cards = jobs.State.FindMemberByMail("oldphone@example.jp")!.Cards;
        var chipCard = Assert.Single(jobs.Resolve<IAppStateService>().SuicaCardInfoList);
        // The moved card now carries the chip's IDm and CID and keeps its balance of 450.
        Assert.Equal((chipCard.GetIDm(), chipCard.GetCid(), 450), (cards[1].IDm, cards[1].Cid, cards[1].Balance));
        Assert.Equal("1111222233334444", cards[0].IDm);
        // What the server keeps under the card's IDm moves with it.
        Assert.Equal(("R0002", "4111110000001111"), (jobs.State.PassesOf(cards[1].IDm).Pass?.PassRouteInfo, jobs.State.CreditCardOf(cards[1])?.CardNumber));
        // Its green ticket is also written into the new chip's green ticket block, unused.
        var chip = (await jobs.Resolve<IFelicaProvider>().GetCardProperties(new List<string> { chipCard.GetCid() })).Single();
        Assert.Equal(("358EEE02000000000000", false), (chip.GreenSaleInfo, chip.IsGreenCarTicketUsed));
    }

    [Fact]
    public async Task ModelChange_ACardChangedSinceItWasListedIsNotMoved()
    {
        using var jobs = new AccountJobs(walletJson: "[]");
        await jobs.StartAsync();
        var modelChange = jobs.Resolve<ITopMenuSessionProvider>().GetModelChangeService();
        await modelChange.ModelChangeLoginAsync("member@example.jp", AccountJobs.MemberPassword);
        await modelChange.GetImportableSuicaObservable();

        // Bumping the counter after the list was read makes the listed copy stale, so the import
        // is refused and the card keeps its IDm.
        jobs.Member.Cards[0].Optimist++;
        var refused = await Assert.ThrowsAsync<WebApiWarningException>(() => modelChange.ImportSuicaObservable(modelChange.ImportableCardList[0]));
        Assert.Equal("MNAVAMCW0001", refused.MessageID);
        Assert.Equal(AccountJobs.MemberIDm, jobs.Member.Cards[0].IDm);
    }
}
