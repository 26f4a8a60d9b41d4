/*
 * Runs a device-change flow against the web API and keeps its state in BehaviorSubjects that the
 * UI writes and reads. A mail address gets a confirm code, which is checked together with the name
 * and birthday; that check yields a one-time key, which is used to log in. The resulting access
 * token is set aside until the password update restores it for one call. Other methods log in by
 * mail or one-time key, fill the importable card list from the server, and issue a selected card
 * onto the device through the FeliCa provider. GetAuthenticationCodeObservable must run before
 * CheckAuthenticationCodeObservable, and GetImportableSuicaObservable before
 * ImportSuicaObservable, because each later step reads values the earlier one stored.
 */
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.API.NATEST;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.ModelChange
{
#nullable enable
    public class ModelChangeService : IModelChangeService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        private readonly IRefleshTokenProvider _refleshTokenProvider;

        /// <summary>
        /// Written by GetAuthenticationCodeObservable and again by
        /// CheckAuthenticationCodeObservable. It is read when the confirm code is checked and by
        /// the business type "42" password update.
        /// </summary>
        private BehaviorSubject<string> _oneTimeCode = new("");
        /// <summary>
        /// Set only after a confirm-code check succeeds, and read by LoginImpl.
        /// </summary>
        private BehaviorSubject<string> _oneTimeKey = new("");
        public BehaviorSubject<string> AccountMailAddress { get; } = new("");
        private BehaviorSubject<string> _accountPassword = new("");
        public BehaviorSubject<string> AccountPassword { get; } = new("");
        /// <summary>
        /// BehaviorSubject replays its current value, so a new subscriber first gets false for the
        /// initial empty string. It then gets true for any value that has a non-whitespace
        /// character.
        /// </summary>
        public IObservable<bool> IsValidAccountPassword =>
                AccountPassword.Select((password) => !string.IsNullOrWhiteSpace(password));

        /// <summary>
        /// Filled only by GetImportableSuicaObservable. RequestSpModelChange sends every entry in
        /// it, not just the selected card.
        /// </summary>
        private readonly ObservableCollection<GetBeforeChgCardInfoResponse.Card> _importableCardList = new();
        public List<GetBeforeChgCardInfoResponse.Card> ImportedCardList { get; } = new();
        public ReadOnlyObservableCollection<GetBeforeChgCardInfoResponse.Card> ImportableCardList { get; }
        public BehaviorSubject<string> MailAddress { get; } = new("");
        public BehaviorSubject<string> MaskedMailAddress { get; } = new("");
        public BehaviorSubject<string?> SuicaPasswordAfter { get; } = new(null);
        public BehaviorSubject<string> ConfirmCode { get; } = new("");
        public IObservable<bool> IsValidConfirmCode =>
                ConfirmCode.Select((confirmCode) => !string.IsNullOrWhiteSpace(confirmCode));
        public BehaviorSubject<string> FirstName { get; } = new("");
        public BehaviorSubject<string> LastName { get; } = new("");
        public BehaviorSubject<string> InputBirthDay { get; } = new("");
        public BehaviorSubject<int?> BirthYear { get; } = new(null);
        public BehaviorSubject<int?> BirthMonth { get; } = new(null);
        public BehaviorSubject<int?> BirthDay { get; } = new(null);

        public BehaviorSubject<string> BusinessType { set; get; } = new("");
        public BehaviorSubject<string> LatestImportedCardCid { get; set; } = new("");
        /// <summary>
        /// ImportableCardList wraps the private collection, so subscribers see each Clear and Add
        /// live but cannot change the list themselves.
        /// </summary>
        public ModelChangeService(
			IWebAPI webAPI,
			IRefleshTokenProvider refleshTokenProvider,
            IAppStateService appStateService,
			IFelicaProvider felicaProvider
		)
        {
			_refleshTokenProvider = refleshTokenProvider;
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            ImportableCardList = new ReadOnlyObservableCollection<GetBeforeChgCardInfoResponse.Card>(_importableCardList);
        }

        /// <summary>
        /// Resets only the mail-change inputs. The one-time code and key, account fields,
        /// BusinessType and both card lists keep their values.
        /// </summary>
        public void initializeChangeMailAddress()
        {
            MailAddress.OnNext("");
            MaskedMailAddress.OnNext("");
            SuicaPasswordAfter.OnNext(null);
            ConfirmCode.OnNext("");
            FirstName.OnNext("");
            LastName.OnNext("");
            InputBirthDay.OnNext("");
            BirthYear.OnNext(null);
            BirthMonth.OnNext(null);
            BirthDay.OnNext(null);
        }
        public async Task<bool> GetAuthenticationCodeObservable()
        {
            var response = await GetAuthenticationCodeImpl(MailAddress.Value);
            // A null response or null header also gives false, because the null-conditional
            // comparison with "0000" is then true.
            if (response?.Header?.ResultCode != "0000") 
            {
                return false;
            }
            // The masked address is published before the one-time code is checked, so it may
            // already be updated when the method returns false.
            MaskedMailAddress.OnNext(TextUtil.ReplaceBackSlashToYen(response?.Result?.MailAddress));
            if (response.Result?.OneTimeCode == null)

            {
                Logger.Debug($"RequiredValue:OneTimeCode is null.");
                return false;
            }
            _oneTimeCode.OnNext(response.Result.OneTimeCode);
            return true;
        }

        private async Task<GetConfirmCodeResponse> GetAuthenticationCodeImpl(string email)
        {
            var request = new GetConfirmCodeRequest();
            request.Header.ApiID = "NAKAMD04";
            request.Header.BusinessType = "04";
            request.SetMailAddress(TextUtil.ReplaceYenToBackSlash(email));

            return await _webAPI.GetConfirmCodeAsync(request);
        }
        /// <summary>
        /// Needs FirstName, LastName and all three Birth values set beforehand, since the request
        /// is built from them. A null birth part throws InvalidOperationException from
        /// Nullable.Value before any network call.
        /// </summary>
        public async Task<bool> CheckAuthenticationCodeObservable(string authenticationCode)
        {
            var response = await CheckAuthenticationCodeImpl(authenticationCode);
            if (response?.Header?.ResultCode != "0000") 
            {
                return false;
            }
            if (response.Result?.OneTimeKey == null)
            {
                Logger.Debug($"RequiredValue:OneTimeKey is null.");
                return false;
            }
            // The key is stored before the one-time code is checked, so a later false return can
            // still leave a new key behind.
            _oneTimeKey.OnNext(response.Result.OneTimeKey);
            var oneTimeCode = response.Result?.OneTimeCode;
            if (oneTimeCode == null)
            {
                Logger.Debug($"Required Value:OneTimeCode is null.");
                return false;
            }
            _oneTimeCode.OnNext(oneTimeCode);

            // Logs in with the key just received. Only a "0000" login sets the token aside, so the
            // password update that follows has a token to restore.
            var loginResponse = await this.LoginImpl();
            if(loginResponse?.Header?.ResultCode != "0000") 
            {
                return false;
            }

            this.TempStoreAccessToken();

            return true;
        }
        /// <summary>
        /// Uses business type "60" with the mail address and the stored one-time key, and sends no
        /// IDm.
        /// </summary>
        private async Task<LoginResponse> LoginImpl() {
            var request = new LoginRequest();
            request.Header.BusinessType = "60";
            request.SetOneTimeKeyNonIDm(
                TextUtil.ReplaceYenToBackSlash(this.MailAddress.Value),
                await _oneTimeKey.GetValueOrDefault(1500)
            );
            return await _webAPI.LoginAsync(request);
        }

        /// <summary>
        /// Hands the current token to the web API's temporary store and clears the app-state copy.
        /// UpdatePasswordObservable later calls RestoreAccessToken to use it.
        /// </summary>
        public void TempStoreAccessToken() {
            _webAPI.TempStoreAccessToken();
			_appStateService.ClearAccessToken();
        }

        private async Task<CheckConfirmCodeResponse> CheckAuthenticationCodeImpl(string confirmCode)
        {
            var request = new CheckConfirmCodeRequest();
            request.Header.ApiID = "NAKAMD05";
            request.Header.BusinessType = "04";
            request.AddCard(
                null,
                null,
                new CheckConfirmCodeRequest.Personal()
                {
                    FirstNameKana = FirstName.Value,
                    LastNameKana = LastName.Value,
                    Birthday =
                        $"{BirthYear.Value!.Value:D4}"
                        + $"{BirthMonth.Value!.Value:D2}"
                        + $"{BirthDay.Value!.Value:D2}"
                });
            // Pairs the one-time code from the earlier step with the code the user typed.
            request.SetConfirmCode(this._oneTimeCode.Value, confirmCode);

            return await _webAPI.CheckConfirmCodeAsync(request);
        }
        public async Task<bool> UpdatePasswordObservable(string password)
        {
            var request = new UpdateUserInfoRequest();
            request.Header.ApiID = "NAKAMD02";

            // Only the exact value "23" takes this branch. Any other BusinessType, including the
            // empty default, sends "42", which also carries the one-time code.
            if (BusinessType.Value == "23")
            {
                request.Header.BusinessType = "23";
                request.AddCard_23(TextUtil.ReplaceYenToBackSlash(MailAddress.Value), SuicaPasswordAfter.Value);
            }
            else
            {
                request.Header.BusinessType = "42";
                request.AddCard_42(TextUtil.ReplaceYenToBackSlash(MailAddress.Value), SuicaPasswordAfter.Value, _oneTimeCode.Value);
            }

            // これをやらないとアクセストークンが無いからログインエラーが発生して更新できない
            this._webAPI.RestoreAccessToken();
            // The finally block clears the token on success, on a non-"0000" result and on an
            // exception, so it never stays after the call. The exception is rethrown unchanged.
            try {
                var response = await _webAPI.UpdateUserInfoAsync(request);
                if (response?.Header?.ResultCode != "0000") {
                    return false;
                }
            } catch (Exception) {
                throw;
            } finally {
                this._webAPI.ClearAccessToken();
            }

            return true;
        }

        /// <summary>
        /// Builds the same kind of login as ModelChangeLoginAsync, but with a business type "90"
        /// one-time key and guid instead of a mail address.
        /// </summary>
        public async Task<LoginResponse> ModelChangeEvdenexLoginAsync(string oneTimeKey, string guid)
        {
            var request = new LoginRequest();
            var seInfo = await _felicaProvider.GetSeInfo().GetAwaiter();
            // Only SE type "00" adds the card IDm to the login request. Any other type logs in
            // without a card.
            if (seInfo.SeType == "00") {
                Logger.Debug("FaverDevice Login.");
                string idm = await _felicaProvider.GetIDmIgnoreTimeoutException().GetAwaiter();
                request.AddCard(idm);
            } else {
                Logger.Debug("GPDevice Login.");
            }
            request.SetOneTime90Key(oneTimeKey, guid);
            request.Header.BusinessType = "90";
            var response = await _webAPI.LoginAsync(request);

            // A group user number and refresh token are stored only when the server returns them.
            // The response is returned as received, even when its result code is not "0000".
            if (response?.Result?.GroupUserNumber != null)
            {
                _appStateService.SetGroupUserNumber(response.Result.GroupUserNumber.Value);
            }

            if(response?.Result?.RefreshToken != null)
            {
                this._refleshTokenProvider.SaveToken(response.Result.RefreshToken);
            }
            return response;
        }

        public async Task<LoginResponse> ModelChangeLoginAsync(string mailAddress, string password)
        {
            var request = new LoginRequest();
            var seInfo = await _felicaProvider.GetSeInfo().GetAwaiter();
            if (seInfo.SeType == "00") {
                Logger.Debug("FaverDevice Login.");
                string idm = await _felicaProvider.GetIDmIgnoreTimeoutException().GetAwaiter();
                request.AddCard(idm);
            } else {
                Logger.Debug("GPDevice Login.");
            }
            // A null or empty password is sent as null rather than as an empty string.
            if (string.IsNullOrEmpty(password))
                request.SetMailAddress(TextUtil.ReplaceYenToBackSlash(mailAddress), null);
            else
                request.SetMailAddress(TextUtil.ReplaceYenToBackSlash(mailAddress), password);
            var response = await _webAPI.LoginAsync(request);

            if (response?.Result?.GroupUserNumber != null)
            {
                _appStateService.SetGroupUserNumber(response.Result.GroupUserNumber.Value);
            }

            if(response?.Result?.RefreshToken != null)
            {
                this._refleshTokenProvider.SaveToken(response.Result.RefreshToken);
            }
            return response;
        }
        
        public async Task<bool> GetImportableSuicaObservable()
        {
            var request = new GetBeforeChgCardInfoRequest();


            // With registered cards, a card is sent only if a chip card matching both IDm and Cid
            // is active or in process. If none qualify, the request carries no cards. With no
            // registered cards, one entry with null IDm and Cid and the app's group user number is
            // sent.
            if (_appStateService?.CardList?.Any() == true)
            {
                _appStateService.CardList?.ToList().ForEach(card =>
                {
                    var suicaCard = _appStateService.SuicaCardInfoList?.FirstOrDefault(chipCard => chipCard.GetIDm() == card.IDm && chipCard.GetCid() == card.Cid);
                    if(suicaCard?.CardInfo?.CardStatus == MfCardStatus.STATUS_ACTIVE
                    || suicaCard?.CardInfo?.CardStatus == MfCardStatus.STATUS_IN_PROCESS)
                    {
                        // The card's own group user number is used when present, and the app-wide
                        // number otherwise.
                        request.AddCard(card.IDm, card.Cid, card.UserInfo?.Group?.GroupUserNumber ?? _appStateService.GroupUserNumber);
                    }
                });
            }
            else
            {
                request.AddCard(null, null, _appStateService.GroupUserNumber);
            }


            var response = await _webAPI.GetBeforeChgCardInfoAsync(request);
            if (response?.Header?.ResultCode != "0000") 
            {
                return false;
            }

            // Cleared only after a "0000" result, so a failed call keeps the previous list. Cards
            // whose wallet link status is notDisplayed (表示しない) are left out.
            _importableCardList.Clear();
            // The result is asserted non-null once the code is "0000". A null CardList would throw
            // here after the list has already been cleared.
            foreach (var importableCard in response.CardList!.Where(c => c.ModelChangeInfo.WalletLinkStatus != GetBeforeChgCardInfoResponse.eWalletLinkStatus.notDisplayed))
            {
                _importableCardList.Add(importableCard);
            }
            return true;
        }
        public async Task<bool> ImportSuicaObservable(GetBeforeChgCardInfoResponse.Card suica)
        {
            try
            {
				// The flag is true only while the device-change request and SE lookup run. It is
				// reset on both early returns and before card issuing. An exception from those two
				// awaits leaves it true.
				_appStateService.ResultCode2xxxErrorFromLinkageDataApi = true;
                var spModelChangeResponse = await RequestSpModelChange(suica.IDm, suica.Cid);
                if (spModelChangeResponse?.Header?.ResultCode != "0000")
                {
                    _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
                    return false;
                }
                var seInfo = await _felicaProvider.GetSeInfo().GetAwaiter();
                if (seInfo is null)
                {
                    _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
                    Logger.Debug($"SeInfo not set on Property.json");
                    return false;
                }
				_appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;

                // The temporary user number from the device-change response is asserted non-null,
                // and a null value throws InvalidOperationException.
                var getCardResponse = await RequestGetCardAsync(spModelChangeResponse.UserNumberTemp!.Value, seInfo);
                // The issued card's Cid is published right away, before the chip is reinitialized
                // and before the check for an empty card list.
                var issuedCard = await _felicaProvider.IssueNewCard(getCardResponse.IssueData.LinkageData, getCardResponse.IssueData.Otp).GetAwaiter();
                LatestImportedCardCid.OnNext(issuedCard.CardInfo.Cid);
                await _appStateService.InitializeChip();

                // If reinitializing leaves no Suica card info, the import fails with
                // InvalidRequestException instead of returning false.
                if (_appStateService.SuicaCardInfoList == null || !_appStateService.SuicaCardInfoList.Any())
                {
                    throw new InvalidRequestException(0);
                }
                await _appStateService.GetSuicaCardInfoAsync(true);

                // Added only after every step succeeds. There is no duplicate check, so importing
                // the same card twice adds it twice.
                this.ImportedCardList.Add(suica);

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Every importable card goes into one request, and the last argument is true only for the
        /// card whose Cid and IDm both match the selection.
        /// </summary>
        private async Task<RequestSpModelChgResponse> RequestSpModelChange(string selectedCardIDm, string selectedCardCid)
        {
            var request = new RequestSpModelChgRequest();
            request.Header.ApiID = "NAVAMC02";
            request.Header.BusinessType = "00";
            foreach (var suica in _importableCardList)
            {
                // UserNumber and FirstTimeFlg are asserted non-null. TrimStart removes leading
                // underscores from the enum name, so a member named _10 would be sent as "10".
                request.AddCard(
                    suica.IDm,
                    suica.Cid,
                    suica.UserInfo.UserNumber!.Value,
                    _appStateService.HasGroupUserNumber ? _appStateService.GroupUserNumber : null,
                    suica.UserInfo.Group.Optimist,
                    suica.ModelChangeInfo.FirstTimeFlg!.Value,
                    suica.ModelChangeInfo.CardStatusCode.ToString().TrimStart('_'),
                    suica.Cid == selectedCardCid && suica.IDm == selectedCardIDm);

            }
            return await _webAPI.RequestSpModelChgAsync(request);
        }
        private async Task<GetCardResponse> RequestGetCardAsync(
            int userNumberTemp,
            ISeInfo seInfo)
        {
            // The temporary user number from the device-change step is combined with the SE id,
            // SEP id and type reported by the FeliCa provider.
            var request = new GetCardRequest();
            request.SetUserInfoTemp(userNumberTemp);
            request.SetIssueData(seInfo.SeId, seInfo.SepId, seInfo.SeType);
            return await _webAPI.GetCardAsync(request);
        }

        private async Task<IssueNewCardResponse> IssueNewCardAsync(GetCardResponse._IssueData issueData, ISeInfo seInfo)
        {
            var request = new IssueNewCardRequest();
            request.Header.ApiID = "NATEST01";
            request.Header.BusinessType = "00";
            // The group user number is sent as a string only when the app state has one. Otherwise
            // the shorter payload without it is used.
            if (_appStateService.HasGroupUserNumber)
            {
                request.SetPayload(issueData.CardNumber,
                        issueData.Otp,
                        seInfo.SeType,
                        _appStateService.GroupUserNumber.ToString()); 
            }
            else
            {
                request.SetPayload(issueData.CardNumber,
                    issueData.Otp,
                    seInfo.SeType);
            }
            return await _webAPI.IssueNewCardAsync(request);
        }


    }
}
