using System.Reactive.Linq;
using Android.Content;
using MFCBindingLibrary.Interfaces;
using MFCBindingLibrary.Services;
using MFCBindingLibrary.Services.Mock;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Suica.Tests.Com;

/// <summary>
/// FelicaProvider over the JSON wallet mock, with the wallet and property files shipped in
/// Com/Mock copied to a fresh folder for each test.
/// </summary>
public sealed class FelicaProviderTests : IDisposable
{
    /// <summary>
    /// The CID ends with the card's IDm, the same value the card-access payload below sends as
    /// "idm".
    /// </summary>
    private const string Cid = "JE000000000000010123456789ABCDEF";

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder and can edit
    /// its copies without affecting the others.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("wallet").FullName;

    private string WalletPath => Path.Combine(_dir, "Wallet.json");

    private string PropertyPath => Path.Combine(_dir, "MfiProperty.json");

    public FelicaProviderTests()
    {
        var mock = Path.Combine(AppContext.BaseDirectory, "Mock");
        File.Copy(Path.Combine(mock, "Wallet.json"), WalletPath);
        File.Copy(Path.Combine(mock, "MfiProperty.json"), PropertyPath);
    }

    /// <summary>
    /// Deletes recursively, so files a test wrote into the folder go with it.
    /// </summary>
    public void Dispose() => Directory.Delete(_dir, true);

    private FelicaProvider CreateProvider()
    {
        var paths = new Paths(PropertyPath, WalletPath);
        return new FelicaProvider(new WalletJsonMFIUtil(paths, null!), new Delegate(), null!);
    }

    /// <summary>
    /// Callers edit before creating the provider, so the mock reads the edited value. A property
    /// file without a "Felica" object ends in a NullReferenceException here.
    /// </summary>
    private void EditFelicaProperty(string key, JToken value)
    {
        var json = JObject.Parse(File.ReadAllText(PropertyPath));
        json["Felica"]![key] = value;
        File.WriteAllText(PropertyPath, json.ToString());
    }

    [Fact]
    public async Task ReadsTheBalanceFromTheWalletAndAppliesACardAccess()
    {
        var provider = CreateProvider();

        var before = (await provider.GetCardProperties(new List<string> { Cid })).Single();
        Assert.Equal(1000M, before.TransitBalance);

        // The access sets the balance to 1500, and that has to show both in the provider's answer
        // and in the wallet file.
        await provider.CardAccess(Cid, "{\"idm\":\"0123456789ABCDEF\",\"cid\":\"" + Cid + "\",\"balance\":1500}");

        var after = (await provider.GetCardProperties(new List<string> { Cid })).Single();
        Assert.Equal(1500M, after.TransitBalance);
        Assert.Equal(1500M, JArray.Parse(File.ReadAllText(WalletPath)).OfType<JObject>()
            .Single(card => (string?)card["cid"] == Cid)["balance"]!.ToObject<decimal>());
    }

    [Fact]
    public async Task TheStartSequenceRunsEveryCallOverTheMock()
    {
        var provider = CreateProvider();
        var cids = new List<string> { Cid };

        // The version check runs first and again last, so the calls in between must leave it Ok.
        Assert.Equal(eFelicaVersionCheckResult.Ok, (await provider.CheckFelicaVersion("3.5.0")).Result);
        Assert.NotNull(await provider.GetSeInfo());
        Assert.Contains(await provider.GetCardList(true), card => card.CardInfo.Cid == Cid);
        Assert.Equal(1000M, (await provider.GetCardProperties(cids)).Single().TransitBalance);
        Assert.Single(await provider.GetAccessCheckInfo(cids));
        Assert.Single(await provider.GetCardHistories(cids));
        Assert.Equal(eIdentifyServiceResult.Ok, await provider.IdentifyService());
        Assert.Equal(eFelicaVersionCheckResult.Ok, (await provider.CheckFelicaVersion("3.5.0")).Result);
    }

    [Fact]
    public async Task TheCachedCardListHoldsTheSameCardsAsTheChip_ALostCardIncluded()
    {
        var wallet = JArray.Parse(File.ReadAllText(WalletPath));
        wallet.OfType<JObject>().Single(card => (string?)card["cid"] == Cid)["cardStatus"] = "statusLost";
        File.WriteAllText(WalletPath, wallet.ToString());
        var provider = CreateProvider();

        // Both calls pass true. The second must list the same CIDs in the same order as the first,
        // the lost card among them.
        var fromChip = await provider.GetCardList(true);
        var fromCache = await provider.GetCardList(true);

        Assert.Contains(fromChip, card => card.CardInfo.Cid == Cid);
        Assert.Equal(fromChip.Select(card => card.CardInfo.Cid), fromCache.Select(card => card.CardInfo.Cid));
    }

