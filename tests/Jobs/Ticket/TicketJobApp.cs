using System.Net;
using System.Net.Sockets;
using ApiServer;
using MobileSuicaNGAPI.Client;
using Suica.App;
using Suica.Model.ApplicationStates;
using Suica.Model.Login;

namespace Suica.Tests.Jobs.Ticket;

/// <summary>
/// The stand-in server on a free port and the app built through SuicaApp against it, logged in as
/// the seeded member with the wallet's card current and its NAIQCI01 data read.
/// </summary>
internal sealed class TicketJobApp : IDisposable
{
    public const string CardIDm = "0114B1E2C3D4E5F6";

    public ServerState State { get; }
    public ApiServerHost Server { get; }
    public SuicaApp App { get; }

    private TicketJobApp(ServerState state, ApiServerHost server, SuicaApp app)
    {
        State = state;
        Server = server;
        App = app;
    }

    public static async Task<TicketJobApp> StartAsync()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var state = ServerState.Load(Path.Combine(AppContext.BaseDirectory, "data", "seed.json"));
        var server = new ApiServerHost(state, port, Path.Combine(AppContext.BaseDirectory, "data", "files"));
        server.Start();

        var app = new SuicaApp(new SuicaAppOptions(Path.Combine(AppContext.BaseDirectory, "Assets"), Directory.CreateTempSubdirectory("suica-data").FullName));
        ((WebAPIClient)app.Resolve<IWebAPI>()).BaseUrl = server.BaseUrl + "api";
        var appState = app.Resolve<IAppStateService>();
        await appState.InitializeChip();
        await app.Resolve<ILoginService>().MobileSuicaLoginAsync("Suica1234");
        await appState.RefleshChip();
        return new TicketJobApp(state, server, app);
    }

    public T Resolve<T>() where T : class => App.Resolve<T>();

    /// <summary>The server's record of the member's card and its tickets.</summary>
    public TicketCard Tickets => State.TicketsOf(State.FindCardByIDm(CardIDm)!.Value.card);

    public MemberCard Card => State.FindCardByIDm(CardIDm)!.Value.card;

    public void Dispose()
    {
        App.Dispose();
        Server.Dispose();
    }
}
