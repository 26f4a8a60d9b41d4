using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.RefundCommuterPass
{
    /// <summary>
    /// 定期券払戻モデル: 払戻定期情報照会（NAKHTK02）, 払戻（NAKHTK06）, ICチップ書込みとSF決済処理状態確認（NACMSB10）.
    /// </summary>
    public class RefundCommuterPassService : IRefundCommuterPassService
    {
        /// <summary>払戻の業務種別.</summary>
        private const string RefundBusinessType = GetPurchaseRefundPassInfoRequest.BusinessType_07;

        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        private readonly ReplaySubject<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo = new(1);
        private readonly ReplaySubject<bool> _reservationChangeSectionFlag = new(1);

        public ReplaySubject<BankInfo> DecideBankInfo { get; } = new(1);
        public ReplaySubject<BankInfo> DecideBranchInfo { get; } = new(1);
        public ReplaySubject<int?> SelectedAccountType { get; } = new(1);
        public ReplaySubject<string> InputAccountNumber { get; } = new(1);
        public ReplaySubject<string> InputAccountLastName { get; } = new(1);
        public ReplaySubject<string> InputAccountFirstName { get; } = new(1);
        public ReplaySubject<CheckAccountInputResponse.BankAccount> DisplayBankAccountInfo { get; } = new(1);

        public RefundCommuterPassService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            // Initialize gives each subject a first value, so awaits on them return at once.
            // DisplayBankAccountInfo is not reset, so it stays empty until something sets it.
            Initialize();
        }

        /// <summary>
        /// AsObservable hides the subject, so callers can read but cannot push.
        /// </summary>
        public IObservable<string?> CurrentCommuterPassIDm => _appStateService.CurrentSuicaCardIdmSubject.AsObservable();

        public IObservable<string?> CurrentCommuterPassCid => _appStateService.CurrentSuicaCardCidSubject.AsObservable();

        public IObservable<bool> ReservationChangeSectionFlag => _reservationChangeSectionFlag.AsObservable();

        /// <summary>カレントカードの券面の継続旧券フラグ.</summary>
        public IObservable<bool> CanContinue => RefundPassInfoTicketFace.Select(face => face?.ContinuedPassFlag == true);

        public IObservable<TicketExpiryState?> PassExpiryState => RefundPassInfoTicketFace.Select(face =>
            face?.Expired is int expired ? TicketUtils.GetExpiryState(expired) : default(TicketExpiryState?));

        public IObservable<GetPurchaseRefundPassInfoResponse.RefundInfo> RefundInfo => _refundInfo.AsObservable();

        /// <summary>カレントカード（会員カード情報）の定期券券面, never null: the refund screens keep it once the cards read again hold none.</summary>
        public IObservable<GetSuicaCardInfoResponse.CommuterPassInfoTicketFace?> RefundPassInfoTicketFace =>
            _appStateService.CurrentSuicaCardCidSubject.Select(cid => CurrentCard(cid)?.CommuterPassInfo?.TicketFace).Where(face => face != null);

        /// <summary>カレントカードに登録された支払い元クレジットカード.</summary>
        public IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard?> RefundCreditCard =>
            _appStateService.CurrentSuicaCardCidSubject.Select(cid => CurrentCard(cid)?.UserInfo?.CreditCard);

        public async Task<BusinessResultCode> GetPassRefundInfoAsync(string? idm, string? cid)
        {
            var request = new GetPurchaseRefundPassInfoRequest();
            request.Header.BusinessType = RefundBusinessType;
            // This is the first query, before any bank details are entered.
            request.AddCard(idm, cid, null, null, null);
            var response = await _webAPI.GetPurchaseRefundPassInfoAsync(request);
            var resultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (resultCode.IsSuccessCode())
            {
                // Only a success replaces the refund info. After a failure the previous value
                // stays.
                PublishRefundInfo(response, cid);
            }
            return resultCode;
        }

        public async Task<GetPurchaseRefundPassInfoResponse> GetPassRefundInfoAfterBankInputAsync(string? idm, string? cid, string? bankCode, string? branchCode)
        {
            var request = new GetPurchaseRefundPassInfoRequest();
            request.Header.BusinessType = RefundBusinessType;
            // This is the same query with bank and branch codes. The whole response is returned so
            // the caller can read more than the result code.
            request.AddCard(idm, cid, null, null, null, new GetPurchaseRefundPassInfoRequest.BankAccount
            {
                BankCode = bankCode,
                BranchCode = branchCode,
            });
            var response = await _webAPI.GetPurchaseRefundPassInfoAsync(request);
            if (BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode())
            {
                PublishRefundInfo(response, cid);
            }
            return response;
        }

        public async Task<BusinessResultCode> RequestPassRefundAsync(string? idm, string? cid, RequestPassRefundRequest.RefundInfoContents? contents, RequestPassRefundRequest.BankAccount? bankAccount)
        {
            var request = new RequestPassRefundRequest();
            request.AddCard(idm, cid, contents, bankAccount);
            var response = await _webAPI.RequestPassRefundAsync(request);
            var resultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!resultCode.IsSuccessCode())
            {
                // On failure, this returns before any chip write.
                return resultCode;
            }

            // 払戻した定期券をチップから消す書込みデータ. 無ければチップには触れない.
            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid);
            if (string.IsNullOrEmpty(card?.LinkageData))
            {
                Logger.Debug($"{nameof(response)}#LinkageData is null");
                // With no write data this returns BusinessResultCode.Default, not the refund's own
                // result, and no status check runs.
                return BusinessResultCode.Default;
            }
            // The chip write must finish before the status check below, because that check
            // confirms the processing state of this write.
            await _felicaProvider.CardAccess(cid, card.LinkageData);

            var check = new CheckSSSResultProcessRequest();
            check.AddCard(idm, cid, card.BusinessID);
            // The check is retried up to CheckSSSResultRetryCount times,
            // CheckSSSResultRetryTimeSpan apart.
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
        /// 取得済みの払戻情報と口座入力を空に戻す. Subjects are kept (screens stay subscribed), their values become null.
        /// </summary>
        public void Initialize()
        {
            // Once this runs, RefundInfo gives null to its subscribers.
            _refundInfo.OnNext(null);
            _reservationChangeSectionFlag.OnNext(false);
            DecideBankInfo.OnNext(null);
            DecideBranchInfo.OnNext(null);
            SelectedAccountType.OnNext(null);
            InputAccountNumber.OnNext(null);
            InputAccountLastName.OnNext(null);
            InputAccountFirstName.OnNext(null);
        }

        private void PublishRefundInfo(GetPurchaseRefundPassInfoResponse response, string? cid)
        {
            // When no card matches cid, the refund info keeps its previous value.
            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid);
            if (card == null)
            {
                Logger.Debug($"{nameof(response)}#CardList of current cid is null");
                return;
            }
            _refundInfo.OnNext(card.RefundInfo);
        }

        private GetSuicaCardInfoResponse.Card? CurrentCard(string? cid) =>
            _appStateService.CardList.FirstOrDefault(card => card.Cid == cid);
    }
}