    [Fact]
    public async Task CardAccessToAnUnknownCardEndsInAViewErrorNumberedForCardAccess()
    {
        var provider = CreateProvider();

        // An unknown CID surfaces as a view error wrapping the card-not-found error, and its
        // method number is also in the message.
        var error = await Assert.ThrowsAsync<MfiViewInfoException>(async () => await provider.CardAccess("NO-SUCH-CID", "linkage-data"));

        Assert.Equal(FelicaProvider.METHOD_MFI_CARDACCESS, error.ErrorMethodNum);
        Assert.IsType<MfiCardNotFoundException>(error.InnerException);
        Assert.Contains(FelicaProvider.METHOD_MFI_CARDACCESS, error.Message);
    }

    [Fact]
    public async Task HistoryKeepsOnlyRecordsThatCarryADate()
    {
        var wallet = JArray.Parse(File.ReadAllText(WalletPath));
        // Two records: one with a date and one all zero. Only the first may come back.
        wallet.OfType<JObject>().Single(card => (string?)card["cid"] == Cid)["historyData"] =
            new JArray("16010002328100000000000000000000", "00000000000000000000000000000000");
        File.WriteAllText(WalletPath, wallet.ToString());

        var histories = await CreateProvider().GetCardHistories(new List<string> { Cid });

        Assert.Equal(new[] { "16010002328100000000000000000000" }, histories.Single().HistoryDataList);
    }

    /// <summary>
    /// 1, 2 and 0 each map to their own result, and any other answer, such as 7, maps to Error.
    /// </summary>
    [Theory]
    [InlineData(1, eIdentifyServiceResult.Ok)]
    [InlineData(2, eIdentifyServiceResult.IncorrectServiceId)]
    [InlineData(0, eIdentifyServiceResult.Ng)]
    [InlineData(7, eIdentifyServiceResult.Error)]
    public async Task IdentifyServiceMapsTheChipAnswer(int identifyService, eIdentifyServiceResult expected)
    {
        EditFelicaProperty("IdentifyService", identifyService);

        Assert.Equal(expected, await CreateProvider().IdentifyService());
    }

    /// <summary>
    /// The lowest version is 3.5.0. An equal client passes, a lower one fails, and so does "3.5",
    /// which has only two parts.
    /// </summary>
    [Theory]
    [InlineData("3.5.0", eFelicaVersionCheckResult.Ok)]
    [InlineData("3.4.9", eFelicaVersionCheckResult.VersionCheckError2)]
    [InlineData("3.5", eFelicaVersionCheckResult.VersionCheckError2)]
    public async Task VersionCheckComparesTheClientWithTheLowestVersion(string clientVersion, eFelicaVersionCheckResult expected)
    {
        EditFelicaProperty("MfiClientVersion", clientVersion);

        var result = await CreateProvider().CheckFelicaVersion("3.5.0");

        Assert.Equal(expected, result.Result);
    }

    [Fact]
    public async Task TheMockRefusesToOpenWhileTheClientIsStarted()
    {
        var util = new WalletJsonMFIUtil(new Paths(PropertyPath, WalletPath), null!);
        // Open succeeds only between Activate and SilentStart. Before Activate and after
        // SilentStart it throws, each time with a different error.
        await util.Connect(null!);

        var notActive = await Assert.ThrowsAsync<global::Com.Torvaria.Mfc.FelicaException>(async () => await util.Open());
        Assert.Equal((2, 5), (notActive.ID, notActive.Type));

        await util.Activate();
        await util.SilentStart(0, _ => Observable.Return(0));
        var started = await Assert.ThrowsAsync<MfiClientException>(async () => await util.Open());
        Assert.Equal(153, started.Type);
    }

    /// <summary>
    /// Points the mock at this test's copies, not at the shipped files.
    /// </summary>
    private sealed class Paths(string propertyJsonFilePath, string walletJsonFilePath) : IMFIPropertyFilePathResolver
    {
        public string PropertyJsonFilePath { get; } = propertyJsonFilePath;

        public string WalletJsonFilePath { get; } = walletJsonFilePath;
    }

    /// <summary>
    /// Gives no context, and any activity it starts completes at once with 0.
    /// </summary>
    private sealed class Delegate : IMFIDelegate
    {
        public Context GetContext() => null!;

        public IObservable<int> StartActivity(Intent intent) => Observable.Return(0);
    }
}
