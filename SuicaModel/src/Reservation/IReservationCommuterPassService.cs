/*
 * Declares the facade for reserving a commuter pass. It inherits the bank-search,
 * transition-confirmation and commuter-pass purchase contracts, so one service carries all of that
 * state. Fare and route data are exposed as observables and observable collections, the user's
 * choices of start date, fare and period as ReplaySubjects, and the server exchanges as Tasks
 * keyed by the card's IDm and CID. Those exchanges are fare lookup, purchase, cancellation,
 * settlement-status check and card access.
 */
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.SearchBank;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Subjects;

namespace Suica.Model.Reservation
{
    /// <summary>
    /// 予約定期購入の外部公開ファサードインターフェース
    /// </summary>
    public interface IReservationCommuterPassService : IBankSearchable, ITransitionConfirmationCheckable, ICommuterPassPurchasable
    {
        /// <summary>
        /// The route list for the double-section case, kept apart from the plain
        /// ReservationRouteList below; both use the RouteList type from GetPassFareInfoResponse.
        /// </summary>
        IObservable<GetPassFareInfoResponse.RouteList> ReservationRouteListDoubleSection { get; }
        IObservable<GetPassFareInfoResponse.RouteList> ReservationRouteList { get; }
        /// <summary>
        /// An ObservableCollection, so bound views refresh whenever fare rows are added or removed.
        /// </summary>
        ObservableCollection<GetPassFareInfoResponse.FareList> Fares { get; }
        /// <summary>
        /// Candidate dates are held in an observable collection so that a picker bound to it
        /// follows changes.
        /// </summary>
        ObservableCollection<DateTime> UsingStartDateCandidates { get; }
        /// <summary>
        /// The element type is nullable, so null can be pushed to clear the date; the same holds
        /// for Fare and Period below.
        /// </summary>
        ReplaySubject<DateTime?> UsingStartDate { get; }
        ReplaySubject<int?> Fare { get; }
        ReplaySubject<int?> Period { get; }
        /// <summary>
        /// GooglePayで入力したトークン
        /// </summary>
        ReplaySubject<string> GooglePayTokenSubject { get; }
        /// <summary>
        /// The ticket-face data taken from the fare-info response, exposed as a read-only stream.
        /// </summary>
        IObservable<GetPassFareInfoResponse.TicketFace> ReservationPassTicketFace { get; }
        /// <summary>
        /// 予約変更の定期情報を取得します
        /// </summary>
        IObservable<GetPurchaseRefundPassInfoResponse.CommuterPassInfo> ReservationCardInfoObservable { get; }

        #region Offpeak

        /// <summary>
        /// Two separate off-peak streams: the first is a display flag and the second the off-peak
        /// flag itself.
        /// </summary>
        IObservable<bool> OffpeakDisplayFlg { get; }
        IObservable<bool> OffpeakFlg { get; }
        /// <summary>
        /// Off-peak fare candidates kept in an observable collection for binding, next to the
        /// single OffpeakInfo stream.
        /// </summary>
        ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; }
        IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo { get; }

        #endregion // Offpeak

        /// <summary>
        /// 予約キャンセルする
        /// </summary>
        /// <returns></returns>
        Task<DeletePassReservationResponse> CancelReservationAsync(string idm, string cid);

        /// <summary>
        /// 予約変更の運賃期間を取得します
        /// </summary>
        /// <returns></returns>
        Task<GetPassFareInfoResponse> GetReservationTicketFareInfo(string idm, string cid, bool transitionConfirmationFlag = false);

        /// <summary>
        /// 予約定期購入通信
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="transitionConfirmationFlag"></param>
        /// <returns></returns>
        Task<RequestPassPurchaseResponse> RequestPurchaseResevationPass(string idm, string cid, bool reservationChangeSectionFlag, bool transitionTreatFlag, bool isOffPeak, eSettlementInfoMode? settlementInfoMode, bool? oneShotflag = default, RequestPassPurchaseRequest.CreditCard creditCard = default, GetPurchaseRefundPassInfoResponse.RefundInfo refundInfo = default, RequestPassPurchaseRequest.BankAccount bankAccount = default);

        #region 決済情報

        /// <summary>
        /// クレジットカード解約メッセージで出力されるクレジットカード情報
        /// </summary>
        IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard> RefundCreditCard { get; }

        /// <summary>
        /// SF決済処理状態確認
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">CID</param>
        /// <param name="businessID">決済事業者ID</param>
        /// <returns></returns>
        Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(string idm, string cid, int? businessID);

        #endregion // 決済情報

        /// <summary>
        /// 電話番号下4桁を取得
        /// </summary>
        Task<Unit> CardAccessAsync(string cid, string linkageData);


    }
}
