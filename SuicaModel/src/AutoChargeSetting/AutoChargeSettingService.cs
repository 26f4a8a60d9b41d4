using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKHOC;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.AutoChargeSetting
{
    /// <summary>
    /// オートチャージ情報サービス. Reads the card's auto-charge setting (NAKHOC01), and applies or
    /// stops it (NAKHOC02/03): server request, chip write of the linkage data, then the result
    /// check (NACMSB10) with the businessID of the request.
    /// </summary>
    public class AutoChargeSettingService : IAutoChargeSettingService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// Size one: the screens get the last card read and its state when they subscribe.
        /// </summary>
        public ReplaySubject<string> AutoChargeSettingCardIDm { get; } = new(1);
        public ReplaySubject<string> AutoChargeSettingCardCid { get; } = new(1);
        public ReplaySubject<GetAChargeInfoResponse.Card> SettingCard { get; } = new(1);
        public ReplaySubject<bool> IsAutoChargeEnabled { get; } = new(1);
        public ObservableCollection<int> AutoChargeJudgementList { get; } = new();
        public ObservableCollection<int> AutoChargeAmountList { get; } = new();

        public AutoChargeSettingService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
        }

        public async Task<Unit> GetAChargeInfoObservable(string idm, string cid)
        {
            var request = new GetAChargeInfoRequest();
            request.AddCard(idm, cid);
            var response = await _webAPI.GetAChargeInfoAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);

            // Throws when the answer lacks this CID; the subjects and lists then keep the previous
            // card.
            var card = response.CardList?.FirstOrDefault(c => c?.Cid == cid)
                ?? throw new InvalidOperationException("auto-charge card not found in GetAChargeInfoResponse#CardList");

            AutoChargeSettingCardIDm.OnNext(idm);
            AutoChargeSettingCardCid.OnNext(cid);
            // The pickers offer every amount from the minimum to the maximum in the card's unit.
            Fill(AutoChargeJudgementList, card.AutoChargeInfo?.Judgement?.MinAmount, card.AutoChargeInfo?.Judgement?.MaxAmount, card.AutoChargeInfo?.Judgement?.ChargeUnit);
            Fill(AutoChargeAmountList, card.AutoChargeInfo?.Payment?.MinAmount, card.AutoChargeInfo?.Payment?.MaxAmount, card.AutoChargeInfo?.Payment?.ChargeUnit);
            SettingCard.OnNext(card);
            // A missing status counts as disabled.
            IsAutoChargeEnabled.OnNext(card.UserInfo?.Status?.AutoChargeStatus ?? false);
            return Unit.Default;
        }

        public async Task<Unit> RequestAChargeApplyObservable(string idm, string cid, int judgementAmount, int chargeAmount)
        {
            var request = new RequestAChargeApplyRequest();
            request.AddCard(idm, cid, judgementAmount, chargeAmount);
            // A refusal (2xxx) of the amounts or the card shows as a plain popup, as the new-issue service's
            // requests do; the screen's error handling clears the flag.
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = true;
            var response = await _webAPI.RequestAChargeApplyAsync(request);
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            WebApiUtil.ThrowIfError(response?.Header);

            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid)
                ?? throw new InvalidOperationException("auto-charge card not found in RequestAChargeApplyResponse#CardList");
            // The chip write and the check use the IDm, CID and businessID from the answer, not
            // the ones asked with.
            await WriteChipAndCheckAsync(card.IDm, card.Cid, card.BusinessID, card.LinkageData);
            // Set only after the chip write and the check succeed; a throw leaves the previous
            // state.
            IsAutoChargeEnabled.OnNext(true);
            return Unit.Default;
        }

        public async Task<Unit> RequestAChargeStopObservable(string idm, string cid)
        {
            var request = new RequestAChargeStopRequest();
            request.AddCard(idm, cid);
            var response = await _webAPI.RequestAChargeStopAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);

            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid)
                ?? throw new InvalidOperationException("auto-charge card not found in RequestAChargeStopResponse#CardList");
            await WriteChipAndCheckAsync(card.IDm, card.Cid, card.BusinessID, card.LinkageData);
            // Cleared only after the chip write and the check succeed.
            IsAutoChargeEnabled.OnNext(false);
            return Unit.Default;
        }

        /// <summary>
        /// Writes the linkage data to the chip, then asks the server to confirm the process.
        /// </summary>
        private async Task WriteChipAndCheckAsync(string idm, string cid, int businessID, string linkageData)
        {
            // The chip is written before the check, and the check carries the businessID of the
            // same request.
            await _felicaProvider.CardAccess(cid, linkageData);

            //SSS照合処理API（NACMSB）はブラックカードで実行できないので、ここでブラックカードロックを解除する
            await _appStateService.InitializeChip();

            var request = new CheckSSSResultProcessRequest();
            request.AddCard(idm, cid, businessID);
            // Retried by the WebAccessConstants count and interval before the answer is checked.
            var response = await _webAPI.CheckSSSResultProcessWithRetryAsync(request, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
            WebApiUtil.ThrowIfError(response?.Header);
            // The server applies the setting at NACMSB10: the cards are read after it.
            await _appStateService.GetSuicaCardInfoAsync(false);
            Logger.Debug($"auto-charge setting written to the chip (cid:{cid}, businessID:{businessID})");
        }

        /// <summary>
        /// Example: min 1000, max 3000, unit 1000 give 1000, 2000, 3000; with max 2500 the list
        /// stops at 2000. A missing bound or a unit of zero or less leaves the list empty.
        /// </summary>
        private static void Fill(ObservableCollection<int> list, int? min, int? max, int? unit)
        {
            list.Clear();
            if (min == null || max == null || unit is null or <= 0)
            {
                return;
            }
            for (var amount = min.Value; amount <= max.Value; amount += unit.Value)
            {
                list.Add(amount);
            }
        }
    }
}
