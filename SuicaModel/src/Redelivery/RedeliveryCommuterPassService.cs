/*
 * Redelivers a commuter pass to the current card through the web API and the chip.
 * GetRedeliveryTicketInfoAsync fetches the pass info for the card held in app state and caches it
 * in a one-slot replay subject. RequestRedeliveryTicketAsync needs that cached value to build its
 * purchase request. It then hands the returned linkage data to the chip through the FeliCa
 * provider. Finally it calls CheckSSSResultProcessRequest, which polls for the outcome and, on
 * success, reloads the card info in app state.
 */
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.Utils;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.Redelivery
{
    public class RedeliveryCommuterPassService : IRedeliveryCommuterPassService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// Holds only the latest pass info, so late subscribers get it at once. Only
        /// GetRedeliveryTicketInfoAsync sets it, and RequestRedeliveryTicketAsync reads it back.
        /// </summary>
        private ReplaySubject<GetPurchaseRefundPassInfoResponse.CommuterPassInfo> _redeliveryCardInfoSubject { get; } = new(1);

        public RedeliveryCommuterPassService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            // 指定したWebAPIのインスタンスを保持します。
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
        }

        public IObservable<GetPurchaseRefundPassInfoResponse.CommuterPassInfo> RedeliveryCardInfoObservable
         => _redeliveryCardInfoSubject.AsObservable();

        public async Task<BusinessResultCode> GetRedeliveryTicketInfoAsync()
        {
            var request = new GetPurchaseRefundPassInfoRequest();
            request.Header.BusinessType = "06";
            // The idm and cid come from app state. The cid is also used to pick this card out of
            // the response's card list.
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault();
            var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault();
            request.AddCard(idm, cid, null, null, null);
            var response = await _webAPI.GetPurchaseRefundPassInfoAsync(request);
            // A missing response or header still goes through the converter. Any code that is not
            // a success is returned as is, before CardList is read.
            var businessResultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(businessResultCode))
                return businessResultCode;

            // Only the entry whose Cid matches is used. If there is none, Default is returned and
            // the subject keeps whatever value it held before.
            var card = response.CardList?.FirstOrDefault(card => card.Cid == cid);
            if (card == null)
            {
                Logger.Debug($"{nameof(response)}#CardList of current cid is null");
                return BusinessResultCode.Default;
            }
            _redeliveryCardInfoSubject.OnNext(card.CommuterPassInfo);
            return businessResultCode;
        }

        public async Task<BusinessResultCode> RequestRedeliveryTicketAsync()
        {
            var request = new RequestPassPurchaseRequest();
            request.Header.BusinessType = "06";
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault();
            var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault();
            var ticketFace = new RequestPassPurchaseRequest.TicketFace();
            // Reads the pass info cached by GetRedeliveryTicketInfoAsync. Only PassType and Fare
            // are copied into the new ticket face.
            var commuterPassInfo = await _redeliveryCardInfoSubject.GetValueOrDefault();
            ticketFace.PassType = commuterPassInfo.TicketFace.PassType;
            ticketFace.Fare = commuterPassInfo.TicketFace.Fare;
            request.AddCard(idm, cid, null, ticketFace, null, null, null, null);

            var response = await _webAPI.RequestPassPurchaseAsync(request);
            var businessResultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(businessResultCode))
                return businessResultCode;

            var card = response.CardList?.FirstOrDefault(card => card.Cid == cid);
            // A missing matching card or missing linkage data returns Default without any chip
            // access.
            if (card?.LinkageData == null)
            {
                Logger.Debug($"{nameof(response)}#LinkageData is null");
                return BusinessResultCode.Default;
            }
            // The chip access is awaited before the result check starts, and the BusinessID from
            // the same card entry ties the check to this request.
            await _felicaProvider.CardAccess(cid, card.LinkageData);
            var businessID = card.BusinessID;
            return await CheckSSSResultProcessRequest(idm, cid, businessID);
        }

        public async Task<BusinessResultCode> CheckSSSResultProcessRequest(string idm, string cid, int businessID)
        {
            var request = new CheckSSSResultProcessRequest();
            request.AddCard(idm, cid, businessID);
            // The check is retried with the count and interval set in WebAccessConstants.
            var response = await _webAPI.CheckSSSResultProcessWithRetryAsync(request, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
            var businessResultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            // The card info is refreshed only on success; a failure code is returned without
            // reloading it.
            if (businessResultCode.IsSuccessCode())
            {
                // The card tab reads the pass from the chip and the card list: both are read again.
                await _appStateService.GetSuicaCardInfoAsync(true);
            }
            return businessResultCode;
        }
    }
}
