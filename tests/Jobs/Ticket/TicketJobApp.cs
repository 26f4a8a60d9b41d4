using ApiServer;
using MobileSuicaNGAPI.Client;
using Suica.App;
using Suica.Model.ApplicationStates;
using Suica.Model.Login;
using Suica.Start;
using Suica.Tests.Start;
using Xunit;

namespace Suica.Tests.Jobs.Ticket;

/// <summary>
/// The stand-in server on a free port and the app built through SuicaApp against it, logged in as
/// the seeded member with the wallet's card current and its NAIQCI01 data read.
/// </summary>
internal sealed class TicketJobApp : IDisposable
{
    /// <summary>
    /// Building the app sets the process-wide log configuration, which other test classes assert
    /// on; these tests run apart from them.
    /// </summary>
    public const string Collection = "Ticket jobs";

    public const string CardIDm = "0123456789ABCDEF";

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
        var state = Suica.Tests.Start.ApiServerLoginTests.SeedState();
        var server = Suica.Tests.Start.ApiServerLoginTests.StartServer(state);

        var app = new SuicaApp(new SuicaAppOptions(Path.Combine(AppContext.BaseDirectory, "Assets"), Directory.CreateTempSubdirectory("suica-data").FullName));
        ((WebAPIClient)app.Resolve<IWebAPI>()).BaseUrl = server.BaseUrl + "api";
        var appState = app.Resolve<IAppStateService>();
        await appState.InitializeChip();
        await app.Resolve<ILoginService>().MobileSuicaLoginAsync("Suica1234");
        await appState.RefleshChip();
        return new TicketJobApp(state, server, app);
    }

    /// <summary>The console's runner over the app, for a job run on its screens.</summary>
    public ScreenRunner Runner { get; private init; } = null!;

    /// <summary>The app on the console's runner, logged in from the splash with the lines a user types, on the card tab.</summary>
    public static async Task<TicketJobApp> LoginOnScreensAsync(Action<ServerState> arrange)
    {
        var state = ApiServerLoginTests.SeedState();
        arrange(state);
        var server = ApiServerLoginTests.StartServer(state);
        var app = new SuicaApp(new SuicaAppOptions(StartChainTests.AssetsFor(server.BaseUrl), Directory.CreateTempSubdirectory("suica-data").FullName));
        var job = new TicketJobApp(state, server, app) { Runner = new ScreenRunner(app.Resolve, new[] { typeof(SuicaApp).Assembly }, new StringWriter()) { Timeout = TimeSpan.FromSeconds(30) } };
        job.Runner.Show(app.Start());
        await job.Type("run LaunchView", "run FinishOnboarding", "run LaunchView", "set MobileSuicaPassword Suica1234", "run MobileSuicaLogin_Click", "answer OnbordingInteraction", "open SuicaMainViewModel");
        return job;
    }

    public async Task Type(params string[] lines)
    {
        foreach (var line in lines) await Runner.ExecuteAsync(line);
    }

    public T Resolve<T>() where T : class => App.Resolve<T>();

    /// <summary>The server's record of the member's card and its tickets.</summary>
    public TicketCard Tickets => State.TicketsOf(State.FindCardByIDm(CardIDm)!.Value.card);

    public MemberCard Card => State.FindCardByIDm(CardIDm)!.Value.card;

    /// <summary>Gives the card a green ticket bought today, as the server records it.</summary>
    public HeldGreenTicket HoldGreenTicket(string departure, string arrival, int fare) =>
        Tickets.GreenTicket = new HeldGreenTicket { DepartureStation = departure, ArrivalStation = arrival, PurchaseDate = DateTime.Now, Fare = fare, FareType = "weekday" };

    /// <summary>Gives the card today's ticket of an event, paid as settlementMode says.</summary>
    public void HoldEventTicket(int eventCode, int amount, string settlementMode) =>
        Tickets.EventTicket = new HeldEventTicket { EventCode = eventCode, StartDate = DateTime.Today, OriginalDate = DateTime.Now.ToString("yyyyMMddHHmmss"), Amount = amount, SettlementMode = settlementMode };

    public void Dispose()
    {
        App.Dispose();
        Server.Dispose();
    }
}

[CollectionDefinition(TicketJobApp.Collection, DisableParallelization = true)]
public class TicketJobCollection
{
}
