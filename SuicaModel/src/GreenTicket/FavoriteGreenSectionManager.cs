/*
 * Keeps the current card's favorite sections, point-exchange list and present list in step with a
 * web API, and holds the reactive input state for entering a favorite departure and arrival pair.
 * Each API method first reads the current card's IDm and CID from the app state streams, builds a
 * request for that card and awaits the web API. GetGreenTicketInfoAsync is the only method that
 * rewrites the three private collections and LastHistory, and it then fires
 * NotifyDataSetChangedStream. GetGreenTicketConditionObservable and DeleteFavoriteSectionAsync
 * reuse it to refresh after their own call. Consumers see the collections only through read-only
 * wrappers built in the constructor, so changes flow from the private lists to them.
 */
using MobileSuicaNGAPI.API.NAKHGR;
using MobileSuicaNGAPI.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suica.Model.ApplicationStates;
using Suica.Model.SearchStation;
using Suica.Model.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MFCCommonLibrary.Models;
using Suica.Debug.Utility;
using Suica.Model.Interfaces;

namespace Suica.Model.GreenTicket
{
    public class FavoriteGreenSectionManager : IFavoriteGreenSectionManager, IGreenStationSearchable
    {
        /// <summary>
        /// A replay buffer of 1 gives a late subscriber the latest value. IsGreenSectionInputValid
        /// needs both this subject and the arrival subject to have emitted, and Initialize ensures
        /// that by pushing null into each.
        /// </summary>
        public ReplaySubject<string> RegisterFavoriteDeparture { get; } = new ReplaySubject<string>(1);
        public ReplaySubject<string> RegisterFavoriteArrival { get; } = new ReplaySubject<string>(1);
        public ReplaySubject<SearchStationSide> SearchStationSide { get; } = new ReplaySubject<SearchStationSide>(1);
        private ObservableCollection<Section> _favoriteSectionLists
            = new ObservableCollection<Section>();
        private ObservableCollection<GetGreenTicketInfoResponse.ExchangeList> _exchangeLists
            = new ObservableCollection<GetGreenTicketInfoResponse.ExchangeList>();
        private ObservableCollection<GetGreenTicketInfoResponse.PresentList> _presentLists
            = new ObservableCollection<GetGreenTicketInfoResponse.PresentList>();
        /// <summary>
        /// Starts at null, and Initialize pushes null again, so subscribers always get a current
        /// entity or null right away.
        /// </summary>
        public BehaviorSubject<ISearchStationEntity> SearchingDepartureStationEntity { get; } = new BehaviorSubject<ISearchStationEntity>(null);
        public BehaviorSubject<ISearchStationEntity> SearchingArrivalStationEntity { get; } = new BehaviorSubject<ISearchStationEntity>(null);
        private MobileSuicaNGAPI.Client.IWebAPI _webApi;
        private IAppStateService _appStateService;
        /// <summary>
        /// Starts with Unit.Default so a new subscriber gets an immediate tick.
        /// GetGreenTicketInfoAsync emits again after each refill.
        /// </summary>
        public BehaviorSubject<Unit> NotifyDataSetChangedStream { get; } = new BehaviorSubject<Unit>(Unit.Default);

        public FavoriteGreenSectionManager(IAppStateService appStateService, MobileSuicaNGAPI.Client.IWebAPI webApi)
        {
            // Initialize runs after these fields are set. The read-only wrappers are created last,
            // over the same private collections, so later Clear and Add calls show through them.
            _appStateService = appStateService;
            _webApi = webApi;

            // ステートを初期化しておく
            Initialize();

            // 公開するコレクションはプロパティでラップして、読み出し専用にする
            this.FavoriteSectionLists = new ReadOnlyObservableCollection<Section>(_favoriteSectionLists);
            this.PresentLists = new ReadOnlyObservableCollection<GetGreenTicketInfoResponse.PresentList>(_presentLists);
            this.ExchangeLists = new ReadOnlyObservableCollection<GetGreenTicketInfoResponse.ExchangeList>(_exchangeLists);
        }

        /// <summary>
        /// 入力された値の判定
        /// </summary>
        public IObservable<bool> IsGreenSectionInputValid =>
            this.RegisterFavoriteDeparture
                .CombineLatest(this.RegisterFavoriteArrival, (d, a) => !string.IsNullOrEmpty(d)
                    && !string.IsNullOrEmpty(a)
                )
                .Publish().RefCount();

