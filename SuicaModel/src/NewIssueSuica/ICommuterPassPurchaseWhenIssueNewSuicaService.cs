using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Enum;
using Suica.Model.SearchStation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.NewIssueSuica
{
    /// <summary>
    /// 新規定期購入 サービスインターフェース.
    /// </summary>
    public interface ICommuterPassPurchaseWhenIssueNewSuicaService : ICommuterPassSearchable, ICommuterPassPurchasable
    {
        /// <summary>
        /// 新規定期購入 出発駅. ビュー専用.
        /// </summary>
        IObservable<string> PurchasePassDeparture { get; }

        /// <summary>
        /// 新規定期購入 到着駅. ビュー専用.
        /// </summary>
        IObservable<string> PurchasePassArrival { get; }

        /// <summary>
        /// 新規定期購入 特別区間の出発駅. ビュー専用.
        /// </summary>
        IObservable<string> PurchasePassSpecialDeparture { get; }

        /// <summary>
        /// 新規定期購入 特別区間の到着駅. ビュー専用.
        /// </summary>
        IObservable<string> PurchasePassSpecialArrival { get; }

        /// <summary>
        /// 経路候補.
        /// </summary>
        ObservableCollection<GetPassRouteInfoResponse.RouteList> RouteListCandidates { get; }

        /// <summary>
        /// 選択した経路.
        /// </summary>
        ReplaySubject<GetPassRouteInfoResponse.RouteList> SelectedRouteList { get; }

        /// <summary>
        /// 経路選択情報.
        /// </summary>
        ReplaySubject<List<string>> PurchasePassRouteInfo { get; }

        /// <summary>
        /// 定期運賃候補.
        /// </summary>
        ObservableCollection<GetPassFareInfoResponse.FareList> FareListCandidates { get; }

        /// <summary>
        /// 経路決定後の駅表示.
        /// </summary>
        ReplaySubject<string> RoutedStationSummaryDisplay { get; }

        /// <summary>
        /// 利用開始日 候補.
        /// </summary>
        ObservableCollection<DateTime?> StartDateForUsingCandidates { get; }

        /// <summary>
        /// 利用開始日.
        /// </summary>
        ReplaySubject<DateTime?> UsingStartDate { get; }

        /// <summary>
        /// 定期運賃.
        /// </summary>
        ReplaySubject<int?> Fare { get; }

        /// <summary>
        /// 有効期間.
        /// </summary>
        ReplaySubject<int?> Period { get; }

        /// <summary>
        /// オフピーク定期表示フラグ.
        /// </summary>
        IObservable<bool> OffpeakDisplayFlg { get; }

        /// <summary>
        /// オフピーク定期 フラグ.
        /// </summary>
        IObservable<bool> OffpeakFlg { get; }

        /// <summary>
        /// オフピーク定期 候補一覧.
        /// </summary>
        ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; }

        /// <summary>
        /// オフピーク定期情報.
        /// </summary>
        IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo { get; }

        /// <summary>
        /// 他社単一路線入力.
        /// </summary>
        ReplaySubject<bool> IsInputViaStationsOfOtherCompanySingleLine { get; }

        /// <summary>
        /// 定期経路情報取得メッセージ.
        /// </summary>
        ReplaySubject<string> GetPassRouteInfoResultMessage { get; }

        /// <summary>
        /// 他社単一路線入力を無効にします.
        /// </summary>
        /// <param name="departure">出発駅.</param>
        /// <param name="arrival">到着駅.</param>
        void InvalidOtherCompanySingleLine(string departure, string arrival);

        /// <summary>
        /// 定期券経路情報取得.
        /// </summary>
        /// <returns>result code.</returns>
        Task<BusinessResultCode> GetPassRouteInfo();

        /// <summary>
        /// 購入区間指定後に、定期運賃を取得する.
        /// </summary>
        /// <param name="face">券面情報.</param>
        /// <param name="passRouteInfo">購入区間.</param>
        /// <returns>定期運賃情報照会結果.</returns>
        Task<GetPassFareInfoResponse> GetPassFareInfo(MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoRequest.TicketFace face, List<string> passRouteInfo);

        /// <summary>
        /// 購入定期情報を取得する.
        /// </summary>
        /// <param name="ticketFace">券面情報.</param>
        /// <param name="passRouteInfoList">購入区間.</param>
        /// <returns>購入定期情報照会結果.</returns>
        Task<GetPurchaseRefundPassInfoResponse> GetPurchasePassInfo(GetPurchaseRefundPassInfoRequest.TicketFace ticketFace, List<string> passRouteInfoList);

        /// <summary>
        /// 出発駅と到着駅を入れ替えるかどうか.
        /// </summary>
        /// <returns><see cref="bool"/>.</returns>
        Task<bool> IsNeedSwapDepertureAndArrivel();

        /// <summary>
        /// 出発駅と到着駅を入れ替えます.
        /// </summary>
        /// <returns>非同期タスク.</returns>
        Task SwapDepertureAndArrivel();

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="withClearLists">リストをクリアするかどうか.</param>
        void Initialize(bool withClearLists);

        /// <summary>
        /// 定期購入時の券面情報.
        /// </summary>
        IObservable<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoRequest.TicketFace> PurchaseTicketFaceRequest { get; }
    }
}
