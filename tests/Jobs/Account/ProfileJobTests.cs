using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Exceptions;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>
/// J31: the member profile APIs the change-membership screens call (their service is the start
/// helper's), through the app's web API client in a logged-in session.
/// </summary>
[Collection(AccountJobsCollection.Name)]
public class ProfileJobTests
{
    private const string NewMail = "taro.new@example.jp";

    [Fact]
    public async Task J31_ChangeMailAddress_NeedsTheCodeMailedToTheNewAddress_AndTheProfileShowsIt()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        var api = jobs.Resolve<IWebAPI>();

        var unconfirmed = new UpdateUserInfoRequest();
        unconfirmed.AddCard_02(AccountJobs.MemberIDm, null, NewMail, null, "no-code");
        Assert.Equal("2300", (await Assert.ThrowsAsync<WebApiWarningException>(() => api.UpdateUserInfoAsync(unconfirmed))).ResultCode);

        var publish = new GetConfirmCodeRequest();
        publish.AddCard(AccountJobs.MemberIDm, null);
        publish.SetMailAddress(NewMail);
        var sent = await api.GetConfirmCodeAsync(publish);
        var check = new CheckConfirmCodeRequest();
        check.AddCard(AccountJobs.MemberIDm, null);
        check.SetConfirmCode(sent.Result.OneTimeCode, jobs.LastConfirmCode(NewMail));
        var checkedCode = await api.CheckConfirmCodeAsync(check);
        var change = new UpdateUserInfoRequest();
        change.AddCard_02(AccountJobs.MemberIDm, null, NewMail, null, checkedCode.Result.OneTimeCode);
        Assert.Equal("0000", (await api.UpdateUserInfoAsync(change)).Header.ResultCode);

        var read = new GetUserInfoDataRequest();
        read.Header.BusinessType = GetUserInfoDataRequest.BusinessType_02;
        read.AddCard(AccountJobs.MemberIDm, null);
        Assert.Equal(NewMail, Assert.Single((await api.GetUserInfoDataAsync(read)).CardList).UserInfo.Personal.MailAddress);
    }
}
