using MobileSuicaNGAPI.API.NAEXVI;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using Suica.Model.ApplicationStates;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.ViewExpress
{
    /// <summary>
    /// Express entry of the app's current card: its state (NAEXVI01), the application with the
    /// four-digit PIN of the card's own-brand credit card (NAEXVI02), and the cancellation
    /// (NAEXVI03).
    /// </summary>
    public class ViewExpressService : IViewExpressService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;

        public ReplaySubject<string> CurrentViewExpressIDm { get; } = new(1);
        public ReplaySubject<string> CurrentViewExpressCid { get; } = new(1);
        public BehaviorSubject<CheckViewExStateResponse.Card> ViewExStateInfo { get; } = new(null);
        public BehaviorSubject<int?> ViewCardFirstDigit { get; } = new(null);
        public BehaviorSubject<int?> ViewCardSecondDigit { get; } = new(null);
        public BehaviorSubject<int?> ViewCardThirdDigit { get; } = new(null);
        public BehaviorSubject<int?> ViewCardFourthDigit { get; } = new(null);
        public BehaviorSubject<string> ViewCardPin { get; } = new(null);

        /// <summary>True while every one of the four boxes holds a digit.</summary>
        public IObservable<bool> IsValidInputPin =>
            Observable.CombineLatest(ViewCardFirstDigit, ViewCardSecondDigit, ViewCardThirdDigit, ViewCardFourthDigit)
                .Select(digits => digits.All(d => d is >= 0 and <= 9));

        public ViewExpressService(IWebAPI webAPI, IAppStateService appStateService)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            // The card follows the app's current card for as long as the service lives.
            appStateService.CurrentSuicaCardIdmSubject.Subscribe(CurrentViewExpressIDm.OnNext);
            appStateService.CurrentSuicaCardCidSubject.Subscribe(CurrentViewExpressCid.OnNext);
        }

        /// <summary>Whether the current card pays by the operator's own credit card (NAKAMD01 type 03).</summary>
        public async Task<bool> IsViewCard()
        {
            var idm = await CurrentViewExpressIDm.GetValueOrDefault(1500);
            var cid = await CurrentViewExpressCid.GetValueOrDefault(1500);
            var request = new GetUserInfoDataRequest();
            request.Header.BusinessType = GetUserInfoDataRequest.BusinessType_03;
            request.AddCard(idm, cid);
            var response = await _webAPI.GetUserInfoDataAsync(request);
            return WebApiUtil.Succeeded(response?.Header)
                && response.CardList?.FirstOrDefault(c => c.Cid == cid)?.UserInfo?.CreditCard?.CardType == eCreditCardType.VIEW;
        }

        public async Task<CheckViewExStateResponse> CheckViewExStateObservable(List<ViewExpressCard> cardList)
        {
            var request = new CheckViewExStateRequest();
            cardList.ForEach(card => request.AddCard(card.IDm, card.Cid));
            var response = await _webAPI.CheckViewExStateAsync(request);
            if (WebApiUtil.Succeeded(response?.Header))
            {
                ViewExStateInfo.OnNext(response.CardList?.FirstOrDefault(c => cardList.Any(card => card.Cid == c.Cid)));
            }
            return response;
        }

        public async Task<bool> RegistViewExEntryObservable(List<ViewExpressPinCard> cardList)
        {
            var request = new RegistViewExEntryRequest();
            cardList.ForEach(card => request.AddCard(card.IDm, card.Cid, card.Pin));
            var response = await _webAPI.RegistViewExEntryAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);
            // The management screen shows the express entry from the cards read again.
            await _appStateService.GetSuicaCardInfoAsync(false);
            return true;
        }

        public async Task<bool> RegistViewExCancelObservable(List<ViewExpressCard> cardList)
        {
            var request = new RegistViewExCancelRequest();
            cardList.ForEach(card => request.AddCard(card.IDm, card.Cid));
            var response = await _webAPI.RegistViewExCancelAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);
            // The management screen shows the express entry from the cards read again.
            await _appStateService.GetSuicaCardInfoAsync(false);
            return true;
        }
    }
}
