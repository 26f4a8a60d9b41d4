/*
 * Continuation purchase contract. Pass identity and type arrive as read-only streams. Station
 * names, start date, fare, period, token and the fare-info pass type are ReplaySubjects that
 * callers can push into. All three requests take idm and cid explicitly. The purchase-info and
 * request calls also take term of validity, start date, fare and the off-peak flag as non-nullable
 * arguments, so callers must resolve the nullable replayed values before calling.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Model.Enum;
using System;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.Constants;

namespace Suica.Model.CommuterPassPurchase
{
	public interface IContinuePassPurchaseService : ICommuterPassPurchasable
	{
		IObservable<string> IDm { get; }
		IObservable<string> Cid { get; }
		IObservable<PassType?> CommuterPassType { get; }
		ReplaySubject<string> DepartureStation1 { get; }

		// 電子定期券継続購入でお届け先にお客様がいなかった場合に継続購入可能区域を表示させる
		IObservable<string> RoutedStationSummaryDisplay { get; }

		ReplaySubject<string> ArrivalStation1 { get; }
		ReplaySubject<string> DepartureStation2 { get; }
		ReplaySubject<string> ArrivalStation2 { get; }
		ReplaySubject<string> SpecialSectionDepartureStationName { get; }
		ReplaySubject<string> SpecialSectionArrivalStationName { get; }
		IObservable<bool> SelectDateOperationFlag { get; }
		ReplaySubject<DateTime?> UsingStartDate { get; }
		ReplaySubject<int?> Fare { get; }
		ReplaySubject<int?> Period { get; }
		ReplaySubject<string> GooglePayTokenSubject { get; }
		ObservableCollection<GetPassFareInfoResponse.FareList> FareListCandidates { get; }
		ObservableCollection<DateTime?> StartDateForUsingCandidates { get; }

		//オフピーク
		IObservable<bool> OffpeakDisplayFlg { get; }
		IObservable<bool> OffpeakFlg { get; }
		ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; }
		IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo { get; }

		ReplaySubject<PassType?> PassFareInfoCommuterPassType { get; }


		Task<BusinessResultCode> GetPassFareInfoWhenContinue(string idm, string cid);
		Task<GetPurchaseRefundPassInfoResponse> GetPurchasePassInfoWhenContinue(string idm, string cid, int termOfValidity, DateTime startDate, int fare, bool isOffPeak);
		/// <summary>
		/// Returns a BusinessResultCode; settlementInfoMode and oneShotflag are nullable, and
		/// creditCard defaults to null.
		/// </summary>
		Task<BusinessResultCode> RequestPassPurchaseWhenContinue(string idm, string cid, int termOfValidity, DateTime startDate, int fare, eSettlementInfoMode? settlementInfoMode, string token, bool isOffPeak, bool? oneShotflag = null, RequestPassPurchaseRequest.CreditCard creditCard = null);

		/// <summary>プロパティ初期化</summary>
		void Initialize(bool withClearLists);
	}
}
