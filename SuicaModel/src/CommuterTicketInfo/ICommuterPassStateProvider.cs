/*
 * Commuter pass menu state contract. GetPassMenuObservable takes idm and cid and returns a bool.
 * The other members are streams of eligibility flags, the ticket face, purchase and redelivery
 * codes, and the current pass identifiers. CommuterPassState is the only ReplaySubject, so it is
 * the one member callers can push into.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.CommuterTicketInfo;

/// <summary>
/// None is the zero value, so an unassigned CommuterPassState reads as None.
/// </summary>
public enum CommuterPassState
{
	None, Normal, Green, Renewal, ExpiringSoon, Expired
}

public interface ICommuterPassStateProvider
{
	IObservable<bool> ExistsPurchasedPass { get; }
	IObservable<bool> CanPurchaseNewPass { get; }
	IObservable<bool> CanChangeSection { get; }
	IObservable<bool> CanContinue { get; }
	IObservable<bool> CanHistoryPurchase { get; }
	IObservable<bool> CanRefund { get; }
	IObservable<bool> ExistsReDeliveryTicket { get; }
	IObservable<bool> ExistsReservationTicket { get; }
	IObservable<bool> ExistsRefundReservationTicket { get; }

	IObservable<bool> ExistsReservationChangeSectionTicket { get; }

	IObservable<bool> ExistsReservationSchoolPassUnApproved { get; }
	IObservable<bool> ExistsReservationNonPurchase { get; }


	IObservable<GetPassMenuInfoResponse.CommuterPassInfoTicketFace> TicketFace { get; }
	/// <summary>
	/// NewPassPurchase is an int stream, unlike the enum-typed HistoryPurchase, Redelivery and
	/// ReservationNewPass.
	/// </summary>
	IObservable<int> NewPassPurchase { get; }
	IObservable<eHistoryPurchase> HistoryPurchase { get; }

	IObservable<eRedelivery> Redelivery { get; }
	IObservable<eReservationNewPass> ReservationNewPass { get; }
	IObservable<string> CurrentCommuterPassIDm { get; }
	IObservable<string> CurrentCommuterPassCid { get; }

	IObservable<bool> ExistsReservationSchoolPassModifiable { get; }
	IObservable<bool> SchoolPassServiceBlockage { get; }
	IObservable<bool> OtherCompanyValidPass { get; }
	ReplaySubject<CommuterPassState> CommuterPassState { get; }
	Task<bool> GetPassMenuObservable(string idm, string cid);
}
