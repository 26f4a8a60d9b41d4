using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKASI;
using MobileSuicaNGAPI.Client;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Enum;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.SuicaOtherSettings
{
    /// <summary>
    /// The card's three service switches: read from the chip's card properties (stored fare usable
    /// = balance allowed for commute, voice guidance = low-balance gate notice, shinkansen by stored
    /// fare = touch-and-go shinkansen), changed by NAKASI01, whose linkage data is written to the
    /// chip and then confirmed (NACMSB10).
    /// </summary>
    public class SuicaOtherSettingsService : ISuicaOtherSettingsService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        public ReplaySubject<string> CurrentSuicaOtherSettingsIDm { get; } = new(1);
        public ReplaySubject<string> CurrentSuicaOtherSettingsCid { get; } = new(1);
        /// <summary>
        /// All three switches read false until GetOtherSettingsInfoObservable has read a card.
        /// </summary>
        public BehaviorSubject<bool> IsSfUsableEnabled { get; } = new(false);
        public BehaviorSubject<bool> IsVoiceGuidanceEnabled { get; } = new(false);
        public BehaviorSubject<bool> IsTouchDeGoShinkansenEnabled { get; } = new(false);

        public SuicaOtherSettingsService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            // The card follows the app's current card for as long as the service lives.
            appStateService.CurrentSuicaCardIdmSubject.Subscribe(CurrentSuicaOtherSettingsIDm.OnNext);
            appStateService.CurrentSuicaCardCidSubject.Subscribe(CurrentSuicaOtherSettingsCid.OnNext);
        }

        public async Task<BusinessResultCode> RequestServInfoChgObservable(List<RequestServInfoChgCard> cardList)
        {
            var request = new RequestServInfoChgRequest();
            cardList.ForEach(card => request.AddCard(card.IDm, card.Cid, card.SfUsable, card.VoiceGuidance, card.ShinkansenBySF));
            var response = await _webAPI.RequestServInfoChgAsync(request);
            // A failure comes back to the caller as a result code, not as an exception.
            var resultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(resultCode))
            {
                return resultCode;
            }

            // With no cards in the answer, nothing is written to the chip and the change request's
            // own code is returned.
            foreach (var card in response.CardList ?? new())
            {
                // The chip is written before confirming, with the businessID of this request.
                await _felicaProvider.CardAccess(card.Cid, card.LinkageData);
                //SSS照合処理API（NACMSB）はブラックカードで実行できないので、ここでブラックカードロックを解除する
                await _appStateService.RefleshChip(false);
                var check = new CheckSSSResultProcessRequest();
                check.AddCard(card.IDm, card.Cid, card.BusinessID);
                // The check is retried with the count and interval set in WebAccessConstants.
                var checkResponse = await _webAPI.CheckSSSResultProcessWithRetryAsync(check, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
                // The loop stops at the first card whose check fails: cards before it are already
                // written and confirmed, and cards after it are not written.
                resultCode = BusinessResultCodeConverter.Convert(checkResponse?.Header?.ResultCode);
                if (!BusinessResultCodeConstants.IsSuccessCode(resultCode))
                {
                    return resultCode;
                }
            }
            // On success this is the last card's check code.
            return resultCode;
        }

        public async Task<bool> GetOtherSettingsInfoObservable(List<SuicaOtherSettingsCard> cardList)
        {
            // Only the Cids are passed to the chip.
            var properties = await _felicaProvider.GetCardProperties(cardList.Select(card => card.Cid).ToList(), false);
            // Cards are matched by Cid only, and the first match is used. Returning false leaves
            // the three switches as they were.
            var property = properties?.FirstOrDefault(p => cardList.Any(card => card.Cid == p.Cid));
            if (property == null)
            {
                return false;
            }
            IsSfUsableEnabled.OnNext(property.IsBalanceAllowedForCommute);
            IsVoiceGuidanceEnabled.OnNext(property.IsLowBalanceGateNotificationEnabled);
            IsTouchDeGoShinkansenEnabled.OnNext(property.IsTouchDeGoShinkansenEnabled);
            return true;
        }
    }
}
