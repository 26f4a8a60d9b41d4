using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.AACMSI;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAEXFL;
using MobileSuicaNGAPI.API.NAEXVI;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAIQIR;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAKASI;
using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.API.NAKHGR;
using MobileSuicaNGAPI.API.NAKHOC;
using MobileSuicaNGAPI.API.NAKHSF;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.API.NASPPR;
using MobileSuicaNGAPI.API.NASPSE;
using MobileSuicaNGAPI.API.NASRRI;
using MobileSuicaNGAPI.API.NATEST;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.API.NAVAME;
using MobileSuicaNGAPI.API.NAVARI;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.API.NAVAUR;

namespace MobileSuicaNGAPI.Client
{
    /// <summary>
    /// WebAPIクライアント
    /// </summary>
    /// <remarks>
    /// Each XxxAsync posts XxxRequest.ToJson() and returns XxxResponse.Parse of the reply. A 2xxx
    /// result code throws WebApiWarningException; every other result code is returned for the
    /// caller to read from Header.ResultCode.
    /// </remarks>
    public interface IWebAPI
    {
        /// <summary>
        /// WebAPIの接続先URL
        /// </summary>
        string BaseUrl { get; set; }

        /// <summary>
        /// ダミーサーバーのURL (NATEST01 is posted there when set)
        /// </summary>
        string DummyServerUrl { get; set; }

        /// <summary>
        /// User-Agent
        /// </summary>
        string UserAgent { get; set; }

        /// <summary>
        /// 端末識別ヘッダー (X-Suica-Header)
        /// </summary>
        string XSuicaHeader { set; }

        /// <summary>
        /// アクセストークン (from NAKALG01/NAKALG02)
        /// </summary>
        string AccessToken { get; }

        /// <summary>
        /// リフレッシュトークン (from NAKALG01/NAKALG02)
        /// </summary>
        string RefreshToken { get; }

        /// <summary>
        /// アクセストークンを破棄
        /// </summary>
        void ClearAccessToken();

        /// <summary>
        /// アクセストークンを退避
        /// </summary>
        void TempStoreAccessToken();

        /// <summary>
        /// 退避したアクセストークンを復元
        /// </summary>
        void RestoreAccessToken();

        /// <summary>
        /// リフレッシュトークンでアクセストークンを取得 (NAKALG02); true when the result is 0000
        /// </summary>
        Task<bool> TryGetAccessTokenAsync(string refreshToken, string[] idms);

        /// <summary>
        /// シーケンシャル処理結果確認 (NACMSB10), resent while the result is 9305
        /// </summary>
        Task<CheckSSSResultProcessResponse> CheckSSSResultProcessWithRetryAsync(CheckSSSResultProcessRequest request, int retryCount, TimeSpan interval);

