using System.Reactive.Linq;
using ApiServer;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Exceptions;
using Suica.App;
using Suica.Model.ApplicationStates;
using Suica.Model.Recovery;
using Suica.Start;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Recovery;

/// <summary>
/// The Recovery job (J37): card processes the chip did not finish, run against the stand-in server
/// through the app built by SuicaApp, on the screens or through the session's recovery service.
/// </summary>
[Collection(Suica.Tests.Start.AppScreensCollection.Name)]
public sealed class RecoveryJobTests : IDisposable
{
    private const string IDm = "0123456789ABCDEF";
    private const string Cid = "JE000000000000010123456789ABCDEF";

    private readonly ServerState _state;
    private readonly ApiServerHost _server;
    private readonly string _assets;
    /// <summary>
    /// A data directory per test, so the Wallet.json written by StartApp is read only by this
    /// test's app.
    /// </summary>
    private readonly string _data = Directory.CreateTempSubdirectory("suica-data").FullName;
    /// <summary>
    /// Null until StartApp runs; Dispose allows for a test that never built the app.
    /// </summary>
    private SuicaApp? _app;

    public RecoveryJobTests()
    {
        _state = Suica.Tests.Start.ApiServerLoginTests.SeedState();
        _server = Suica.Tests.Start.ApiServerLoginTests.StartServer(_state);

        // The shipped assets, with the web API pointed at this server.
        _assets = Directory.CreateTempSubdirectory("suica-assets").FullName;
        // Copied so that Property.json can be edited without changing the shared build output.
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets")))
        {
            File.Copy(file, Path.Combine(_assets, Path.GetFileName(file)));
        }
        var property = Path.Combine(_assets, "Property.json");
        // The shipped address is replaced with this test's server, so the screens reach the right
        // port.
        File.WriteAllText(property, File.ReadAllText(property).Replace("http://127.0.0.1:50180/", _server.BaseUrl));
    }

    public void Dispose()
    {
        _app?.Dispose();
        _server.Dispose();
    }

    private MemberCard ServerCard => _state.Data.Members[0].Cards.Single(c => c.IDm == IDm);

    /// <summary>
    /// Adds a process that the server reports for the seed card. The returned object is the
    /// server's own, so a test can see its CompleteDate being set.
    /// </summary>
    private CardProcess Open(string kind, int amount = 0, int? suicaPocketID = null)
    {
        var process = new CardProcess { IDm = IDm, Kind = kind, Amount = amount, SuicaPocketID = suicaPocketID };
        _state.Recovery.Processes.Add(process);
        return process;
    }

    /// <summary>Builds the app over a chip whose card holds these values (inside the gates, stopped by the negative list).</summary>
    private SuicaApp StartApp(bool inStation = false, bool nega = false)
    {
        // Each Replace needs the exact shipped text; if the wallet's wording differs, the flag
        // silently stays false.
        var wallet = File.ReadAllText(Path.Combine(_assets, "Wallet.json"))
            .Replace("\"punchingStateLocal\": false", $"\"punchingStateLocal\": {(inStation ? "true" : "false")}")
            .Replace("\"negaState\": false", $"\"negaState\": {(nega ? "true" : "false")}");
        File.WriteAllText(Path.Combine(_data, "Wallet.json"), wallet);
        // Kept in _app so that Dispose releases it.
        return _app = new SuicaApp(new SuicaAppOptions(_assets, _data));
    }

    /// <summary>Logs the seed member in through the session's web API and reads the chip and the member's cards.</summary>
    private async Task<IRecoveryService> LoginAsync()
    {
        var webApi = _app!.Resolve<IWebAPI>();
        webApi.BaseUrl = _server.BaseUrl + "api";
        var login = new global::MobileSuicaNGAPI.API.NAKALG.LoginRequest();
        login.AddCard(IDm);
        login.SetSuicaPassword("Suica1234", false);
        await webApi.LoginAsync(login);
        await _app.Resolve<IAppStateService>().GetSuicaCardInfoAsync(true);
        // Got after the card list is read, so the service sees the card's unfinished state and
        // banners.
        return _app.Resolve<Suica.Model.UseCaseSessionProviders.ITopMenuSessionProvider>().GetRecoveryService(true);
    }

    [Fact]
    public async Task J37_AnInterruptedPocketReceipt_IsFinishedFromTheBanner_AndItsResultScreenShowsTheValue()
    {
        var process = Open(CardProcess.Unfinished, suicaPocketID: 301);
        // The seed card's balance refund offer answered, so the unfinished process is its only banner.
        _state.Pocket.Repayments.ForEach(r => r.RepaymentType = "none");
        var app = StartApp();
        // The 15-second limit covers the whole screen login run below.
        var runner = new ScreenRunner(app.Resolve, new[] { typeof(SuicaApp).Assembly }, new StringWriter()) { Timeout = TimeSpan.FromSeconds(15) };
        runner.Show(app.Start());
        foreach (var line in new[] { "run LaunchView", "run FinishOnboarding", "run LaunchView", "set MobileSuicaPassword Suica1234", "run MobileSuicaLogin_Click", "answer OnbordingInteraction", "open SuicaMainViewModel" })
        {
            await runner.ExecuteAsync(line);
        }
        var main = Assert.IsType<SuicaMainViewModel>(runner.Current);
        Assert.Equal(GetSuicaCardInfoResponse.eUnfinishedState.unfinished, Assert.Single(main.CardList).UnfinishedState);

        // The card's one banner: the main screen continues the process at once.
        await runner.ExecuteAsync("run Cmd_BannerAdapter_ItemSelected");

        var result = Assert.IsType<SuicaPocketChargeCompleteWhenRecoveredSuicaPocketViewModel>(runner.Current);
        // 500 from pocket value 301 on top of 1000 gives 1500.
        Assert.Equal((500, 1500), (result.ChargePrice, result.TransitBalanceAfterReceived));
        Assert.NotNull(process.CompleteDate);
        Assert.NotNull(_state.Pocket.SuicaPockets.Single(p => p.SuicaPocketID == 301).CompleteDate);
        Assert.Equal(1500, ServerCard.Balance);
        Assert.Equal("normal", _state.UnfinishedStateOf(ServerCard));
    }

