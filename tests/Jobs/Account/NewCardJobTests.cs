using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Exceptions;
using Suica.Model.ApplicationStates;
using System.Reactive.Linq;
using Suica.Model.Charge;
using Suica.Model.Extensions;
using Suica.Model.NewIssueSuica;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>J12, J13: a new card issued into the phone, by the app's issue service over the web API client and the chip.</summary>
[Collection(AccountJobsCollection.Name)]
public class NewCardJobTests
{
    /// <summary>
    /// Built by hand, not resolved. Each call gets fresh services, and the repeat import below uses
    /// a second set.
    /// </summary>
    private static (NewIssueSuicaService issue, NewIssueSuicaChargeService charge) IssueService(AccountJobs jobs)
    {
        var charge = new NewIssueSuicaChargeService(new NewCreditCardInfoContainer());
        var issue = new NewIssueSuicaService(jobs.Resolve<IWebAPI>(), jobs.Resolve<IAppStateService>(),
            jobs.Resolve<IAppProperties>(), jobs.Resolve<IFelicaProvider>(), charge);
        return (issue, charge);
    }

    [Fact]
    public async Task J12_IssueMySuica_PaidByWalletToken_PutsANewCardWithItsFirstChargeOnTheChipAndUnderTheMember()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        var (issue, charge) = IssueService(jobs);
        issue.InputSuicaName.OnNext("通勤用");
        charge.SelectSettlementSubject.OnNext(RegistUserInfoTempProcessRequest.eSettlementMode.googlePay);
        charge.SelectAmountSubject.OnNext(new ChargeAmountAndType(3000, SelectableChargeType._3000));

        // Paying by wallet token needs no card details, so an empty credit card is passed.
        Assert.True(await issue.ExecuteNewIssueSuicaObservable(new RegistUserInfoTempProcessRequest.CreditCard(), "wallet-token"));

