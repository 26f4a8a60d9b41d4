using Newtonsoft.Json.Linq;
using Suica.App;
using Suica.Model.ApplicationStates;
using Suica.Start;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Start;

public class StartChainTests
{
    /// <summary>The start's shipped assets, with the web API and file URLs pointed at the given server.</summary>
    private static string AssetsFor(string serverBaseUrl)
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
        var runner = new ScreenRunner(app.Resolve, new[] { typeof(SuicaApp).Assembly }, screen);
        runner.Show(app.Start());

        await runner.ExecuteAsync("run LaunchView");
        Assert.IsType<LoginViewModel>(runner.Current);

        await runner.ExecuteAsync("set MobileSuicaPassword Wrong9876");
        await runner.ExecuteAsync("run MobileSuicaLogin_Click");
        Assert.IsType<LoginViewModel>(runner.Current);
        Assert.Contains("パスワードが正しくありません", screen.ToString());

        await runner.ExecuteAsync("set MobileSuicaPassword Suica1234");
        await runner.ExecuteAsync("run MobileSuicaLogin_Click");
        Assert.IsType<SuicaMainParentViewModel>(runner.Current);
        var appState = app.Resolve<IAppStateService>();
        Assert.Equal("0114B1E2C3D4E5F6", Assert.Single(appState.CardList).IDm);
        Assert.Equal(1980m, Assert.Single(appState.SuicaPassProperties).TransitBalance);
    }
}
