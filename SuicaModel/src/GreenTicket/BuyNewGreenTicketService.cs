using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHGR;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Utils;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.GreenTicket
{
    /// <summary>
    /// グリーン券購入サービス
    /// Holds the section, fare and payment of one green ticket purchase for the current card:
    /// NAKHGR03 prices the decided section, NAKHGR07 buys it (or only checks it, in check mode)
    /// and the linkage data of the answer is written to the chip.
    /// </summary>
    public class BuyNewGreenTicketService : IBuyNewGreenTicketService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IAppProperties _appProperties;

        public ReplaySubject<string> DecidedDeparture { get; } = new(1);
        public ReplaySubject<string> DecidedArrival { get; } = new(1);
        public ReplaySubject<PurchaseGreenWay> PurchaseGreenWay { get; } = new(1);
        public ReplaySubject<GetGreenFareResponse.Condition> ConditionSubject { get; } = new(1);
        public ReplaySubject<GetGreenFareResponse.TicketFace> TicketFaceSubject { get; } = new(1);
        public ReplaySubject<RequestGreenPurchaseRequest.eSettlementInfoMode?> SettlementInfoMode { get; } = new(1);
        public ReplaySubject<SearchStationSide> SearchStationSide { get; } = new(1);
        public BehaviorSubject<ISearchStationEntity> SearchingDepartureStationEntity { get; } = new(null);
        public BehaviorSubject<ISearchStationEntity> SearchingArrivalStationEntity { get; } = new(null);

        public BuyNewGreenTicketService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider, IAppProperties appProperties)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            _appProperties = appProperties;

            Initialize();
        }

        public IObservable<string> CurrentSuicaCardIdm => _appStateService.CurrentSuicaCardIdmSubject.AsObservable();
        public IObservable<string> CurrentSuicaCardCid => _appStateService.CurrentSuicaCardCidSubject.AsObservable();

        /// <summary>
        /// The credit card registered to the current card, as the last NAIQCI01 gave it; null when
        /// none is registered.
        /// </summary>
        public IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard> SelectedSuicaRegisteringCreditCard =>
            CurrentSuicaCardCid.Select(cid => _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.UserInfo?.CreditCard);

        public IObservable<bool> CanPurchaseByCreditCard => SelectedSuicaRegisteringCreditCard.Select(creditCard => creditCard != null);

        /// <summary>A wallet payment is offered when the app is set up with its payment token, as on the other confirm screens.</summary>
        public IObservable<bool> CanPurchaseByGPay => Observable.Return(!string.IsNullOrEmpty(_appProperties.PaymentToken));

        /// <summary>
        /// NAKHGR03 for the decided section. The business type follows the purchase flow (01 new,
        /// 02 favourite section, 03 purchase history); the answer's ticket face and condition are
        /// published for the confirmation screen.
        /// </summary>
        public async Task<BusinessResultCode> GetGreenFareAsync()
        {
            var idm = await CurrentSuicaCardIdm.GetValueOrDefault(1500);
            var cid = await CurrentSuicaCardCid.GetValueOrDefault(1500);
            var way = await PurchaseGreenWay.GetValueOrDefault(1500);

            var request = new GetGreenFareRequest();
            request.Header.BusinessType = way switch
            {
                GreenTicket.PurchaseGreenWay.Favorite => GetGreenFareRequest.BusinessType_02,
                GreenTicket.PurchaseGreenWay.History => GetGreenFareRequest.BusinessType_03,
                _ => GetGreenFareRequest.BusinessType_01,
            };
            request.AddCard(idm, cid, await DecidedDeparture.GetValueOrDefault(1500), await DecidedArrival.GetValueOrDefault(1500), null);

            var response = await _webAPI.GetGreenFareAsync(request);
            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }

            var info = response.CardList?.FirstOrDefault(card => card.Cid == cid)?.GreenTicketInfo;
            if (info?.TicketFace == null)
            {
                Logger.Debug("Required response value:greenTicketInfo.ticketFace is null");
                return BusinessResultCode.Default;
            }
            TicketFaceSubject.OnNext(info.TicketFace);
            ConditionSubject.OnNext(info.Condition);
            return code;
        }

        /// <summary>
        /// NAKHGR07 for real: the decided section and fare, paid as SettlementInfoMode says. The
        /// linkage data of the answer writes the ticket to the chip.
        /// </summary>
        public async Task<BusinessResultCode> PurchaseGreenTicket(string token, string tdsrTransId)
        {
            var cid = await CurrentSuicaCardCid.GetValueOrDefault(1500);
            var request = await CreatePurchaseRequest(token, tdsrTransId);
            var response = await _webAPI.RequestGreenPurchaseAsync(request);
            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }

            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid);
            if (string.IsNullOrEmpty(card?.LinkageData))
            {
                Logger.Debug($"{nameof(response)}#LinkageData is null");
                return BusinessResultCode.Default;
            }
            await _felicaProvider.CardAccess(cid, card.LinkageData);
            // The screens read the ticket from the chip and the card list: both are read again.
            await _appStateService.GetSuicaCardInfoAsync(true);
            return code;
        }

        /// <summary>
        /// NAKHGR07 in check mode: the server checks the purchase (and the member's payment) before
        /// the card is charged; nothing is bought and the answer is not read.
        /// </summary>
        public async Task CheckModeGreenTicket()
        {
            var request = await CreatePurchaseRequest(null, null);
            request.SetCheckMode();
            await _webAPI.RequestGreenPurchaseAsync(request);
        }

        public void Initialize()
        {
            DecidedDeparture.OnNext(null);
            DecidedArrival.OnNext(null);
            TicketFaceSubject.OnNext(null);
            ConditionSubject.OnNext(null);
            SettlementInfoMode.OnNext(null);
            SearchStationSide.OnNext(Interfaces.SearchStationSide.None);
            SearchingDepartureStationEntity.OnNext(null);
            SearchingArrivalStationEntity.OnNext(null);
        }

        /// <summary>
        /// Swaps the decided (and searched) departure and arrival, then prices the reversed section
        /// again so the ticket face matches it.
        /// </summary>
        public async Task SwitchInputtedStationsAsync()
        {
            var departure = await DecidedDeparture.GetValueOrDefault(1500);
            var arrival = await DecidedArrival.GetValueOrDefault(1500);
            DecidedDeparture.OnNext(arrival);
            DecidedArrival.OnNext(departure);

            var departureEntity = SearchingDepartureStationEntity.Value;
            SearchingDepartureStationEntity.OnNext(SearchingArrivalStationEntity.Value);
            SearchingArrivalStationEntity.OnNext(departureEntity);

            await GetGreenFareAsync();
        }

        private async Task<RequestGreenPurchaseRequest> CreatePurchaseRequest(string token, string tdsrTransId)
        {
            var idm = await CurrentSuicaCardIdm.GetValueOrDefault(1500);
            var cid = await CurrentSuicaCardCid.GetValueOrDefault(1500);
            var ticketFace = await TicketFaceSubject.GetValueOrDefault(1500);
            var mode = await SettlementInfoMode.GetValueOrDefault(1500) ?? RequestGreenPurchaseRequest.eSettlementInfoMode.creditCard;
            var property = _appStateService.SuicaPassProperties.FirstOrDefault(p => p.Cid == cid);

            var request = new RequestGreenPurchaseRequest();
            request.AddCard(idm, cid,
                new RequestGreenPurchaseRequest.TicketFace
                {
                    DepartureStation = await DecidedDeparture.GetValueOrDefault(1500),
                    ArrivalStation = await DecidedArrival.GetValueOrDefault(1500),
                    Fare = ticketFace?.Fare,
                },
                new RequestGreenPurchaseRequest.SettlementInfo
                {
                    Mode = mode,
                    Token = token,
                    CreditCard = tdsrTransId == null ? null : new RequestGreenPurchaseRequest.CreditCard { TdsrTransID = tdsrTransId },
                },
                new RequestGreenPurchaseRequest.GreenCarTicket
                {
                    GreenSaleInfo = property?.GreenSaleInfo,
                    Punched = property?.IsGreenCarTicketUsed,
                });
            return request;
        }
    }
}
