using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Util;
using Suica.Model.ApplicationStates;
using System.Reactive.Subjects;

namespace Suica.Model.SuicaNameChange
{
    /// <summary>
    /// Name-change service: the card whose name is changed is the app's current card; its user
    /// information (NAKAMD01 type 01) gives the current name, NAKAMD02 type 11 renames it, and the
    /// card information (NAIQCI01) reads the name back.
    /// </summary>
    public class SuicaNameChangeService : ISuicaNameChangeService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;

        public ReplaySubject<string> CurrentSuicaNameChangeIDm { get; } = new(1);
        public ReplaySubject<string> CurrentSuicaNameChangeCid { get; } = new(1);
        public ReplaySubject<GetUserInfoDataResponse.UserInfo> UserInfo { get; } = new(1);
        public BehaviorSubject<string> CurrentSuicaCardName { get; } = new("");

        public SuicaNameChangeService(IWebAPI webAPI, IAppStateService appStateService)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            // The card follows the app's current card for as long as the service lives.
            appStateService.CurrentSuicaCardIdmSubject.Subscribe(CurrentSuicaNameChangeIDm.OnNext);
            appStateService.CurrentSuicaCardCidSubject.Subscribe(CurrentSuicaNameChangeCid.OnNext);
        }

        public async Task<bool> GetUserInfoDataObservable(List<GetUserInfoDataCard> cardList)
        {
            var request = new GetUserInfoDataRequest();
            request.Header.BusinessType = GetUserInfoDataRequest.BusinessType_01;
            // Cards go into the request in list order; a null list throws here.
            cardList.ForEach(card => request.AddCard(card.IDm, card.Cid));
            var response = await _webAPI.GetUserInfoDataAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);

            // Only the first returned card whose Cid was asked for counts, and IDm is not
            // compared. With no such card, or no user info, the method returns false and no
            // subject changes.
            var userInfo = response.CardList?.FirstOrDefault(c => cardList.Any(card => card.Cid == c.Cid))?.UserInfo;
            if (userInfo == null)
            {
                return false;
            }
            UserInfo.OnNext(userInfo);
            // A card without group info shows an empty name.
            CurrentSuicaCardName.OnNext(userInfo.Group?.SuicaCardName ?? "");
            return true;
        }

        public async Task<bool> UpdateUserInfoObservable(List<UpdateUserInfoCard> cardList)
        {
            var request = new UpdateUserInfoRequest();
            cardList.ForEach(card => request.AddCard_11(card.IDm, card.Cid, card.SuicaCardName));
            var response = await _webAPI.UpdateUserInfoAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);
            // Takes the last card's new name, or keeps the current name for an empty list. It is
            // set before the re-read, so it stands even if the re-read throws.
            CurrentSuicaCardName.OnNext(cardList.LastOrDefault()?.SuicaCardName ?? CurrentSuicaCardName.Value);
            // The management screen shows the new name from the cards read again.
            await _appStateService.GetSuicaCardInfoAsync(false);
            return true;
        }

        public async Task<bool> GetSuicaCardInfoObservable(List<GetSuicaCardInfoCard> cardList)
        {
            var request = new GetSuicaCardInfoRequest();
            request.Header.BusinessType = GetSuicaCardInfoRequest.BusinessType_01;
            // Only the user part of the card information is asked for.
            request.AddTarget(GetSuicaCardInfoRequest.eTarget.user);
            cardList.ForEach(card => request.AddCard(card.IDm, card.Cid));
            var response = await _webAPI.GetSuicaCardInfoAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);

            var card = response.CardList?.FirstOrDefault(c => cardList.Any(asked => asked.Cid == c.Cid));
            // Returns false when any step of the path is null; an empty name still counts as
            // found.
            if (card?.UserInfo?.Group?.SuicaCardName is not { } name)
            {
                return false;
            }
            CurrentSuicaCardName.OnNext(name);
            return true;
        }
    }
}
