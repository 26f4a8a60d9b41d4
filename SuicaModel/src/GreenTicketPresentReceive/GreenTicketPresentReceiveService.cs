using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKHGR;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Utils;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.GreenTicketPresentReceive
{
    /// <summary>
    /// 緑の窓口ポイント交換・プレゼント受け取りサービス
    /// The member picks a gifted ticket (present) or a point exchange, enters the section, sees
    /// its ticket face (NAKHGR03) and receives it onto the card: NAKHGR08 for a present, NAKHGR09
    /// for a point exchange; the linkage data of the answer writes the ticket to the chip.
    /// </summary>
    public class GreenTicketPresentReceiveService : IGreenTicketPresentReceiveService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// Null means no kind has been chosen yet.
        /// </summary>
        private readonly BehaviorSubject<GreenTicketPresentType?> _selectedPresentType = new(null);
        private readonly ReplaySubject<GetGreenFareResponse.GreenTicketInfo> _greenTicketFareInfo = new(1);

        public ReplaySubject<GetGreenTicketInfoResponse.PresentList> SelectedPresent { get; } = new(1);
        public ReplaySubject<GetGreenTicketInfoResponse.ExchangeList> SelectedPointExchange { get; } = new(1);
        public ReplaySubject<string> ReceiveTicketDeparture { get; } = new(1);
        public ReplaySubject<string> RcceiveTicketArrival { get; } = new(1);
        public ReplaySubject<SearchStationSide> SearchStationSide { get; } = new(1);
        public BehaviorSubject<ISearchStationEntity> SearchingDepartureStationEntity { get; } = new(null);
        public BehaviorSubject<ISearchStationEntity> SearchingArrivalStationEntity { get; } = new(null);

        public GreenTicketPresentReceiveService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;

            // Choosing a present or a point exchange is what selects the kind of receipt.
            SelectedPresent.Where(present => present != null).Subscribe(_ => _selectedPresentType.OnNext(GreenTicketPresentType.Present));
            SelectedPointExchange.Where(exchange => exchange != null).Subscribe(_ => _selectedPresentType.OnNext(GreenTicketPresentType.PointExchange));

            // These are seeded with null so each has a value before the member makes any input.
            _greenTicketFareInfo.OnNext(null);
            ReceiveTicketDeparture.OnNext(null);
            RcceiveTicketArrival.OnNext(null);
            SearchStationSide.OnNext(Interfaces.SearchStationSide.None);
        }

        public IObservable<GreenTicketPresentType?> SelectedPresentType => _selectedPresentType.AsObservable();

        public IObservable<GetGreenFareResponse.GreenTicketInfo> GreenTicketFareInfo => _greenTicketFareInfo.AsObservable();

        /// <summary>
        /// NAKHGR03 (business type 04, receipt) for the entered section; a present sends its
        /// present number as the reason.
        /// </summary>
        public async Task<bool> GetGreenTicketFare(string idm, string cid)
        {
            // Only a present sends a present number; a point exchange sends null.
            var presentNumber = _selectedPresentType.Value == GreenTicketPresentType.Present
                ? (await SelectedPresent.GetValueOrDefault(1500))?.PresentNumber
                : null;

            var request = new GetGreenFareRequest();
            request.Header.BusinessType = GetGreenFareRequest.BusinessType_04;
            request.AddCard(idm, cid, await ReceiveTicketDeparture.GetValueOrDefault(1500), await RcceiveTicketArrival.GetValueOrDefault(1500), presentNumber);
            var response = await _webAPI.GetGreenFareAsync(request);
            // On failure, and below when the ticket face is missing, the fare info keeps its
            // previous value.
            if (!WebApiUtil.Succeeded(response?.Header))
            {
                return false;
            }

            var info = response.CardList?.FirstOrDefault(card => card.Cid == cid)?.GreenTicketInfo;
            if (info?.TicketFace == null)
            {
                Logger.Debug("Required response value:greenTicketInfo.ticketFace is null");
                return false;
            }
            _greenTicketFareInfo.OnNext(info);
            return true;
        }

        /// <summary>NAKHGR08: receives the selected present for the entered section.</summary>
        public async Task<bool> ReceivePresent(string idm, string cid)
        {
            // This reads the selected present directly and does not check the selected kind.
            var present = await SelectedPresent.GetValueOrDefault(1500);
            if (present == null)
            {
                Logger.Debug("No present is selected.");
                return false;
            }
            // A card without pass properties sends null green sale info and punched state.
            var property = _appStateService.SuicaPassProperties.FirstOrDefault(p => p.Cid == cid);

            var request = new RequestPresentAcceptRequest();
            request.AddCard(idm, cid,
                new RequestPresentAcceptRequest.TicketFace
                {
                    DepartureStation = await ReceiveTicketDeparture.GetValueOrDefault(1500),
                    ArrivalStation = await RcceiveTicketArrival.GetValueOrDefault(1500),
                },
                new RequestPresentAcceptRequest.Present
                {
                    PresentNumber = present.PresentNumber,
                    PresentUserNumber = present.PresentUserNumber.GetValueOrDefault(),
                },
                new RequestPresentAcceptRequest.GreenCarTicket
                {
                    GreenSaleInfo = property?.GreenSaleInfo,
                    Punched = property?.IsGreenCarTicketUsed,
                });
            var response = await _webAPI.RequestPresentAcceptAsync(request);
            // The short-circuit means the chip is written only after the header reports success.
            return WebApiUtil.Succeeded(response?.Header) && await WriteToChip(cid, response.CardList?.FirstOrDefault(c => c.Cid == cid)?.LinkageData);
        }

        /// <summary>NAKHGR09: receives the selected point exchange for the entered section.</summary>
        public async Task<bool> ReceivePointExchange(string idm, string cid)
        {
            var exchange = await SelectedPointExchange.GetValueOrDefault(1500);
            if (exchange == null)
            {
                Logger.Debug("No point exchange is selected.");
                return false;
            }
            var property = _appStateService.SuicaPassProperties.FirstOrDefault(p => p.Cid == cid);

            var request = new RequestPointExchangeRequest();
            request.AddCard(idm, cid,
                new RequestPointExchangeRequest.TicketFace
                {
                    DepartureStation = await ReceiveTicketDeparture.GetValueOrDefault(1500),
                    ArrivalStation = await RcceiveTicketArrival.GetValueOrDefault(1500),
                },
                new RequestPointExchangeRequest.PointExchange
                {
                    GreenExchangeId = exchange.GreenExchangeId.GetValueOrDefault(),
                },
                new RequestPointExchangeRequest.GreenCarTicket
                {
                    GreenSaleInfo = property?.GreenSaleInfo,
                    Punched = property?.IsGreenCarTicketUsed,
                });
            var response = await _webAPI.RequestPointExchangeAsync(request);
            return WebApiUtil.Succeeded(response?.Header) && await WriteToChip(cid, response.CardList?.FirstOrDefault(c => c.Cid == cid)?.LinkageData);
        }

        private async Task<bool> WriteToChip(string cid, string linkageData)
        {
            // Empty linkage data fails without any chip access or card refresh.
            if (string.IsNullOrEmpty(linkageData))
            {
                Logger.Debug("LinkageData is null");
                return false;
            }
            // The card info is refreshed only after the chip access completes.
            await _felicaProvider.CardAccess(cid, linkageData);
            // The screens read the ticket from the chip and the card list: both are read again.
            await _appStateService.GetSuicaCardInfoAsync(true);
            return true;
        }
    }
}