    [Fact]
    public async Task AWaitingCharge_IsAddedToTheCard_ALockIsReleased_AndTheirBannersGo()
    {
        var charge = Open(CardProcess.SfDownload, amount: 2000);
        var renew = Open(CardProcess.UseDateRenew);
        StartApp();
        var recovery = await LoginAsync();
        var chip = _app!.Resolve<IFelicaProvider>();
        var card = Assert.Single(_app.Resolve<IAppStateService>().CardList);
        Assert.Equal(GetSuicaCardInfoResponse.eUnfinishedState.sfDownload, card.UnfinishedState);
        // The waiting charge shows as the card's unfinished state, and the lock shows only as a
        // banner.
        Assert.Contains(card.BannerList, b => b.NoticeContents == GetSuicaCardInfoResponse.eNoticeContents.useDateRenew);

        // Each step requests, lets the chip apply the linkage data, then checks the result under
        // the returned business ID.
        var download = Assert.Single((await recovery.RequestNextDaySFChargeAsync(IDm, Cid)).CardList);
        await chip.CardAccess(Cid, download.LinkageData);
        Assert.Equal(ApiHandlers.Succeeded, (await recovery.CheckSSSResultProcessAsync(IDm, Cid, download.BusinessID)).Header.ResultCode);
        var unlock = Assert.Single((await recovery.RequestUseDateRenewAsync(IDm, Cid)).CardList);
        await chip.CardAccess(Cid, unlock.LinkageData);
        Assert.Equal(ApiHandlers.Succeeded, (await recovery.CheckSSSResultProcessAsync(IDm, Cid, unlock.BusinessID)).Header.ResultCode);

        // 1000 + 2000.
        Assert.Equal(3000, ServerCard.Balance);
        Assert.NotNull(charge.CompleteDate);
        Assert.NotNull(renew.CompleteDate);
        await _app.Resolve<IAppStateService>().GetSuicaCardInfoAsync(true);
        card = Assert.Single(_app.Resolve<IAppStateService>().CardList);
        Assert.Equal(GetSuicaCardInfoResponse.eUnfinishedState.normal, card.UnfinishedState);
        Assert.DoesNotContain(card.BannerList, b => b.NoticeContents is GetSuicaCardInfoResponse.eNoticeContents.sfDownload or GetSuicaCardInfoResponse.eNoticeContents.useDateRenew);
        // Nothing is left to continue.
        Assert.Equal(ApiHandlers.ServiceError, (await recovery.RequestNextDaySFChargeAsync(IDm, Cid)).Header.ResultCode);
    }

    [Fact]
    public async Task TheServerRefuses_ACardInsideTheGates_AndAChargeAboveTheCardLimit()
    {
        Open(CardProcess.Unfinished, amount: 500);
        Open(CardProcess.SfDownload, amount: 19_500);
        StartApp(inStation: true);
        var recovery = await LoginAsync();

        var inside = await Assert.ThrowsAsync<WebApiWarningException>(() => recovery.RequestRecoveryProcessAsync(IDm, Cid));
        // The refusal names the card being inside the gates (改札内).
        Assert.Contains("改札内", inside.ResultMessage);
        // 19,500 on top of 1000 is above the card limit.
        await Assert.ThrowsAsync<WebApiWarningException>(() => recovery.RequestNextDaySFChargeAsync(IDm, Cid));
        // Neither refused request changed the balance.
        Assert.Equal(1000, ServerCard.Balance);
    }

    [Fact]
    public async Task RegisterNega_RecordsTheChipsNegativeListState_AndACardNoLongerStoppedIsAvailableAgain()
    {
        StartApp(nega: true);
        // Resolved straight from the app without a login; only the base URL is set.
        var recovery = _app!.Resolve<IRecoveryService>();
        _app.Resolve<IWebAPI>().BaseUrl = _server.BaseUrl + "api";

        Assert.True(await recovery.RegisterNegaObservable(IDm, Cid));
        Assert.Equal("nega", ServerCard.CardCondition);
        Assert.Equal(IDm, Assert.Single(_state.Recovery.NegaCards));

        var report = new global::MobileSuicaNGAPI.API.NACMSB.RegistNegaRequest();
        // false reports that the card is no longer stopped.
        report.AddCard(IDm, Cid, false);
        await _app.Resolve<IWebAPI>().RegistNegaAsync(report);
        Assert.Equal("available", ServerCard.CardCondition);
        Assert.Empty(_state.Recovery.NegaCards);
    }
}
