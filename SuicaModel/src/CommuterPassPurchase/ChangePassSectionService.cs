using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.Interfaces;
using Suica.Model.SearchBank;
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

namespace Suica.Model.CommuterPassPurchase
{
    /// <summary>
    /// 定期券の区間変更: 新区間の経路（NAKHTK05）, 運賃・期間（NAKHTK04）, 旧定期券の払戻と新定期券の購入前情報（NAKHTK02）,
    /// 払戻と購入（NAKHTK03）, ICチップ書込みとSF決済処理状態確認（NACMSB10）.
    /// </summary>
    public class ChangePassSectionService : IChangePassSectionService
    {
        /// <summary>区間変更の業務種別（運賃・購入前情報・購入）.</summary>
        private const string ChangeSectionBusinessType = GetPurchaseRefundPassInfoRequest.BusinessType_04;

        /// <summary>新区間の経路は新規購入と同じく照会する.</summary>
        private const string RouteBusinessType = GetPassRouteInfoRequest.BusinessType_01;

        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IAppProperties _appProperties;

        /// <summary>
        /// Size one: screens that subscribe later get the last value at once.
        /// </summary>
        private readonly ReplaySubject<string> _purchasePassDepartureFormal = new(1);
        private readonly ReplaySubject<string> _purchasePassArrivalFormal = new(1);
        private readonly ReplaySubject<string> _purchasePassDepartureFormal2 = new(1);
        private readonly ReplaySubject<string> _purchasePassArrivalFormal2 = new(1);
        private readonly ReplaySubject<string> _specialSectionDepartureStationName = new(1);
        private readonly ReplaySubject<string> _specialSectionArrivalStationName = new(1);
        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.TicketFaceBefore> _ticketFaceBefore = new(1);
        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.TicketFace> _purchaseTicketFace = new(1);
        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo = new(1);
        private readonly ReplaySubject<GetPassFareInfoResponse.Condition> _passPurchaseCondition = new(1);
        private readonly ReplaySubject<bool> _offpeakDisplayFlg = new(1);
        private readonly ReplaySubject<bool> _offpeakFlg = new(1);
        private readonly ReplaySubject<GetPassFareInfoResponse.OffpeakInfoList> _offpeakInfo = new(1);
        private readonly ReplaySubject<bool> _transitionConfirmationFlag = new(1);
        private readonly ReplaySubject<bool> _selectDateOperationFlag = new(1);
        private readonly ReplaySubject<bool> _reservationChangeSectionFlag = new(1);
        private readonly ReplaySubject<bool> _reservationSchoolPassUnApprovedFlag = new(1);
        private readonly ReplaySubject<PassType?> _passFareCommuterPass = new(1);

        /// <summary>新区間の発着駅（送信用）. 経路照会の答えで決まる.</summary>
        private readonly ReplaySubject<string> _purchasePassDeparture = new(1);
        private readonly ReplaySubject<string> _purchasePassArrival = new(1);