        /// <summary>
        /// GET (If-Modified-Since when lastModified is given); 304 and 503 are returned, not thrown
        /// </summary>
        Task<HttpResponseMessage> GetAsync(Uri uri, DateTimeOffset? lastModified = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// NACMSB01
        /// </summary>
        Task<RequestRecoveryProcessResponse> RequestRecoveryProcessAsync(RequestRecoveryProcessRequest request);

        /// <summary>
        /// NACMSB10
        /// </summary>
        Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(CheckSSSResultProcessRequest request);

        /// <summary>
        /// NACMSB11
        /// </summary>
        Task<GetAuthInfoForTokenConvResponse> GetAuthInfoForTokenConvAsync(GetAuthInfoForTokenConvRequest request);

        /// <summary>
        /// NACMSB12
        /// </summary>
        Task<CheckCreditCardInfoDataResponse> CheckCreditCardInfoDataAsync(CheckCreditCardInfoDataRequest request);

        /// <summary>
        /// NACMSB13
        /// </summary>
        Task<RegistNegaResponse> RegistNegaAsync(RegistNegaRequest request);

        /// <summary>
        /// NACMSB15
        /// </summary>
        Task<GetTransactionIDResponse> GetTransactionIDAsync(GetTransactionIDRequest request);

        /// <summary>
        /// NACMSB16
        /// </summary>
        Task<SetTransactionIDResponse> SetTransactionIDAsync(SetTransactionIDRequest request);

        /// <summary>
        /// NACMSB17
        /// </summary>
        Task<GetMethodUrlResponse> GetMethodUrlAsync(GetMethodUrlRequest request);

        /// <summary>
        /// NACMSB18
        /// </summary>
        Task<UpdatePnsIdResponse> UpdatePnsIdAsync(UpdatePnsIdRequest request);

        /// <summary>
        /// NACMSB19
        /// </summary>
        Task<GetDerFileResponse> GetDerFileAsync(GetDerFileRequest request);

        /// <summary>
        /// NACMSB20
        /// </summary>
        Task<UpdateAgreementResponse> UpdateAgreementAsync(UpdateAgreementRequest request);

        /// <summary>
        /// NACMSB21
        /// </summary>
        Task<UpdateCardFaceResponse> UpdateCardFaceAsync(UpdateCardFaceRequest request);

        /// <summary>
        /// NAEXFL01
        /// </summary>
        Task<GetExICConnectInfoResponse> GetExICConnectInfoAsync(GetExICConnectInfoRequest request);

        /// <summary>
        /// NAEXVI01
        /// </summary>
        Task<CheckViewExStateResponse> CheckViewExStateAsync(CheckViewExStateRequest request);

        /// <summary>
        /// NAEXVI02
        /// </summary>
        Task<RegistViewExEntryResponse> RegistViewExEntryAsync(RegistViewExEntryRequest request);

        /// <summary>
        /// NAEXVI03
        /// </summary>
        Task<RegistViewExCancelResponse> RegistViewExCancelAsync(RegistViewExCancelRequest request);

        /// <summary>
        /// NAIQCI01
        /// </summary>
        Task<GetSuicaCardInfoResponse> GetSuicaCardInfoAsync(GetSuicaCardInfoRequest request);

        /// <summary>
        /// NAIQIR01
        /// </summary>
        Task<GetSuicaSfHistoryResponse> GetSuicaSfHistoryAsync(GetSuicaSfHistoryRequest request);

        /// <summary>
        /// NAKAEN01
        /// </summary>
        Task<RegistUserInfoTempProcessResponse> RegistUserInfoTempProcessAsync(RegistUserInfoTempProcessRequest request);

        /// <summary>
        /// NAKAEN02
        /// </summary>
        Task<GetEvdenexUserInfoResponse> GetEvdenexUserInfoAsync(GetEvdenexUserInfoRequest request);

        /// <summary>
        /// NAKALG01
        /// </summary>
        Task<LoginResponse> LoginAsync(LoginRequest request);

        /// <summary>
        /// NAKALG02
        /// </summary>
        Task<GetAccessTokenResponse> GetAccessTokenAsync(GetAccessTokenRequest request);

        /// <summary>
        /// NAKAMD01
        /// </summary>
        Task<GetUserInfoDataResponse> GetUserInfoDataAsync(GetUserInfoDataRequest request);

        /// <summary>
        /// NAKAMD02
        /// </summary>
        Task<UpdateUserInfoResponse> UpdateUserInfoAsync(UpdateUserInfoRequest request);

        /// <summary>
        /// NAKAMD03
        /// </summary>
        Task<RegistCreditCardInfoResponse> RegistCreditCardInfoAsync(RegistCreditCardInfoRequest request);

        /// <summary>
        /// NAKAMD04
        /// </summary>
        Task<GetConfirmCodeResponse> GetConfirmCodeAsync(GetConfirmCodeRequest request);

        /// <summary>
        /// NAKAMD05
        /// </summary>
        Task<CheckConfirmCodeResponse> CheckConfirmCodeAsync(CheckConfirmCodeRequest request);

        /// <summary>
        /// NAKAMD06
        /// </summary>
        Task<UpgradeUserInfoResponse> UpgradeUserInfoAsync(UpgradeUserInfoRequest request);

        /// <summary>
        /// NAKAQT01
        /// </summary>
        Task<CheckQuitRefundUserStatusResponse> CheckQuitRefundUserStatusAsync(CheckQuitRefundUserStatusRequest request);

        /// <summary>
        /// NAKAQT02
        /// </summary>
        Task<GetQuitRefundInfoResponse> GetQuitRefundInfoAsync(GetQuitRefundInfoRequest request);

        /// <summary>
        /// NAKAQT03
        /// </summary>
        Task<RequestQuitRefundInfoResponse> RequestQuitRefundInfoAsync(RequestQuitRefundInfoRequest request);

        /// <summary>
        /// NAKAQT04
        /// </summary>
        Task<GetBankListResponse> GetBankListAsync(GetBankListRequest request);

        /// <summary>
        /// NAKAQT05
        /// </summary>
        Task<GetBranchListResponse> GetBranchListAsync(GetBranchListRequest request);

        /// <summary>
        /// NAKAQT06
        /// </summary>
        Task<CheckAccountInputResponse> CheckAccountInputAsync(CheckAccountInputRequest request);

        /// <summary>
        /// NAKAQT07
        /// </summary>
        Task<GetQuitRefundInfoUploadResponse> GetQuitRefundInfoUploadAsync(GetQuitRefundInfoUploadRequest request);

        /// <summary>
        /// NAKAQT08
        /// </summary>
        Task<RequestQuitRefundInfoUploadResponse> RequestQuitRefundInfoUploadAsync(RequestQuitRefundInfoUploadRequest request);

        /// <summary>
        /// NAKASI01
        /// </summary>
        Task<RequestServInfoChgResponse> RequestServInfoChgAsync(RequestServInfoChgRequest request);

        /// <summary>
        /// NAKHEV01
        /// </summary>
        Task<GetEventMenuInfoResponse> GetEventMenuInfoAsync(GetEventMenuInfoRequest request);

        /// <summary>
        /// NAKHEV02
        /// </summary>
        Task<GetEventPurchaseInfoResponse> GetEventPurchaseInfoAsync(GetEventPurchaseInfoRequest request);

        /// <summary>
        /// NAKHEV03
        /// </summary>
        Task<GetEventRefundInfoResponse> GetEventRefundInfoAsync(GetEventRefundInfoRequest request);

        /// <summary>
        /// NAKHEV04
        /// </summary>
        Task<RequestEventPurchaseResponse> RequestEventPurchaseAsync(RequestEventPurchaseRequest request);

        /// <summary>
        /// NAKHEV05
        /// </summary>
        Task<RequestEventRefundResponse> RequestEventRefundAsync(RequestEventRefundRequest request);

        /// <summary>
        /// NAKHEV06
        /// </summary>
        Task<GetEventIcChipInfoResponse> GetEventIcChipInfoAsync(GetEventIcChipInfoRequest request);

        /// <summary>
        /// NAKHEV07
        /// </summary>
        Task<GetEventIcChipInfoCompleteResponse> GetEventIcChipInfoCompleteAsync(GetEventIcChipInfoCompleteRequest request);

        /// <summary>
        /// NAKHGR01
        /// </summary>
        Task<CheckGreenConditionResponse> CheckGreenConditionAsync(CheckGreenConditionRequest request);

        /// <summary>
        /// NAKHGR02
        /// </summary>
        Task<GetGreenTicketInfoResponse> GetGreenTicketInfoAsync(GetGreenTicketInfoRequest request);

        /// <summary>
        /// NAKHGR03
        /// </summary>
        Task<GetGreenFareResponse> GetGreenFareAsync(GetGreenFareRequest request);

        /// <summary>
        /// NAKHGR04
        /// </summary>
        Task<GetGreenRefundInfoResponse> GetGreenRefundInfoAsync(GetGreenRefundInfoRequest request);

        /// <summary>
        /// NAKHGR05
        /// </summary>
        Task<RegistFavoriteSectionResponse> RegistFavoriteSectionAsync(RegistFavoriteSectionRequest request);

        /// <summary>
        /// NAKHGR06
        /// </summary>
        Task<DeleteFavoriteSectionResponse> DeleteFavoriteSectionAsync(DeleteFavoriteSectionRequest request);

        /// <summary>
        /// NAKHGR07
        /// </summary>
        Task<RequestGreenPurchaseResponse> RequestGreenPurchaseAsync(RequestGreenPurchaseRequest request);

        /// <summary>
        /// NAKHGR08
        /// </summary>
        Task<RequestPresentAcceptResponse> RequestPresentAcceptAsync(RequestPresentAcceptRequest request);

        /// <summary>
        /// NAKHGR09
        /// </summary>
        Task<RequestPointExchangeResponse> RequestPointExchangeAsync(RequestPointExchangeRequest request);

        /// <summary>
        /// NAKHGR10
        /// </summary>
        Task<RequestGreenRefundResponse> RequestGreenRefundAsync(RequestGreenRefundRequest request);

        /// <summary>
        /// NAKHOC01
        /// </summary>
        Task<GetAChargeInfoResponse> GetAChargeInfoAsync(GetAChargeInfoRequest request);

        /// <summary>
        /// NAKHOC02
        /// </summary>
        Task<RequestAChargeApplyResponse> RequestAChargeApplyAsync(RequestAChargeApplyRequest request);

        /// <summary>
        /// NAKHOC03
        /// </summary>
        Task<RequestAChargeStopResponse> RequestAChargeStopAsync(RequestAChargeStopRequest request);

        /// <summary>
        /// NAKHSF01
        /// </summary>
        Task<RequestSFChargeResponse> RequestSFChargeAsync(RequestSFChargeRequest request);

        /// <summary>
        /// NAKHTK01
        /// </summary>
        Task<GetPassMenuInfoResponse> GetPassMenuInfoAsync(GetPassMenuInfoRequest request);

        /// <summary>
        /// NAKHTK02
        /// </summary>
        Task<GetPurchaseRefundPassInfoResponse> GetPurchaseRefundPassInfoAsync(GetPurchaseRefundPassInfoRequest request);

        /// <summary>
        /// NAKHTK03
        /// </summary>
        Task<RequestPassPurchaseResponse> RequestPassPurchaseAsync(RequestPassPurchaseRequest request);

        /// <summary>
        /// NAKHTK04
        /// </summary>
        Task<GetPassFareInfoResponse> GetPassFareInfoAsync(GetPassFareInfoRequest request);

        /// <summary>
        /// NAKHTK05
        /// </summary>
        Task<GetPassRouteInfoResponse> GetPassRouteInfoAsync(GetPassRouteInfoRequest request);

        /// <summary>
        /// NAKHTK06
        /// </summary>
        Task<RequestPassRefundResponse> RequestPassRefundAsync(RequestPassRefundRequest request);

        /// <summary>
        /// NAKHTK07
        /// </summary>
        Task<DeletePassReservationResponse> DeletePassReservationAsync(DeletePassReservationRequest request);

        /// <summary>
        /// NAKHTK08
        /// </summary>
        Task<RequestSchoolPassReservationResponse> RequestSchoolPassReservationAsync(RequestSchoolPassReservationRequest request);

        /// <summary>
        /// NASPPR01
        /// </summary>
        Task<GetSuicaPocketInfoResponse> GetSuicaPocketInfoAsync(GetSuicaPocketInfoRequest request);

        /// <summary>
        /// NASPPR02
        /// </summary>
        Task<RequestSuicaPocketReceiveResponse> RequestSuicaPocketReceiveAsync(RequestSuicaPocketReceiveRequest request);

        /// <summary>
        /// NASPSE01
        /// </summary>
        Task<GetSfSettlementInfoResponse> GetSfSettlementInfoAsync(GetSfSettlementInfoRequest request);

        /// <summary>
        /// NASPSE02
        /// </summary>
        Task<RequestSfSettlementResponse> RequestSfSettlementAsync(RequestSfSettlementRequest request);

        /// <summary>
        /// NASRRI01
        /// </summary>
        Task<GetRepayInfoResponse> GetRepayInfoAsync(GetRepayInfoRequest request);

        /// <summary>
        /// NASRRI02
        /// </summary>
        Task<RequestRepayRegistResponse> RequestRepayRegistAsync(RequestRepayRegistRequest request);

        /// <summary>
        /// NATEST01
        /// </summary>
        Task<IssueNewCardResponse> IssueNewCardAsync(IssueNewCardRequest request);

        /// <summary>
        /// NAVAMC01
        /// </summary>
        Task<GetBeforeChgCardInfoResponse> GetBeforeChgCardInfoAsync(GetBeforeChgCardInfoRequest request);

        /// <summary>
        /// NAVAMC02
        /// </summary>
        Task<RequestSpModelChgResponse> RequestSpModelChgAsync(RequestSpModelChgRequest request);

        /// <summary>
        /// NAVAME01
        /// </summary>
        Task<RequestMEChangeResponse> RequestMEChangeAsync(RequestMEChangeRequest request);

        /// <summary>
        /// NAVARI01
        /// </summary>
        Task<RequestNextDaySFChargeResponse> RequestNextDaySFChargeAsync(RequestNextDaySFChargeRequest request);

        /// <summary>
        /// NAVASP01
        /// </summary>
        Task<GetAppStartUpInfoResponse> GetAppStartUpInfoAsync(GetAppStartUpInfoRequest request);

        /// <summary>
        /// NAVASP02
        /// </summary>
        Task<DeleteCardResponse> DeleteCardAsync(DeleteCardRequest request);

        /// <summary>
        /// NAVASP03
        /// </summary>
        Task<GetCardResponse> GetCardAsync(GetCardRequest request);

        /// <summary>
        /// NAVASP04
        /// </summary>
        Task<JudgeCardResponse> JudgeCardAsync(JudgeCardRequest request);

        /// <summary>
        /// NAVASP05
        /// </summary>
        Task<MigrateCardResponse> MigrateCardAsync(MigrateCardRequest request);

        /// <summary>
        /// NAVAUR01
        /// </summary>
        Task<RequestUseDateRenewResponse> RequestUseDateRenewAsync(RequestUseDateRenewRequest request);
    }
}