        // Each subject's first value names the issued card.
        var (newIdm, newCid) = (await issue.IssuedSuicaCardIdm.Take(1), await issue.IssuedSuicaCardCid.Take(1));
        // Two cards: the member's seeded card and the new one.
        Assert.Equal(2, jobs.Resolve<IAppStateService>().SuicaCardInfoList.Count);
        var card = Assert.Single(jobs.Member.Cards, c => c.IDm == newIdm && c.Cid == newCid);
        Assert.Equal(("通勤用", 3000), (card.SuicaCardName, card.Balance));
        Assert.Contains(jobs.Resolve<IAppStateService>().CardList, c => c.IDm == newIdm && c.Cid == newCid);
        // The chip holds the new card under its own IDm and CID, with its first charge.
        Assert.NotEqual(AccountJobs.MemberIDm, newIdm);
        // The CID ends with the IDm, as it does for the seeded card.
        Assert.EndsWith(newIdm, newCid);
        var chipCard = (await jobs.Resolve<IFelicaProvider>().GetCardProperties(new List<string> { newCid })).Single();
        Assert.Equal(3000M, chipCard.TransitBalance);
    }

    [Fact]
    public async Task J12_TheWalletButton_WithTheShippedSettings_PaysByTheTokenTheWalletsPaymentSheetGives()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        var runner = jobs.Screens();

        await AccountJobs.Type(runner, "open RegisterNameNewIssueMySuicaViewModel", "set SuicaName 通勤用", "run FooterButton_Click",
            "set Mode Cancel", "run FooterButtonClick", "run ThreeThousandYen_Click", "run GPayButton_Click", "answer ChargeConfirmInteraction true");
        // The script must stop at the payment sheet and wait for the wallet token before going on.
        Assert.Equal("GooglePaymentInteraction", Assert.Single(runner.Pending).Name);
        await AccountJobs.Type(runner, "answer GooglePaymentInteraction wallet-token", "answer IssueSuccessInteraction", "answer NotifyWalletAppSettingInteraction false");

        Assert.Contains(jobs.Member.Cards, c => c.SuicaCardName == "通勤用" && c.Balance == 3000);
    }

    [Fact]
    public async Task J13_ThePlasticCardsNumberTyped_IsImported_AndTheCompletionButtonLeadsBackToTheMainScreen()
    {
        using var jobs = new AccountJobs();
        // The SuicaNumber parts typed below spell the digits after "JE", and the expiry typed
        // matches this end date.
        jobs.State.Account.PhysicalCards.Add(new() { SuicaID = "JE801234567890123", EndDate = "2035-03-31", Balance = 2500 });
        await jobs.LoginAsync();
        var runner = jobs.Screens();

        await AccountJobs.Type(runner, "open RegisterNameNewIssueImportCardViewModel", "set SuicaName 取込", "run FooterButton_Click",
            "set Mode AddCard", "run FooterButtonClick", "set InputCreditCardNumber 4242424242424242", "set InputCreditHolderName HANAKO SATO",
            "set CreditCardExpiryMonthSelectedIndex 8", "run CreditCardExpiry_PullDownLeftItemSelected", "set CreditCardExpiryYearSelectedIndex 4",
            "run CreditCardExpiry_PullDownRightItemSelected", "run BtGoNext_Click", "open CreditCardNumberTokenizationWhenNewIssueSuicaViewModel",
            "browse TokenizationURL", "answer ToTokenedNumberInteraction", "set SecurityCode 123", "run btGoNext_Click", "run FooterButton_Click",
            "answer PopupCautionInteraction true", "set SuicaNumber1 8012", "set SuicaNumber2 3456",
            "set SuicaNumber3 7890", "set SuicaNumber4 123", "set ExpiredYear 2035", "set ExpiredMonth 3", "set ExpiredDay 31", "run FooterButton_Click",
            "run MainButton_Click", "answer InputConfirmInteraction true");
        // The completion screen is kept so its NewCid can be read after navigating away.
        var complete = Assert.IsType<CompleteImportingSuicaCardWhenNewIssueSuicaViewModel>(runner.Current);
        await AccountJobs.Type(runner, "run FooterButton_Click", "answer IssueSuccessInteraction", "answer NotifyWalletAppSettingInteraction false");

        Assert.IsType<SuicaMainParentViewModel>(runner.Current);
        // The new credit card chosen on the way is the imported card's.
        var imported = Assert.Single(jobs.Member.Cards, c => c.SuicaCardName == "取込");
        Assert.EndsWith("4242", jobs.State.CreditCardOf(imported)?.CardNumber);
        // The check screen's NewCid, handed on through the app state, names the imported card.
        Assert.Equal(imported.Cid, complete.NewCid);
    }

    [Fact]
    public async Task J13_ImportPlasticCard_MovesItsValueOntoANewPhoneCard_Once()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        var (issue, _) = IssueService(jobs);
        issue.InputSuicaName.OnNext("取込");
        var expiry = new DateTime(2035, 3, 31);

        // No credit card is passed. The plastic card's value pays for the import.
        Assert.True(await issue.ExecuteImportCardObservable("JE801234567890123", expiry, null!));

        var newCid = await issue.IssuedSuicaCardCid.Take(1);
        var card = Assert.Single(jobs.Member.Cards, c => c.Cid == newCid);
        Assert.Equal(2500, card.Balance);
        // The commuter pass it carried is now the new card's, in the member's name.
        Assert.Equal(("新宿", "ヤマダ"), (jobs.State.PassesOf(card.IDm).Pass?.Arrival, jobs.State.PassesOf(card.IDm).Pass?.LastNameKana));
        // The plastic card's value has moved: a second import of it is refused.
        var again = await Assert.ThrowsAsync<WebApiWarningException>(() => IssueService(jobs).issue.ExecuteImportCardObservable("JE801234567890123", expiry, null!));
        Assert.Equal("2300", again.ResultCode);
    }
}
