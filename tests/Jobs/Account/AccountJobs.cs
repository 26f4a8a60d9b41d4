using ApiServer;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.Client;
using Suica.App;
using Suica.Start;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Login;

namespace Suica.Tests.Jobs.Account;

/// <summary>The stand-in server (with its state at hand) and the app built against it, as the program joins them.</summary>
internal sealed class AccountJobs : IDisposable
{
    public const string MemberIDm = "0123456789ABCDEF";
    public const string MemberPassword = "Suica1234";

    public ServerState State { get; }
    public ApiServerHost Server { get; }
    public SuicaApp App { get; }
    /// <summary>The app's own files (preferences, settings), as the phone keeps them.</summary>
    public string DataDirectory { get; } = Directory.CreateTempSubdirectory("suica-data").FullName;

    public AccountJobs(string? walletJson = null)
    {
        State = Suica.Tests.Start.ApiServerLoginTests.SeedState();
        Server = Suica.Tests.Start.ApiServerLoginTests.StartServer(State);

        var assets = Directory.CreateTempSubdirectory("suica-assets").FullName;
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets")))
        {
            File.Copy(file, Path.Combine(assets, Path.GetFileName(file)));
        }
        var propertyPath = Path.Combine(assets, "Property.json");
        File.WriteAllText(propertyPath, File.ReadAllText(propertyPath).Replace("http://127.0.0.1:50180/", Server.BaseUrl));
        if (walletJson != null)
        {
            File.WriteAllText(Path.Combine(assets, "Wallet.json"), walletJson);
        }
        App = new SuicaApp(new SuicaAppOptions(assets, DataDirectory));
    }

    public T Resolve<T>() where T : class => App.Resolve<T>();

    /// <summary>The program's screen runner over this app, following each screen to the next.</summary>
    public ScreenRunner Screens(TextWriter? output = null) =>
        new(App.Resolve, new[] { typeof(SuicaApp).Assembly }, output ?? TextWriter.Null) { Timeout = TimeSpan.FromSeconds(10) };

    /// <summary>Types the lines into the runner one after another, as the user does at the console.</summary>
    public static async Task Type(ScreenRunner runner, params string[] lines)
    {
        foreach (var line in lines)
        {
            await runner.ExecuteAsync(line);
        }
    }

    public Member Member => State.FindCardByIDm(MemberIDm)!.Value.member;

    /// <summary>What the splash screen does before any request: the settings, the web API client's URL, the chip.</summary>
    public async Task StartAsync()
    {
        await Resolve<IPreferencesManager>().LoadPreferences();
        var properties = Resolve<IAppProperties>();
        await properties.LoadAsync();
        Resolve<IWebAPI>().BaseUrl = properties.Environment.WebAPIBaseURL;
        await Resolve<IAppStateService>().InitializeChip();
    }

    /// <summary>Reads the chip and logs the seed member in with the card's password, as the login screen does.</summary>
    public async Task LoginAsync()
    {
        await StartAsync();
        await Resolve<ILoginService>().MobileSuicaLoginAsync(MemberPassword);
    }

    /// <summary>The confirm code in the last mail the server sent to the address.</summary>
    public string LastConfirmCode(string mailAddress) =>
        State.SentMails.Last(m => m.To == mailAddress).Body.Split(' ').Last();

    public void Dispose()
    {
        App.Dispose();
        Server.Dispose();
    }
}

/// <summary>
/// The job tests build the whole app, whose start sets the process-wide logging configuration; they
/// run on their own, after the parallel tests, so that tests of the logger do not see it change.
/// </summary>
[Xunit.CollectionDefinition(Name, DisableParallelization = true)]
public sealed class AccountJobsCollection
{
    public const string Name = "Account jobs";
}
