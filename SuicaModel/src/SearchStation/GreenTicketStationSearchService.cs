/*
 * Turns typed station-name input into lists of stations where a green ticket can be bought, for
 * either the departure or the arrival side. Text pushed into InputtingStationName is throttled,
 * then combined with the chosen departure, the chosen arrival and the active side. Those three are
 * held in subjects owned by the IGreenStationSearchable, and each combination runs a Realm query
 * on the thread pool. A newer input cancels the search still running, which then returns the
 * partial list it has gathered. DeleteInputStationName resets those shared subjects and the input,
 * so the pipeline emits an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MFCCommonLibrary;
using Realms;
using Newtonsoft.Json.Linq;
using Suica.Debug.Utility;
using Suica.Model.Interfaces;
using Suica.Model.Utils;

namespace Suica.Model.SearchStation
{
    using System.Reactive;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;

    public class GreenTicketStationSearchService : IGreenTicketStationSearchService
    {
        /// <summary>
        /// Input must stay unchanged for 200 ms before a search starts, so fast typing triggers one
        /// query rather than one per character.
        /// </summary>
        private static readonly TimeSpan SearchThrottle = TimeSpan.FromMilliseconds(200);
        private readonly IRealmAccessService _realmAccessService;
        /// <summary>
        /// Replaced for every search and cancelled when newer input arrives; both the Select step
        /// and the CombineLatest step of the pipeline use it.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        private readonly IGreenStationSearchable _greenStationSearchable;
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        /// <summary>
        /// Replays only the most recent input, so a late subscriber to the search observable still
        /// sees the last typed text.
        /// </summary>
        public ReplaySubject<string> InputtingStationName { get; } = new ReplaySubject<string>(1);

        public GreenTicketStationSearchService(IGreenStationSearchable greenStationSearchable,
            IJapaneseCharacterConverter japaneseCharacterConverter, IRealmAccessService realmAccessService)
        {
            _greenStationSearchable = greenStationSearchable;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _realmAccessService = realmAccessService;
        }

        public ReplaySubject<SearchStationSide> SearchStationSide => _greenStationSearchable.SearchStationSide;

        private BehaviorSubject<ISearchStationEntity> DecidedDeparture => _greenStationSearchable.SearchingDepartureStationEntity;

        private BehaviorSubject<ISearchStationEntity> DecidedArrival => _greenStationSearchable.SearchingArrivalStationEntity;

        /// <summary>
        /// Results come in two groups, each in KanaName order: first stations whose name starts
        /// with the input, then stations that only contain it. Only stations with at least one
        /// Green entry whose TicketFlg is set are kept. Example: a station whose name begins with
        /// the input lands in the first group, while one with the input in the middle of its name
        /// goes to the second.
        /// </summary>
        private IEnumerable<ISearchStationEntity> SearchGreenDeparture(string input, CancellationToken token)
        {
            List<ISearchStationEntity> displayGreenItems = new List<ISearchStationEntity>();
            List<ISearchStationEntity> hitGreenItems = new List<ISearchStationEntity>();

            // Null or empty input yields an empty list without opening Realm; the observable sends
            // null after a clear.
            if (string.IsNullOrEmpty(input))
            {
                return new List<ISearchStationEntity>();
            }

            // Kana input is widened to full width and matched against KanaName only. Any other
            // input leaves this null and is matched against RealName and Alias instead.
            string kanaInput = null;
            if (_japaneseCharacterConverter.IsHiraganaOrKatakana(input))
            {
                kanaInput = _japaneseCharacterConverter.ToFullWidth(input);
            }

            using (Realm realm = GetInstance())
            {
                // Rows with KaisyaCD "T" or a false ValidFlg are dropped, and WhereValidDate
                // filters further before sorting.
                var sortedSearchStationList =
                    realm.All<SearchStationEntity>().Where(s => s.KaisyaCD != "T" && s.ValidFlg == true)
                        .WhereValidDate()
                        .OrderBy(sse=>sse.KanaName);
                
                foreach (var entity in sortedSearchStationList)
                {
                    if (entity.Contains(input, kanaInput))
                    {
                        // Cancellation is checked only on matching rows. On cancel, the prefix
                        // hits gathered so far are returned followed by the other hits, keeping
                        // the same order as a full run.
                        if (token.IsCancellationRequested)
                        {
                            displayGreenItems.AddRange(hitGreenItems);
                            return displayGreenItems;
                        }

                        if (entity.StartsWith(input, kanaInput) && entity.Green.Any(g => g.TicketFlg))
                        {
                            // Each hit is wrapped in SearchStationEntityStandAlone inside the
                            // using block, before the Realm instance is disposed.
                            displayGreenItems.Add(new SearchStationEntityStandAlone(entity));
                        }
                        else if (entity.Green.Any(g => g.TicketFlg))
                        {
                            hitGreenItems.Add(new SearchStationEntityStandAlone(entity));
                        }
                    }
                }

                displayGreenItems.AddRange(hitGreenItems);

                Logger.Debug("乗車駅検索結果");
                displayGreenItems.ForEach(item =>
                    Logger.Debug(item.DisplayName + ", "));
                
                return displayGreenItems;
            }
        }

        /// <summary>
        /// Returns the first station whose ResultName equals the given name exactly, or null when
        /// none does.
        /// </summary>
        public SearchStationEntityStandAlone GetEntityByStationName(string stationName)
        {
            using (Realm realm = GetInstance())
            {
                SearchStationEntity selectedStation =
                    realm.All<SearchStationEntity>().FirstOrDefault(Entities => Entities.ResultName.Equals(stationName));
                return selectedStation != null ? new SearchStationEntityStandAlone(selectedStation) : null;
            }
        }

        /// <summary>
        /// With no departure chosen, any station flagged CanPurchaseGreenTicket whose name contains
        /// the input qualifies, in query order and with no prefix group. With a departure, a
        /// station qualifies only if the departure's GetGreen list has an entry with that station's
        /// Key and TicketFlg set. In that case the prefix-first, two-group ordering of
        /// SearchGreenDeparture applies.
        /// </summary>
        private IEnumerable<ISearchStationEntity> SearchGreenArrival(string input, ISearchStationEntity departure,
            CancellationToken token)
        {
            List<ISearchStationEntity> displayGreenItems = new List<ISearchStationEntity>();
            List<ISearchStationEntity> hitGreenItems = new List<ISearchStationEntity>();

            if (string.IsNullOrEmpty(input))
            {
                return new List<ISearchStationEntity>();
            }

            string kanaInput = null;
            if (_japaneseCharacterConverter.IsHiraganaOrKatakana(input))
            {
                kanaInput = _japaneseCharacterConverter.ToFullWidth(input);
            }

            if (departure == null)
            {
                using (Realm realm = GetInstance())
                {
                    foreach (var entity in realm.All<SearchStationEntity>().Where(sse=>sse.CanPurchaseGreenTicket).WhereValidDate())
                    {
                        // In this branch cancellation is checked on every row, and the hits found
                        // so far are returned.
                        if (token.IsCancellationRequested)
                        {
                            return hitGreenItems;
                        }

                        if (entity.Green.Any(g => g.TicketFlg) && entity.Contains(input, kanaInput))
                        {
                            hitGreenItems.Add(new SearchStationEntityStandAlone(entity));
                        }
                    }

                    return hitGreenItems;
                }
            }
            else
            {
                using (Realm realm = GetInstance())
                {   
                    var sortedSearchStationList =
                        realm.All<SearchStationEntity>().Where(s => s.KaisyaCD != "T" && s.ValidFlg == true)
                            .WhereValidDate().OrderBy(sse=>sse.KanaName);


                    foreach (var sse in sortedSearchStationList)
                    {
                        if (sse.Contains(input, kanaInput))
                        {
                            if (token.IsCancellationRequested)
                            {
                                displayGreenItems.AddRange(hitGreenItems);
                                return displayGreenItems;
                            }

                            // Example: if departure A's green entries hold key K with TicketFlg
                            // true, a matching station with Key K is kept. A station whose key is
                            // in A's list only with TicketFlg false, or is absent from it, is
                            // skipped.
                            if (departure.GetGreen().Any(g => g.Key == sse.Key && g.TicketFlg) &&
                                sse.StartsWith(input, kanaInput))
                            {
                                displayGreenItems.Add(new SearchStationEntityStandAlone(sse));
                            }
                            else if (departure.GetGreen().Any(g => g.Key == sse.Key && g.TicketFlg))
                            {
                                hitGreenItems.Add(new SearchStationEntityStandAlone(sse));
                            }
                        }
                    }

                    displayGreenItems.AddRange(hitGreenItems);

                    Logger.Debug("降車駅検索結果");
                    displayGreenItems.ForEach(item =>
                        Logger.Debug(item.DisplayName + ", "));

                    return displayGreenItems;
                }
            }
        }

        /// <summary>
        /// Searches run on the thread pool because of ObserveOn. CombineLatest emits only after the
        /// input, departure, arrival and side subjects have each produced a value, and it re-runs
        /// the search whenever any one of them changes. For example, picking a departure re-filters
        /// the current arrival text. Publish and RefCount share one running pipeline among all
        /// subscribers to the returned observable, but each call to this method builds a separate
        /// pipeline.
        /// </summary>
        public IObservable<IEnumerable<ISearchStationEntity>> SearchGreenResultObservable()
        {
            return InputtingStationName
                .Throttle(SearchThrottle)
                .Select(x =>
                {
                    // Cancels the search still running for older input. Empty text becomes null,
                    // which the search methods turn into an empty list.
                    _tokenSource?.Cancel();
                    return string.IsNullOrEmpty(x) ? null : x;
                })
                .ObserveOn(ThreadPoolScheduler.Instance)
                .CombineLatest(DecidedDeparture, DecidedArrival, SearchStationSide,
                    (search, departure, arrival, stationSide) =>
                    {
                        _tokenSource = new CancellationTokenSource();
                        if (stationSide == Interfaces.SearchStationSide.DepartureStation)
                        {
                            Logger.Debug("乗車駅検索開始");
                            var res = SearchGreenDeparture(search, _tokenSource.Token);
                            Logger.Debug("乗車駅検索終了");
                            return res;
                        }

                        if (stationSide == Interfaces.SearchStationSide.ArrivalStation)
                        {
                            Logger.Debug("降車駅検索開始");
                            var res = SearchGreenArrival(search, departure, _tokenSource.Token);
                            Logger.Debug("降車駅検索終了");
                            return res;
                        }

                        // Any other side, such as None or ViaStation, gives an empty result.
                        return new List<ISearchStationEntity>();
                    })
                .Publish()
                .RefCount();
        }

        /// <summary>
        /// Clearing on the departure side also resets the arrival, since arrival results are
        /// filtered by the departure; clearing on the arrival side leaves the departure untouched.
        /// Pushing an empty string makes the search observable emit an empty list after the
        /// throttle. For None, or any side not listed, nothing changes.
        /// </summary>
        public async Task<Unit> DeleteInputStationName()
        {
            switch (await SearchStationSide.GetValueOrDefault(1500))
            {
                case Interfaces.SearchStationSide.DepartureStation:
                    _greenStationSearchable.SearchingDepartureStationEntity.OnNext(null);
                    _greenStationSearchable.SearchingArrivalStationEntity.OnNext(null);
                    InputtingStationName.OnNext("");
                    break;
                case Interfaces.SearchStationSide.ArrivalStation:
                    _greenStationSearchable.SearchingArrivalStationEntity.OnNext(null);
                    InputtingStationName.OnNext("");
                    break;
                case Interfaces.SearchStationSide.None:
                    break;
            }
            
            return Unit.Default;
        }

        private Realm GetInstance()
        {
            return _realmAccessService.GetInstance();
        }
    }
}