        public ReadOnlyObservableCollection<Section> FavoriteSectionLists { get; }
        /// <summary>
        /// Holds the first history entry from the latest successful fetch, or null when the
        /// response has no history list.
        /// </summary>
        public GetGreenTicketInfoResponse.HistoryList LastHistory { get; private set; }
        public ReadOnlyObservableCollection<GetGreenTicketInfoResponse.ExchangeList> ExchangeLists { get; }
        public ReadOnlyObservableCollection<GetGreenTicketInfoResponse.PresentList> PresentLists { get; }
        public IObservable<string> CurrentSuicaCardIdm => _appStateService.CurrentSuicaCardIdmSubject.AsObservable();
        public IObservable<string> CurrentSuicaCardCid => _appStateService.CurrentSuicaCardCidSubject.AsObservable();

        /// <summary>
        /// Runs the condition check first and then refreshes all lists with target all, returning
        /// the condition result. A null check result, from missing pass data, does not stop the
        /// refresh, and an exception from the refresh propagates instead of returning the result.
        /// </summary>
        public async Task<CheckGreenConditionResponse> GetGreenTicketConditionObservable() 
        {
            var response = await CheckGreenConditionImpl();
            await GetGreenTicketInfoAsync();
            return response;
        }

        private async Task<CheckGreenConditionResponse> CheckGreenConditionImpl()
        {
            var request = new CheckGreenConditionRequest();
            request.Header.ApiID = "NAKHGR01";
            request.Header.BusinessType = "00";
            // Both card identifiers are read through GetValueOrDefault with the argument 1500, the
            // same pattern every API method here uses.
            string idm = await CurrentSuicaCardIdm.GetValueOrDefault(1500);
            string currentCid = await CurrentSuicaCardCid.GetValueOrDefault(1500);
            // If no pass property matches the current CID, spp is null, so sale and the used flag
            // both become null and the method returns null without calling the API.
            var spp = _appStateService.SuicaPassProperties.FirstOrDefault(x => x.Cid == currentCid);
            var sale = spp?.GreenSaleInfo;
            bool? isGreenCarTicketUsed = spp?.IsGreenCarTicketUsed;
            if (string.IsNullOrEmpty(sale) || isGreenCarTicketUsed == null)
            {
                Logger.Debug($"need setting in Wallet.json:{{greenSaleInfo & isGreenCarTicketUsed}}");
                return null;
            }
            request.AddCard(idm, currentCid, sale, isGreenCarTicketUsed.Value);

            return await _webApi.CheckGreenConditionAsync(request);
        }

        public async Task<GetGreenTicketInfoResponse> GetGreenTicketInfoAsync()
        {
            return await GetGreenTicketInfoAsync(new MobileSuicaNGAPI.API.NAKHGR.GetGreenTicketInfoRequest.eTarget[] { GetGreenTicketInfoRequest.eTarget.all });
        }

        public async Task<GetGreenTicketInfoResponse> GetGreenTicketInfoAsync(IEnumerable<GetGreenTicketInfoRequest.eTarget> eTargets)
        {
            string currentCid = await CurrentSuicaCardCid.GetValueOrDefault(1500);
            string idm = await CurrentSuicaCardIdm.GetValueOrDefault(1500);
            var request = new GetGreenTicketInfoRequest();

            // eTargets is enumerated several times, by ToArray here and by the three Any checks
            // below, so a lazily computed sequence is re-run each time.
            request.SetTarget(eTargets.ToArray());
            request.AddCard(idm, currentCid);
            var response = await _webApi.GetGreenTicketInfoAsync(request);

            // Only lists covered by the requested targets are cleared and refilled; all covers
            // all three. Lists outside the targets keep their previous contents.
            if (eTargets.Any(t => t == GetGreenTicketInfoRequest.eTarget.favoriteSection || t == GetGreenTicketInfoRequest.eTarget.all))
                _favoriteSectionLists.Clear();
            if (eTargets.Any(t => t == GetGreenTicketInfoRequest.eTarget.pointExchange || t == GetGreenTicketInfoRequest.eTarget.all))
                _exchangeLists.Clear();
            if (eTargets.Any(t => t == GetGreenTicketInfoRequest.eTarget.present || t == GetGreenTicketInfoRequest.eTarget.all))
                _presentLists.Clear();

            // The clearing above happens before this check. When the response has no card, the
            // targeted lists stay empty and the exception is thrown without firing
            // NotifyDataSetChangedStream.
            if (response?.CardList?.FirstOrDefault() is GetGreenTicketInfoResponse.Card card == false)
            {
                Logger.Debug("Required response value:cardList is null");
                throw new Exception("Required response value:cardList is null");
            }
            this.LastHistory = card?.GreenTicketInfo?.HistoryList?.FirstOrDefault();

            // Maps each API favorite entry to a Section, copying departure, arrival and
            // registration time. A missing list becomes an empty one.
            var favoriteList = (card?.GreenTicketInfo?.FavoriteSectionList?.Select(s => new Section
            {
                DepartureStation = s?.DepartureStation,
                ArrivalStation = s?.ArrivalStation,
                RegisteredDateTime = s?.RegisteredDateTime,
            }) ?? new List<Section>());
            // Keeps at most UPPER_LIMIT_OF_FAVORITE_SECTION entries, in API order. For example, 7
            // returned favorites leave the first 5 in the collection.
            foreach (var fs in favoriteList?.Take(UPPER_LIMIT_OF_FAVORITE_SECTION)) _favoriteSectionLists.Add(fs);
            foreach (var pp in (card?.GreenTicketInfo?.PresentList ?? new List<GetGreenTicketInfoResponse.PresentList>())) _presentLists.Add(pp);
            foreach (var pe in (card?.GreenTicketInfo?.PointExchangeList ?? new List<GetGreenTicketInfoResponse.ExchangeList>())) _exchangeLists.Add(pe);

            this.NotifyDataSetChangedStream.OnNext(Unit.Default);

            return response;
        }

