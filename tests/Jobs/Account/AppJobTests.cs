using Suica.Model.ApplicationStates;
using Suica.Model.ApplicationPreferences;
using Suica.Model.AutoLoginSettings;
using Suica.Model.DAO;
using Suica.ViewModel;
using Suica.ViewModel.ADSC_10;
using Suica.Model.LaunchApplication;
using Xunit;

namespace Suica.Tests.Jobs.Account;

/// <summary>
/// J32 login method and logout, J33 common-ID link (up to the common ID's own page, then the inquiry code the next start shows), J39 tutorials:
/// the app's screens through the program's screen runner. J38 updated terms through the launch
/// service: the terms screen takes its AgreementInfo from the screen before it, which the start
/// does not hand over.
/// </summary>
[Collection(AccountJobsCollection.Name)]
public class AppJobTests
{
    [Fact]
    public async Task J32_NormalLoginIsSavedOnThePhone_AndLogoutEndsTheSessionAtTheSplash()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        var autoLogin = jobs.Resolve<IAutoLoginSettingsManager>();
        autoLogin.IsAutoLoginEnabled = true;
        await autoLogin.SaveAsync();
        var preferences = jobs.Resolve<IPreferencesManager>();
        preferences.IsUseFingerprintLoginEnabled = true;
        await preferences.SavePreferences();
        var runner = jobs.Screens();

        await runner.ExecuteAsync("open ChangeLoginMethodViewModel");
        await runner.ExecuteAsync("set SettingParam NormalLogin");
        await runner.ExecuteAsync("run FooterButton_Click");
        await runner.ExecuteAsync("answer CompleteLoginMethodDialog");
        await runner.ExecuteAsync("open SuicaMembershipInfoViewModel");
        await runner.ExecuteAsync("run LogoutButton_Click");

        var saved = new AutoLoginSettingsManager(jobs.Resolve<IJsonDao>(), Path.Combine(jobs.DataDirectory, "auto-login.json"));
        Assert.True(await saved.LoadAsync());
        Assert.False(saved.IsAutoLoginEnabled);
        // The splash reads the login method from the phone's preferences file.
        var savedPreferences = new JsonPreferenceManager(jobs.Resolve<IJsonDao>(), Path.Combine(jobs.DataDirectory, "preferences.json"));
        Assert.True(await savedPreferences.LoadPreferences());
        Assert.False(savedPreferences.IsUseFingerprintLoginEnabled);
        Assert.IsType<SplashViewModel>(runner.Current);
        Assert.False(jobs.Resolve<IAppStateService>().IsLogin);
    }

    [Fact]
    public async Task J38_UpdatedTermsAreListedAtStart_AndAgreeingRecordsTheConsentOnTheServer()
    {
        using var jobs = new AccountJobs();
        var terms = jobs.State.Data.Articles[0];
        terms.UpdateDate = new DateTime(2025, 4, 1);
        await jobs.StartAsync();
        var launch = jobs.Resolve<ILaunchAppService>();

        Assert.True((await launch.GetLaunchPatternAsync()).ArticlesDisplayFlag);
        var pending = Assert.Single(launch.AgreementListMst);
        // The terms screen's web view shows the article's own page.
        var page = await new Suica.Start.Browser().OpenAsync(pending.Url.Replace("http://127.0.0.1:50180/", jobs.Server.BaseUrl));
        Assert.Equal((200, terms.ArticlesTitle), (page.Status, page.Text.FirstOrDefault()));
        await launch.UpdateAgreementToken(pending.Id, pending.UpdateDate.ToString("yyyy-MM-dd"));

        Assert.Equal(terms.UpdateDate, jobs.Member.AgreedArticles[terms.ArticlesId]);
        Assert.False((await launch.GetLaunchPatternAsync()).ArticlesDisplayFlag);
    }

    [Fact]
    public async Task J39_TheFirstTutorialIsMarkedSeenOnThePhone_AndShownAgainFromTheTutorialList()
    {
        using var jobs = new AccountJobs();
        var runner = jobs.Screens();
        runner.Show(jobs.App.Start());

        await runner.ExecuteAsync("run LaunchView");
        Assert.IsType<WelcomeViewModel>(runner.Current);
        await runner.ExecuteAsync("run FinishOnboarding");
        Assert.IsType<SplashViewModel>(runner.Current);
        var saved = new JsonPreferenceManager(jobs.Resolve<IJsonDao>(), Path.Combine(jobs.DataDirectory, "preferences.json"));
        Assert.True(await saved.LoadPreferences());
        Assert.False(saved.IsShowFirstTutorial);

        await runner.ExecuteAsync("open TutorialListViewModel");
        await runner.ExecuteAsync("run ThisAppTutorialButton_Click");
        Assert.IsType<WelcomeViewModel>(runner.Current);
        await runner.ExecuteAsync("run FinishOnboarding");
        Assert.IsType<TutorialListViewModel>(runner.Current);

        // The top-page tutorial: the main screen's onboarding, shown again after its first entry's.
        await AccountJobs.Type(runner, "back", "run LaunchView", $"set MobileSuicaPassword {AccountJobs.MemberPassword}", "run MobileSuicaLogin_Click",
            "answer OnbordingInteraction", "open SuicaMembershipInfoViewModel", "run TutorialButton_Click", "run TopPageTutorialButton_Click");
        Assert.IsType<SuicaMainParentViewModel>(runner.Current);
        Assert.Contains(runner.Pending, p => p.Name == "OnbordingInteraction");
    }

    [Fact]
    public async Task J33_CommonIdLink_TheMailedCodeIsCheckedAndTheLinkPageOpensWithItsSession()
    {
        using var jobs = new AccountJobs();
        await jobs.LoginAsync();
        await jobs.Resolve<IAppStateService>().GetSuicaCardInfoAsync(true);
        await jobs.Resolve<IAppStateService>().DownloadNewContents();
        var runner = jobs.Screens();

        await runner.ExecuteAsync("open EvdenexSwitchingInformationViewModel");
        await runner.ExecuteAsync("run EvdenexRegistButton_Click");
        Assert.IsType<EvdenexSwitchingConfirmCodeCheckViewModel>(runner.Current);
        await runner.ExecuteAsync($"set ConfirmCode {jobs.LastConfirmCode("member@example.jp")}");
        await runner.ExecuteAsync("run FooterButton_Click");

        var linkPage = runner.Pending.FirstOrDefault(p => p.Name == "LaunchGoogleCustomTabs")?.Input as string;
        // The browser returns at once, so the screen's busy guard (shared by every screen) is freed.
        await runner.ExecuteAsync("answer LaunchGoogleCustomTabs");
        Assert.Matches("StartCommonIdAssociate\\.aspx\\?session=[A-Za-z0-9_-]+$", linkPage);

        // Back at the splash, still logged in: the server's start is the inquiry code, once.
        foreach (var line in new[] { "run GoSplashCmd", "run LaunchView", "run FinishOnboarding", "run LaunchView" })
        {
            await runner.ExecuteAsync(line);
        }
        Assert.IsType<Suica.ViewModel.ADSC_11.InquiryCodeIssueViewModel>(runner.Current);
        await runner.ExecuteAsync("run FooterButton_Click");
        await runner.ExecuteAsync("answer ExtarnalWebInteraction");
        await runner.ExecuteAsync("run LaunchView");
        Assert.IsType<SuicaMainParentViewModel>(runner.Current);
    }
}
