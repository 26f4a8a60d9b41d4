/*
 * Student pass reservation contract. School and customer details are BehaviorSubjects, so bound
 * inputs always have a current value, while card images and route info are ReplaySubjects.
 * ReservationCommuterPassStudent takes the two card images as base64 strings, separate from the
 * byte arrays in StudentCardFrontData and StudentCardBackData.
 */
using System.Collections.Generic;
using System.Reactive.Subjects;
using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Enum;

namespace Suica.Model.CommuterPassStudent;

/// <summary>
/// New is the zero value, so an unassigned CommuterPassStudentBusinessType reads as New.
/// </summary>
public enum CommuterPassStudentBusinessType
{
	New,
	History,
	Continue,
	Reservation,
}

public interface ICommuterPassStudentService
{
	//学割
	ReplaySubject<CommuterPassStudentBusinessType> ReservationStudentPassBusinessType { get; }


	/// <summary>
	/// PurchaseCondition and GraduationYM are plain settable properties rather than streams.
	/// </summary>
	GetPurchaseRefundPassInfoResponse.Condition PurchaseCondition { get; set; }
	public ReplaySubject<GetPurchaseRefundPassInfoResponse.TicketFace> PurchaseTicketFace { get; }


	//学割
	ReplaySubject<byte[]> StudentCardFrontData { get; }
	ReplaySubject<byte[]> StudentCardBackData { get; }

	Task<BusinessResultCode> ReservationCommuterPassStudent(string base64FrontCard, string base64BackCard);
	BehaviorSubject<string> SchoolName { get; }
	BehaviorSubject<string> SchoolAddress { get; }
	BehaviorSubject<string> SchoolNearestStation { get; }
	BehaviorSubject<string> CustomerAddress { get; }
	BehaviorSubject<string> CustomerNearestStation { get; }
	ReplaySubject<List<string>> ReservationPassRouteInfo { get; }
	string GraduationYM { get; set; }
	Task<RequestSchoolPassReservationResponse> CheckInputStudentInfo();

	bool IsCameraError { get; set; } //通学証明書写真取得時のエラーを判定するのに使用します

	void Initialize();
}
