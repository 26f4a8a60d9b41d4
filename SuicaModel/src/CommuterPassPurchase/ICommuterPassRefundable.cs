/*
 * Refund counterpart of the purchasable contract, exposing only a read-only refund ticket-face
 * stream.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using System;
using System.Reactive.Subjects;

namespace Suica.Model.CommuterPassPurchase;

public interface ICommuterPassRefundable
{
	// 購入時情報
	IObservable<GetPurchaseRefundPassInfoResponse.TicketFace> RefundTicketFace { get; }
}
