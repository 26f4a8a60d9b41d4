/*
 * Declares the event ticket workflow: menu info, purchase info before payment, the purchase after
 * payment, refund info and refund requests, IC chip info under reissue, and ticket face images.
 * Bank search is inherited from IBankSearchable. Results are exposed through Rx subjects and
 * observables, while the async methods return a bool, a condition or a BusinessResultCode.
 * ReplaySubject members pass their buffered values to late subscribers, so a screen that
 * subscribes later still sees values already pushed.
 */
using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.Constants;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using System;
using System.Threading.Tasks;

namespace Suica.Model.EventTicket
{
    /// <summary>
    /// Because this interface inherits IBankSearchable, every implementer must also provide its
    /// bank search members.
    /// </summary>
    public interface IEventTicketService : IBankSearchable
    {
        /// <summary>
        /// Idm and Cid are ReplaySubjects, so values pushed into them stay available to later
        /// subscribers, up to whatever buffer the implementation sets.
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> Idm { get; }

        System.Reactive.Subjects.ReplaySubject<string> Cid { get; }

        /// <summary>
        /// Callers get a read-only list: they can observe it for changes, but only the
        /// implementation can add or remove items.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyObservableCollection<EventTicketService.EventTicketInfo> EventTicketInfoList { get; }

        /// <summary>
        /// チケット券面情報
        /// </summary>
        IObservable<GetEventPurchaseInfoResponse.TicketFace> PurchaseTicketFace { get; }

        /// <summary>
        /// イベントチケットのメニュー情報を取得
        /// </summary>
        Task<bool> GetEventMenuInfo();

        /// <summary>
        /// 購入券面を指定した商品IDが含まれているか変換
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<int> SelectedItemPosition { get; }

        /// <summary>
        /// 購入ボタンを押すスイッチ
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<bool> ShowPurchaseButton { get; }

        /// <summary>
        /// 購入券面を指定した商品IDが含まれているか変換
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<int /*eventCode*/?> EventCode { get; }

        /// <summary>
        /// チケット券面情報
        /// </summary>
        IObservable<GetEventMenuInfoResponse.TicketFace> TicketFace { get; }

        /// <summary>
        /// 利用可能条件情報
        /// </summary>
        IObservable<GetEventMenuInfoResponse.Condition> Condition { get; }

        /// <summary>
        /// 払い戻しイベント情報
        /// </summary>
        IObservable<GetEventRefundInfoResponse.RefundInfo> RefundInfo { get; }

        #region 購入

        /// <summary>
        /// 【決済処理前】
        /// </summary>
        /// <param name="businessType">処理分類</param>
        /// <param name="eventCode">商品ID</param>
        Task<GetEventPurchaseInfoResponse.Condition> GetEventPurchaseInfo(PurchaseEventTicketInfoBusinessType businessType, int eventCode, string originalDate);

        /// <summary>
        /// 【決済処理後】
        /// </summary>
        Task<BusinessResultCode> EventPurchase(int eventCode, int amount, eSettlementInfoMode settlementInfoMode, string token, string tdsrTransId);
        #endregion

        #region 払い戻し

        /// <summary>
        /// 払い戻し情報取得
        /// </summary>
        Task<BusinessResultCode> GetRefundEventTicketInfo();

        /// <summary>
        /// 払い戻し申込み
        /// </summary>
        Task<BusinessResultCode> RequestEventRefundAsync(string idm, string cid, RequestEventRefundRequest.RefundInfoContents contents, RequestEventRefundRequest.BankAccount bankAccount);

        #endregion

        #region 再発券

        /// <summary>
        /// Returns only a BusinessResultCode, so callers branch on the code, where Succeeded is 0.
        /// </summary>
        Task<BusinessResultCode> GetEventIcChipInfo();

        #endregion

        #region 券面画像
        /// <summary>
        /// 券面画像のバイナリを返す
        /// </summary>
        byte[] GetTickeFaceImageBody(string imageUrl);
        #endregion

    }
}
