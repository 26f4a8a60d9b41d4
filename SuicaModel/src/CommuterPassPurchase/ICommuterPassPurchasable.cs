/*
 * Minimal purchase contract: a read-only purchase ticket-face stream plus a pushable off-peak
 * agreement ReplaySubject.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using System;
using System.Reactive.Subjects;

namespace Suica.Model.CommuterPassPurchase;

public interface ICommuterPassPurchasable
{
	// 購入時情報
	IObservable<GetPurchaseRefundPassInfoResponse.TicketFace> PurchaseTicketFace { get; }

	// オフピーク定期券利用承諾
	ReplaySubject<bool> IsAgreementOffpeak { get; }
}
