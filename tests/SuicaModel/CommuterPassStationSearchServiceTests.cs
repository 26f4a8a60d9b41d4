using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Realms;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Entities.RealmObjects;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Utils;
using Xunit;

namespace Suica.Tests.SuicaModel;

public class CommuterPassStationSearchServiceTests
{
    /// <summary>
    /// Each test passes its own realm file named by a GUID, so no stations carry over between
    /// tests.
    /// </summary>
    private sealed class RealmAccess(string path) : IRealmAccessService
    {
        public RealmConfiguration RealmConfiguration { get; } = new(path);
        public Realm GetInstance() => Realm.GetInstance(RealmConfiguration);
    }

    /// <summary>
    /// Leaves input unconverted, so the search matches the raw "新".
    /// </summary>
    private sealed class NoKana : IJapaneseCharacterConverter
    {
        public void Normalize(ref SearchStationInfo searchStationInfo) { }
        public string ToFullWidth(string s) => s;
        public string FullWidthKanaToHalfWidthKana(string fullKana) => fullKana;
        public bool IsHiraganaOrKatakana(string str) => false;
    }

    private sealed class Searchable : ICommuterPassSearchable
    {
        /// <summary>
        /// Replay of one keeps the latest value for a subscriber that arrives after it was pushed.
        /// </summary>
        public ReplaySubject<SearchStationSide> SearchStationSide { get; } = new(1);
        public ReplaySubject<PassType?> CommuterPassType { get; } = new(1);
        public ReplaySubject<ISearchStationEntity> SearchingDepartureStationEntity { get; } = new(1);
        public ReplaySubject<ISearchStationEntity> SearchingArivalStationEntity { get; } = new(1);
        public ObservableCollection<ISearchStationEntity> SearchingViaStationEntities { get; } = new();
    }

    /// <summary>
    /// Validity runs from a day before now to a day after, so the station is valid whenever the
    /// test runs; each green key adds a Green entry that points at another station's key.
    /// </summary>
    private static SearchStationEntity Station(string key, string name, string kana, params string[] greenPassKeys)
    {
        var station = new SearchStationEntity
        {
            Key = key, RealName = name, DisplayName = name, KanaName = kana, KaisyaCD = "1", ValidFlg = true,
            StartDate = DateTimeOffset.Now.AddDays(-1), EndDate = DateTimeOffset.Now.AddDays(1),
        };
        foreach (var greenKey in greenPassKeys)
        {
            station.Green.Add(new Green(greenKey, false, true));
        }
        return station;
    }

    private static async Task<(CommuterPassStationSearchService, Searchable, Realm)> ServiceOverStations()
    {
        var access = new RealmAccess(Path.Combine(Path.GetTempPath(), $"stations-{Guid.NewGuid()}.realm"));
        var realm = access.GetInstance();
        // Keys 1 and 2 list each other as green sections; keys 3 and 4 have none, and 渋谷 never
        // contains 新.
        var shinjuku = Station("1", "新宿", "しんじゅく", "2");
        await realm.WriteAsync(() =>
        {
            // 東新宿 goes in first, so the expected order comes from the search and not from the
            // order of storage.
            realm.Add(Station("3", "東新宿", "ひがししんじゅく"));
            realm.Add(Station("2", "新橋", "しんばし", "1"));
            realm.Add(shinjuku);
            realm.Add(Station("4", "渋谷", "しぶや"));
        });
        var searchable = new Searchable();
        return (new CommuterPassStationSearchService(searchable, new NoKana(), access), searchable, realm);
    }

    private static async Task<string[]> Results(IObservable<IEnumerable<ISearchStationEntity>> search)
        => (await search.FirstAsync().Timeout(TimeSpan.FromSeconds(5))).Select(s => s.RealName!).ToArray();

    [Fact]
    public async Task PrefixMatchesComeFirstAndStationsOnTheRouteAreNotOffered()
    {
        var (service, searchable, realm) = await ServiceOverStations();
        service.InputtingStationName.OnNext("新");
        // 新宿 and 新橋 start with 新 and so come before 東新宿, which only contains it.
        Assert.Equal(["新宿", "新橋", "東新宿"], await Results(service.SearchPassDepartureResultObservable()));

        // With key 1 chosen as departure it is no longer offered as an arrival.
        searchable.SearchingDepartureStationEntity.OnNext(realm.All<SearchStationEntity>().First(s => s.Key == "1"));
        Assert.Equal(["新橋", "東新宿"], await Results(service.SearchPassArrivalResultObservable()));
    }

    [Fact]
    public async Task GreenPassArrivalIsLimitedToTheDeparturesGreenSections()
    {
        var (service, searchable, realm) = await ServiceOverStations();
        service.InputtingStationName.OnNext("新");
        // Only stations with green sections are offered as green pass departures.
        Assert.Equal(["新宿", "新橋"], await Results(service.SearchGreenPassDepartureResultObservable()));

        searchable.SearchingDepartureStationEntity.OnNext(
            new SearchStationEntityStandAlone(realm.All<SearchStationEntity>().First(s => s.Key == "1")));
        // Arrival is narrowed to key 1's green section, key 2.
        Assert.Equal(["新橋"], await Results(service.SearchGreenPassArrivalResultObservable()));
    }
}
