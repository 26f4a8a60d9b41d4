/*
 * Declares the flow for changing a card's registered name. The card being edited is identified by
 * IDm and CID subjects, user data is held in UserInfo and the current name in
 * CurrentSuicaCardName. Three Task<bool> calls get user data, update it and get card data, and
 * each takes a list of card records, so one call can cover several cards.
 */
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.API.NAKAQT;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using System.Reactive.Subjects;

namespace Suica.Model.SuicaNameChange
{
    /// <summary>
    /// UserInfo is a ReplaySubject while CurrentSuicaCardName is a BehaviorSubject, so only the
    /// name has a current Value that can be read without subscribing.
    /// </summary>
    public interface ISuicaNameChangeService
    {
        // ===================================================================
        // common
        // ===================================================================
        #region common

        ReplaySubject<string> CurrentSuicaNameChangeIDm { get; }
        /// <summary>
        /// The second half of the card identity, together with CurrentSuicaNameChangeIDm.
        /// </summary>
        ReplaySubject<string> CurrentSuicaNameChangeCid { get; }
        #endregion // common

        // ===================================================================
        // suica name change
        // ===================================================================

        #region suica name change

        /// <summary>
        /// ユーザ情報
        /// </summary>
        ReplaySubject<MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse.UserInfo> UserInfo { get; }

        /// <summary>
        /// 現在の記名Suica名称
        /// </summary>
        BehaviorSubject<string> CurrentSuicaCardName { get; }

        /// <summary>
        /// JRE意志確認グループ｜利用者情報取得
        /// </summary>
        /// <param name="cardList">対象カード一覧</param>
        /// <returns></returns>
        Task<bool> GetUserInfoDataObservable(List<GetUserInfoDataCard> cardList);
        /// <summary>
        /// JRE意志確認グループ｜利用者情報更新
        /// </summary>
        /// <param name="cardList">対象カード一覧</param>
        /// <returns></returns>
        Task<bool> UpdateUserInfoObservable(List<UpdateUserInfoCard> cardList);

        /// <summary>
        /// JRE意志確認グループ｜カード情報取得
        /// </summary>
        /// <param name="cardList">対象カード一覧</param>
        /// <returns></returns>
        Task<bool> GetSuicaCardInfoObservable(List<GetSuicaCardInfoCard> cardList);
        #endregion // suica name change

    }
}
