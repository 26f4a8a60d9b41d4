using ApiServer;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Client;
using Suica.App;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Login;
using Suica.Model.UseCaseSessionProviders;
using Suica.Start;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Pass;

/// <summary>
/// The stand-in server (state arranged by the test) and the app built through its start class,
/// signed in as the seeded member with the wallet's card current; screens run through ScreenRunner.
/// </summary>
internal sealed class PassApp : IDisposable
{
    public const string IDm = "0123456789ABCDEF";

    public ServerState State { get; }
    public SuicaApp App { get; }
    public ScreenRunner Runner { get; }
    public StringWriter Screen { get; } = new();
    /// <summary>The token the wallet's payment sheet answers (GooglePaymentInteraction).</summary>
    public const string PaymentToken = "pass-test-wallet-token";

    private readonly ApiServerHost _server;
    private readonly string _dataDirectory = Directory.CreateTempSubdirectory("suica-data").FullName;

    private PassApp(ServerState state, ApiServerHost server)
    {
        State = state;
        _server = server;
        App = new SuicaApp(new SuicaAppOptions(Path.Combine(AppContext.BaseDirectory, "Assets"), _dataDirectory));
        Runner = new ScreenRunner(App.Resolve, new[] { typeof(SuicaApp).Assembly }, Screen) { Timeout = TimeSpan.FromSeconds(20) };
    }

    public CardPasses Card => State.PassesOf(IDm);

    public static async Task<PassApp> StartAsync(Action<ServerState>? arrange = null)
    {
        var state = ServerState.Load(Path.Combine(AppContext.BaseDirectory, "data", "seed.json"));
        arrange?.Invoke(state);
        var server = Suica.Tests.Start.ApiServerLoginTests.StartServer(state);

        var app = new PassApp(state, server);
        await app.App.Resolve<IPreferencesManager>().LoadPreferences();
        // The settings the splash screen loads: the shipped ones (a wallet payment asks the wallet's payment sheet).
        File.WriteAllText(Path.Combine(app._dataDirectory, "Property.json"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "Property.json"))
            .Replace("http://127.0.0.1:50180/", server.BaseUrl));
        await app.App.Resolve<Suica.Model.ApplicationStates.IAppProperties>().LoadAsync();
        app.App.Resolve<IWebAPI>().BaseUrl = server.BaseUrl + "api";
        await app.App.Resolve<Suica.Model.TextResourceProvider.ITextResourceProvider>().UpdateTextResourceAsync();
        var appState = app.App.Resolve<IAppStateService>();
        await appState.InitializeChip();
        await app.App.Resolve<ILoginService>().MobileSuicaLoginAsync("Suica1234");
        await appState.GetSuicaCardInfoAsync(false);
        // What the splash screen does on start: the station master the station search reads.
        await app.App.Resolve<Suica.Model.SearchStation.ISearchStationInfoDownloader>().GetStationListAsync();
        return app;
    }

    public T Show<T>() where T : class
    {
        var vm = App.Resolve<T>();
        Runner.Show(vm);
        return vm;
    }

    /// <summary>
    /// What the ticket menu does before opening the pass hub (its other entries, such as the event
    /// ticket service it also needs, are not this group's): fetch the pass menu into the session, open the hub,
    /// and answer the notices it shows as it appears.
    /// </summary>
    public async Task OpenPassMenuAsync(params (string name, string value)[] notices)
    {
        Assert.True(await App.Resolve<ITopMenuSessionProvider>().GetCommuterPassStateProvider(true).GetPassMenuObservable(IDm, Cid));
        Show<CommuterPassMainParentViewModel>();
        await RunAsync("show", notices);
    }

    public string Cid => App.Resolve<IAppStateService>().DefaultSuicaCardCid;

    /// <summary>The pass the card tab shows: the card's in the card list the app last read (NAIQCI01).</summary>
    public GetSuicaCardInfoResponse.CommuterPassInfoTicketFace? ShownPass =>
        App.Resolve<IAppStateService>().CardList.Single(c => c.Cid == Cid).CommuterPassInfo?.TicketFace;

    /// <summary>
    /// The station search screen (S5) on screen: types the name, waits for the master's answer,
    /// taps the row of the station so named and decides it (back to the screen before).
    /// </summary>
    public async Task PickStationAsync(string name)
    {
        var search = Assert.IsAssignableFrom<CommuterPassAutoCompleteStationViewModelBase>(Runner.Current);
        await Runner.ExecuteAsync($"set InputStationName {name}");
        var deadline = DateTime.UtcNow + TimeSpan.FromSeconds(10);
        while (!search.SearchStationResult.Items.Any(s => s.DisplayName == name) && DateTime.UtcNow < deadline)
        {
            await Task.Delay(50);
        }
        var row = search.SearchStationResult.Items.ToList().FindIndex(s => s.DisplayName == name);
        await RunAsync($"set SelectedStationEntity SearchStationResult[{row}]");
        await RunAsync("run DecideStation");
    }

    /// <summary>Runs a line, then answers each waiting interaction by name (Unit ones with anything) until none waits.</summary>
    public async Task RunAsync(string line, params (string name, string value)[] answers)
    {
        await Runner.ExecuteAsync(line);
        var deadline = DateTime.UtcNow + TimeSpan.FromSeconds(30);
        while (Runner.Pending.FirstOrDefault() is { } pending && DateTime.UtcNow < deadline)
        {
            var answer = answers.FirstOrDefault(a => a.name == pending.Name);
            await Runner.ExecuteAsync($"answer {pending.Name} {answer.value}".TrimEnd());
        }
    }

    public void Dispose()
    {
        App.Dispose();
        _server.Dispose();
    }
}
