/*
 * Section-change contract. It inherits bank search, purchasing, commuter pass search and
 * transition confirmation, then adds its own route, fare, start-date and off-peak state. Candidate
 * lists are ObservableCollections that bound views observe as they change. The current choices,
 * such as SelectedRouteList, UsingStartDate, Fare, Period and GooglePayTokenSubject, are
 * ReplaySubjects that callers push into. The request methods cover route, fare, purchase-info and
 * purchase-request steps. GetPassRouteInfo yields a BusinessResultCode, while the others return
 * raw API responses and take idm, cid, a ticket face and the route list as arguments.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Constants;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using Suica.Model.SearchStation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.CommuterPassPurchase
{
	/// <summary>
	/// IChangePassSectionServiceとICommuterPassPurchaseServiceで同じプロパティ・メソッドについて、IChangePassSectionServiceへ集約
	/// </summary>
	public interface IChangePassSectionService : IBankSearchable, ICommuterPassPurchasable, ICommuterPassSearchable, ITransitionConfirmationCheckable
	{
		// 購入時の発着駅情報
		// 定期券購入で判明した発着駅を表示させるプロパティ
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ (前半)</summary>
		IObservable<string> PurchasePassDepartureFormal { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ (後半)</summary>
		IObservable<string> PurchasePassArrivalFormal { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ (前半)</summary>
		IObservable<string> PurchasePassDepartureFormal2 { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ (後半)</summary>
		IObservable<string> PurchasePassArrivalFormal2 { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ (お届け先変更経路変更時（購入経路情報取得特例対応での再購入時のみ）)(前半)</summary>
		IObservable<string> SpecialSectionDepartureStationName { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ (お届け先変更経路変更時（購入経路情報取得特例対応での再購入時のみ）)(後半)</summary>
		IObservable<string> SpecialSectionArrivalStationName { get; }

		/// <summary>
		/// Route candidates live in an ObservableCollection, so views see additions and removals;
		/// the chosen entry is pushed separately into SelectedRouteList.
		/// </summary>
		ObservableCollection<GetPassRouteInfoResponse.RouteList> RouteListCandidates { get; }

		ReplaySubject<string> RouteDisplayInformation { get; }
		ReplaySubject<GetPassRouteInfoResponse.RouteList> SelectedRouteList { get; }
		ObservableCollection<GetPassFareInfoResponse.FareList> FareListCandidates { get; }
		/// <summary>
		/// The element type is nullable, so the collection can hold null entries alongside dates.
		/// </summary>
		ObservableCollection<DateTime?> StartDateForUsingCandidates { get; }
		
		IObservable<GetPurchaseRefundPassInfoResponse.TicketFaceBefore> TicketFaceBefore { get; }

		IObservable<GetPassFareInfoResponse.Condition> PassPurchaseCondition { get; }

		/// <summary>購入開始日指定用のプロパティ</summary>
		ReplaySubject<DateTime?> UsingStartDate { get; }
		ReplaySubject<int?> Fare { get; }
		ReplaySubject<int?> Period { get; }

		//決済用
		ReplaySubject<string> GooglePayTokenSubject { get; }

		//オフピーク
		IObservable<bool> OffpeakDisplayFlg { get; }
		IObservable<bool> OffpeakFlg { get; }
		ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; }
		IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo { get; }

		//返金方法
		IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard> RefundCreditCard { get; }

		//定期券　新規購入
		ReplaySubject<bool> IsInputViaStationsOfOtherCompanySingleLine { get; } //途中駅であるか

		ReplaySubject<string> GetPassRouteInfoResultMessage { get; } //定期券新規購入での経路情報取得APIのレスポンス内のメッセージを取得UT-896_購入時の他社単駅経由時案内仕様

		// 発着駅を逆にする必要があるかどうか
		Task<bool> IsNeedSwapDepertureAndArrivel();

		// 発着駅を入れ替えます
		Task SwapDepertureAndArrivel();

		/// <summary>
		/// Synchronous and void, taking the departure and arrival names directly rather than
		/// reading them from the purchase streams.
		/// </summary>
		void InvalidOtherCompanySingleLine(string departure, string arrival);

		Task<BusinessResultCode> GetPassRouteInfo();
		Task<GetPassFareInfoResponse> GetPassFareInfo(string idm, string cid, GetPassFareInfoRequest.TicketFace face, List<string> passRouteInfo, bool transitionConfirmationFlag = false);
		/// <summary>
		/// refundTypeString and bankAccount are optional and default to null when omitted.
		/// </summary>
		Task<GetPurchaseRefundPassInfoResponse> GetPurchasePassInfo(string idm, string cid, GetPurchaseRefundPassInfoRequest.TicketFace ticketFace, List<string> passRouteInfoList, bool transitionTreatFlag, string refundTypeString = null, GetPurchaseRefundPassInfoRequest.BankAccount bankAccount = null);
		/// <summary>
		/// reservationChangeSectionFlag is nullable, so a call can leave it unset; bankAccount and
		/// creditCard default to null.
		/// </summary>
		Task<RequestPassPurchaseResponse> RequestPassPurchase(string idm, string cid, bool? reservationChangeSectionFlag, RequestPassPurchaseRequest.TicketFace ticketFace, List<string> passRouteInfoList, eSettlementInfoMode eSettlementInfoMode, RequestPassPurchaseRequest.RefundInfoContents contents, RequestPassPurchaseRequest.BankAccount bankAccount = null, RequestPassPurchaseRequest.CreditCard creditCard = null);

		//SSS解錠
		Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(string idm, string cid, int? businessID);
		
		//国内他社・切符持ち（定期券起ち上げ初期ロード）
		Task<Unit> CardAccessAsync(string cid, string linkageData);

		/// <summary>
		/// Takes no argument here, unlike the purchase and continue services, whose Initialize
		/// takes a withClearLists flag.
		/// </summary>
		void Initialize();
	}
} // namespace Suica.Model.CommuterPassPurchase