        public const int UPPER_LIMIT_OF_FAVORITE_SECTION = 5;

        /// <summary>
        /// Sends the pair as given, without validation, and does not refresh the lists. A caller
        /// that needs the new entry shown must call GetGreenTicketInfoAsync afterwards.
        /// </summary>
        public async Task<RegistFavoriteSectionResponse> RegisterFavoriteSectionAsync(string departureStation, string arrivalStation)
        {
            var request = new RegistFavoriteSectionRequest();
            string idm = await CurrentSuicaCardIdm.GetValueOrDefault(1500);
            string currentCid = await CurrentSuicaCardCid.GetValueOrDefault(1500);
            request.AddCard(idm, currentCid, departureStation, arrivalStation);
            return await _webApi.RegistFavoriteSectionAsync(request);
        }

        public async Task<bool> DeleteFavoriteSectionAsync(List<DeleteFavoriteSectionRequest.FavoriteSection> favoriteSections)
        {
            var request = new DeleteFavoriteSectionRequest();
            request.Header.BusinessType = "00"; // なついかPremium登録区間削除の場合は、 固定値：00
            string idm = await CurrentSuicaCardIdm.GetValueOrDefault(1500);
            string currentCid = await CurrentSuicaCardCid.GetValueOrDefault(1500);
            request.AddCard(idm, currentCid, favoriteSections);
            var result = await _webApi.DeleteFavoriteSectionAsync(request);

            // A null result, a null header, or any result code other than 0000 counts as failure
            // and skips the refresh. On success, all three lists are fetched again before true is
            // returned, so an exception there propagates to the caller.
            if (result?.Header?.ResultCode != "0000")
                 return false;

            await this.GetGreenTicketInfoAsync();
            return true;
        }

        /// <summary>
        /// Pushes null into both register subjects, so the CombineLatest in
        /// IsGreenSectionInputValid has a value from each side and yields false until both are
        /// non-empty strings. It also clears both searching entities and sets the search side to
        /// None, so callers can reset the input between uses.
        /// </summary>
        public void Initialize()
        {
            RegisterFavoriteDeparture.OnNext(null);
            RegisterFavoriteArrival.OnNext(null);
            SearchingArrivalStationEntity.OnNext(null);
            SearchingDepartureStationEntity.OnNext(null);
            this.SearchStationSide.OnNext(Suica.Model.Interfaces.SearchStationSide.None);
        }
    }

    /// <summary>
    /// はなれぐみ区間
    /// たびコレから渡されるデータと整合性をとるためINotifyPropertyChangedは実装しない
    /// </summary>
    public class FavoriteSection
    {
        /// <summary>
        /// Station values are plain settable strings with no change notification, and the pair
        /// carries no registration time, unlike the Section entries built in
        /// GetGreenTicketInfoAsync.
        /// </summary>
        public string DepartureStation { get; set; }
        public string ArrivalStation { get; set; }
    }
}
