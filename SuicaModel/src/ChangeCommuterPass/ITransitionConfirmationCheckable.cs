/*
 * Contract for transition-confirmation checks. Pass identifiers and flags arrive as read-only
 * streams. GetReservationTicketInfoAsync takes the identifiers and flags as arguments, and its
 * refund type and bank account default to null.
 */
using System;
using System.Reactive.Subjects;
using MobileSuicaNGAPI.API.NAKHTK;

namespace Suica.Model.ChangeCommuterPass;

public interface ITransitionConfirmationCheckable
{
    IObservable<string> PassIDm { get; }
    IObservable<string> PassCid { get; }
	/// <summary>
	/// As a ReplaySubject, callers can push into this, and late subscribers receive the buffered
	/// values, unlike the read-only streams around it.
	/// </summary>
	ReplaySubject<bool> TransitionTreatFlag { get; } //交通系か、非交通系か　をあらわす。

	IObservable<bool> TransitionConfirmationFlag { get; }

   //未取引有効チケット  MSI-NG-SD-062
    Task<GetPurchaseRefundPassInfoResponse> GetReservationTicketInfoAsync(
        string idm,
        string cid,
        bool reservationChangeSectionFlag,
        bool transitionTreatFlag,
        bool isOffPeak,
        string refundTypeString = null,
        GetPurchaseRefundPassInfoRequest.BankAccount bankAccount = null);


	//この２種類は、交換か再購入の判定に利用する。
	IObservable<bool> SelectDateOperationFlag { get; } //購入開始日の指定が可能であるか
    IObservable<bool> ReservationChangeSectionFlag { get; } //区間変更予約か

    IObservable<bool> ReservationSchoolPassUnApprovedFlag { get; } //学割未承認

    //払戻料金情報
    IObservable<GetPurchaseRefundPassInfoResponse.RefundInfo> RefundInfo { get; }

    //現在購入中のお客様がご利用中の定期券種別
    IObservable<Suica.Model.CommuterPassPurchase.PassType?> PassFareCommuterPass { get; }
}
