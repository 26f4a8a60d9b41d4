using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.CommuterPassPurchase
{
    /// <summary>
    /// 継続購入: 継続券の運賃・期間（NAKHTK04）, 購入前情報（NAKHTK02）, 購入（NAKHTK03）とICチップ書込み（NACMSB10）.
    /// </summary>
    public class ContinuePassPurchaseService : IContinuePassPurchaseService
    {
        /// <summary>継続購入の業務種別.</summary>
        private const string ContinueBusinessType = "03";

        /// <summary>オフピーク通勤定期券の種別コード.</summary>
        private const int OffpeakCommuterPassType = 15;

        /// <summary>
        /// The streams below start empty and replay only their latest value, so a subscriber
        /// attached after a fetch still receives that fetch's result.
        /// </summary>
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        private readonly ReplaySubject<PassType?> _commuterPassType = new(1);
        private readonly ReplaySubject<string> _routedStationSummaryDisplay = new(1);
        private readonly ReplaySubject<bool> _selectDateOperationFlag = new(1);
        private readonly ReplaySubject<bool> _offpeakDisplayFlg = new(1);
        private readonly ReplaySubject<bool> _offpeakFlg = new(1);
        private readonly ReplaySubject<GetPassFareInfoResponse.OffpeakInfoList> _offpeakInfo = new(1);
        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.TicketFace> _purchaseTicketFace = new(1);

        public ContinuePassPurchaseService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
        }

        public IObservable<string> IDm => _appStateService.CurrentSuicaCardIdmSubject.AsObservable();
        public IObservable<string> Cid => _appStateService.CurrentSuicaCardCidSubject.AsObservable();
        public IObservable<PassType?> CommuterPassType => _commuterPassType.AsObservable();
        public ReplaySubject<string> DepartureStation1 { get; } = new(1);
        public IObservable<string> RoutedStationSummaryDisplay => _routedStationSummaryDisplay.AsObservable();
        public ReplaySubject<string> ArrivalStation1 { get; } = new(1);
        public ReplaySubject<string> DepartureStation2 { get; } = new(1);
        public ReplaySubject<string> ArrivalStation2 { get; } = new(1);
        public ReplaySubject<string> SpecialSectionDepartureStationName { get; } = new(1);
        public ReplaySubject<string> SpecialSectionArrivalStationName { get; } = new(1);
        public IObservable<bool> SelectDateOperationFlag => _selectDateOperationFlag.AsObservable();
        public ReplaySubject<DateTime?> UsingStartDate { get; } = new(1);
        public ReplaySubject<int?> Fare { get; } = new(1);
        public ReplaySubject<int?> Period { get; } = new(1);
        public ReplaySubject<string> GooglePayTokenSubject { get; } = new(1);
        public ObservableCollection<GetPassFareInfoResponse.FareList> FareListCandidates { get; } = new();
        public ObservableCollection<DateTime?> StartDateForUsingCandidates { get; } = new();
        public IObservable<bool> OffpeakDisplayFlg => _offpeakDisplayFlg.AsObservable();
        public IObservable<bool> OffpeakFlg => _offpeakFlg.AsObservable();
        public ObservableCollection<GetPassFareInfoResponse.OffpeakfareList> OffpeakFareListCandidates { get; } = new();
        public IObservable<GetPassFareInfoResponse.OffpeakInfoList> OffpeakInfo => _offpeakInfo.AsObservable();
        public ReplaySubject<PassType?> PassFareInfoCommuterPassType { get; } = new(1);
        public IObservable<GetPurchaseRefundPassInfoResponse.TicketFace> PurchaseTicketFace => _purchaseTicketFace.AsObservable();
        public ReplaySubject<bool> IsAgreementOffpeak { get; } = new(1);

        /// <summary>
        /// On a failed result this returns before any stream is touched, so subscribers keep the
        /// values of the previous fetch. On success every stream is pushed, even when no card
        /// matches cid; they then get nulls, false and empty lists.
        /// </summary>
        public async Task<BusinessResultCode> GetPassFareInfoWhenContinue(string idm, string cid)
        {
            var request = new GetPassFareInfoRequest();
            request.Header.BusinessType = ContinueBusinessType;
            request.AddCard(idm, cid, null, null);
            var response = await _webAPI.GetPassFareInfoAsync(request);
            var resultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!resultCode.IsSuccessCode())
            {
                return resultCode;
            }

            // The card is matched by Cid only; there is no fallback to another card in the list.
            var info = response.CardList?.FirstOrDefault(c => c.Cid == cid)?.CommuterPassInfo;
            var fareInfo = info?.FareInfo;
            var face = fareInfo?.TicketFace;
            var passType = face?.PassType.ConvertCommuterPassType();
            _commuterPassType.OnNext(passType);
            // PassTypeCode reads the pass type back from this stream when a purchase request is
            // built, so it must be set before either request method runs.
            PassFareInfoCommuterPassType.OnNext(passType);
            DepartureStation1.OnNext(face?.DepartureStationName1);
            ArrivalStation1.OnNext(face?.ArrivalStationName1);
            DepartureStation2.OnNext(face?.DepartureStationName2);
            ArrivalStation2.OnNext(face?.ArrivalStationName2);
            SpecialSectionDepartureStationName.OnNext(face?.SpecialSectionDepartureStationName);
            SpecialSectionArrivalStationName.OnNext(face?.SpecialSectionArrivalStationName);
            _routedStationSummaryDisplay.OnNext(face?.RoutedStationSummaryDisplay);
            // A missing flag or condition is published as false.
            _selectDateOperationFlag.OnNext(info?.Condition?.SelectDateOperationFlg == true);
            // Refill clears first, so an answer without a list empties the candidates rather than
            // leaving the previous card's entries.
            Refill(FareListCandidates, fareInfo?.FareList);
            Refill(StartDateForUsingCandidates, fareInfo?.StartDateForUsing);
            Refill(OffpeakFareListCandidates, fareInfo?.OffpeakfareList);
            _offpeakDisplayFlg.OnNext(fareInfo?.OffpeakDisplayFlg == true);
            _offpeakFlg.OnNext(fareInfo?.OffpeakFlg == true);
            // Unlike the other streams, offpeak info is pushed only when present, so an answer
            // without it leaves the earlier value in place.
            if (fareInfo?.OffpeakInfoList != null)
            {
                _offpeakInfo.OnNext(fareInfo.OffpeakInfoList);
            }
            return resultCode;
        }

        /// <summary>
        /// The face sent is built from the section-1 stations and pass type that
        /// GetPassFareInfoWhenContinue published. The raw response is returned even on failure, and
        /// the caller must check it.
        /// </summary>
        public async Task<GetPurchaseRefundPassInfoResponse> GetPurchasePassInfoWhenContinue(string idm, string cid, int termOfValidity, DateTime startDate, int fare, bool isOffPeak)
        {
            var request = new GetPurchaseRefundPassInfoRequest();
            request.Header.BusinessType = ContinueBusinessType;
            request.AddCard(idm, cid, null, new GetPurchaseRefundPassInfoRequest.TicketFace
            {
                DepartureStationName1 = await DepartureStation1.GetValueOrDefault(),
                ArrivalStationName1 = await ArrivalStation1.GetValueOrDefault(),
                PassType = await PassTypeCode(isOffPeak),
                TermOfValidity = termOfValidity,
                StartDate = startDate,
                Fare = fare,
            }, null);
            var response = await _webAPI.GetPurchaseRefundPassInfoAsync(request);
            // The purchase ticket face changes only on success with a matching card and face;
            // otherwise the previous one is kept.
            if (BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode()
                && response.CardList?.FirstOrDefault(c => c.Cid == cid)?.CommuterPassInfo?.TicketFace is { } face)
            {
                _purchaseTicketFace.OnNext(face);
            }
            return response;
        }

        /// <summary>
        /// Order: purchase request, chip write with the returned linkage data, result check, then
        /// card refresh. The check cannot run before the chip write it follows.
        /// </summary>
        public async Task<BusinessResultCode> RequestPassPurchaseWhenContinue(string idm, string cid, int termOfValidity, DateTime startDate, int fare, eSettlementInfoMode? settlementInfoMode, string token, bool isOffPeak, bool? oneShotflag = null, RequestPassPurchaseRequest.CreditCard creditCard = null)
        {
            var request = new RequestPassPurchaseRequest();
            request.Header.BusinessType = ContinueBusinessType;
            var ticketFace = new RequestPassPurchaseRequest.TicketFace
            {
                DepartureStationName1 = await DepartureStation1.GetValueOrDefault(),
                ArrivalStationName1 = await ArrivalStation1.GetValueOrDefault(),
                PassType = await PassTypeCode(isOffPeak),
                TermOfValidity = termOfValidity,
                StartDate = startDate,
                Fare = fare,
            };
            var settlement = new RequestPassPurchaseRequest.SettlementInfo
            {
                Mode = settlementInfoMode,
                Token = token,
                OneshotKessaiFlag = oneShotflag,
                CreditCard = creditCard,
            };
            request.AddCard(idm, cid, null, ticketFace, null, settlement, null, null);
            var response = await _webAPI.RequestPassPurchaseAsync(request);
            var resultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!resultCode.IsSuccessCode())
            {
                return resultCode;
            }

            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid);
            // Without linkage data this returns Default even though the purchase result was a
            // success, and the chip is not written.
            if (string.IsNullOrEmpty(card?.LinkageData))
            {
                Logger.Debug($"{nameof(response)}#LinkageData is null");
                return BusinessResultCode.Default;
            }
            await _felicaProvider.CardAccess(cid, card.LinkageData);
            var check = new CheckSSSResultProcessRequest();
            check.AddCard(idm, cid, card.BusinessID);
            // The retry count and interval come from WebAccessConstants; the code returned from
            // here on is the check's, not the purchase's.
            var checkResponse = await _webAPI.CheckSSSResultProcessWithRetryAsync(check, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
            resultCode = BusinessResultCodeConverter.Convert(checkResponse?.Header?.ResultCode);
            if (resultCode.IsSuccessCode())
            {
                // The card tab reads the pass from the chip and the card list: both are read again.
                await _appStateService.GetSuicaCardInfoAsync(true);
            }
            return resultCode;
        }

        /// <summary>
        /// Selections are always reset; the candidate lists are cleared only on request, so a
        /// caller can keep the fetched candidates. The offpeak agreement resets to false, not null.
        /// </summary>
        public void Initialize(bool withClearLists)
        {
            UsingStartDate.OnNext(null);
            Fare.OnNext(null);
            Period.OnNext(null);
            IsAgreementOffpeak.OnNext(false);
            if (withClearLists)
            {
                FareListCandidates.Clear();
                StartDateForUsingCandidates.Clear();
                OffpeakFareListCandidates.Clear();
            }
        }

        /// <summary>送信する定期券種別: オフピーク承諾時は通勤定期をオフピーク定期として買う.</summary>
        private async Task<int?> PassTypeCode(bool isOffPeak)
        {
            // Worked cases: offpeak with a commuter pass sends 15; offpeak with any other type
            // sends that type's own code; no fetched type sends null.
            var passType = await PassFareInfoCommuterPassType.GetValueOrDefault();
            PassTypeExtensions.TryParse(passType, out var code);
            return isOffPeak && passType == PassType.CommuterPass ? OffpeakCommuterPassType : passType == null ? null : code;
        }

        private static void Refill<T>(ObservableCollection<T> target, IEnumerable<T>? items)
        {
            target.Clear();
            // A null list is treated as empty.
            foreach (var item in items ?? Enumerable.Empty<T>())
            {
                target.Add(item);
            }
        }
    }
}
