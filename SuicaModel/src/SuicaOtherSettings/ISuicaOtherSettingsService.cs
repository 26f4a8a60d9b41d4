/*
 * Declares the other-settings flow for a card. Three BehaviorSubject<bool> flags hold the SF
 * payment, voice-guidance and Touch de GO Shinkansen switches, each with a current Value.
 * GetOtherSettingsInfoObservable fetches settings for a list of cards, and
 * RequestServInfoChgObservable sends a change request for a list of cards.
 */
using Suica.Model.Enum;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using System.Reactive.Subjects;

namespace Suica.Model.SuicaOtherSettings
{
    /// <summary>
    /// The two calls report differently: the change request returns a BusinessResultCode, while the
    /// fetch returns only a bool.
    /// </summary>
    public interface ISuicaOtherSettingsService
    {
        // ===================================================================
        // common
        // ===================================================================
        #region common
        ReplaySubject<string> CurrentSuicaOtherSettingsIDm { get; }
        /// <summary>
        /// Pairs with CurrentSuicaOtherSettingsIDm to identify the target card.
        /// </summary>
        ReplaySubject<string> CurrentSuicaOtherSettingsCid { get; }
        #endregion // common

        // ===================================================================
        // suica other settings
        // ===================================================================

        #region suica other setting

        /// <summary>
        /// SF決裁利用可否フラグ
        /// </summary>
        BehaviorSubject<bool> IsSfUsableEnabled { get; }

        /// <summary>
        /// 音声案内利用可否フラグ
        /// </summary>
        BehaviorSubject<bool> IsVoiceGuidanceEnabled { get; }

        /// <summary>
        /// タッチでGO・新幹線利用可否フラグ
        /// </summary>
        BehaviorSubject<bool> IsTouchDeGoShinkansenEnabled { get; }

        /// <summary>
        /// JRE意志確認グループ｜サービス情報変更申込
        /// </summary>
        /// <returns></returns>
        Task<BusinessResultCode> RequestServInfoChgObservable(List<RequestServInfoChgCard> cardList);




        /// <summary>
        /// JRE意志確認グループ｜その他設定情報取得
        /// </summary>
        /// <param name="cardList">対象カード一覧</param>
        /// <returns></returns>
        Task<bool> GetOtherSettingsInfoObservable(List<SuicaOtherSettingsCard> cardList);

        #endregion // suica other setting



    }

}
