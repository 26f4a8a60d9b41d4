/*
 * Declares disposal of an unreceived Suica with refund. It inherits the bank-entry subjects of
 * IBankSearchable and exposes the target card and refund account as read-only streams. The fetched
 * refund information is split into separate user-status, SF, pass and green refund streams.
 * GetQuitRefundInfoUploadAsync returns the whole response as a Task, while
 * RequestQuitRefundInfoUpload is an observable of BusinessResultCode, so callers subscribe to it
 * for the result.
 */
using MobileSuicaNGAPI.API.NAKAQT;
using Suica.Model.SearchBank;
using System.Reactive.Subjects;

namespace Suica.Model.UnReceivedCard
{
    /// <summary>
    /// All of its own state is read-only IObservable, unlike the ReplaySubjects it inherits, which
    /// callers can push into.
    /// </summary>
    public interface IDeleteUnreceivedSuicaCardService: IBankSearchable
    {
        // ===================================================================
        // common
        // ==================================================================
        #region 利用者情報

        /// <summary>
        /// 破棄対象の未受取Suica
        /// </summary>
        IObservable<string> DeleteCardIDm { get; }

        /// <summary>
        /// The second part of the card identity, alongside DeleteCardIDm.
        /// </summary>
        IObservable<string> DeleteCardCid { get; }

        #endregion // 利用者情報

        #region 払戻口座情報

        /// <summary>
        /// 口座名称
        /// </summary>
        IObservable<CheckAccountInputResponse.BankAccount> BankAccountName { get; }

        /// <summary>
        /// Suica引取拒否通知情報送信時利用口座情報
        /// </summary>
        IObservable<RequestQuitRefundInfoUploadRequest.BankAccount> RefundBankAccount { get; }

        #endregion // 払戻口座情報

        // ===================================================================
        // delete unreceived card
        // ==================================================================
        #region delete unreceived card
        /// <summary>
        /// JRE意志確認グループ｜利用者取得情報(回収時)
        /// </summary>
        IObservable<GetQuitRefundInfoUploadResponse.UserInfoStatus> RefundCardUserInfoStatus { get; }

        /// <summary>
        /// SF払戻情報
        /// </summary>
        IObservable<GetQuitRefundInfoUploadResponse.SfRefundInfo> RefundCardSfRefundInfo { get; }

        /// <summary>
        /// 定期券払戻情報
        /// </summary>
        IObservable<GetQuitRefundInfoUploadResponse.PassRefundInfo> RefundCardPassRefundInfo { get; }

        /// <summary>
        /// グリーン券払戻情報
        /// </summary>
        IObservable<GetQuitRefundInfoUploadResponse.GreenRefundInfo> RefundCardGreenRefundInfo { get; }

        /// <summary>
        /// JRE意志確認グループ｜利用者取得情報(回収時)
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">CID</param>
        /// <returns></returns>
        Task<GetQuitRefundInfoUploadResponse> GetQuitRefundInfoUploadAsync(string idm, string cid);

        /// <summary>
        /// SF払戻情報欄を表示するかどうか
        /// </summary>
        IObservable<bool> IsShowSfRefund { get; }

        /// <summary>
        /// Synchronous, with no arguments and no return value.
        /// </summary>
        void Initialize();
        /// <summary>
        /// JRE意志確認グループ｜本人情報(回収時)
        /// </summary>
        IObservable<Suica.Model.Enum.BusinessResultCode> RequestQuitRefundInfoUpload();
        #endregion // delete unreceived card
    }
}
