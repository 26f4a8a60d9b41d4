using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using Suica.Model.Utils;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.Reservation
{
    /// <summary>
    /// 予約定期購入: 予約券の運賃・期間（NAKHTK04）, 購入前情報（NAKHTK02）, 購入（NAKHTK03）, 予約取消（NAKHTK07）.
    /// </summary>
    public class ReservationCommuterPassService : IReservationCommuterPassService
    {
        /// <summary>予約購入の業務種別.</summary>
        private const string ReservationBusinessType = "05";

        /// <summary>オフピーク通勤定期券の種別コード.</summary>
        private const int OffpeakCommuterPassType = 15;

        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// Unlike the other services, nothing is published in the constructor. These subjects hold
        /// no value until the queries below fill them.
        /// </summary>
        private readonly ReplaySubject<GetPassFareInfoResponse.RouteList> _reservationRouteList = new(1);
        private readonly ReplaySubject<GetPassFareInfoResponse.RouteList> _reservationRouteListDoubleSection = new(1);
        private readonly ReplaySubject<GetPassFareInfoResponse.TicketFace> _reservationPassTicketFace = new(1);
        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.CommuterPassInfo> _reservationCardInfo = new(1);
        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.TicketFace> _purchaseTicketFace = new(1);
        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo = new(1);
        private readonly ReplaySubject<bool> _offpeakDisplayFlg = new(1);
        private readonly ReplaySubject<bool> _offpeakFlg = new(1);
        private readonly ReplaySubject<GetPassFareInfoResponse.OffpeakInfoList> _offpeakInfo = new(1);
        private readonly ReplaySubject<bool> _transitionConfirmationFlag = new(1);
        private readonly ReplaySubject<bool> _selectDateOperationFlag = new(1);
        private readonly ReplaySubject<bool> _reservationChangeSectionFlag = new(1);
        private readonly ReplaySubject<bool> _reservationSchoolPassUnApprovedFlag = new(1);
        private readonly ReplaySubject<PassType?> _passFareCommuterPass = new(1);

        public ReservationCommuterPassService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
        }

        public IObservable<GetPassFareInfoResponse.RouteList> ReservationRouteListDoubleSection => _reservationRouteListDoubleSection.AsObservable();
        public IObservable<GetPassFareInfoResponse.RouteList> ReservationRouteList => _reservationRouteList.AsObservable();
        public ObservableCollection<GetPassFareInfoResponse.FareList> Fares { get; } = new();
        public ObservableCollection<DateTime> UsingStartDateCandidates { get; } = new();
        public ReplaySubject<DateTime?> UsingStartDate { get; } = new(1);
        public ReplaySubject<int?> Fare { get; } = new(1);
        public ReplaySubject<int?> Period { get; } = new(1);
        public ReplaySubject<string> GooglePayTokenSubject { get; } = new(1);
        public IObservable<GetPassFareInfoResponse.TicketFace> ReservationPassTicketFace => _reservationPassTicketFace.AsObservable();
        public IObservable<GetPurchaseRefundPassInfoResponse.CommuterPassInfo> ReservationCardInfoObservable => _reservationCardInfo.AsObservable();
        public IObservable<bool> OffpeakDisplayFlg => _offpeakDisplayFlg.AsObservable();
        public IObservable<bool> OffpeakFlg => _offpeakFlg.AsObservable();
        public ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; } = new();
        public IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo => _offpeakInfo.AsObservable();
        /// <summary>
        /// CardList is read only when the cid emits, so a later list refresh without a cid change
        /// is not seen.
        /// </summary>
        public IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard> RefundCreditCard =>
            _appStateService.CurrentSuicaCardCidSubject.Select(cid => _appStateService.CardList.FirstOrDefault(c => c.Cid == cid)?.UserInfo?.CreditCard);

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

        // ICommuterPassPurchasable
        public IObservable<GetPurchaseRefundPassInfoResponse.TicketFace> PurchaseTicketFace => _purchaseTicketFace.AsObservable();
        public ReplaySubject<bool> IsAgreementOffpeak { get; } = new(1);

        public async Task<DeletePassReservationResponse> CancelReservationAsync(string idm, string cid)
        {
            var request = new DeletePassReservationRequest();
            request.AddCard(idm, cid);
            return await _webAPI.DeletePassReservationAsync(request);
        }

        public async Task<GetPassFareInfoResponse> GetReservationTicketFareInfo(string idm, string cid, bool transitionConfirmationFlag = false)
        {
            var request = new GetPassFareInfoRequest();
            request.Header.BusinessType = ReservationBusinessType;
            // The fare query is sent without a ticket face. The server returns the reservation's
            // routes, fares and start dates.
            request.AddCard(idm, cid, null, null, transitionConfirmationFlag);
            var response = await _webAPI.GetPassFareInfoAsync(request);
            if (!BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode())
            {
                // On failure nothing is published and the earlier values stay.
                return response;
            }

            var info = response.CardList?.FirstOrDefault(c => c.Cid == cid)?.CommuterPassInfo;
            var fareInfo = info?.FareInfo;
            // A missing info or condition publishes false, so earlier true flags are cleared.
            _selectDateOperationFlag.OnNext(info?.Condition?.SelectDateOperationFlg == true);
            _transitionConfirmationFlag.OnNext(info?.Condition?.TransitionConfirmationFlg == true);
            _reservationSchoolPassUnApprovedFlag.OnNext(info?.Condition?.ReservationSchoolPassUnApprovedFlag == true);
            // The first route is the single section, and the second exists only for two sections.
            if (info?.RouteList?.FirstOrDefault() is { } route)
            {
                _reservationRouteList.OnNext(route);
            }
            // With only one route in the answer, the double-section subject keeps its previous
            // value.
            if (info?.RouteList?.Skip(1).FirstOrDefault() is { } second)
            {
                _reservationRouteListDoubleSection.OnNext(second);
            }
            // The face and its pass type are published together, and only when a face is present.
            if (fareInfo?.TicketFace is { } face)
            {
                _reservationPassTicketFace.OnNext(face);
                _passFareCommuterPass.OnNext(face.PassType.ConvertCommuterPassType());
            }
            // Missing lists leave the collections empty, never stale.
            Refill(Fares, fareInfo?.FareList);
            // Null dates are dropped, so [d1, null, d2] gives two candidates.
            Refill(UsingStartDateCandidates, fareInfo?.StartDateForUsing?.Where(d => d.HasValue).Select(d => d!.Value));
            Refill(OffpeakFareListCandidates, fareInfo?.OffpeakfareList);
            _offpeakDisplayFlg.OnNext(fareInfo?.OffpeakDisplayFlg == true);
            _offpeakFlg.OnNext(fareInfo?.OffpeakFlg == true);
            // When absent, OffpeakInfo keeps its previous value.
            if (fareInfo?.OffpeakInfoList != null)
            {
                _offpeakInfo.OnNext(fareInfo.OffpeakInfoList);
            }
            return response;
        }

        public async Task<GetPurchaseRefundPassInfoResponse> GetReservationTicketInfoAsync(string idm, string cid, bool reservationChangeSectionFlag, bool transitionTreatFlag, bool isOffPeak, string refundTypeString = null, GetPurchaseRefundPassInfoRequest.BankAccount bankAccount = null)
        {
            var request = new GetPurchaseRefundPassInfoRequest();
            request.Header.BusinessType = ReservationBusinessType;
            // The info query sends the face built from the current Period, UsingStartDate and
            // Fare. The purchase below rebuilds it from the same subjects, so they must not change
            // in between.
            request.AddCard(idm, cid, reservationChangeSectionFlag, ToInfoFace(await SelectedTicketFace(transitionTreatFlag, isOffPeak)), null, refundTypeString, bankAccount);
            var response = await _webAPI.GetPurchaseRefundPassInfoAsync(request);
            if (BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode()
                && response.CardList?.FirstOrDefault(c => c.Cid == cid) is { } card)
            {
                // This is set only on success for a matching card. It records the flag the request
                // was sent with.
                _reservationChangeSectionFlag.OnNext(reservationChangeSectionFlag);
                if (card.CommuterPassInfo != null)
                {
                    _reservationCardInfo.OnNext(card.CommuterPassInfo);
                    _purchaseTicketFace.OnNext(card.CommuterPassInfo.TicketFace);
                }
                // This can publish null when the card has no refund info.
                _refundInfo.OnNext(card.RefundInfo);
            }
            return response;
        }

        public async Task<RequestPassPurchaseResponse> RequestPurchaseResevationPass(string idm, string cid, bool reservationChangeSectionFlag, bool transitionTreatFlag, bool isOffPeak, eSettlementInfoMode? settlementInfoMode, bool? oneShotflag = default, RequestPassPurchaseRequest.CreditCard creditCard = default, GetPurchaseRefundPassInfoResponse.RefundInfo refundInfo = default, RequestPassPurchaseRequest.BankAccount bankAccount = default)
        {
            var request = new RequestPassPurchaseRequest();
            request.Header.BusinessType = ReservationBusinessType;
            // A null mode sends no settlement block at all, so the token, one-shot flag and card
            // are ignored.
            var settlement = settlementInfoMode == null ? null : new RequestPassPurchaseRequest.SettlementInfo
            {
                Mode = settlementInfoMode,
                Token = await GooglePayTokenSubject.GetValueOrDefault(),
                OneshotKessaiFlag = oneShotflag,
                CreditCard = creditCard,
            };
            // Only the type, fee and amount are copied. Without refund contents, null is sent.
            var contents = refundInfo?.Pass?.Contents is { } c
                ? new RequestPassPurchaseRequest.RefundInfoContents { RefundType = c.RefundType, RefundFee = c.RefundFee, RefundAmount = c.RefundAmount }
                : null;
            request.AddCard(idm, cid, reservationChangeSectionFlag, await SelectedTicketFace(transitionTreatFlag, isOffPeak), null, settlement, contents, bankAccount);
            return await _webAPI.RequestPassPurchaseAsync(request);
        }

        public async Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(string idm, string cid, int? businessID)
        {
            var request = new CheckSSSResultProcessRequest();
            request.AddCard(idm, cid, businessID);
            // The check is retried up to CheckSSSResultRetryCount times,
            // CheckSSSResultRetryTimeSpan apart.
            var response = await _webAPI.CheckSSSResultProcessWithRetryAsync(request, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
            if (BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode())
            {
                // The card tab reads the pass from the chip and the card list: both are read again.
                await _appStateService.GetSuicaCardInfoAsync(true);
            }
            return response;
        }

        public async Task<Unit> CardAccessAsync(string cid, string linkageData)
        {
            // Unit.Default is returned only after the chip access finishes.
            await _felicaProvider.CardAccess(cid, linkageData);
            return Unit.Default;
        }

        /// <summary>予約券の券面に、選んだ期間・開始日・運賃を載せた送信用券面.</summary>
        private async Task<RequestPassPurchaseRequest.TicketFace> SelectedTicketFace(bool transitionTreatFlag, bool isOffPeak)
        {
            // Before any fare query the face is absent, so the station names and the pass type are
            // sent as null.
            var face = await _reservationPassTicketFace.GetValueOrDefault();
            return new RequestPassPurchaseRequest.TicketFace
            {
                DepartureStationName1 = face?.DepartureStationName1,
                ArrivalStationName1 = face?.ArrivalStationName1,
                // オフピーク承諾時は通勤定期をオフピーク定期として買う.
                PassType = isOffPeak && face?.PassType == GetPassFareInfoRequest.PassType_10 ? OffpeakCommuterPassType : face?.PassType,
                TermOfValidity = await Period.GetValueOrDefault(),
                StartDate = await UsingStartDate.GetValueOrDefault(),
                Fare = await Fare.GetValueOrDefault(),
                TransitionTreatFlag = transitionTreatFlag,
            };
        }

        /// <summary>
        /// This copies every field one for one, so both requests describe the same ticket.
        /// </summary>
        private static GetPurchaseRefundPassInfoRequest.TicketFace ToInfoFace(RequestPassPurchaseRequest.TicketFace face) => new()
        {
            DepartureStationName1 = face.DepartureStationName1,
            ArrivalStationName1 = face.ArrivalStationName1,
            PassType = face.PassType,
            TermOfValidity = face.TermOfValidity,
            StartDate = face.StartDate,
            Fare = face.Fare,
            TransitionTreatFlag = face.TransitionTreatFlag,
        };

        /// <summary>
        /// Clear raises one Reset, then each item raises its own Add. A null source leaves the
        /// collection empty.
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
