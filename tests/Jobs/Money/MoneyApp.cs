using ApiServer;
using MFCCommonLibrary.Interfaces;
using System.Reactive.Linq;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.Client;
using Newtonsoft.Json.Linq;
using Suica.App;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;

namespace Suica.Tests.Jobs.Money;

/// <summary>
/// The stand-in server on a free port and the app built through its start class against it, with
/// the member logged in and the member's card as the current card (what the main screen sets up).
/// </summary>
internal sealed class MoneyApp : IDisposable
{
    public const string IDm = "0123456789ABCDEF";
    public const string Cid = "JE000000000000010123456789ABCDEF";

    private readonly ApiServerHost _server;

    public ServerState State { get; }
    public SuicaApp App { get; }
    public IWebAPI Api { get; }
    public MemberCard Card => State.FindCardByIDm(IDm)!.Value.card;

    private MoneyApp(ServerState state, ApiServerHost server, SuicaApp app)
    {
        State = state;
        _server = server;
        App = app;
        Api = app.Resolve<IWebAPI>();
    }

    /// <param name="chipHistory">History blocks the phone's chip holds for the card (newest first).</param>
    public static async Task<MoneyApp> StartAsync(params string[] chipHistory)
    {
        var state = Suica.Tests.Start.ApiServerLoginTests.SeedState();
        var server = Suica.Tests.Start.ApiServerLoginTests.StartServer(state);

        var assets = Directory.CreateTempSubdirectory("suica-assets").FullName;
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets")))
        {
            File.Copy(file, Path.Combine(assets, Path.GetFileName(file)));
        }
        var walletPath = Path.Combine(assets, "Wallet.json");
        var wallet = JArray.Parse(File.ReadAllText(walletPath));
        wallet.OfType<JObject>().First(c => (string?)c["idm"] == IDm)["historyData"] = new JArray(chipHistory);
        File.WriteAllText(walletPath, wallet.ToString());

        var app = new SuicaApp(new SuicaAppOptions(assets, Directory.CreateTempSubdirectory("suica-data").FullName));
        var moneyApp = new MoneyApp(state, server, app);
        moneyApp.Api.BaseUrl = server.BaseUrl + "api";
        var login = new LoginRequest();
        login.AddCard(IDm);
        login.SetSuicaPassword("Suica1234", false);
        await moneyApp.Api.LoginAsync(login);

        // What the splash screen does before the main screen: preferences and the chip.
        await app.Resolve<IPreferencesManager>().LoadPreferences();
        var appState = app.Resolve<IAppStateService>();
        await appState.InitializeChip();
        appState.CurrentSuicaCardIdmSubject.OnNext(IDm);
        appState.CurrentSuicaCardCidSubject.OnNext(Cid);
        return moneyApp;
    }

    /// <summary>The balance the phone's chip holds for the card.</summary>
    public async Task<int> ChipBalance() =>
        (int)(await App.Resolve<IFelicaProvider>().GetCardProperties(new List<string> { Cid })).Single().TransitBalance;

    /// <summary>Gives the card a registered payment card, as a finished J03 leaves it.</summary>
    public void RegisterCreditCard(string number = "4111110000001111", string type = "VISA")
    {
        State.Account.CreditCards.RemoveAll(c => c.IDm == IDm);
        State.Account.CreditCards.Add(new RegisteredCreditCard { IDm = IDm, BrandType = "01", CardType = type, TokenVersion = "1", CardNumber = number, CardPeriod = "209912" });
        Card.CreditCardRegistered = true;
    }

    public void Dispose()
    {
        App.Dispose();
        _server.Dispose();
    }
}
