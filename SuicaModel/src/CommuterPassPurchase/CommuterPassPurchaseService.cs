using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.CommuterPassPurchase
{
    /// <summary>
    /// 定期券の新規・履歴購入: 経路（NAKHTK05）, 運賃・期間（NAKHTK04）, 購入前情報（NAKHTK02）, 購入（NAKHTK03）とICチップ書込み（NACMSB10）.
    /// </summary>
    public class CommuterPassPurchaseService : ICommuterPassPurchaseService
    {
        /// <summary>オフピーク通勤定期券の種別コード.</summary>
        private const int OffpeakCommuterPassType = 15;

        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// Each subject replays only its latest value, so a late subscriber sees the current state
        /// and nothing older.
        /// </summary>
        private readonly ReplaySubject<string> _purchasePassDeparture = new(1);
        private readonly ReplaySubject<string> _purchasePassArrival = new(1);
        private readonly ReplaySubject<string> _purchasePassDepartureFormal = new(1);
        private readonly ReplaySubject<string> _purchasePassArrivalFormal = new(1);
        private readonly ReplaySubject<string> _purchasePassDepartureFormal2nd = new(1);
        private readonly ReplaySubject<string> _purchasePassArrivalFormal2nd = new(1);
        private readonly ReplaySubject<string> _purchasePassSpecialDepartureFormal = new(1);
        private readonly ReplaySubject<string> _purchasePassSpecialArrivalFormal = new(1);
        private readonly ReplaySubject<bool> _selectDateOperationFlag = new(1);
        private readonly ReplaySubject<bool> _offpeakDisplayFlg = new(1);
        private readonly ReplaySubject<bool> _offpeakFlg = new(1);
        private readonly ReplaySubject<GetPassFareInfoResponse.OffpeakInfoList> _offpeakInfo = new(1);
        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.TicketFace> _purchaseTicketFace = new(1);

        public CommuterPassPurchaseService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
        }

        // ICommuterPassSearchable
        public ReplaySubject<SearchStationSide> SearchStationSide { get; } = new(1);
        public ReplaySubject<PassType?> CommuterPassType { get; } = new(1);
        public ReplaySubject<ISearchStationEntity> SearchingDepartureStationEntity { get; } = new(1);
        public ReplaySubject<ISearchStationEntity> SearchingArivalStationEntity { get; } = new(1);
        /// <summary>
        /// The via stations are sent in collection order as connection station names.
        /// </summary>
        public ObservableCollection<ISearchStationEntity> SearchingViaStationEntities { get; } = new();

        // ICommuterPassPurchasable
        public IObservable<GetPurchaseRefundPassInfoResponse.TicketFace> PurchaseTicketFace => _purchaseTicketFace.AsObservable();
        public ReplaySubject<bool> IsAgreementOffpeak { get; } = new(1);

        public ReplaySubject<CommuterPassPurchaseBusinessType> PurchaseBusinessType { get; } = new(1);
        public IObservable<string> PurchasePassDeparture => _purchasePassDeparture.AsObservable();
        public IObservable<string> PurchasePassArrival => _purchasePassArrival.AsObservable();
        public IObservable<string> PurchasePassDepartureFormal => _purchasePassDepartureFormal.AsObservable();
        public IObservable<string> PurchasePassArrivalFormal => _purchasePassArrivalFormal.AsObservable();
        public IObservable<string> PurchasePassDepartureFormal2nd => _purchasePassDepartureFormal2nd.AsObservable();
        public IObservable<string> PurchasePassArrivalFormal2nd => _purchasePassArrivalFormal2nd.AsObservable();
        public IObservable<string> PurchasePassSpecialDepartureFormal => _purchasePassSpecialDepartureFormal.AsObservable();
        public IObservable<string> PurchasePassSpecialArrivalFormal => _purchasePassSpecialArrivalFormal.AsObservable();
        public ObservableCollection<GetPassRouteInfoResponse.RouteList> RouteListCandidates { get; } = new();
        public ReplaySubject<GetPassRouteInfoResponse.RouteList> SelectedRouteList { get; } = new(1);
        public IObservable<bool> SelectDateOperationFlag => _selectDateOperationFlag.AsObservable();
        public ReplaySubject<List<string>> PurchasePassRouteInfo { get; } = new(1);
        public ObservableCollection<GetPassFareInfoResponse.FareList> FareListCandidates { get; } = new();
        public ReplaySubject<string> RoutedStationSummaryDisplay { get; } = new(1);
        public ObservableCollection<DateTime?> StartDateForUsingCandidates { get; } = new();
        public ReplaySubject<DateTime?> UsingStartDate { get; } = new(1);
        public ReplaySubject<int?> Fare { get; } = new(1);
        public ReplaySubject<int?> Period { get; } = new(1);
        public IObservable<bool> OffpeakDisplayFlg => _offpeakDisplayFlg.AsObservable();
        public IObservable<bool> OffpeakFlg => _offpeakFlg.AsObservable();
        public ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; } = new();
        public IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo => _offpeakInfo.AsObservable();
        public ReplaySubject<bool> IsReservationStudentPassFlow { get; } = new(1);
        public ReplaySubject<bool> IsInputViaStationsOfOtherCompanySingleLine { get; } = new(1);
        public ReplaySubject<string> GetPassRouteInfoResultMessage { get; } = new(1);

        /// <summary>発駅と着駅を入れ替えて検索すべきか: 着駅だけが指定され発駅が無いとき.</summary>
        public async Task<bool> IsNeedSwapDepertureAndArrivel()
        {
            var departure = await SearchingDepartureStationEntity.GetValueOrDefault();
            var arrival = await SearchingArivalStationEntity.GetValueOrDefault();
            // A swap is needed only when the arrival station alone is set. Both set, or both
            // empty, means no swap.
            return departure == null && arrival != null;
        }

        public async Task SwapDepertureAndArrivel()
        {
            // Both values are read before either is pushed, so the second OnNext cannot see the
            // already-overwritten departure.
            var departure = await SearchingDepartureStationEntity.GetValueOrDefault();
            var arrival = await SearchingArivalStationEntity.GetValueOrDefault();
            SearchingDepartureStationEntity.OnNext(arrival);
            SearchingArivalStationEntity.OnNext(departure);
        }

        /// <summary>他社単駅経由でない（発着駅が指定どおり）ことを記録する.</summary>
        public void InvalidOtherCompanySingleLine(string departure, string arrival)
        {
            // Only the plain names are set here. The formal names keep whatever a previous route
            // search published.
            IsInputViaStationsOfOtherCompanySingleLine.OnNext(false);
            _purchasePassDeparture.OnNext(departure);
            _purchasePassArrival.OnNext(arrival);
        }

        public async Task<BusinessResultCode> GetPassRouteInfo()
        {
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault();
            var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault();
            var departure = await SearchingDepartureStationEntity.GetValueOrDefault();
            var arrival = await SearchingArivalStationEntity.GetValueOrDefault();
            var request = new GetPassRouteInfoRequest();
            // The route search always uses business type 01, even in the history flow.
            request.Header.BusinessType = GetPassRouteInfoRequest.BusinessType_01;
            request.AddCard(idm, cid, new GetPassRouteInfoRequest.TicketFace
            {
                DepartureStationName1 = departure?.ResultName,
                ArrivalStationName1 = arrival?.ResultName,
                PassType = await PassTypeCode(false),
                ConnectionStationMeisho = SearchingViaStationEntities.Select(via => via.ResultName).ToList(),
            });
            var response = await _webAPI.GetPassRouteInfoAsync(request);
            var resultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            // The message is published before the success check, so callers can show the server
            // text for failures as well.
            GetPassRouteInfoResultMessage.OnNext(response?.Header?.Message);
            if (!resultCode.IsSuccessCode())
            {
                return resultCode;
            }

            // The card is matched by cid. If no card matches, every station field is published as
            // null and the route candidates are emptied, not left stale.
            var info = response.CardList?.FirstOrDefault(c => c.Cid == cid)?.CommuterPassInfo;
            var face = info?.TicketFace;
            _purchasePassDeparture.OnNext(face?.DepartureStationName1);
            _purchasePassArrival.OnNext(face?.ArrivalStationName1);
            _purchasePassDepartureFormal.OnNext(face?.DepartureStationName1NoLine);
            _purchasePassArrivalFormal.OnNext(face?.ArrivalStationName1NoLine);
            _purchasePassSpecialDepartureFormal.OnNext(face?.SpecialSectionDepartureStationName);
            _purchasePassSpecialArrivalFormal.OnNext(face?.SpecialSectionArrivalStationName);
            Refill(RouteListCandidates, info?.RouteList);
            return resultCode;
        }

        public async Task<GetPassFareInfoResponse> GetPassFareInfo(CommuterPassPurchaseBusinessType businessType, List<string> passRouteInfo)
        {
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault();
            var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault();
            var request = new GetPassFareInfoRequest();
            request.Header.BusinessType = BusinessTypeOf(businessType);
            request.AddCard(idm, cid, new GetPassFareInfoRequest.TicketFace
            {
                DepartureStationName1 = await _purchasePassDeparture.GetValueOrDefault(),
                ArrivalStationName1 = await _purchasePassArrival.GetValueOrDefault(),
                PassType = await PassTypeCode(false),
            }, passRouteInfo);
            var response = await _webAPI.GetPassFareInfoAsync(request);
            if (!BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode())
            {
                return response;
            }

            // The route list is recorded only after a successful fare search, so later purchase
            // steps reuse the route the fare was actually priced for.
            PurchasePassRouteInfo.OnNext(passRouteInfo);
            var info = response.CardList?.FirstOrDefault(c => c.Cid == cid)?.CommuterPassInfo;
            var fareInfo = info?.FareInfo;
            // A missing condition block counts as false, so the date selection stays disabled.
            _selectDateOperationFlag.OnNext(info?.Condition?.SelectDateOperationFlg == true);
            RoutedStationSummaryDisplay.OnNext(fareInfo?.TicketFace?.RoutedStationSummaryDisplay);
            _purchasePassDepartureFormal2nd.OnNext(fareInfo?.TicketFace?.DepartureStationName2NoLine);
            _purchasePassArrivalFormal2nd.OnNext(fareInfo?.TicketFace?.ArrivalStationName2NoLine);
            Refill(FareListCandidates, fareInfo?.FareList);
            Refill(StartDateForUsingCandidates, fareInfo?.StartDateForUsing);
            Refill(OffpeakFareListCandidates, fareInfo?.OffpeakfareList);
            _offpeakDisplayFlg.OnNext(fareInfo?.OffpeakDisplayFlg == true);
            _offpeakFlg.OnNext(fareInfo?.OffpeakFlg == true);
            // The off-peak info is replaced only when the response carries one, so a previous
            // value keeps replaying after a fare search without it.
            if (fareInfo?.OffpeakInfoList != null)
            {
                _offpeakInfo.OnNext(fareInfo.OffpeakInfoList);
            }
            return response;
        }

        public async Task<GetPurchaseRefundPassInfoResponse> GetPurchasePassInfo(CommuterPassPurchaseBusinessType businessType, List<string> passRouteInfo, bool isOffpeak)
        {
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault();
            var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault();
            var request = new GetPurchaseRefundPassInfoRequest();
            request.Header.BusinessType = BusinessTypeOf(businessType);
            request.AddCard(idm, cid, null, new GetPurchaseRefundPassInfoRequest.TicketFace
            {
                DepartureStationName1 = await _purchasePassDeparture.GetValueOrDefault(),
                ArrivalStationName1 = await _purchasePassArrival.GetValueOrDefault(),
                PassType = await PassTypeCode(isOffpeak),
                TermOfValidity = await Period.GetValueOrDefault(),
                StartDate = await UsingStartDate.GetValueOrDefault(),
                Fare = await Fare.GetValueOrDefault(),
            }, passRouteInfo);
            var response = await _webAPI.GetPurchaseRefundPassInfoAsync(request);
            // The ticket face is published only on success with a matching card. Otherwise
            // subscribers keep seeing the previous face.
            if (BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode()
                && response.CardList?.FirstOrDefault(c => c.Cid == cid)?.CommuterPassInfo?.TicketFace is { } face)
            {
                _purchaseTicketFace.OnNext(face);
            }
            return response;
        }

        public async Task<BusinessResultCode> PurchaseNew(CommuterPassPurchaseBusinessType businessType, string idm, string cid, List<string> passRouteInfo, eSettlementInfoMode? settlementInfoMode, string token, bool isOffpeak, bool? oneShotflag = null, RequestPassPurchaseRequest.CreditCard creditCard = null)
        {
            var request = new RequestPassPurchaseRequest();
            request.Header.BusinessType = BusinessTypeOf(businessType);
            var ticketFace = new RequestPassPurchaseRequest.TicketFace
            {
                DepartureStationName1 = await _purchasePassDeparture.GetValueOrDefault(),
                ArrivalStationName1 = await _purchasePassArrival.GetValueOrDefault(),
                PassType = await PassTypeCode(isOffpeak),
                TermOfValidity = await Period.GetValueOrDefault(),
                StartDate = await UsingStartDate.GetValueOrDefault(),
                Fare = await Fare.GetValueOrDefault(),
            };
            var settlement = new RequestPassPurchaseRequest.SettlementInfo
            {
                Mode = settlementInfoMode,
                Token = token,
                OneshotKessaiFlag = oneShotflag,
                CreditCard = creditCard,
            };
            // Both trailing arguments are passed as null, and only the settlement info is attached
            // to the purchase card.
            request.AddCard(idm, cid, null, ticketFace, passRouteInfo, settlement, null, null);
            var response = await _webAPI.RequestPassPurchaseAsync(request);
            var resultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!resultCode.IsSuccessCode())
            {
                return resultCode;
            }

            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid);
            // Without linkage data there is nothing to write to the chip, so the purchase ends
            // with Default rather than a success code.
            if (string.IsNullOrEmpty(card?.LinkageData))
            {
                Logger.Debug($"{nameof(response)}#LinkageData is null");
                return BusinessResultCode.Default;
            }
            // The chip is written with the linkage data before the server is asked for the result.
            // The result check then polls with retries, because the write outcome may not be
            // available on the first call.
            await _felicaProvider.CardAccess(cid, card.LinkageData);
            var check = new CheckSSSResultProcessRequest();
            check.AddCard(idm, cid, card.BusinessID);
            var checkResponse = await _webAPI.CheckSSSResultProcessWithRetryAsync(check, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
            resultCode = BusinessResultCodeConverter.Convert(checkResponse?.Header?.ResultCode);
            if (resultCode.IsSuccessCode())
            {
                // The card tab reads the pass from the chip and the card list: both are read again.
                await _appStateService.GetSuicaCardInfoAsync(true);
            }
            return resultCode;
        }

        public void SetPurchasePassStationsWhenHistoryPurchase(string departure, string arrival)
        {
            // History purchases have no route search, so the formal names mirror the plain ones.
            // The second-section and special-section names are left untouched.
            _purchasePassDeparture.OnNext(departure);
            _purchasePassArrival.OnNext(arrival);
            _purchasePassDepartureFormal.OnNext(departure);
            _purchasePassArrivalFormal.OnNext(arrival);
        }

        public void Initialize(bool withClearLists)
        {
            UsingStartDate.OnNext(null);
            Fare.OnNext(null);
            Period.OnNext(null);
            IsAgreementOffpeak.OnNext(false);
            IsReservationStudentPassFlow.OnNext(false);
            // Without withClearLists, the candidate lists and station search inputs survive, and
            // only the user's picks and flags are reset.
            if (withClearLists)
            {
                RouteListCandidates.Clear();
                FareListCandidates.Clear();
                StartDateForUsingCandidates.Clear();
                OffpeakFareListCandidates.Clear();
                SearchingViaStationEntities.Clear();
                SearchingDepartureStationEntity.OnNext(null);
                SearchingArivalStationEntity.OnNext(null);
            }
        }

        /// <summary>新規購入は01、履歴購入は08.</summary>
        private static string BusinessTypeOf(CommuterPassPurchaseBusinessType businessType) =>
            businessType == CommuterPassPurchaseBusinessType.History ? GetPassFareInfoRequest.BusinessType_08 : GetPassFareInfoRequest.BusinessType_01;

        /// <summary>送信する定期券種別: オフピーク承諾時は通勤定期をオフピーク定期として買う.</summary>
        private async Task<int?> PassTypeCode(bool isOffpeak)
        {
            var passType = await CommuterPassType.GetValueOrDefault();
            // When the pass type cannot be parsed, for example while nothing has been selected
            // yet, the request carries a null PassType instead of failing here.
            if (!PassTypeExtensions.TryParse(passType, out var code))
            {
                return null;
            }
            // Only the plain commuter pass is swapped for the off-peak code when isOffpeak is set.
            // Every other pass type sends its own parsed code, so a student pass with isOffpeak
            // true is still sent as that student pass. For example, CommuterPass with isOffpeak
            // sends 15.
            return isOffpeak && passType == PassType.CommuterPass ? OffpeakCommuterPassType : code;
        }

        private static void Refill<T>(ObservableCollection<T> target, IEnumerable<T>? items)
        {
            target.Clear();
            foreach (var item in items ?? Enumerable.Empty<T>())
            {
                target.Add(item);
            }
        }
    }
}
