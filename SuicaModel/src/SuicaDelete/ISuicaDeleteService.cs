/*
 * Declares the Suica deletion flow. The target card's IDm and CID are kept in ReplaySubjects, and
 * the refund amount and status records in BehaviorSubjects. The three async calls return raw
 * response objects from the NAKAQT namespace rather than a bool or a result code, so callers check
 * each response themselves. Because these state holders are BehaviorSubjects, their latest value
 * can be read directly or received at once on subscribing.
 */
using Suica.Model.MembershipMenuSelectedSuicaCard;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.SuicaDelete
{
    /// <summary>
    /// BeforeChgCardList is an ObservableCollection of GetBeforeChgCardInfoResponse.Card, so a list
    /// bound to it raises change events as cards are added or removed.
    /// </summary>
    public interface ISuicaDeleteService
    {
        // ===================================================================
        // common
        // ===================================================================
        #region common

        ReplaySubject<string> CurrentSuicaDeleteIDm { get; }
        /// <summary>
        /// Forms the card identity together with CurrentSuicaDeleteIDm. Both are ReplaySubjects, so
        /// a screen that subscribes late can still receive a card already selected.
        /// </summary>
        ReplaySubject<string> CurrentSuicaDeleteCid { get; }
        #endregion // common
        // ===================================================================
        // suica delete
        // ===================================================================
        #region suica delete

        /// <summary>
        /// SF払戻額
        /// </summary>
        BehaviorSubject<int?> RefundSfBalance { get; }

        /// <summary>
        /// 交付前カード情報
        /// </summary>
        ObservableCollection<MobileSuicaNGAPI.API.NAVAMC.GetBeforeChgCardInfoResponse.Card> BeforeChgCardList { get; }

        /// <summary>
        /// 引取拒否申込利用者情報
        /// </summary>
        BehaviorSubject<MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusResponse.Card> QuitRefundUserStatus { get; }

        /// <summary>
        /// 分離証取得情報
        /// </summary>
        BehaviorSubject<MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse.Card> GetQuitRefundInfo { get; }

        /// <summary>
        /// JRE意志確認グループ｜状態確認(分離証)
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">CID</param>
        /// <returns></returns>
        Task<MobileSuicaNGAPI.API.NAKAQT.CheckQuitRefundUserStatusResponse> CheckQuitRefundUserStatusAsync(string idm, string cid);

        /// <summary>
        /// JRE意志確認グループ｜情報取得(分離証)
        /// </summary>
        /// <param name="card">分離証カード情報</param>
        /// <returns></returns>
        Task<MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse> GetQuitRefundInfoAsync(GetQuitRefundInfoCard card);
        #endregion // suica delete

        /// <summary>
        /// JRE意志確認グループ｜本人情報(分離証)
        /// </summary>
        /// <param name="card">カード情報</param>
        /// <returns></returns>
        Task<MobileSuicaNGAPI.API.NAKAQT.RequestQuitRefundInfoResponse> RequestQuitRefundInfoAsync(RequestQuitRefundInfoCard card);
    }
}
