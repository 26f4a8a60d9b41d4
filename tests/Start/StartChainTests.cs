using Suica.App;
using Suica.Start;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Start;

/// <summary>
/// The app's view models share static state (the busy guard of SuicaBaseViewModel, IocUtil's
/// container): a test that runs the app's screens runs alone.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class AppScreensCollection
{
    public const string Name = "App screens";
}

[Collection(AppScreensCollection.Name)]
public class StartChainTests
{
    /// <summary>The start's shipped assets, with the web API and file URLs pointed at the given server.</summary>
    internal static string AssetsFor(string serverBaseUrl)
    {
        var assets = Directory.CreateTempSubdirectory("suica-assets").FullName;
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets")))
        {
            File.Copy(file, Path.Combine(assets, Path.GetFileName(file)));
        }
        var propertyPath = Path.Combine(assets, "Property.json");
        var property = File.ReadAllText(propertyPath).Replace("http://127.0.0.1:50180/", serverBaseUrl);
        File.WriteAllText(propertyPath, property);
        return assets;
    }

    [Fact]
    public async Task Splash_LeadsToLogin_AWrongPasswordShowsTheLoginError_TheMembersPasswordOpensTheMainScreenWithTheWalletBalance()
    {
        using var server = ApiServerLoginTests.StartServer();
        using var app = new SuicaApp(new SuicaAppOptions(AssetsFor(server.BaseUrl), Directory.CreateTempSubdirectory("suica-data").FullName));
        var screen = new StringWriter();
        var runner = new ScreenRunner(app.Resolve, new[] { typeof(SuicaApp).Assembly }, screen) { Timeout = TimeSpan.FromSeconds(10) };
        runner.Show(app.Start());

        // First start: the tutorial, then the splash again, which the server sends to login.
        await runner.ExecuteAsync("run LaunchView");
        Assert.IsType<WelcomeViewModel>(runner.Current);
        await runner.ExecuteAsync("run FinishOnboarding");
        Assert.IsType<SplashViewModel>(runner.Current);
        await runner.ExecuteAsync("run LaunchView");
        Assert.IsType<LoginViewModel>(runner.Current);

        await runner.ExecuteAsync("set MobileSuicaPassword Wrong9876");
        await runner.ExecuteAsync("run MobileSuicaLogin_Click");
        Assert.IsType<LoginViewModel>(runner.Current);
        Assert.Contains("!! ShowCmnPopup(()): パスワードが正しくありません。", screen.ToString());

        await runner.ExecuteAsync("set MobileSuicaPassword Suica1234");
        await runner.ExecuteAsync("run MobileSuicaLogin_Click");
        Assert.IsType<SuicaMainParentViewModel>(runner.Current);
        // The first entry to the main screen shows its onboarding, once.
        Assert.Contains(runner.Pending, p => p.Name == "OnbordingInteraction");
        await runner.ExecuteAsync("answer OnbordingInteraction");
        Assert.False(app.Resolve<Suica.Model.ApplicationPreferences.IPreferencesManager>().IsFirstEnteringTopView);

        await runner.ExecuteAsync("open SuicaMainViewModel");
        var main = Assert.IsType<SuicaMainViewModel>(runner.Current);
        Assert.Equal("0123456789ABCDEF", Assert.Single(main.CardList).IDm);
        Assert.Equal(1000m, Assert.Single(main.SuicaPassProperties).TransitBalance);
    }
}
