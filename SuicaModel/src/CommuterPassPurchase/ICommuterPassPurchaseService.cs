/*
 * Purchase contract for new and history purchases. The CommuterPassPurchaseBusinessType is passed
 * to the fare, purchase-info and PurchaseNew calls, and is also published on PurchaseBusinessType.
 * It inherits station search and the purchasable members. It holds the in-progress state:
 * converted and display-form station names, route and fare candidates in ObservableCollections,
 * and the chosen route, start date, fare, period and route list in ReplaySubjects. Unlike the
 * section-change service, its request methods take no ticket face, idm or cid, except PurchaseNew,
 * which takes idm and cid.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using Suica.Model.Enum;
using Suica.Model.SearchStation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.CommuterPassPurchase
{
	public interface ICommuterPassPurchaseService : ICommuterPassSearchable, ICommuterPassPurchasable
	{
		#region 購入処理中の状態

		/// <summary>新規購入か、履歴購入かのどちらであるか。</summary>
		ReplaySubject<CommuterPassPurchaseBusinessType> PurchaseBusinessType { get; }

		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅を送信用データ変換後のデータで格納・更新するプロパティ。</summary>
		IObservable<string> PurchasePassDeparture { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ</summary>
		IObservable<string> PurchasePassArrival { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ</summary>
		IObservable<string> PurchasePassDepartureFormal { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ</summary>
		IObservable<string> PurchasePassArrivalFormal { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ（2区間以上）</summary>
		IObservable<string> PurchasePassDepartureFormal2nd { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ（2区間以上）</summary>
		IObservable<string> PurchasePassArrivalFormal2nd { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ（お届け先変更経路変更時　定期券購入経路情報取得特例対応での再購入時のみ表示する）(前半)</summary>
		IObservable<string> PurchasePassSpecialDepartureFormal { get; }
		/// <summary>定期券購入の為の購入経路情報取得で発着駅を再入力した際に、発着駅名称を画面表示用駅名称に変換して画面表示する為のプロパティ（お届け先変更経路変更時　定期券購入経路情報取得特例対応での再購入時のみ表示する）(後半)</summary>
		IObservable<string> PurchasePassSpecialArrivalFormal { get; }

		/// <summary>
		/// Same member shape as the section-change service, so both flows bind route candidates the
		/// same way.
		/// </summary>
		ObservableCollection<GetPassRouteInfoResponse.RouteList> RouteListCandidates { get; }
		ReplaySubject<GetPassRouteInfoResponse.RouteList> SelectedRouteList { get; }
		IObservable<bool> SelectDateOperationFlag { get; }

		/// <summary>プロパティ初期化</summary>
		void Initialize(bool withClearLists);

		/// <summary>経路情報を退避したリスト</summary>
		ReplaySubject<List<string>> PurchasePassRouteInfo { get; }

		ObservableCollection<GetPassFareInfoResponse.FareList> FareListCandidates { get; }

		//上段表示・経由情報
		ReplaySubject<string> RoutedStationSummaryDisplay { get; }

		ObservableCollection<DateTime?> StartDateForUsingCandidates { get; }

		/// <summary>購入開始日指定用のプロパティ</summary>
		ReplaySubject<DateTime?> UsingStartDate { get; }
		ReplaySubject<int?> Fare { get; }
		ReplaySubject<int?> Period { get; }

		//オフピーク
		IObservable<bool> OffpeakDisplayFlg { get; }
		IObservable<bool> OffpeakFlg { get; }
		ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; }
		IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo { get; }

		//学割
		ReplaySubject<bool> IsReservationStudentPassFlow { get; }

		//定期券　新規購入
		ReplaySubject<bool> IsInputViaStationsOfOtherCompanySingleLine { get; } //途中駅であるか

		ReplaySubject<string> GetPassRouteInfoResultMessage { get; } //定期券新規購入での経路情報取得APIのレスポンス内のメッセージを取得UT-896_購入時の他社単駅経由時案内仕様

		// 発着駅を逆にする必要があるかどうか
		Task<bool> IsNeedSwapDepertureAndArrivel();

		// 発着駅を入れ替えます
		Task SwapDepertureAndArrivel();

		void InvalidOtherCompanySingleLine(string departure, string arrival);

		Task<BusinessResultCode> GetPassRouteInfo();
		/// <summary>
		/// Returns the raw fare response; the business type and route list are the only inputs.
		/// </summary>
		Task<GetPassFareInfoResponse> GetPassFareInfo(CommuterPassPurchaseBusinessType businessType, List<string> passRouteInfo);
		/// <summary>
		/// isOffpeak is passed here explicitly rather than read from OffpeakFlg.
		/// </summary>
		Task<GetPurchaseRefundPassInfoResponse> GetPurchasePassInfo(CommuterPassPurchaseBusinessType businessType, List<string> passRouteInfo, bool isOffpeak);
		/// <summary>
		/// settlementInfoMode and oneShotflag are nullable, oneShotflag and creditCard default to
		/// null, and the result is a BusinessResultCode rather than a raw API response.
		/// </summary>
		Task<BusinessResultCode> PurchaseNew(CommuterPassPurchaseBusinessType businessType, string idm, string cid, List<string> passRouteInfo, eSettlementInfoMode? settlementInfoMode, string token, bool isOffpeak, bool? oneShotflag = null, RequestPassPurchaseRequest.CreditCard creditCard = null);

		/// <summary>履歴購入の場合、APIではデータを返却してこないので取得した定期券情報から発着駅を設定する</summary>
		/// <param name="departure">発駅</param>
		/// <param name="arrival">着駅</param>
		void SetPurchasePassStationsWhenHistoryPurchase(string departure, string arrival);

		#endregion
	}

	/// <summary>
	/// New is the zero value, so an unset CommuterPassPurchaseBusinessType reads as New; History is
	/// the only other case.
	/// </summary>
	public enum CommuterPassPurchaseBusinessType
	{
		New,
		History
	}
} // namespace Suica.Model.CommuterPassPurchase
