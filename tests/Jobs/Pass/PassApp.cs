using System.Net;
using System.Net.Sockets;
using ApiServer;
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
    private readonly ApiServerHost _server;

    private PassApp(ServerState state, ApiServerHost server)
    {
        State = state;
        _server = server;
        App = new SuicaApp(new SuicaAppOptions(Path.Combine(AppContext.BaseDirectory, "Assets"), Directory.CreateTempSubdirectory("suica-data").FullName));
        Runner = new ScreenRunner(App.Resolve, new[] { typeof(SuicaApp).Assembly }, Screen) { Timeout = TimeSpan.FromSeconds(20) };
    }

    public CardPasses Card => State.PassesOf(IDm);

    public static async Task<PassApp> StartAsync(Action<ServerState>? arrange = null)
    {
        var state = ServerState.Load(Path.Combine(AppContext.BaseDirectory, "data", "seed.json"));
        arrange?.Invoke(state);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new ApiServerHost(state, port, Path.Combine(AppContext.BaseDirectory, "data", "files"));
        server.Start();

        var app = new PassApp(state, server);
        await app.App.Resolve<IPreferencesManager>().LoadPreferences();
        app.App.Resolve<IWebAPI>().BaseUrl = server.BaseUrl + "api";
        await app.App.Resolve<Suica.Model.TextResourceProvider.ITextResourceProvider>().UpdateTextResourceAsync();
        var appState = app.App.Resolve<IAppStateService>();
        await appState.InitializeChip();
        await app.App.Resolve<ILoginService>().MobileSuicaLoginAsync("Suica1234");
        await appState.GetSuicaCardInfoAsync(false);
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
    /// ticket service it also needs, are not this group's): fetch the pass menu into the session, open the hub.
    /// </summary>
    public async Task<CommuterPassMainParentViewModel> OpenPassMenuAsync()
    {
        Assert.True(await App.Resolve<ITopMenuSessionProvider>().GetCommuterPassStateProvider(true).GetPassMenuObservable(IDm, Cid));
        return Show<CommuterPassMainParentViewModel>();
    }

    public string Cid => App.Resolve<IAppStateService>().DefaultSuicaCardCid;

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
