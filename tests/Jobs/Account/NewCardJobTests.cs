using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Exceptions;
using Suica.Model.ApplicationStates;
using System.Reactive.Linq;
using Suica.Model.Charge;
using Suica.Model.Extensions;
using Suica.Model.NewIssueSuica;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>J12, J13: a new card issued into the phone, by the app's issue service over the web API client and the chip.</summary>
[Collection(AccountJobsCollection.Name)]
public class NewCardJobTests
{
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

        Assert.True(await issue.ExecuteNewIssueSuicaObservable(new RegistUserInfoTempProcessRequest.CreditCard(), "wallet-token"));

        var (newIdm, newCid) = (await issue.IssuedSuicaCardIdm.Take(1), await issue.IssuedSuicaCardCid.Take(1));
        Assert.Equal(2, jobs.Resolve<IAppStateService>().SuicaCardInfoList.Count);
        var card = Assert.Single(jobs.Member.Cards, c => c.IDm == newIdm && c.Cid == newCid);
        Assert.Equal(("通勤用", 3000), (card.SuicaCardName, card.Balance));
        Assert.Contains(jobs.Resolve<IAppStateService>().CardList, c => c.IDm == newIdm && c.Cid == newCid);
    }

    [Fact]
    public async Task J13_ImportPlasticCard_MovesItsValueOntoANewPhoneCard_Once()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        var (issue, _) = IssueService(jobs);
        issue.InputSuicaName.OnNext("取込");
        var expiry = new DateTime(2035, 3, 31);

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
