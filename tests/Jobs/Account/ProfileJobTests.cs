using System.Reactive.Linq;
using MobileSuicaNGAPI.Exceptions;
using Suica.Model.ApplicationStates;
using Suica.Model.UseCaseSessionProviders;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>J31: the change-membership screens' service in a logged-in session, the mailed confirm code read from the server.</summary>
[Collection(AccountJobsCollection.Name)]
public class ProfileJobTests
{
    private const string NewMail = "taro.new@example.jp";

    [Fact]
    public async Task J31_ChangeProfileMailAndPassword_UpdatesTheMemberRecord()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        // The card list is read first, because the change service works on the current card.
        await jobs.Resolve<IAppStateService>().GetSuicaCardInfoAsync(true);
        var change = jobs.Resolve<ITopMenuSessionProvider>().GetChangeMembershipService();

        Assert.True(await change.GetMembershipInfoAsync());
        // The seeded number is one the screens' own rule takes.
        Assert.Equal(MSValidationCheckResult.Success, MSValidationCheck.JudgeRule9(await change.PhoneNumber.FirstAsync()));
        change.InputZipCode.OnNext("1500001");
        Assert.True(await change.UpdateZipCodeObservable());
        change.InputLastName.OnNext("ｻﾄｳ");
        Assert.True(await change.UpdateGeneralInfoObservable());
        // The code is requested and checked for the new address before the address is changed. The
        // last test shows that the reverse is refused.
        Assert.True(await change.GetAuthenticationCodeObservable(NewMail));
        Assert.True(await change.CheckAuthenticationCodeObservable(jobs.LastConfirmCode(NewMail)));
        change.InputMailAddress.OnNext(NewMail);
        Assert.True(await change.UpdateMailAddressObservable());
        // false and true map to "noHope" for credit card expiry mail and "hope" for pass expiry
        // mail.
        Assert.True(await change.UpdateSendMailSettingObservable(false, true));
        Assert.True(await change.UpdatePasswordObservable(AccountJobs.MemberPassword, "Changed789"));

        var member = jobs.Member;
        Assert.Equal(("1500001", "ｻﾄｳ", new DateTime(1990, 4, 1), NewMail, "Changed789"),
            (member.ZipCode, member.LastNameKana, member.Birthday, member.MailAddress, member.Password));
        Assert.Equal(("noHope", "hope"), (jobs.State.Profile(member).CreditCardExpiredMail, jobs.State.Profile(member).PassExpiredMail));
        // Reading the info again proves the new address came from the server, not from the input.
        Assert.True(await change.GetMembershipInfoAsync());
        Assert.Equal(NewMail, await change.MailAddress.FirstAsync());
    }

    [Fact]
    public async Task J31_AValidPhoneNumberAndPassword_AreSentFromTheirDialogs()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        await jobs.Resolve<IAppStateService>().GetSuicaCardInfoAsync(true);

        await AccountJobs.Type(jobs.Screens(),
            "open ChangePhoneNumberViewModel", "set PhoneNumber 09087654321", "run FooterRightButton_Click", "answer ShowUpdateSuccessDialog",
            "open ChangePasswordViewModel", "set BeforeText Suica1234", "set AfterText Changed789", "set ConfirmText Changed789",
            "run RightButton_Click", "answer ShowUpdateSuccessDialog", "answer SetUpdateSuccessResponse");

        Assert.Equal(("09087654321", "Changed789"), (jobs.Member.PhoneNumber, jobs.Member.Password));
        // The second-address dialog's "don't register" clears it for the current card, and the member info is read again.
        jobs.State.Profile(jobs.Member).MailAddress2 = "sub@example.jp";
        var change = jobs.Resolve<ITopMenuSessionProvider>().GetChangeMembershipService();
        Assert.True(await change.GetMembershipInfoAsync());
        await AccountJobs.Type(jobs.Screens(), "open RegisterSubMailAddressViewModel", "run MiddleButton_Click", "answer ShowUpdateSuccessDialog");
        // Both the server and the service's subject must end up empty.
        Assert.Equal(("", ""), (jobs.State.Profile(jobs.Member).MailAddress2, await change.SubMailAddress.FirstAsync()));
    }

    [Fact]
    public async Task ChangeMail_AnAddressWithoutItsConfirmedCode_OrAWrongOldPassword_IsRefused()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        await jobs.Resolve<IAppStateService>().GetSuicaCardInfoAsync(true);
        var change = jobs.Resolve<ITopMenuSessionProvider>().GetChangeMembershipService();
        // The code is confirmed only for another address, so the new address is refused both as
        // the main and as the sub address.
        Assert.True(await change.GetAuthenticationCodeObservable("other@example.jp"));
        Assert.True(await change.CheckAuthenticationCodeObservable(jobs.LastConfirmCode("other@example.jp")));

        change.InputMailAddress.OnNext(NewMail);
        Assert.Equal("MNAKAMDW0003", (await Assert.ThrowsAsync<WebApiWarningException>(() => change.UpdateMailAddressObservable())).MessageID);
        change.InputMailAddress.OnNext("");
        change.InputSubMailAddress.OnNext(NewMail);
        Assert.Equal("MNAKAMDW0003", (await Assert.ThrowsAsync<WebApiWarningException>(() => change.UpdateMailAddressObservable())).MessageID);
        // A wrong old password is refused with its own message ID.
        Assert.Equal("MNAKAMDW0004", (await Assert.ThrowsAsync<WebApiWarningException>(() => change.UpdatePasswordObservable("wrong", "Changed789"))).MessageID);
        // The refusals change neither the address nor the password.
        Assert.Equal(("member@example.jp", AccountJobs.MemberPassword), (jobs.Member.MailAddress, jobs.Member.Password));
    }
}
