/*
 * Wraps three web API calls for the quit-refund flow and republishes their per-card results
 * through subjects that screens can observe. CheckQuitRefundUserStatusAsync and
 * GetQuitRefundInfoAsync each send a one-card request and pick the response card whose IDm and Cid
 * both match. They push that card into QuitRefundUserStatus or GetQuitRefundInfo, and
 * GetQuitRefundInfoAsync also pushes its SF balance into RefundSfBalance; both throw when no card
 * matches. ExistsUnfinished is derived from the latest status card. The selected IDm and Cid come
 * from the card-selection service rather than being stored here. RequestQuitRefundInfoAsync sends
 * the final application and returns the response without touching any subject.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.Client;
using Suica.Model.ApplicationStates;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Debug.Utility;

namespace Suica.Model.SuicaDelete
{
    /// <summary>
    /// 退会払い戻しサービス
    /// </summary>
    public class SuicaDeleteService : ISuicaDeleteService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;
        /// <summary>
        /// Owns the currently selected IDm and Cid; CurrentSuicaDeleteIDm and CurrentSuicaDeleteCid
        /// hand out its subjects directly, so values emitted there reach subscribers of either
        /// property.
        /// </summary>
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;

        /// <summary>
        /// 変更前カード一覧
        /// </summary>
        public ObservableCollection<MobileSuicaNGAPI.API.NAVAMC.GetBeforeChgCardInfoResponse.Card> BeforeChgCardList { get; } = new ObservableCollection<MobileSuicaNGAPI.API.NAVAMC.GetBeforeChgCardInfoResponse.Card>();

        /// <summary>
        /// 退会払い戻しユーザー状態
        /// </summary>
        public BehaviorSubject<MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusResponse.Card> QuitRefundUserStatus { get; } = new BehaviorSubject<MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusResponse.Card>(new MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusResponse.Card(idm: "", cid: "", userInfoStatus: new MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusResponse.UserInfoStatus()));

        /// <summary>
        /// 退会払い戻し情報
        /// </summary>
        public BehaviorSubject<MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse.Card> GetQuitRefundInfo { get; } = new BehaviorSubject<MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse.Card>(new MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse.Card("", "", new MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse.UserInfoStatus(), new MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse.SfRefundInfo(), new MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse.PassRefundInfo(), new MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse.GreenRefundInfo()));

        /// <summary>
        /// 退会払い戻しの移行措置フラグ
        /// </summary>
        public BehaviorSubject<bool> TransitionTreatFlag { get; } = new BehaviorSubject<bool>(true);

        /// <summary>
        /// 退会払い戻し時のSF残額
        /// </summary>
        public BehaviorSubject<int?> RefundSfBalance { get; } = new BehaviorSubject<int?>(0);

        /// <summary>
        /// 退会払い戻しサービス
        /// </summary>
        /// <param name="webAPI"></param>
        /// <param name="appStateService"></param>
        /// <param name="felicaProvider"></param>
        /// <param name="membershipMenuSelectedSuicaCardService"></param>
        public SuicaDeleteService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider, IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
        }

        /// <summary>
        /// 現在画面で選択されているIDm情報を取得します
        /// </summary>
        public ReplaySubject<string> CurrentSuicaDeleteIDm => _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm;

        /// <summary>
        /// 現在画面で選択されているCid情報を取得します
        /// </summary>
        public ReplaySubject<string> CurrentSuicaDeleteCid => _membershipMenuSelectedSuicaCardService.SelectedSuicaCid;

        /// <summary>
        /// 未完了の処理があるかを判定
        /// </summary>
        public IObservable<bool> ExistsUnfinished => QuitRefundUserStatus.Select(x => x.UserInfoStatus?.HasGreenTicketExchange == true || x.UserInfoStatus?.HasGreenTicketPresent == true || x.UserInfoStatus?.HasSFSettlementInfo == true || x.UserInfoStatus?.HasSuicaPocket == true);

        /// <summary>
        /// Fetches the user status for one card and publishes the matching card. When no card
        /// matches, the exception is thrown before publishing, so QuitRefundUserStatus keeps its
        /// previous value.
        /// </summary>
        public async Task<MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusResponse> CheckQuitRefundUserStatusAsync(string idm, string cid)
        {
            var res = await CheckQuitRefundUserStatusImpl(idm, cid);
            // The null-conditional operators make a null response or null card list end in the
            // same exception as a list with no card whose Cid and IDm both match.
            var card = res?.CardList?.FirstOrDefault(c => c.Cid == cid && c.IDm == idm);
            if (card == null)
            {
                Logger.Debug("Required response value:quitRefundUserStatus is null");
                throw new Exception("Required response value:quitRefundUserStatus is null");
            }
            // Emitting here makes ExistsUnfinished recompute for its subscribers. For example, a
            // status card with only HasSuicaPocket true yields true, while null flags count as
            // false.
            QuitRefundUserStatus.OnNext(card);

            return res;
        }

        /// <summary>
        /// 退会払い戻しユーザー状態確認
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        private async Task<MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusResponse> CheckQuitRefundUserStatusImpl(string idm, string cid)
        {
            var request = new MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusRequest();
            // The request carries exactly one card, built from the two arguments, so the response
            // is expected to contain that card back.
            request.AddCard(idm: idm, cid: cid);

            return await _webAPI.CheckQuitRefundUserStatusAsync(request);
        }

        /// <summary>
        /// 退会払い戻し情報取得
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public async Task<MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse> GetQuitRefundInfoAsync(GetQuitRefundInfoCard card)
        {
            var res = await GetQuitRefundInfoImpl(card);
            // The match needs both Cid and IDm from the caller's card; a card with the same Cid
            // but a different IDm is not accepted.
            var quitRefundInfo = res.CardList.FirstOrDefault(c => c.Cid == card.Cid && c.IDm == card.IDm);
            if (quitRefundInfo == null)
            {
                Logger.Debug("Required response value:quitRefundInfo is null");
                throw new Exception("Required response value:quitRefundInfo is null");
            }
            // The full info card is published before its SF balance, so a subscriber to
            // RefundSfBalance that reads GetQuitRefundInfo.Value already sees the matching card.
            // The balance is an int? and may be pushed as null.
            GetQuitRefundInfo.OnNext(quitRefundInfo);
            RefundSfBalance.OnNext(quitRefundInfo.SfRefundInfo.SfBalance);

            return res;
        }

        /// <summary>
        /// 退会払い戻し情報取得
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        private async Task<MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse> GetQuitRefundInfoImpl(GetQuitRefundInfoCard card)
        {
            var request = new MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoRequest();
            // The transition flag is sent as null rather than taken from TransitionTreatFlag, and
            // the chip data comes from the caller's IcChipInfo.
            request.AddCard(idm: card.IDm, cid: card.Cid, transitionTreatFlag: null, chipInfo: card.IcChipInfo);

            return await _webAPI.GetQuitRefundInfoAsync(request);
        }

        /// <summary>
        /// 退会払い戻し申請
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public async Task<MobileSuicaNGAPI.API.NAKAQT.RequestQuitRefundInfoResponse> RequestQuitRefundInfoAsync(RequestQuitRefundInfoCard card)
        {
            //　業務区分固定値「01」

            var request = new MobileSuicaNGAPI.API.NAKAQT.RequestQuitRefundInfoRequest();
            request.Header.BusinessType = "01";
            // transitionTreatFlag is always sent as null and businessID is always the fixed 109.
            // Only idm, cid, refund, bank and chip data come from the caller's card.
            request.AddCard(idm: card.IDm, cid: card.Cid, transitionTreatFlag: null, refundInfo: card.RefundInfo, bankAccount: card.BankAccount, icChipInfo: card.IcChipInfo, businessID: 109);

            // The response is returned as received. QuitRefundUserStatus, GetQuitRefundInfo and
            // RefundSfBalance keep the values from the last status and info fetches.
            return await _webAPI.RequestQuitRefundInfoAsync(request);
        }
    }
}
