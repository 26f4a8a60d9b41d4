/*
 * Fetches the green ticket history for the current Suica card from the web API and loads it into
 * an observable list that callers read through a read-only view. GetGreenTicketHistoryAsync takes
 * the card IDm and Cid from the app state service, sends a history-only request, and replaces the
 * list's contents with the result.
 */
using System.Collections.ObjectModel;
using NAKHGR = MobileSuicaNGAPI.API.NAKHGR;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Utils;

namespace Suica.Model.GreenTicket
{
    public class GreenTicketPurchaseHistory : IGreenTicketPurchaseHistory
    {
        /// <summary>Webアクセスクラス</summary>
        private readonly MobileSuicaNGAPI.Client.IWebAPI _webApi;
        /// <summary>App状態監視</summary>
        private readonly IAppStateService _appStateService;

        /// <summary>グリーン券乗車歴一覧</summary>
        private readonly ObservableCollection<GreenTicketHitoryEntity> _historyList = new();

        /// <summary>グリーン券乗車歴一覧（Read Only）</summary>
        private ReadOnlyObservableCollection<GreenTicketHitoryEntity>? _readonlyHistoryList;


        /// <summary>コンストラクタ</summary>
        public GreenTicketPurchaseHistory(
            MobileSuicaNGAPI.Client.IWebAPI webApi,
            IAppStateService appStateService
        )
        {
            _webApi = webApi;
            _appStateService = appStateService;
            // The wrapper shares the same underlying collection, so later Clear and Add calls
            // reach HistoryList readers as change notifications.
            _readonlyHistoryList = new ReadOnlyObservableCollection<GreenTicketHitoryEntity>(_historyList);
        }

        /// <summary>グリーン券乗車歴一覧（Read Only）</summary>
        public ReadOnlyObservableCollection<GreenTicketHitoryEntity> HistoryList => _readonlyHistoryList!;

        public async Task<BusinessResultCode> GetGreenTicketHistoryAsync()
        {
            NAKHGR.GetGreenTicketInfoRequest request = new();
            var currentIdm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault(1500);
            var currentCid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault(1500);

            request.AddCard(currentIdm, currentCid);
            request.AddTarget(NAKHGR.GetGreenTicketInfoRequest.eTarget.history);
            var response = await _webApi.GetGreenTicketInfoAsync(request);
            // Only the card entry matching both IDm and Cid is used; if none matches, info is null
            // and the list ends up empty.
            var info = response?.CardList?.FirstOrDefault((c) => c.IDm == currentIdm && c.Cid == currentCid);
            // Rows missing any field are dropped, then only the newest purchase per station pair
            // is kept, newest first; e.g. A→B on days 1 and 3 plus B→A on day 2 yields A→B day 3,
            // then B→A day 2.
            var historyList = info?.GreenTicketInfo?.HistoryList?.Select((history) => new GreenTicketHitoryEntity
            {
                DepartureStation = history?.DepartureStation,
                ArrivalStation = history?.ArrivalStation,
                PurchasedDateTime = history?.PurchasedDateTime,
            }).Where((entity) => entity.ArrivalStation is not null && entity.DepartureStation is not null && entity.PurchasedDateTime is not null)
            .GroupBy(entity => (entity.DepartureStation, entity.ArrivalStation))
            .Select(entityGroup => entityGroup.OrderByDescending((entity) => entity.PurchasedDateTime).First())
            .OrderByDescending((entity) => entity.PurchasedDateTime);

            // The list is cleared even when the response or history is null, so stale rows never
            // remain after a failed call.
            this._historyList.Clear();
            if (historyList is not null)
            {
                foreach (var item in historyList)
                {
                    this._historyList.Add(item);
                }
            }

            // The result code comes from the response header whether or not any history was
            // loaded.
            return BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
        }
    }
}
