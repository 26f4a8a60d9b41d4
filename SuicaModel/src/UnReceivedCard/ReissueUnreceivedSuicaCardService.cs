/*
 * Reissues an unreceived Suica onto this device's chip in two server steps. ReissueUnreceivedSuica
 * first sends a model-change request built from the top-menu session's unreceived card list. It
 * then uses the chip's SE info to fetch issue data and has the chip provider issue the card. The
 * new card's CID and IDm are pushed into one-slot replay subjects, so a subscriber that arrives
 * later still gets the latest value. Each server step's result code is checked, and the first one
 * that is not a success is returned at once, ending the chain there.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Extensions;
using Suica.Model.UseCaseSessionProviders;

namespace Suica.Model.UnReceivedCard
{
    /// <summary>
    /// 未受取Suicaの再発行サービス
    /// 端末に受け取られていないSuicaをこの端末へ移す申込みをし（機種変更申込）、発行データを得てチップに発行する
    /// </summary>
    public class ReissueUnreceivedSuicaCardService : IReissueUnreceivedSuicaCardService
    {
        private readonly IWebAPI _webAPI;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IAppStateService _appStateService;
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;

        /// <summary>
        /// 再発行したSuicaのCID・IDm
        /// </summary>
        public ReplaySubject<string> ReissuedSuicaCardCid { get; } = new(1);
        public ReplaySubject<string> ReissuedSuicaCardIdm { get; } = new(1);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="webAPI">WebAPIインスタンス</param>
        /// <param name="felicaProvider">チップ</param>
        /// <param name="appStateService">アプリ状態</param>
        /// <param name="topMenuSessionProvider">未受取Suica一覧を保持するセッション</param>
        public ReissueUnreceivedSuicaCardService(IWebAPI webAPI, IFelicaProvider felicaProvider, IAppStateService appStateService, ITopMenuSessionProvider topMenuSessionProvider)
        {
            _webAPI = webAPI;
            _felicaProvider = felicaProvider;
            _appStateService = appStateService;
            _topMenuSessionProvider = topMenuSessionProvider;
        }

        /// <summary>
        /// 未受取Suicaの再発行
        /// Every unreceived card is sent with the chosen one flagged; the temporary user number of
        /// the answer fetches the issue data, which the chip issues. The chip and the member's
        /// cards are read again afterwards.
        /// </summary>
        public async Task<BusinessResultCode> ReissueUnreceivedSuica(string reissueCardIDm, string reissueCardCid)
        {
            var request = new RequestSpModelChgRequest();
            foreach (var card in _topMenuSessionProvider.GetUnreceivedSuicaCardProvider().UnreceivedCardList)
            {
                // A card without user info is sent with user number 0. The group user number goes
                // only when the app state has one, otherwise null. The card status code's name is
                // sent with its leading underscores trimmed.
                request.AddCard(
                    card.IDm,
                    card.Cid,
                    card.UserInfo?.UserNumber ?? 0,
                    _appStateService.HasGroupUserNumber ? _appStateService.GroupUserNumber : null,
                    card.UserInfo?.Group?.Optimist,
                    card.ModelChangeInfo?.FirstTimeFlg ?? false,
                    card.ModelChangeInfo?.CardStatusCode?.ToString().TrimStart('_'),
                    card.IDm == reissueCardIDm && card.Cid == reissueCardCid);
            }
            var spModelChgResponse = await _webAPI.RequestSpModelChgAsync(request);
            // A missing response or header hands a null result code to the converter.
            var resultCode = BusinessResultCodeConverter.Convert(spModelChgResponse?.Header?.ResultCode);
            if (!resultCode.IsSuccessCode())
            {
                return resultCode;
            }

            // Takes the first SE info the chip provider emits, or null if it completes without
            // one.
            var seInfo = await _felicaProvider.GetSeInfo().FirstOrDefaultAsync();
            // The temporary user number and the chip's SE id, SEP id and type are both needed for
            // the issue-data request. If either is missing, Unknown is returned with no further
            // calls.
            if (seInfo == null || spModelChgResponse.UserNumberTemp == null)
            {
                Logger.Debug("Required value SeInfo or UserNumberTemp is null.");
                return BusinessResultCode.Unknown;
            }

            var getCardRequest = new GetCardRequest();
            getCardRequest.SetUserInfoTemp(spModelChgResponse.UserNumberTemp.Value);
            getCardRequest.SetIssueData(seInfo.SeId, seInfo.SepId, seInfo.SeType);
            var getCardResponse = await _webAPI.GetCardAsync(getCardRequest);
            resultCode = BusinessResultCodeConverter.Convert(getCardResponse?.Header?.ResultCode);
            if (!resultCode.IsSuccessCode())
            {
                return resultCode;
            }

            // The linkage data and one-time password from the issue data are written to the chip.
            // The subjects are updated only after this call returns.
            var issuedCard = await _felicaProvider.IssueNewCard(getCardResponse.IssueData.LinkageData, getCardResponse.IssueData.Otp);
            ReissuedSuicaCardCid.OnNext(issuedCard.GetCid());
            ReissuedSuicaCardIdm.OnNext(issuedCard.GetIDm());

            await _appStateService.InitializeChip();
            await _appStateService.GetSuicaCardInfoAsync(true);
            // At this point this is the issue-data step's result code, which has already passed
            // the success check.
            return resultCode;
        }
    }
}
