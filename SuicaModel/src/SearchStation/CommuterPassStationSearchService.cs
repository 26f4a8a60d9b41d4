using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Realms;
using Suica.Debug.Utility;
using Suica.Model.Interfaces;
using Suica.Model.Utils;

namespace Suica.Model.SearchStation
{
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;

    /// <summary>
    /// Searches the stations of a commuter pass section as the user types: departure, arrival and
    /// via stations of an ordinary pass, and the departure and arrival of a green pass.
    /// </summary>
    public class CommuterPassStationSearchService : ICommuterPassStationSearchService
    {
        /// <summary>
        /// A search runs only after input has paused for this long, so fast typing does not start a
        /// query per keystroke.
        /// </summary>
        private static readonly TimeSpan SearchThrottle = TimeSpan.FromMilliseconds(200);
        private readonly ICommuterPassSearchable _commuterPassSearchable;
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        private readonly IRealmAccessService _realmAccessService;
        private CancellationTokenSource _tokenSource;

        public CommuterPassStationSearchService(ICommuterPassSearchable commuterPassSearchable,
            IJapaneseCharacterConverter japaneseCharacterConverter, IRealmAccessService realmAccessService)
        {
            _commuterPassSearchable = commuterPassSearchable;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _realmAccessService = realmAccessService;
        }

        public ReplaySubject<string> InputtingStationName { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// The key of the station now chosen on the side being searched. It stays offered although
        /// it is on the route, since choosing again replaces it.
        /// </summary>
        public string CurrentStationKey { get; set; }

        public IObservable<IEnumerable<ISearchStationEntity>> SearchPassDepartureResultObservable()
            => SearchResultObservable(false, (station, departure) => true);

        public IObservable<IEnumerable<ISearchStationEntity>> SearchPassArrivalResultObservable()
            => SearchResultObservable(false, (station, departure) => true);

        public IObservable<IEnumerable<ISearchStationEntity>> SearchPassViaResultObservable()
            => SearchResultObservable(true, (station, departure) => true);

        /// <summary>
        /// Only stations with a pass-flagged green entry can start a green pass.
        /// </summary>
        public IObservable<IEnumerable<ISearchStationEntity>> SearchGreenPassDepartureResultObservable()
            => SearchResultObservable(false, (station, departure) => station.Green.Any(g => g.PassFlg));

        /// <summary>
        /// With a departure chosen, only stations its green list pass-flags; without one, any
        /// station with a pass-flagged green entry.
        /// </summary>
        public IObservable<IEnumerable<ISearchStationEntity>> SearchGreenPassArrivalResultObservable()
            => SearchResultObservable(false, (station, departure) => departure == null
                ? station.Green.Any(g => g.PassFlg)
                : departure.GetGreen().Any(g => g.Key == station.Key && g.PassFlg));

        /// <summary>
        /// Pushing an empty string yields an empty result list after the throttle. The chosen
        /// station itself is cleared by the screen.
        /// </summary>
        public void DeleteInputStationName()
        {
            InputtingStationName.OnNext("");
        }

        /// <summary>
        /// Reruns the search with the latest text whenever the text, the departure or the arrival
        /// changes. Publish/RefCount shares one pipeline among all subscribers.
        /// </summary>
        private IObservable<IEnumerable<ISearchStationEntity>> SearchResultObservable(bool isVia,
            Func<SearchStationEntity, ISearchStationEntity, bool> condition)
        {
            return InputtingStationName
                .Throttle(SearchThrottle)
                .Select(x =>
                {
                    // Cancels the search still running so it returns early with partial results.
                    _tokenSource?.Cancel();
                    return string.IsNullOrEmpty(x) ? null : x;
                })
                .ObserveOn(ThreadPoolScheduler.Instance)
                .CombineLatest(
                    _commuterPassSearchable.SearchingDepartureStationEntity.StartWith((ISearchStationEntity)null),
                    _commuterPassSearchable.SearchingArivalStationEntity.StartWith((ISearchStationEntity)null),
                    (search, departure, arrival) =>
                    {
                        _tokenSource = new CancellationTokenSource();
                        var onRoute = new[] { departure, arrival }
                            .Concat(_commuterPassSearchable.SearchingViaStationEntities.ToList())
                            .Where(s => s?.Key != null && (isVia || s.Key != CurrentStationKey))
                            .Select(s => s.Key)
                            .ToHashSet();
                        return Search(search, station => !onRoute.Contains(station.Key) && condition(station, departure), _tokenSource.Token);
                    })
                .Publish()
                .RefCount();
        }

        /// <summary>
        /// Empty or null input gives an empty list. Prefix matches come first, then other substring
        /// matches, both in the stations' own order. Rows are copied into standalone entities
        /// because the realm is disposed before the caller reads the list.
        /// </summary>
        private IEnumerable<ISearchStationEntity> Search(string input, Func<SearchStationEntity, bool> condition, CancellationToken token)
        {
            var prefixHits = new List<ISearchStationEntity>();
            var otherHits = new List<ISearchStationEntity>();

            if (string.IsNullOrEmpty(input))
            {
                return prefixHits;
            }

            // Stays null for non-kana input, so matching then uses the real name and aliases.
            string kanaInput = null;
            if (_japaneseCharacterConverter.IsHiraganaOrKatakana(input))
            {
                kanaInput = _japaneseCharacterConverter.ToFullWidth(input);
            }

            using (Realm realm = _realmAccessService.GetInstance())
            {
                var stations = realm.All<SearchStationEntity>()
                    .Where(s => s.ValidFlg)
                    .WhereValidDate()
                    .AsEnumerable()
                    .OrderBy(s => (ISearchStationEntity)s);

                foreach (var station in stations)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    if (!station.Contains(input, kanaInput) || !condition(station))
                    {
                        continue;
                    }

                    (station.StartsWith(input, kanaInput) ? prefixHits : otherHits)
                        .Add(new SearchStationEntityStandAlone(station));
                }
            }

            prefixHits.AddRange(otherHits);
            Logger.Debug("定期券駅検索結果: " + prefixHits.Count);
            return prefixHits;
        }
    }
}
