/*
 * Holds the shared state for buying a commuter pass while a new Suica is issued, and drives three
 * web API calls over it in order: route lookup, fare lookup, then purchase pass information. Each
 * request is built from the station entities, pass type and via stations that the screens set.
 * Each response is pushed back into size-one ReplaySubjects and ObservableCollections, so a
 * subscriber that joins later still receives the latest value. The card IDm and cid are read from
 * the application state service on every request. Initialize resets the subjects, and optionally
 * the collections, so a new flow does not inherit an earlier one's selections.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Enum;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.NewIssueSuica
{
    /// <summary>
    /// 定期購入新規発行Suica結合＆画面共有サービス
    /// </summary>
    /// <remarks>
    /// 同サービスを各VM共通で参照する。
    /// </remarks>
    public class CommuterPassPurchaseWhenIssueNewSuicaService
         : ICommuterPassPurchaseWhenIssueNewSuicaService
         , ICommuterPassSearchable
         , ICommuterPassPurchasable
    {
        /// <summary>
        /// Sends the route, fare and purchase requests; each response's result is checked before
        /// its body is read.
        /// </summary>
        private readonly IWebAPI _webAPI;
        /// <summary>
        /// Source of the default card's IDm and cid, read on every access rather than cached here.
        /// </summary>
        private readonly IAppStateService _appStateService;

        #region IObservableなフィールド
        /// <summary>
        /// 定期購入形態
        /// </summary>
        public ReplaySubject<Model.CommuterPassPurchase.CommuterPassPurchaseBusinessType> PurchaseBusinessType { get; } = new ReplaySubject<Model.CommuterPassPurchase.CommuterPassPurchaseBusinessType>(1);

        /// <summary>
        /// 定期券のタイプ
        /// </summary>
        public ReplaySubject<PassType?> CommuterPassType { get; } = new ReplaySubject<PassType?>(1);

        /// <summary>
        /// どちらの駅検索対象か
        /// </summary>
        public ReplaySubject<SearchStationSide> SearchStationSide { get; } = new ReplaySubject<SearchStationSide>(1);

        /// <summary>
        /// <see cref="Model.SearchStation.ISearchStationEntity"/>
        /// </summary>
        public ReplaySubject<ISearchStationEntity> SearchingDepartureStationEntity { get; } = new ReplaySubject<ISearchStationEntity>(1);

        /// <summary>
        /// <see cref="ISearchStationEntity"/>
        /// </summary>
        public ReplaySubject<ISearchStationEntity> SearchingArivalStationEntity { get; } = new ReplaySubject<ISearchStationEntity>(1);

        /// <summary>
        /// <see cref="ISearchStationEntity" />
        /// </summary>
        public ObservableCollection<ISearchStationEntity> SearchingViaStationEntities { get; } = new ObservableCollection<ISearchStationEntity>();

        /// <summary>
        /// 経路候補
        /// </summary>
        public ObservableCollection<MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoResponse.RouteList> RouteListCandidates { get; } = new ObservableCollection<MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoResponse.RouteList>();

        /// <summary>
        /// 通過駅集約表示
        /// </summary>
        public ReplaySubject<string> RoutedStationSummaryDisplay { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 選択された経路
        /// </summary>
        public ReplaySubject<MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoResponse.RouteList?> SelectedRouteList { get; } = new ReplaySubject<MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoResponse.RouteList?>(1);

        /// <summary>
        /// 運賃候補
        /// </summary>
        public ObservableCollection<MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse.FareList> FareListCandidates { get; } = new ObservableCollection<MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse.FareList>();

        /// <summary>
        /// 利用開始日候補
        /// </summary>
        public ObservableCollection<DateTime?> StartDateForUsingCandidates { get; } = new ObservableCollection<DateTime?>();

        /// <summary>
        /// 利用開始日
        /// </summary>
        public ReplaySubject<DateTime?> UsingStartDate { get; } = new ReplaySubject<DateTime?>(1);

        /// <summary>
        /// 選択された運賃
        /// </summary>
        public ReplaySubject<int?> Fare { get; } = new ReplaySubject<int?>(1);

        /// <summary>
        /// 選択された期間
        /// </summary>
        public ReplaySubject<int?> Period { get; } = new ReplaySubject<int?>(1);

        /// <summary>
        /// 購入定期経路情報からの区間(Departure)
        /// </summary>
        private ReplaySubject<string> _purchasePassDeparture { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 購入定期経路情報からの区間(Arrival)
        /// </summary>
        private ReplaySubject<string> _purchasePassArrival { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 特定エリア発着の場合の購入定期経路情報からの区間(Departure)
        /// </summary>
        private ReplaySubject<string> _purchasePassSpecialDeparture { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 特定エリア発着の場合の購入定期経路情報からの区間(Arrival)
        /// </summary>
        private ReplaySubject<string> _purchasePassSpecialArrival { get; } = new ReplaySubject<string>(1);

        /// <summary>
        /// 購入リクエスト券面情報。
        /// </summary>
        private ReplaySubject<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoRequest.TicketFace> _purchaseTicketFaceInfoRequest { get; } = new ReplaySubject<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoRequest.TicketFace>(1);

        /// <summary>
        /// 購入券面情報
        /// </summary>
        private ReplaySubject<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.TicketFace> _purchaseTicketFaceInfo { get; } = new ReplaySubject<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.TicketFace>(1);

        /// <summary>
        /// 購入定期経路情報
        /// </summary>
        public ReplaySubject<List<string>> PurchasePassRouteInfo { get; } = new ReplaySubject<List<string>>(1);

        /// <summary>
        /// オフピーク表示フラグ。TRUE:オフピーク有効な駅を含む経路の為、画面上にオフピークに関する情報を表示するエリアを表示する
        /// </summary>
        private ReplaySubject<bool> _offpeakDisplayFlg = new ReplaySubject<bool>(1);

        /// <summary>
        /// オフピークフラグ。TRUE:オフピーク選択表示
        /// </summary>
        private ReplaySubject<bool> _offpeakFlg = new ReplaySubject<bool>(1);

        /// <summary>
        /// オフピーク情報
        /// </summary>
        public ReplaySubject<MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse.OffpeakInfoList?> _offpeakInfo { get; } = new ReplaySubject<MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse.OffpeakInfoList?>(1);

        /// <summary>
        /// オフピークfare情報
        /// </summary>
        public ObservableCollection<MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; } = new ObservableCollection<MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse.OffpeakfareList>();

        /// <summary>
        /// オフピーク同意フラグ。
        /// </summary>
        public ReplaySubject<bool> IsAgreementOffpeak { get; } = new ReplaySubject<bool>(1);

        /// <summary>
        /// 経由駅入力が他社単駅の場合
        /// </summary>
        public ReplaySubject<bool> IsInputViaStationsOfOtherCompanySingleLine { get; } = new ReplaySubject<bool>(1);

        /// <summary>
        /// 経路情報取得結果メッセージ
        /// </summary>
        public ReplaySubject<string?> GetPassRouteInfoResultMessage { get; } = new ReplaySubject<string?>(1);
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="webAPI"></param>
        /// <param name="appStateService"></param>
        public CommuterPassPurchaseWhenIssueNewSuicaService(
            IWebAPI webAPI
            , IAppStateService appStateService
            )
        {
            _webAPI = webAPI;
            _appStateService = appStateService;

            // Gives the subjects that Initialize resets a current value from the start. The
            // collections are new and empty here, so false skips clearing them.
            this.Initialize(false);
        }

        /// <summary>
        /// IDm
        /// </summary>
        public string? IDm
        {
            get
            {
                // Read live each time, so a change of the default card in the application state
                // applies to the next request. The request methods pass it with the null-forgiving
                // operator.
                return _appStateService.DefaultSuicaCardIdm;
            }
        }

        /// <summary>
        /// cid
        /// </summary>
        public string? Cid
        {
            get
            {
                // Read live like IDm; the fare and purchase calls also use it to pick the matching
                // card out of the response.
                return _appStateService.DefaultSuicaCardCid;
            }
        }

        #region Observable 受渡し用
        /// <summary>
        /// 購入定期経路情報からの区間(Departure)
        /// </summary>
        public IObservable<string?> PurchasePassDeparture => _purchasePassDeparture.AsObservable();

        /// <summary>
        /// 購入定期経路情報からの区間(Arrival)
        /// </summary>
        public IObservable<string?> PurchasePassArrival => _purchasePassArrival.AsObservable();

        /// <summary>
        /// 購入定期経路情報からの区間(Departure)
        /// </summary>
        public IObservable<string?> PurchasePassSpecialDeparture => _purchasePassSpecialDeparture.AsObservable();

        /// <summary>
        /// 購入定期経路情報からの区間(Arrival)
        /// </summary>
        public IObservable<string?> PurchasePassSpecialArrival => _purchasePassSpecialArrival.AsObservable();

        /// <summary>
        /// 購入リクエスト券面情報
        /// </summary>
        public IObservable<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoRequest.TicketFace> PurchaseTicketFaceRequest => _purchaseTicketFaceInfoRequest.AsObservable();

        /// <summary>
        /// 購入券面情報
        /// </summary>
        public IObservable<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.TicketFace> PurchaseTicketFace => _purchaseTicketFaceInfo.AsObservable();

        /// <summary>
        /// オフピーク表示フラグ
        /// </summary>
        public IObservable<bool> OffpeakDisplayFlg => _offpeakDisplayFlg.AsObservable();

        /// <summary>
        /// オフピークフラグ
        /// </summary>
        public IObservable<bool> OffpeakFlg => _offpeakFlg.AsObservable();

        /// <summary>
        /// オフピーク情報
        /// </summary>
        public IObservable<MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse.OffpeakInfoList?> OffpeakInfo => _offpeakInfo.AsObservable();
        #endregion

        /// <summary>
        /// 経由駅入力が他社単駅が選択された時の処理
        /// </summary>
        /// <param name="departure">出発駅(発駅名)</param>
        /// <param name="arrival">到着駅(着駅名)</param>
        public void InvalidOtherCompanySingleLine(string departure, string arrival)
        {
            // === 経路を空にする。
            //選択された経路が「他社単駅に問合せ中」という文言になる為「無効な経路」として扱われてしまう。
            //これを防ぐため無効化処理を初めに呼ぶ。
            SelectedRouteList.OnNext(null);
            // The selection is cleared before the candidates, so no subscriber holds a selected
            // route that is no longer among the candidates.
            this.RouteListCandidates.Clear();

            //==== 定期購入経路情報からの区間存在しない問題#74686を制御する為
            ////初めに値を空にする
            this._purchasePassDeparture.OnNext(null);
            this._purchasePassArrival.OnNext(null);
            // Because the subjects replay every OnNext, subscribers receive null for all four
            // sections first. The special sections stay null, since only departure and arrival are
            // set again below.
            this._purchasePassSpecialDeparture.OnNext(null);
            this._purchasePassSpecialArrival.OnNext(null);

            //==== 発着駅名を区間として設定する
            this._purchasePassDeparture.OnNext(departure);
            this._purchasePassArrival.OnNext(arrival);

            // Nothing in this class sets this back to false, not even Initialize.
            this.IsInputViaStationsOfOtherCompanySingleLine.OnNext(true);
        }

        /// <summary>
        /// 出発駅と到着駅を入力し直す必要が無いかチェック
        /// </summary>
        /// <returns>
        /// true : 入替必要
        /// false: 入替不要
        /// </returns>
        public async Task<bool> IsNeedSwapDepertureAndArrivel()
        {
            // When no entity is held, or it is null, the null-conditional makes the comparison
            // false, so no swap is asked for.
            Model.SearchStation.ISearchStationEntity? departureStationEntity = await SearchingDepartureStationEntity.GetValueOrDefault(1500);
            if (departureStationEntity?.KaisyaCD == "T")
            {
                // 他社単駅の場合、入替が必要。
                return true;
            }
            // Any other company code, including null, answers false.
            return false;
        }

        /// <summary>
        /// 出発駅と到着駅を入れ替える。
        /// 経由駅は、逆順に入れ替える。
        /// </summary>
        public async Task SwapDepertureAndArrivel()
        {
            // 出発駅と到着駅を入力し直す必要がない場合ここで帰ります。
            if (!await this.IsNeedSwapDepertureAndArrivel()) return;

            // === Departureがnullでないことが保証されていることが前提。
            Model.SearchStation.ISearchStationEntity? departure = await SearchingDepartureStationEntity.GetValueOrDefault(1500);
            // === Arrivalがnullでないことが保証されていることが前提
            Model.SearchStation.ISearchStationEntity? arrival = await SearchingArivalStationEntity.GetValueOrDefault(1500);

            // === 出発駅と到着駅を入れ替えの実行
            SearchingDepartureStationEntity.OnNext(arrival);
            // Both values are read before either is pushed, so the second OnNext does not pick up
            // the value the first has just written.
            SearchingArivalStationEntity.OnNext(departure);

            // === 経由駅の逆順
            for (int i = 0; i < this.SearchingViaStationEntities.Count; i++)
            {
                // Each pass moves the current last item to index i, reversing the list in place.
                // Example with A, B, C: i=0 gives C, A, B; i=1 gives C, B, A; i=2 moves A onto its
                // own slot. Move raises a collection change per step, so bound views follow each
                // one.
                this.SearchingViaStationEntities.Move(this.SearchingViaStationEntities.Count - 1, i);
            }
        }

        /// <summary>
        /// 経路情報取得
        /// </summary>
        public async Task<BusinessResultCode> GetPassRouteInfo()
        {
            // 募集定期経由駅のRequest準備処理
            return await Observable.Return(Unit.Default)
                .WithLatestFrom(
                    Observable.CombineLatest(
                         this.SearchingDepartureStationEntity
                        , this.SearchingArivalStationEntity
                        , this.CommuterPassType
                        , (departure, arrival, passType) =>
                        {
                            // The face is built when the single trigger from Observable.Return
                            // meets the latest departure, arrival and pass type, so it uses
                            // whatever the screens last pushed. WithLatestFrom needs all three
                            // subjects to hold a value by then, which the constructor's Initialize
                            // provides. Take(1) ends the sequence after the one web API result,
                            // and that result is what the await returns.
                            MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoRequest.TicketFace face = new MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoRequest.TicketFace
                            {
                                DepartureStationName1 = departure.ResultName,
                                ArrivalStationName1 = arrival.ResultName,
                            };
                            // Via stations are copied from the collection in their current order
                            // when the face is built. They are not part of CombineLatest.
                            face.ConnectionStationMeisho = this.SearchingViaStationEntities.Select(v => v.ResultName).ToList();
                            // A pass type that TryParse rejects is sent as a missing value rather
                            // than a default number.
                            face.PassType = PassTypeExtensions.TryParse(passType, out int passTypeValue) ? passTypeValue : (int?)null;
                            return face;
                        }
                    )
                    , (_, x) => x
                )
                .SelectMany(x => this.CallWebApi(x))
                .Take(1);
        }

        /// <summary>
        /// 経路情報を非同期REST invokeする。
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private async Task<BusinessResultCode> CallWebApi(MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoRequest.TicketFace x)
        {
            // Cleared first so that a failed or empty call does not leave an earlier lookup's
            // message for subscribers.
            this.GetPassRouteInfoResultMessage.OnNext(null);
            MobileSuicaNGAPI.API.NAKHTK.GetPassRouteInfoRequest request = new GetPassRouteInfoRequest();
            // Same business type value as the fare and purchase requests below.
            request.Header.BusinessType = "10";
            request.AddCard(this.IDm!, this.Cid!, x);

            //非同期通信の結果を代入。
            var response = await _webAPI.GetPassRouteInfoAsync(request);
            // A missing response or header reaches the converter as null.
            BusinessResultCode code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            // On a non-success code, the route candidates, the selection and the purchase sections
            // from an earlier call stay untouched.
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }

            if (response?.CardList == null
                || !response.CardList.Any()
                )
            {
                Logger.Debug("CardList has no member.");
                // Returns Default instead of the success code, again without clearing the earlier
                // candidates.
                return BusinessResultCode.Default;
            }

            // メッセージをセット。
            this.GetPassRouteInfoResultMessage.OnNext(response?.Header?.Message);

            // 対象のカードを取得する。
            GetPassRouteInfoResponse.CommuterPassInfo? commuterPassInfo = response?.CardList?.FirstOrDefault()?.CommuterPassInfo;

            // Only the first card entry is read here, without matching its cid, unlike the fare
            // and purchase calls.
            var departure = commuterPassInfo?.TicketFace?.DepartureStationName1;
            var arrival = commuterPassInfo?.TicketFace?.ArrivalStationName1;
            var specialDeparture = commuterPassInfo?.TicketFace?.SpecialSectionDepartureStationName;
            var specialArrival = commuterPassInfo?.TicketFace?.SpecialSectionArrivalStationName;

            // 経由駅再入力レストからの呼出に備え、一度経路リストをクリアする
            this.SelectedRouteList.OnNext(null);
            // The selection goes to null before the list empties, so no subscriber sees a selected
            // route that is missing from the candidates.
            this.RouteListCandidates.Clear();
            // With a missing departure or arrival name, the call still returns the success code,
            // leaving no candidates and the previous purchase sections in place.
            if (string.IsNullOrEmpty(departure) || string.IsNullOrEmpty(arrival))
            {
                Logger.Debug("Invalid Response:CardList#CommuterPassInfo");
                return code;
            }

            this._purchasePassDeparture.OnNext(departure);
            this._purchasePassArrival.OnNext(arrival);
            // Special sections are pushed even when null or empty, so a route without a special
            // section clears an earlier one.
            this._purchasePassSpecialDeparture.OnNext(specialDeparture);
            this._purchasePassSpecialArrival.OnNext(specialArrival);

            var routeList = commuterPassInfo?.RouteList;
            if (routeList == null || !routeList.Any())
            {
                Logger.Debug("No route found.");
                // The sections are already published at this point, so a response without routes
                // still updates them.
                return code;
            }

            foreach (var route in routeList)
            {
                // Added one by one, raising a change event per route.
                this.RouteListCandidates.Add(route);
            }
            // 経路候補が1つだけだった場合、選択状態にする。
            if (this.RouteListCandidates.Count == 1)
            {
                // With two or more candidates, the selection stays null until something else
                // pushes one.
                this.SelectedRouteList.OnNext(this.RouteListCandidates.First());
            }
            return code;
        }

        /// <summary>
        /// 経路から運賃情報取得
        /// </summary>
        /// <returns>受信データ</returns>
        public async Task<MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse> GetPassFareInfo(MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoRequest.TicketFace face, List<string> passRouteInfo)
        {
            // Unlike the route lookup, failures here throw through WebApiUtil.ThrowIfError instead
            // of returning a code.
            GetPassFareInfoRequest request = new GetPassFareInfoRequest();
            request.Header.BusinessType = "10";//10:定期購入

            //null対策のためのクリア
            this.FareListCandidates.Clear();
            // Emptied before the request, so a thrown error leaves no fare or start date
            // candidates from an earlier route.
            this.StartDateForUsingCandidates.Clear();

            Model.SearchStation.ISearchStationEntity? arrival = await this.SearchingArivalStationEntity.GetValueOrDefault(1500);
            Model.SearchStation.ISearchStationEntity? departure = await this.SearchingDepartureStationEntity.GetValueOrDefault(1500);
            // Writes the current station names into the caller's face object, overwriting what it
            // held; both station entities are expected to be set by now.
            face.ArrivalStationName1 = arrival.ResultName;
            face.DepartureStationName1 = departure.ResultName;

            request.AddCard(
                  this.IDm!
                , this.Cid!
                , face
                , passRouteInfo
            );

            MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse res = await _webAPI.GetPassFareInfoAsync(request);
            WebApiUtil.ThrowIfError(res?.Header);

            // Takes the card whose cid equals the current Cid, not simply the first card.
            GetPassFareInfoResponse.FareInfo commuterPassInfo =
                (res.CardList.FirstOrDefault(card => card.Cid == this.Cid)
                ?.CommuterPassInfo)!.FareInfo;
            RoutedStationSummaryDisplay.OnNext(commuterPassInfo.TicketFace?.RoutedStationSummaryDisplay);
            // Overwrites CommuterPassType with the type the server returns, so a later route
            // lookup builds its request from this value.
            CommuterPassType.OnNext(PassTypeExtensions.ConvertCommuterPassType(commuterPassInfo.TicketFace?.PassType));

            // Comparing with true maps a null flag to false.
            this._offpeakDisplayFlg.OnNext(commuterPassInfo.OffpeakDisplayFlg == true);
            this._offpeakFlg.OnNext(commuterPassInfo.OffpeakFlg == true);
            // Pushed even when null, which clears offpeak information left from an earlier route.
            this._offpeakInfo.OnNext(commuterPassInfo.OffpeakInfoList);

            // Each list is refilled from the response; a null list in the response leaves its
            // collection empty.
            this.FareListCandidates.Clear();
            if (commuterPassInfo.FareList != null)
            {
                foreach (var f in commuterPassInfo.FareList)
                {
                    this.FareListCandidates.Add(f);
                }
            }

            // Offpeak fares are not cleared at the start of the method, only here, so when an
            // error is thrown above they keep the previous route's entries.
            this.OffpeakFareListCandidates.Clear();
            if (commuterPassInfo.OffpeakfareList != null)
            {
                foreach (var f in commuterPassInfo.OffpeakfareList)
                {
                    this.OffpeakFareListCandidates.Add(f);
                }
            }

            this.StartDateForUsingCandidates.Clear();
            if (commuterPassInfo.StartDateForUsing != null)
            {
                foreach (var d in commuterPassInfo.StartDateForUsing)
                {
                    StartDateForUsingCandidates.Add(d);
                }
            }
            // Returns the whole response, so the caller can read fields not published here.
            return res;
        }

        /// <summary>
        /// 購入定期情報を取得する
        /// </summary>
        /// <param name="ticketFace">購入時情報</param>
        /// <param name="passRouteInfoList">経路リスト</param>
        /// <returns></returns>
        public async Task<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse> GetPurchasePassInfo(
            MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoRequest.TicketFace ticketFace
            , List<string> passRouteInfoList
            )
        {
            // Same pattern as GetPassFareInfo: the station names are written into the caller's
            // ticket face, and an error in the response header throws.
            GetPurchaseRefundPassInfoRequest request = new GetPurchaseRefundPassInfoRequest();
            request.Header.BusinessType = "10";

            //出発駅と到着駅の値を受け取る。
            Model.SearchStation.ISearchStationEntity? arrival = await this.SearchingArivalStationEntity.GetValueOrDefault(1500);
            Model.SearchStation.ISearchStationEntity? departure = await this.SearchingDepartureStationEntity.GetValueOrDefault(1500);
            // Mutates the caller's ticketFace; this same object is published later as the request
            // face.
            ticketFace.ArrivalStationName1 = arrival.ResultName;
            ticketFace.DepartureStationName1 = departure.ResultName;

            //リクエスト情報のカードリストを設定する。
            request.AddCard(
                 this.IDm!
                , this.Cid!
                , null
                , ticketFace
                , passRouteInfoList
                );

            //非同期でPostし、レスポンスの結果を受け取る。
            MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse response = await _webAPI.GetPurchaseRefundPassInfoAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);

            // A missing or empty card list throws, so nothing below is published.
            if (response.CardList == null || !response.CardList.Any())
            {
                Logger.Debug("CardList has no member");
                throw new InvalidOperationException("CardList has no member");
            }
            // The request face is published before the matching card's face is checked. When that
            // check throws, the request face has already changed while the response face keeps its
            // earlier value.
            this._purchaseTicketFaceInfoRequest.OnNext(ticketFace);

            //購入券面情報
            MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.TicketFace? purchaseTicketFace =
                response?.CardList?.FirstOrDefault(c => c.Cid == this.Cid)?.CommuterPassInfo?.TicketFace;
            // Only a card with the current Cid counts, so a response holding only other cards also
            // ends here.
            if (purchaseTicketFace == null)
            {
                Logger.Debug("response has no CommuterPassInfo.");
                throw new InvalidOperationException("response has no CommuterPassInfo.");
            }
            this._purchaseTicketFaceInfo.OnNext(purchaseTicketFace);
            return response;
        }


        /// <summary>
        /// 配下の総てのObservableを初期化する
        /// </summary>
        public void Initialize(bool withClearLists)
        {
            #region 開始日前などの業務停止中にはじかれた場合、前状態を残したままにしないように初期化
            
            // Subjects not pushed in this method keep their last value across a reset:
            // PurchaseBusinessType, SelectedRouteList, RoutedStationSummaryDisplay,
            // PurchasePassRouteInfo, both offpeak flags, both ticket face subjects and
            // IsInputViaStationsOfOtherCompanySingleLine.
            this.CommuterPassType.OnNext(null);
            this.SearchingDepartureStationEntity.OnNext(null);
            this.SearchingArivalStationEntity.OnNext(null);
            // === 定期購入経路情報（区間）をクリア。
            this._purchasePassDeparture.OnNext(null);
            this._purchasePassArrival.OnNext(null);
            this._purchasePassSpecialDeparture.OnNext(null);
            this._purchasePassSpecialArrival.OnNext(null);
            // The enum value None, not null, marks that no station side is being searched.
            this.SearchStationSide.OnNext(Interfaces.SearchStationSide.None);
            #endregion

            this.UsingStartDate.OnNext(null);
            this.Fare.OnNext(null);
            this.Period.OnNext(null);

            this._offpeakInfo.OnNext(null);
            // Agreement returns to false, so an offpeak agreement from an earlier flow is not
            // carried over.
            this.IsAgreementOffpeak.OnNext(false);
            this.GetPassRouteInfoResultMessage.OnNext(null);

            // Passing true also empties the via stations and every candidate list; the constructor
            // passes false because its collections are already empty.
            if (withClearLists)
            {
                // Via stations are cleared only here, not by the route or fare calls.
                this.SearchingViaStationEntities.Clear();
                this.FareListCandidates.Clear();
                this.OffpeakFareListCandidates.Clear();
                this.RouteListCandidates.Clear();
                this.StartDateForUsingCandidates.Clear();
            }
        }
    }
}
