using MobileSuicaNGAPI.Exceptions;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.UseCaseSessionProviders;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>J34: cards moved from an old phone onto this chip, by the app's model-change service over the web API client and the chip.</summary>
[Collection(AccountJobsCollection.Name)]
public class ModelChangeJobTests
{
    [Fact]
    public async Task J34_ModelChange_ReissuesTheOldPhonesCardOntoThisChip_WithItsBalance()
    {
        using var jobs = new AccountJobs(walletJson: "[]");
        await jobs.StartAsync();
        var modelChange = jobs.Resolve<ITopMenuSessionProvider>().GetModelChangeService();

        Assert.Equal("0000", (await modelChange.ModelChangeLoginAsync("member@example.jp", AccountJobs.MemberPassword)).Header.ResultCode);
        Assert.True(await modelChange.GetImportableSuicaObservable());
        var oldCard = Assert.Single(modelChange.ImportableCardList);
        Assert.True(await modelChange.ImportSuicaObservable(oldCard));

        var card = Assert.Single(jobs.State.FindMemberByMail("member@example.jp")!.Cards);
        var chipCard = Assert.Single(jobs.Resolve<IAppStateService>().SuicaCardInfoList);
        Assert.Equal((chipCard.GetIDm(), chipCard.GetCid(), 20000001, 1000), (card.IDm, card.Cid, card.UserNumber, card.Balance));
        Assert.Equal(chipCard.GetCid(), modelChange.LatestImportedCardCid.Value);
        Assert.True(await modelChange.GetImportableSuicaObservable());
        Assert.Empty(modelChange.ImportableCardList);
    }

    [Fact]
    public async Task ModelChange_ACardChangedSinceItWasListedIsNotMoved()
    {
        using var jobs = new AccountJobs(walletJson: "[]");
        await jobs.StartAsync();
        var modelChange = jobs.Resolve<ITopMenuSessionProvider>().GetModelChangeService();
        await modelChange.ModelChangeLoginAsync("member@example.jp", AccountJobs.MemberPassword);
        await modelChange.GetImportableSuicaObservable();

        jobs.Member.Cards[0].Optimist++;
        var refused = await Assert.ThrowsAsync<WebApiWarningException>(() => modelChange.ImportSuicaObservable(modelChange.ImportableCardList[0]));
        Assert.Equal("MNAVAMCW0001", refused.MessageID);
        Assert.Equal(AccountJobs.MemberIDm, jobs.Member.Cards[0].IDm);
    }
}
