using System.Net;
using System.Text;
using MobileSuicaNGAPI.Client;
using Newtonsoft.Json;
using Realms;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.DAO;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Xunit;

namespace Suica.Tests.SuicaModel;

public class SearchStationInfoDownloaderTests
{
    /// <summary>
    /// 新宿 has a green entry with ticketFlg and 新橋 has none, which is stored as 新宿:True and
    /// 新橋:False.
    /// </summary>
    private const string Bundled =
        """{"stationList":[{"key":"1","realName":"新宿","validFlg":true,"green":[{"key":"2","ticketFlg":true}]},{"key":"2","realName":"新橋","validFlg":true}]}""";

    private static (SearchStationInfoDownloader, IRealmAccessService) Downloader(HttpResponseMessage download)
    {
        var config = new RealmConfiguration(Path.Combine(Path.GetTempPath(), $"stations-{Guid.NewGuid()}.realm"));
        // Every call answers with a realm over the same per-test file, so the downloader and
        // Stored read the same data.
        var realmAccess = Fake<IRealmAccessService>.Create((name, args, type) => Realm.GetInstance(config));
        var webApi = Fake<IWebAPI>.Create((name, args, type) => name == "GetAsync" ? Task.FromResult(download) : null);
        object environment = new AppProperties.EnvironmentInfo();
        // The URL is set through reflection on the same object that get_Environment hands out.
        typeof(AppProperties.EnvironmentInfo).GetProperty("SearchStationMasterURL")!.SetValue(environment, "http://127.0.0.1/EkiKensakuMst.json");
        var appProperties = Fake<IAppProperties>.Create((name, args, type) =>
            name == "get_Environment" ? environment : name == "get_LocalResourceTimeStamp" ? "2024-01-01T00:00:00+09:00" : null);
        string? lastModified = null;
        // A setter call stores args[0] and any other call returns it, so a last-modified value
        // written by the downloader reads back.
        var preferences = Fake<IPreferencesManager>.Create((name, args, type) =>
            name == "set_SearchStationMasterLastModified" ? lastModified = (string?)args[0] : lastModified);
        var streams = Fake<IStreamProvider>.Create((name, args, type) =>
            Task.FromResult<Stream>(new MemoryStream(Encoding.UTF8.GetBytes(Bundled))));
        var jsonDao = Fake<IJsonDao>.Create((name, args, type) =>
        {
            // Deserializes the whole stream to the T of the requested Task<T>, then builds
            // Task.FromResult<T> by reflection so the return type matches.
            var json = new StreamReader((Stream)args[0]!).ReadToEnd();
            var result = JsonConvert.DeserializeObject(json, type.GetGenericArguments()[0]);
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, [result]);
        });
        return (new SearchStationInfoDownloader(realmAccess, webApi, appProperties, preferences, streams, jsonDao), realmAccess);
    }

    private static string[] Stored(IRealmAccessService realmAccess)
    {
        using var realm = realmAccess.GetInstance();
        return realm.All<SearchStationEntity>().AsEnumerable()
            .Select(s => $"{s.RealName}:{s.CanPurchaseGreenTicket}").OrderBy(s => s).ToArray();
    }

    [Fact]
    public async Task ADownloadedListReplacesTheBundledOne()
    {
        // A green entry with only passFlg still gives CanPurchaseGreenTicket True, as the assert
        // below shows.
        var body = """{"stationList":[{"key":"3","realName":"渋谷","validFlg":true,"green":[{"key":"1","passFlg":true}]}]}""";
        var (downloader, realmAccess) = Downloader(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body) });

        Assert.True(await downloader.GetStationListAsync());
        // No bundled station is left after a successful download.
        Assert.Equal(["渋谷:True"], Stored(realmAccess));
    }

    [Fact]
    public async Task AFailedDownloadKeepsTheBundledList()
    {
        var (downloader, realmAccess) = Downloader(new HttpResponseMessage(HttpStatusCode.ServiceUnavailable));

        // A 503 yields false, and the bundled list is what is stored.
        Assert.False(await downloader.GetStationListAsync());
        Assert.Equal(["新宿:True", "新橋:False"], Stored(realmAccess));
    }
}