        public ChangePassSectionService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider, IAppProperties appProperties)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            _appProperties = appProperties;
            // Every input and flag reset in Initialize holds a value from the start.
            Initialize();
        }

        // ICommuterPassSearchable
        public ReplaySubject<SearchStationSide> SearchStationSide { get; } = new(1);
        public ReplaySubject<PassType?> CommuterPassType { get; } = new(1);
        public ReplaySubject<ISearchStationEntity> SearchingDepartureStationEntity { get; } = new(1);
        public ReplaySubject<ISearchStationEntity> SearchingArivalStationEntity { get; } = new(1);
        public ObservableCollection<ISearchStationEntity> SearchingViaStationEntities { get; } = new();

        // ICommuterPassPurchasable
        public IObservable<GetPurchaseRefundPassInfoResponse.TicketFace> PurchaseTicketFace => _purchaseTicketFace.AsObservable();
        public ReplaySubject<bool> IsAgreementOffpeak { get; } = new(1);

        // IBankSearchable
        public ReplaySubject<BankInfo> DecideBankInfo { get; } = new(1);
        public ReplaySubject<BankInfo> DecideBranchInfo { get; } = new(1);
        public ReplaySubject<int?> SelectedAccountType { get; } = new(1);
        public ReplaySubject<string> InputAccountNumber { get; } = new(1);
        public ReplaySubject<string> InputAccountLastName { get; } = new(1);
        public ReplaySubject<string> InputAccountFirstName { get; } = new(1);
        public ReplaySubject<CheckAccountInputResponse.BankAccount> DisplayBankAccountInfo { get; } = new(1);

        // ITransitionConfirmationCheckable
        public IObservable<string> PassIDm => _appStateService.CurrentSuicaCardIdmSubject.AsObservable();
        public IObservable<string> PassCid => _appStateService.CurrentSuicaCardCidSubject.AsObservable();
        public ReplaySubject<bool> TransitionTreatFlag { get; } = new(1);
        public IObservable<bool> TransitionConfirmationFlag => _transitionConfirmationFlag.AsObservable();
        public IObservable<bool> SelectDateOperationFlag => _selectDateOperationFlag.AsObservable();
        public IObservable<bool> ReservationChangeSectionFlag => _reservationChangeSectionFlag.AsObservable();
        public IObservable<bool> ReservationSchoolPassUnApprovedFlag => _reservationSchoolPassUnApprovedFlag.AsObservable();
        public IObservable<GetPurchaseRefundPassInfoResponse.RefundInfo> RefundInfo => _refundInfo.AsObservable();
        public IObservable<PassType?> PassFareCommuterPass => _passFareCommuterPass.AsObservable();

        public IObservable<string> PurchasePassDepartureFormal => _purchasePassDepartureFormal.AsObservable();
        public IObservable<string> PurchasePassArrivalFormal => _purchasePassArrivalFormal.AsObservable();
        public IObservable<string> PurchasePassDepartureFormal2 => _purchasePassDepartureFormal2.AsObservable();
        public IObservable<string> PurchasePassArrivalFormal2 => _purchasePassArrivalFormal2.AsObservable();
        public IObservable<string> SpecialSectionDepartureStationName => _specialSectionDepartureStationName.AsObservable();
        public IObservable<string> SpecialSectionArrivalStationName => _specialSectionArrivalStationName.AsObservable();

        public ObservableCollection<GetPassRouteInfoResponse.RouteList> RouteListCandidates { get; } = new();
        public ReplaySubject<string> RouteDisplayInformation { get; } = new(1);
        public ReplaySubject<GetPassRouteInfoResponse.RouteList> SelectedRouteList { get; } = new(1);
        public ObservableCollection<GetPassFareInfoResponse.FareList> FareListCandidates { get; } = new();
        public ObservableCollection<DateTime?> StartDateForUsingCandidates { get; } = new();
        public IObservable<GetPurchaseRefundPassInfoResponse.TicketFaceBefore> TicketFaceBefore => _ticketFaceBefore.AsObservable();
        public IObservable<GetPassFareInfoResponse.Condition> PassPurchaseCondition => _passPurchaseCondition.AsObservable();
        public ReplaySubject<DateTime?> UsingStartDate { get; } = new(1);
        public ReplaySubject<int?> Fare { get; } = new(1);
        public ReplaySubject<int?> Period { get; } = new(1);
        public ReplaySubject<string> GooglePayTokenSubject { get; } = new(1);
        public IObservable<bool> OffpeakDisplayFlg => _offpeakDisplayFlg.AsObservable();
        public IObservable<bool> OffpeakFlg => _offpeakFlg.AsObservable();
        public ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; } = new();
        public IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo => _offpeakInfo.AsObservable();

        /// <summary>カレントカードに登録された支払い元クレジットカード（旧定期券の払戻先）.</summary>
        public IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard> RefundCreditCard =>
            _appStateService.CurrentSuicaCardCidSubject.Select(cid => _appStateService.CardList.FirstOrDefault(c => c.Cid == cid)?.UserInfo?.CreditCard);

        public ReplaySubject<bool> IsInputViaStationsOfOtherCompanySingleLine { get; } = new(1);
        public ReplaySubject<string> GetPassRouteInfoResultMessage { get; } = new(1);

        /// <summary>発駅と着駅を入れ替えて検索すべきか: 着駅だけが指定され発駅が無いとき.</summary>
        public async Task<bool> IsNeedSwapDepertureAndArrivel()
        {
            var departure = await SearchingDepartureStationEntity.GetValueOrDefault();
            var arrival = await SearchingArivalStationEntity.GetValueOrDefault();
            // True only when the arrival is set and the departure is not.
            return departure == null && arrival != null;
        }

        public async Task SwapDepertureAndArrivel()
        {
            var departure = await SearchingDepartureStationEntity.GetValueOrDefault();
            var arrival = await SearchingArivalStationEntity.GetValueOrDefault();
            // The via stations are kept as they are.
            SearchingDepartureStationEntity.OnNext(arrival);
            SearchingArivalStationEntity.OnNext(departure);
        }

        /// <summary>他社単駅経由でない（発着駅が指定どおり）ことを記録する.</summary>
        public void InvalidOtherCompanySingleLine(string departure, string arrival)
        {
            IsInputViaStationsOfOtherCompanySingleLine.OnNext(false);
            // The names are used both for sending and as the formal names, which
            // GetReservationTicketInfoAsync sends later.
            _purchasePassDeparture.OnNext(departure);
            _purchasePassArrival.OnNext(arrival);
            _purchasePassDepartureFormal.OnNext(departure);
            _purchasePassArrivalFormal.OnNext(arrival);
        }

        public async Task<BusinessResultCode> GetPassRouteInfo()
        {
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault();
            var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault();
            var departure = await SearchingDepartureStationEntity.GetValueOrDefault();
            var arrival = await SearchingArivalStationEntity.GetValueOrDefault();
            var request = new GetPassRouteInfoRequest();
            request.Header.BusinessType = RouteBusinessType;
            request.AddCard(idm, cid, new GetPassRouteInfoRequest.TicketFace
            {
                DepartureStationName1 = departure?.ResultName,
                ArrivalStationName1 = arrival?.ResultName,
                PassType = PassTypeExtensions.TryParse(await CommuterPassType.GetValueOrDefault(), out var code) ? code : null,
                ConnectionStationMeisho = SearchingViaStationEntities.Select(via => via.ResultName).ToList(),
            });
            var response = await _webAPI.GetPassRouteInfoAsync(request);
            var resultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            // Published before the result check, so the screen can show the server's message on
            // failure too.
            GetPassRouteInfoResultMessage.OnNext(response?.Header?.Message);
            if (!resultCode.IsSuccessCode())
            {
                // On failure no other subject or list changes.
                return resultCode;
            }

            // With no card of this CID in the answer, the names become null and the route list
            // empties.
            var info = response.CardList?.FirstOrDefault(c => c.Cid == cid)?.CommuterPassInfo;
            var face = info?.TicketFace;
            _purchasePassDeparture.OnNext(face?.DepartureStationName1);
            _purchasePassArrival.OnNext(face?.ArrivalStationName1);
            // The names without line names become the formal names the reservation request sends.
            _purchasePassDepartureFormal.OnNext(face?.DepartureStationName1NoLine);
            _purchasePassArrivalFormal.OnNext(face?.ArrivalStationName1NoLine);
            _specialSectionDepartureStationName.OnNext(face?.SpecialSectionDepartureStationName);
            _specialSectionArrivalStationName.OnNext(face?.SpecialSectionArrivalStationName);
            Refill(RouteListCandidates, info?.RouteList);
            return resultCode;
        }

        public async Task<GetPassFareInfoResponse> GetPassFareInfo(string idm, string cid, GetPassFareInfoRequest.TicketFace face, List<string> passRouteInfo, bool transitionConfirmationFlag = false)
        {
            var request = new GetPassFareInfoRequest();
            // Fares are asked as a section change, not as a new purchase.
            request.Header.BusinessType = ChangeSectionBusinessType;
            request.AddCard(idm, cid, face, passRouteInfo, transitionConfirmationFlag);
            var response = await _webAPI.GetPassFareInfoAsync(request);
            if (!BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode())
            {
                // A failed answer changes nothing here; the caller checks its header.
                return response;
            }

            var info = response.CardList?.FirstOrDefault(c => c.Cid == cid)?.CommuterPassInfo;
            var fareInfo = info?.FareInfo;
            // An answer without a condition keeps the previous one.
            if (info?.Condition != null)
            {
                _passPurchaseCondition.OnNext(info.Condition);
            }
            // A missing flag counts as false.
            _selectDateOperationFlag.OnNext(info?.Condition?.SelectDateOperationFlg == true);
            _transitionConfirmationFlag.OnNext(info?.Condition?.TransitionConfirmationFlg == true);
            _reservationSchoolPassUnApprovedFlag.OnNext(info?.Condition?.ReservationSchoolPassUnApprovedFlag == true);
            RouteDisplayInformation.OnNext(fareInfo?.TicketFace?.RoutedStationSummaryDisplay);
            _purchasePassDepartureFormal2.OnNext(fareInfo?.TicketFace?.DepartureStationName2NoLine);
            _purchasePassArrivalFormal2.OnNext(fareInfo?.TicketFace?.ArrivalStationName2NoLine);
            // The answer's pass type wins; the request's is used when the answer has none.
            _passFareCommuterPass.OnNext((fareInfo?.TicketFace?.PassType ?? face?.PassType).ConvertCommuterPassType());
            // Missing lists leave the candidates empty.
            Refill(FareListCandidates, fareInfo?.FareList);
            Refill(StartDateForUsingCandidates, fareInfo?.StartDateForUsing);
            Refill(OffpeakFareListCandidates, fareInfo?.OffpeakfareList);
            _offpeakDisplayFlg.OnNext(fareInfo?.OffpeakDisplayFlg == true);
            _offpeakFlg.OnNext(fareInfo?.OffpeakFlg == true);
            // An answer without off-peak info keeps the previous one.
            if (fareInfo?.OffpeakInfoList != null)
            {
                _offpeakInfo.OnNext(fareInfo.OffpeakInfoList);
            }
            return response;
        }

        /// <summary>新区間の購入前情報と旧定期券の払戻情報. 払戻先が口座のときは口座の銀行・支店を添える.</summary>
        public async Task<GetPurchaseRefundPassInfoResponse> GetPurchasePassInfo(string idm, string cid, GetPurchaseRefundPassInfoRequest.TicketFace ticketFace, List<string> passRouteInfoList, bool transitionTreatFlag, string refundTypeString = null, GetPurchaseRefundPassInfoRequest.BankAccount bankAccount = null)
        {
            if (ticketFace != null)
            {
                // Sets the flag on the caller's object itself.
                ticketFace.TransitionTreatFlag = transitionTreatFlag;
            }
            var request = new GetPurchaseRefundPassInfoRequest();
            request.Header.BusinessType = ChangeSectionBusinessType;
            request.AddCard(idm, cid, null, ticketFace, passRouteInfoList, refundTypeString, bankAccount);
            var response = await _webAPI.GetPurchaseRefundPassInfoAsync(request);
            // Subjects change only on success with a card of this CID.
            if (BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode()
                && response.CardList?.FirstOrDefault(c => c.Cid == cid) is { } card)
            {
                if (card.CommuterPassInfo?.TicketFace != null)
                {
                    _purchaseTicketFace.OnNext(card.CommuterPassInfo.TicketFace);
                }
                if (card.CommuterPassInfo?.TicketFaceBefore != null)
                {
                    _ticketFaceBefore.OnNext(card.CommuterPassInfo.TicketFaceBefore);
                }
                // Published even when null, unlike the faces above, which keep their last value.
                _refundInfo.OnNext(card.RefundInfo);
            }
            return response;
        }

        /// <summary>選択済みの券面（期間・開始日・運賃）で購入前情報を照会する（乗継確認画面から）.</summary>
        public async Task<GetPurchaseRefundPassInfoResponse> GetReservationTicketInfoAsync(string idm, string cid, bool reservationChangeSectionFlag, bool transitionTreatFlag, bool isOffPeak, string refundTypeString = null, GetPurchaseRefundPassInfoRequest.BankAccount bankAccount = null)
        {
            // Published before the request, whatever its outcome.
            _reservationChangeSectionFlag.OnNext(reservationChangeSectionFlag);
            var passType = await CommuterPassType.GetValueOrDefault();
            var face = new GetPurchaseRefundPassInfoRequest.TicketFace
            {
                DepartureStationName1 = await _purchasePassDepartureFormal.GetValueOrDefault(),
                ArrivalStationName1 = await _purchasePassArrivalFormal.GetValueOrDefault(),
                // オフピーク承諾時は通勤定期をオフピーク定期として照会する.
                PassType = PassTypeExtensions.TryParse(isOffPeak && passType == PassType.CommuterPass ? PassType.OffpeakCommuterPass : passType, out var code) ? code : null,
                TermOfValidity = await Period.GetValueOrDefault(),
                StartDate = await UsingStartDate.GetValueOrDefault(),
                Fare = await Fare.GetValueOrDefault(),
            };
            // With no route selected, no route list is sent.
            var route = await SelectedRouteList.GetValueOrDefault();
            return await GetPurchasePassInfo(idm, cid, face, route == null ? null : new List<string> { route.PassRouteInfo }, transitionTreatFlag, refundTypeString, bankAccount);
        }

        /// <summary>旧定期券を払い戻し新区間の定期券を買う. 書込みデータ（linkageData）は呼び出し側がチップへ渡す.</summary>
        public async Task<RequestPassPurchaseResponse> RequestPassPurchase(string idm, string cid, bool? reservationChangeSectionFlag, RequestPassPurchaseRequest.TicketFace ticketFace, List<string> passRouteInfoList, eSettlementInfoMode eSettlementInfoMode, RequestPassPurchaseRequest.RefundInfoContents contents, RequestPassPurchaseRequest.BankAccount bankAccount = null, RequestPassPurchaseRequest.CreditCard creditCard = null)
        {
            var request = new RequestPassPurchaseRequest();
            request.Header.BusinessType = ChangeSectionBusinessType;
            var settlement = new RequestPassPurchaseRequest.SettlementInfo
            {
                Mode = eSettlementInfoMode,
                // 設定が決済トークンを与えるときはウォレットに尋ねずにそれで払う.
                Token = _appProperties.UsePaymentToken ? _appProperties.PaymentToken : await GooglePayTokenSubject.GetValueOrDefault(),
                CreditCard = creditCard,
            };
            request.AddCard(idm, cid, reservationChangeSectionFlag, ticketFace, passRouteInfoList, settlement, contents, bankAccount);
            // The answer is returned unchecked; the caller checks it and writes the chip.
            return await _webAPI.RequestPassPurchaseAsync(request);
        }

        public async Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(string idm, string cid, int? businessID)
        {
            var request = new CheckSSSResultProcessRequest();
            request.AddCard(idm, cid, businessID);
            // Retried by the WebAccessConstants count and interval.
            var response = await _webAPI.CheckSSSResultProcessWithRetryAsync(request, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
            // After a successful check the refresh runs; an exception from it comes out of this
            // method, and the answer is not returned.
            if (BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode())
            {
                // The card tab reads the pass from the chip and the card list: both are read again.
                await _appStateService.GetSuicaCardInfoAsync(true);
            }
            return response;
        }

        public async Task<Unit> CardAccessAsync(string cid, string linkageData)
        {
            // The write's outcome is not checked here.
            await _felicaProvider.CardAccess(cid, linkageData);
            return Unit.Default;
        }

        /// <summary>
        /// 入力・選択・取得済みの情報を空に戻す. Subjects are kept (screens stay subscribed); lists are emptied.
        /// </summary>
        public void Initialize()
        {
            // Only what is reset here changes; the route, pass type, station names, fares and
            // faces from earlier answers keep their last values.
            SearchingDepartureStationEntity.OnNext(null);
            SearchingArivalStationEntity.OnNext(null);
            SearchingViaStationEntities.Clear();
            RouteListCandidates.Clear();
            FareListCandidates.Clear();
            StartDateForUsingCandidates.Clear();
            OffpeakFareListCandidates.Clear();
            UsingStartDate.OnNext(null);
            Fare.OnNext(null);
            Period.OnNext(null);
            IsAgreementOffpeak.OnNext(false);
            TransitionTreatFlag.OnNext(false);
            _reservationChangeSectionFlag.OnNext(false);
            _refundInfo.OnNext(null);
            DecideBankInfo.OnNext(null);
            DecideBranchInfo.OnNext(null);
            SelectedAccountType.OnNext(null);
            InputAccountNumber.OnNext(null);
            InputAccountLastName.OnNext(null);
            InputAccountFirstName.OnNext(null);
        }

        /// <summary>
        /// Null items leave the target empty.
        /// </summary>
        private static void Refill<T>(ObservableCollection<T> target, IEnumerable<T>? items)
        {
            target.Clear();
            foreach (var item in items ?? Enumerable.Empty<T>())
            {
                target.Add(item);
            }
        }
    }
}
