/*
 * Read-only reactive view of the current commuter pass. Every member is an IObservable, so
 * consumers subscribe rather than query, and none of them offers a way to push values. The ticket
 * face comes from two response types, card info and pass menu, with parallel Name/PassMenuInfoName
 * and PassExpiryState/PassMenuInfoExpiryState streams. Nullable element types such as PassType?,
 * int? and DateTime? allow a stream to emit null. Besides the pass data, it publishes Boolean
 * flags for purchase, section change, continuation, refund and reservation states.
 */
using System.Reactive.Subjects;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.CommuterTicketInfo;

namespace Suica.Model.BusinessEntity.Tickets;

public interface ICurrentCommuterPassProvider
{
    IObservable<GetSuicaCardInfoResponse.CommuterPassInfoTicketFace> CurrentCommuterPassTicketFace { get; }
    IObservable<GetPassMenuInfoResponse.CommuterPassInfoTicketFace> PassMenuInfoTicketFace { get; }
    IObservable<string> CurrentCommuterPassCid { get; }
    IObservable<string> CurrentCommuterPassIDm { get; }
    IObservable<PassType?> PassType { get; }
    IObservable<int?> TermOfValidity { get; }
    IObservable<string> DepartureStation { get; }
    IObservable<string> ArrivalStation { get; }
    IObservable<string> DepartureStation2 { get; }
    IObservable<string> ArrivalStation2 { get; }
    IObservable<string> SpecialSection { get; }
    IObservable<bool> IsSpecialSectionVisible { get; }
    IObservable<string> SpecialSectionDepartureStationName { get; }
    IObservable<string> SpecialSectionArrivalStationName { get; }
    IObservable<int?> Fare { get; }
    IObservable<string> RoutedStationSummaryDisplay { get; }
	IObservable<DateTime?> UsingStartDate { get; }
	IObservable<DateTime?> UsingEndDate { get; }
    IObservable<int?> UsingExpired { get; }
    IObservable<TicketExpiryState?> PassExpiryState { get; }
    IObservable<TicketExpiryState?> PassMenuInfoExpiryState { get; }
    IObservable<string> Name { get; }
    IObservable<string> PassMenuInfoName { get; }
    IObservable<DateTime?> PublishDate { get; }
	IObservable<bool> ExistsPurchasedPass { get; }
	IObservable<bool> CanChangeSection { get; }
	IObservable<bool> CanPurchaseNew { get; }
	IObservable<bool> CanContinue { get; }
	IObservable<bool> CanPurchaseFromHistory { get; }
	IObservable<eHistoryPurchase> HistoryPurchase { get; }
	IObservable<bool> CanRefund { get; }
    IObservable<bool> ExistsReDeliveryTicket { get;}
    IObservable<bool> ExistsReservationTicket { get; }
    IObservable<bool> ExistsReservationChangeSectionTicket { get; }
    IObservable<bool> ExistsRefundReservationTicket { get; }
	IObservable<bool> ExistsReservationSchoolPassUnApproved { get; }
    IObservable<bool> ExistsReservationNonPurchase { get; }
}

/// <summary>
/// Valid is the zero value, so an unassigned TicketExpiryState reads as Valid; Refunded sits beside
/// the three time-based states.
/// </summary>
public enum TicketExpiryState
{
    Valid,
    ExpireSoon,
    Expired,
    Refunded,
}

/// <summary>
/// Unknown is the zero value, so a default TicketType is Unknown rather than any real ticket kind.
/// </summary>
public enum TicketType
{
    Unknown,
    Teiki,
    Green,
    EventTicket
}
