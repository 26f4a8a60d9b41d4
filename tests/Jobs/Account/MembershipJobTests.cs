using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Extensions;
using Suica.Model.Login;
using Suica.Model.UseCaseSessionProviders;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>J28 sign-up, J30 forgotten password: the app's services over the web API client, the mailed confirm code read from the server.</summary>
[Collection(AccountJobsCollection.Name)]
public class MembershipJobTests
{
    private const string NewMail = "newmember@example.jp";

    [Fact]
    public async Task J28_SignUp_ByMailCode_IssuesTheFirstCardAndLogsTheNewMemberIn()
    {
        // With an empty wallet the chip holds no card, so the card the sign-up issues is the only
        // one afterward.
        using var jobs = new AccountJobs(walletJson: "[]");
        await jobs.StartAsync();
        var signUp = jobs.Resolve<ITopMenuSessionProvider>().GetRegisterMembershipService();

        signUp.MailAddress.OnNext(NewMail);
        Assert.True(await signUp.GetAuthenticationCodeObservable());
        // The code can be read only after it has been requested for this address.
        Assert.True(await signUp.CheckAuthenticationCodeObservable(jobs.LastConfirmCode(NewMail)));
        // The names are given in half-width katakana.
        signUp.LastName.OnNext("ｻﾄｳ");
        signUp.FirstName.OnNext("ｼﾞﾛｳ");
        signUp.BirthYear.OnNext(1988);
        signUp.BirthMonth.OnNext(12);
        signUp.BirthDay.OnNext(3);
        signUp.Gender.OnNext(eGender.Male);
        signUp.SuicaPasswordAfter.OnNext("Sign2Up34");
        // User info is registered only after the code is accepted, and the login that follows uses
        // the new member's password.
        Assert.True(await signUp.RegisterUserInfoObservable(null!, null!, null));
        Assert.True(await signUp.LoginObservable());

        var member = jobs.State.FindMemberByMail(NewMail)!;
        // The birthday is built from the three parts given above, which makes 1988-12-03.
        Assert.Equal(("Sign2Up34", new DateTime(1988, 12, 3)), (member.Password, member.Birthday));
        var card = Assert.Single(member.Cards);
        var appState = jobs.Resolve<IAppStateService>();
        Assert.Equal(card.IDm, Assert.Single(appState.SuicaCardInfoList).GetIDm());
        Assert.Equal(card.IDm, Assert.Single(appState.CardList).IDm);
    }

    [Fact]
    public async Task SignUp_AWrongCodeIsRefused_AndAMailAddressInUseCannotSignUpAgain()
    {
        using var jobs = new AccountJobs(walletJson: "[]");
        await jobs.StartAsync();
        var signUp = jobs.Resolve<ITopMenuSessionProvider>().GetRegisterMembershipService();

        signUp.MailAddress.OnNext("member@example.jp");
        Assert.True(await signUp.GetAuthenticationCodeObservable());
        // A wrong code is refused with result 2300. The correct code for an address already in use
        // is refused too, with its own message ID.
        var wrong = await Assert.ThrowsAsync<WebApiWarningException>(() => signUp.CheckAuthenticationCodeObservable("000000x"));
        Assert.Equal("2300", wrong.ResultCode);
        var inUse = await Assert.ThrowsAsync<WebApiWarningException>(() => signUp.CheckAuthenticationCodeObservable(jobs.LastConfirmCode("member@example.jp")));
        Assert.Equal("MNAKAENI00020", inUse.MessageID);
    }

    [Fact]
    public async Task J30_ForgottenPassword_MailCodeAndPersonalDataSetANewPasswordThatLogsIn()
    {
        using var jobs = new AccountJobs();
        await jobs.StartAsync();
        var reset = jobs.Resolve<ITopMenuSessionProvider>().GetResetPasswordService();

        // The code is read back for the seeded member's address.
        Assert.True((await reset.GetAuthenticationCodeObservable()).IsSuccessCode());
        reset.ConfirmCode.OnNext(jobs.LastConfirmCode("member@example.jp"));
        // These must match the seeded member, who was born 1990-04-01.
        reset.LastName.OnNext("ヤマダ");
        reset.FirstName.OnNext("タロウ");
        reset.BirthYear.OnNext(1990);
        reset.BirthMonth.OnNext(4);
        reset.BirthDay.OnNext(1);
        Assert.True((await reset.CheckAuthenticationCodeObservable()).IsSuccessCode());
        reset.Password.OnNext("Renewed567");
        Assert.True((await reset.UpdatePasswordObservable()).IsSuccessCode());

        Assert.Equal("Renewed567", jobs.Member.Password);
        // Logging in with the new password proves the reset took effect, beyond the stored value.
        await jobs.Resolve<ILoginService>().MobileSuicaLoginAsync("Renewed567");
        Assert.True(jobs.Resolve<IAppStateService>().IsLogin);
    }

    [Fact]
    public async Task ForgottenPassword_PersonalDataThatDoesNotMatchTheMemberIsRefused()
    {
        using var jobs = new AccountJobs();
        await jobs.StartAsync();
        var reset = jobs.Resolve<ITopMenuSessionProvider>().GetResetPasswordService();

        await reset.GetAuthenticationCodeObservable();
        reset.ConfirmCode.OnNext(jobs.LastConfirmCode("member@example.jp"));
        reset.LastName.OnNext("ヤマダ");
        reset.FirstName.OnNext("タロウ");
        // Only the year differs from the seeded member, and that alone is enough for a refusal.
        reset.BirthYear.OnNext(1991);
        reset.BirthMonth.OnNext(4);
        reset.BirthDay.OnNext(1);

        var refused = await Assert.ThrowsAsync<WebApiWarningException>(() => reset.CheckAuthenticationCodeObservable());
        Assert.Equal("MNAKAMDW0002", refused.MessageID);
        // A refused check leaves the password unchanged.
        Assert.Equal(AccountJobs.MemberPassword, jobs.Member.Password);
    }
}
