using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Exceptions;
using MobileSuicaNGAPI.Interfaces;
using MobileSuicaNGAPI.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
    /// WebAPIクライアント (IWebAPI over HttpClient)
    /// </summary>
    /// <remarks>
    /// Each API is posted to BaseUrl + "/" + apiID with the request's ToJson() as body. The access
    /// token travels as "Authorization: Bearer", the device ID as "X-Suica-Header". A 2xxx result
    /// code throws WebApiWarningException; every other result code is returned.
    /// </remarks>
    public class WebAPIClient : IWebAPI
    {
        const string TAG = "WebAPIClient";

        /// <summary>
        /// 端末識別ヘッダー名
        /// </summary>
        public const string DeviceHeaderName = "X-Suica-Header";

        /// <summary>
        /// Shared by every request. This class never disposes it, so an HttpClient passed in stays
        /// owned by the caller.
        /// </summary>
        readonly HttpClient _httpClient;

        /// <summary>
        /// Keeps optimistic-lock tokens between calls. PostAsync reads and updates it on every
        /// request, and the two card-info calls seed it.
        /// </summary>
        readonly OptimistContainer _optimistContainer;

        readonly ILogger _logger;

        /// <summary>
        /// Set only through XSuicaHeader. When null or empty, no device header is sent.
        /// </summary>
        string _xSuicaHeader;

        /// <summary>
        /// TempStoreAccessToken で退避したアクセストークン
        /// </summary>
        string _storedAccessToken;

        /// <summary>
        /// WebAPIクライアントを生成する
        /// </summary>
        /// <param name="logger">ロガー</param>
        public WebAPIClient(ILogger logger = null) : this(new HttpClient(), logger)
        {
        }

        /// <summary>
        /// WebAPIクライアントを生成する
        /// </summary>
        /// <param name="httpClient">通信に使うHttpClient</param>
        /// <param name="logger">ロガー</param>
        public WebAPIClient(HttpClient httpClient, ILogger logger = null)
        {
            // The parameterless constructor passes in a new HttpClient, so each such instance has
            // its own client.
            _httpClient = httpClient;
            _logger = logger;
            // The container gets the same logger, so its output goes alongside this client's.
            _optimistContainer = new OptimistContainer(logger);
        }

        /// <inheritdoc/>
        public string BaseUrl { get; set; } = "http://127.0.0.1:8080";

        /// <inheritdoc/>
        public string DummyServerUrl { get; set; }

        /// <inheritdoc/>
        public string UserAgent { get; set; }

        /// <inheritdoc/>
        public string XSuicaHeader { set => _xSuicaHeader = value; }

        /// <inheritdoc/>
        public string AccessToken { get; private set; }

        /// <inheritdoc/>
        public string RefreshToken { get; private set; }

        /// <inheritdoc/>
        public void ClearAccessToken()
        {
            // RefreshToken is kept. Later requests simply go out without an Authorization header.
            AccessToken = null;
        }

        /// <inheritdoc/>
        public void TempStoreAccessToken()
        {
            // There is only one slot: a second call overwrites the token saved by the first.
            _storedAccessToken = AccessToken;
        }

        /// <inheritdoc/>
        public void RestoreAccessToken()
        {
            // Puts back whatever was saved, which is null if TempStoreAccessToken was never
            // called. The saved copy remains for further restores.
            AccessToken = _storedAccessToken;
        }

        /// <inheritdoc/>
        public async Task<bool> TryGetAccessTokenAsync(string refreshToken, string[] idms)
        {
            var request = new GetAccessTokenRequest();
            // idms must not be null, or the loop throws. Cards are added in the order given.
            foreach (var idm in idms)
            {
                request.AddCard(idm);
            }
            request.SetRefreshToken(refreshToken);

            // Only a 2xxx warning becomes false here. Timeouts, 401, 503, other HTTP failures and
            // unparsable replies still throw to the caller.
            try
            {
                var response = await GetAccessTokenAsync(request);
                // On success, GetAccessTokenAsync has already replaced both stored tokens.
                return WebApiUtil.Succeeded(response.Header);
            }
            catch (WebApiWarningException ex)
            {
                OutputLog($"TryGetAccessTokenAsync - warning {ex.ResultCode}");
                return false;
            }
        }

        /// <inheritdoc/>
        public async Task<CheckSSSResultProcessResponse> CheckSSSResultProcessWithRetryAsync(CheckSSSResultProcessRequest request, int retryCount, TimeSpan interval)
        {
            // One first call plus up to retryCount retries while WebApiUtil.CheckSSSError holds
            // for the reply. For example, retryCount 3 means at most 4 calls and 3 waits of
            // interval. Zero or a negative count makes a single call.
            var response = await CheckSSSResultProcessAsync(request);
            for (var i = 0; i < retryCount && WebApiUtil.CheckSSSError(response.Header); i++)
            {
                OutputLog($"CheckSSSResultProcess - retry {i + 1}/{retryCount}");
                await Task.Delay(interval);
                response = await CheckSSSResultProcessAsync(request);
            }
            // The last reply is returned even if it still shows the error. A warning or transport
            // failure throws out of the loop without a retry.
            return response;
        }

        /// <inheritdoc/>
        public async Task<HttpResponseMessage> GetAsync(Uri uri, DateTimeOffset? lastModified = null, CancellationToken? cancellationToken = null)
        {
            // Unlike PostAsync, this sends no bearer token, no body and no logging; only the
            // common headers go on.
            using var message = new HttpRequestMessage(HttpMethod.Get, uri);
            AddCommonHeaders(message);
            // The server may then answer 304 Not Modified. Non-success codes are returned, not
            // thrown, and the caller owns and disposes the response.
            if (lastModified.HasValue)
            {
                message.Headers.IfModifiedSince = lastModified;
            }
            // Null means the caller cannot cancel the request.
            return await _httpClient.SendAsync(message, cancellationToken ?? CancellationToken.None);
        }

        /// <inheritdoc/>
        public async Task<LoginResponse> LoginAsync(LoginRequest request)
        {
            // Both tokens are replaced only by a successful reply that has a result; otherwise the
            // previous tokens stay in force.
            var response = await PostAsync(request.Header, request.ToJson, LoginResponse.Parse, r => r.Header);
            if (WebApiUtil.Succeeded(response.Header) && response.Result != null)
            {
                AccessToken = response.Result.AccessToken;
                RefreshToken = response.Result.RefreshToken;
            }
            return response;
        }

        /// <inheritdoc/>
        public async Task<GetAccessTokenResponse> GetAccessTokenAsync(GetAccessTokenRequest request)
        {
            // Same rule as LoginAsync: a failed reply, or one with no result, leaves both tokens
            // as they were.
            var response = await PostAsync(request.Header, request.ToJson, GetAccessTokenResponse.Parse, r => r.Header);
            if (WebApiUtil.Succeeded(response.Header) && response.Result != null)
            {
                AccessToken = response.Result.AccessToken;
                RefreshToken = response.Result.RefreshToken;
            }
            return response;
        }

        /// <inheritdoc/>
        public async Task<GetSuicaCardInfoResponse> GetSuicaCardInfoAsync(GetSuicaCardInfoRequest request)
        {
            // Only a successful reply seeds the optimist container. A 2xxx warning has already
            // thrown inside PostAsync, so it never reaches this point.
            var response = await PostAsync(request.Header, request.ToJson, GetSuicaCardInfoResponse.Parse, r => r.Header);
            if (WebApiUtil.Succeeded(response.Header))
            {
                _optimistContainer.SetOptimist(response);
            }
            return response;
        }

        /// <inheritdoc/>
        public async Task<GetBeforeChgCardInfoResponse> GetBeforeChgCardInfoAsync(GetBeforeChgCardInfoRequest request)
        {
            // Seeds the optimist container on success, like GetSuicaCardInfoAsync.
            var response = await PostAsync(request.Header, request.ToJson, GetBeforeChgCardInfoResponse.Parse, r => r.Header);
            if (WebApiUtil.Succeeded(response.Header))
            {
                _optimistContainer.SetOptimist(response);
            }
            return response;
        }

        /// <inheritdoc/>
        public Task<IssueNewCardResponse> IssueNewCardAsync(IssueNewCardRequest request)
        {
            // NATEST01 goes to the dummy server when one is set.
            var baseUrl = string.IsNullOrEmpty(DummyServerUrl) ? BaseUrl : DummyServerUrl;
            // A null or empty DummyServerUrl counts as unset. No other API passes a baseUrl, so
            // all the others always go to BaseUrl.
            return PostAsync(request.Header, request.ToJson, IssueNewCardResponse.Parse, r => r.Header, baseUrl);
        }

        /// <inheritdoc/>
        public Task<RequestRecoveryProcessResponse> RequestRecoveryProcessAsync(RequestRecoveryProcessRequest request) => PostAsync(request.Header, request.ToJson, RequestRecoveryProcessResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(CheckSSSResultProcessRequest request) => PostAsync(request.Header, request.ToJson, CheckSSSResultProcessResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetAuthInfoForTokenConvResponse> GetAuthInfoForTokenConvAsync(GetAuthInfoForTokenConvRequest request) => PostAsync(request.Header, request.ToJson, GetAuthInfoForTokenConvResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<CheckCreditCardInfoDataResponse> CheckCreditCardInfoDataAsync(CheckCreditCardInfoDataRequest request) => PostAsync(request.Header, request.ToJson, CheckCreditCardInfoDataResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RegistNegaResponse> RegistNegaAsync(RegistNegaRequest request) => PostAsync(request.Header, request.ToJson, RegistNegaResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetTransactionIDResponse> GetTransactionIDAsync(GetTransactionIDRequest request) => PostAsync(request.Header, request.ToJson, GetTransactionIDResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<SetTransactionIDResponse> SetTransactionIDAsync(SetTransactionIDRequest request) => PostAsync(request.Header, request.ToJson, SetTransactionIDResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetMethodUrlResponse> GetMethodUrlAsync(GetMethodUrlRequest request) => PostAsync(request.Header, request.ToJson, GetMethodUrlResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<UpdatePnsIdResponse> UpdatePnsIdAsync(UpdatePnsIdRequest request) => PostAsync(request.Header, request.ToJson, UpdatePnsIdResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetDerFileResponse> GetDerFileAsync(GetDerFileRequest request) => PostAsync(request.Header, request.ToJson, GetDerFileResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<UpdateAgreementResponse> UpdateAgreementAsync(UpdateAgreementRequest request) => PostAsync(request.Header, request.ToJson, UpdateAgreementResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<UpdateCardFaceResponse> UpdateCardFaceAsync(UpdateCardFaceRequest request) => PostAsync(request.Header, request.ToJson, UpdateCardFaceResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetExICConnectInfoResponse> GetExICConnectInfoAsync(GetExICConnectInfoRequest request) => PostAsync(request.Header, request.ToJson, GetExICConnectInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<CheckViewExStateResponse> CheckViewExStateAsync(CheckViewExStateRequest request) => PostAsync(request.Header, request.ToJson, CheckViewExStateResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RegistViewExEntryResponse> RegistViewExEntryAsync(RegistViewExEntryRequest request) => PostAsync(request.Header, request.ToJson, RegistViewExEntryResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RegistViewExCancelResponse> RegistViewExCancelAsync(RegistViewExCancelRequest request) => PostAsync(request.Header, request.ToJson, RegistViewExCancelResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetSuicaSfHistoryResponse> GetSuicaSfHistoryAsync(GetSuicaSfHistoryRequest request) => PostAsync(request.Header, request.ToJson, GetSuicaSfHistoryResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RegistUserInfoTempProcessResponse> RegistUserInfoTempProcessAsync(RegistUserInfoTempProcessRequest request) => PostAsync(request.Header, request.ToJson, RegistUserInfoTempProcessResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetEvdenexUserInfoResponse> GetEvdenexUserInfoAsync(GetEvdenexUserInfoRequest request) => PostAsync(request.Header, request.ToJson, GetEvdenexUserInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetUserInfoDataResponse> GetUserInfoDataAsync(GetUserInfoDataRequest request) => PostAsync(request.Header, request.ToJson, GetUserInfoDataResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<UpdateUserInfoResponse> UpdateUserInfoAsync(UpdateUserInfoRequest request) => PostAsync(request.Header, request.ToJson, UpdateUserInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RegistCreditCardInfoResponse> RegistCreditCardInfoAsync(RegistCreditCardInfoRequest request) => PostAsync(request.Header, request.ToJson, RegistCreditCardInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetConfirmCodeResponse> GetConfirmCodeAsync(GetConfirmCodeRequest request) => PostAsync(request.Header, request.ToJson, GetConfirmCodeResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<CheckConfirmCodeResponse> CheckConfirmCodeAsync(CheckConfirmCodeRequest request) => PostAsync(request.Header, request.ToJson, CheckConfirmCodeResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<UpgradeUserInfoResponse> UpgradeUserInfoAsync(UpgradeUserInfoRequest request) => PostAsync(request.Header, request.ToJson, UpgradeUserInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<CheckQuitRefundUserStatusResponse> CheckQuitRefundUserStatusAsync(CheckQuitRefundUserStatusRequest request) => PostAsync(request.Header, request.ToJson, CheckQuitRefundUserStatusResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetQuitRefundInfoResponse> GetQuitRefundInfoAsync(GetQuitRefundInfoRequest request) => PostAsync(request.Header, request.ToJson, GetQuitRefundInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestQuitRefundInfoResponse> RequestQuitRefundInfoAsync(RequestQuitRefundInfoRequest request) => PostAsync(request.Header, request.ToJson, RequestQuitRefundInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetBankListResponse> GetBankListAsync(GetBankListRequest request) => PostAsync(request.Header, request.ToJson, GetBankListResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetBranchListResponse> GetBranchListAsync(GetBranchListRequest request) => PostAsync(request.Header, request.ToJson, GetBranchListResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<CheckAccountInputResponse> CheckAccountInputAsync(CheckAccountInputRequest request) => PostAsync(request.Header, request.ToJson, CheckAccountInputResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetQuitRefundInfoUploadResponse> GetQuitRefundInfoUploadAsync(GetQuitRefundInfoUploadRequest request) => PostAsync(request.Header, request.ToJson, GetQuitRefundInfoUploadResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestQuitRefundInfoUploadResponse> RequestQuitRefundInfoUploadAsync(RequestQuitRefundInfoUploadRequest request) => PostAsync(request.Header, request.ToJson, RequestQuitRefundInfoUploadResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestServInfoChgResponse> RequestServInfoChgAsync(RequestServInfoChgRequest request) => PostAsync(request.Header, request.ToJson, RequestServInfoChgResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetEventMenuInfoResponse> GetEventMenuInfoAsync(GetEventMenuInfoRequest request) => PostAsync(request.Header, request.ToJson, GetEventMenuInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetEventPurchaseInfoResponse> GetEventPurchaseInfoAsync(GetEventPurchaseInfoRequest request) => PostAsync(request.Header, request.ToJson, GetEventPurchaseInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetEventRefundInfoResponse> GetEventRefundInfoAsync(GetEventRefundInfoRequest request) => PostAsync(request.Header, request.ToJson, GetEventRefundInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestEventPurchaseResponse> RequestEventPurchaseAsync(RequestEventPurchaseRequest request) => PostAsync(request.Header, request.ToJson, RequestEventPurchaseResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestEventRefundResponse> RequestEventRefundAsync(RequestEventRefundRequest request) => PostAsync(request.Header, request.ToJson, RequestEventRefundResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetEventIcChipInfoResponse> GetEventIcChipInfoAsync(GetEventIcChipInfoRequest request) => PostAsync(request.Header, request.ToJson, GetEventIcChipInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetEventIcChipInfoCompleteResponse> GetEventIcChipInfoCompleteAsync(GetEventIcChipInfoCompleteRequest request) => PostAsync(request.Header, request.ToJson, GetEventIcChipInfoCompleteResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<CheckGreenConditionResponse> CheckGreenConditionAsync(CheckGreenConditionRequest request) => PostAsync(request.Header, request.ToJson, CheckGreenConditionResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetGreenTicketInfoResponse> GetGreenTicketInfoAsync(GetGreenTicketInfoRequest request) => PostAsync(request.Header, request.ToJson, GetGreenTicketInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetGreenFareResponse> GetGreenFareAsync(GetGreenFareRequest request) => PostAsync(request.Header, request.ToJson, GetGreenFareResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetGreenRefundInfoResponse> GetGreenRefundInfoAsync(GetGreenRefundInfoRequest request) => PostAsync(request.Header, request.ToJson, GetGreenRefundInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RegistFavoriteSectionResponse> RegistFavoriteSectionAsync(RegistFavoriteSectionRequest request) => PostAsync(request.Header, request.ToJson, RegistFavoriteSectionResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<DeleteFavoriteSectionResponse> DeleteFavoriteSectionAsync(DeleteFavoriteSectionRequest request) => PostAsync(request.Header, request.ToJson, DeleteFavoriteSectionResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestGreenPurchaseResponse> RequestGreenPurchaseAsync(RequestGreenPurchaseRequest request) => PostAsync(request.Header, request.ToJson, RequestGreenPurchaseResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestPresentAcceptResponse> RequestPresentAcceptAsync(RequestPresentAcceptRequest request) => PostAsync(request.Header, request.ToJson, RequestPresentAcceptResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestPointExchangeResponse> RequestPointExchangeAsync(RequestPointExchangeRequest request) => PostAsync(request.Header, request.ToJson, RequestPointExchangeResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestGreenRefundResponse> RequestGreenRefundAsync(RequestGreenRefundRequest request) => PostAsync(request.Header, request.ToJson, RequestGreenRefundResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetAChargeInfoResponse> GetAChargeInfoAsync(GetAChargeInfoRequest request) => PostAsync(request.Header, request.ToJson, GetAChargeInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestAChargeApplyResponse> RequestAChargeApplyAsync(RequestAChargeApplyRequest request) => PostAsync(request.Header, request.ToJson, RequestAChargeApplyResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestAChargeStopResponse> RequestAChargeStopAsync(RequestAChargeStopRequest request) => PostAsync(request.Header, request.ToJson, RequestAChargeStopResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestSFChargeResponse> RequestSFChargeAsync(RequestSFChargeRequest request) => PostAsync(request.Header, request.ToJson, RequestSFChargeResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetPassMenuInfoResponse> GetPassMenuInfoAsync(GetPassMenuInfoRequest request) => PostAsync(request.Header, request.ToJson, GetPassMenuInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetPurchaseRefundPassInfoResponse> GetPurchaseRefundPassInfoAsync(GetPurchaseRefundPassInfoRequest request) => PostAsync(request.Header, request.ToJson, GetPurchaseRefundPassInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestPassPurchaseResponse> RequestPassPurchaseAsync(RequestPassPurchaseRequest request) => PostAsync(request.Header, request.ToJson, RequestPassPurchaseResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetPassFareInfoResponse> GetPassFareInfoAsync(GetPassFareInfoRequest request) => PostAsync(request.Header, request.ToJson, GetPassFareInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetPassRouteInfoResponse> GetPassRouteInfoAsync(GetPassRouteInfoRequest request) => PostAsync(request.Header, request.ToJson, GetPassRouteInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestPassRefundResponse> RequestPassRefundAsync(RequestPassRefundRequest request) => PostAsync(request.Header, request.ToJson, RequestPassRefundResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<DeletePassReservationResponse> DeletePassReservationAsync(DeletePassReservationRequest request) => PostAsync(request.Header, request.ToJson, DeletePassReservationResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestSchoolPassReservationResponse> RequestSchoolPassReservationAsync(RequestSchoolPassReservationRequest request) => PostAsync(request.Header, request.ToJson, RequestSchoolPassReservationResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetSuicaPocketInfoResponse> GetSuicaPocketInfoAsync(GetSuicaPocketInfoRequest request) => PostAsync(request.Header, request.ToJson, GetSuicaPocketInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestSuicaPocketReceiveResponse> RequestSuicaPocketReceiveAsync(RequestSuicaPocketReceiveRequest request) => PostAsync(request.Header, request.ToJson, RequestSuicaPocketReceiveResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetSfSettlementInfoResponse> GetSfSettlementInfoAsync(GetSfSettlementInfoRequest request) => PostAsync(request.Header, request.ToJson, GetSfSettlementInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestSfSettlementResponse> RequestSfSettlementAsync(RequestSfSettlementRequest request) => PostAsync(request.Header, request.ToJson, RequestSfSettlementResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetRepayInfoResponse> GetRepayInfoAsync(GetRepayInfoRequest request) => PostAsync(request.Header, request.ToJson, GetRepayInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestRepayRegistResponse> RequestRepayRegistAsync(RequestRepayRegistRequest request) => PostAsync(request.Header, request.ToJson, RequestRepayRegistResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestSpModelChgResponse> RequestSpModelChgAsync(RequestSpModelChgRequest request) => PostAsync(request.Header, request.ToJson, RequestSpModelChgResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestMEChangeResponse> RequestMEChangeAsync(RequestMEChangeRequest request) => PostAsync(request.Header, request.ToJson, RequestMEChangeResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestNextDaySFChargeResponse> RequestNextDaySFChargeAsync(RequestNextDaySFChargeRequest request) => PostAsync(request.Header, request.ToJson, RequestNextDaySFChargeResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetAppStartUpInfoResponse> GetAppStartUpInfoAsync(GetAppStartUpInfoRequest request) => PostAsync(request.Header, request.ToJson, GetAppStartUpInfoResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<DeleteCardResponse> DeleteCardAsync(DeleteCardRequest request) => PostAsync(request.Header, request.ToJson, DeleteCardResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<GetCardResponse> GetCardAsync(GetCardRequest request) => PostAsync(request.Header, request.ToJson, GetCardResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<JudgeCardResponse> JudgeCardAsync(JudgeCardRequest request) => PostAsync(request.Header, request.ToJson, JudgeCardResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<MigrateCardResponse> MigrateCardAsync(MigrateCardRequest request) => PostAsync(request.Header, request.ToJson, MigrateCardResponse.Parse, r => r.Header);

        /// <inheritdoc/>
        public Task<RequestUseDateRenewResponse> RequestUseDateRenewAsync(RequestUseDateRenewRequest request) => PostAsync(request.Header, request.ToJson, RequestUseDateRenewResponse.Parse, r => r.Header);

        /// <summary>
        /// 要求を送信して応答を解析する
        /// </summary>
        /// <param name="requestHeader">要求の共通ヘッダ (filled by toJson)</param>
        /// <param name="toJson">要求のJSON化</param>
        /// <param name="parse">応答の解析</param>
        /// <param name="getHeader">応答の共通ヘッダ</param>
        /// <param name="baseUrl">接続先 (null は BaseUrl)</param>
        async Task<TResponse> PostAsync<TResponse>(CommonRequestHeader requestHeader, Func<string> toJson, Func<string, TResponse> parse, Func<TResponse, CommonResponseHeader> getHeader, string baseUrl = null)
        {
            // This must run first. Per the parameter doc, toJson fills requestHeader, and Optimist
            // and ApiID are read from it below.
            var json = toJson();

            // The optimistic-lock token is keyed by the first card's IDm.
            var body = JObject.Parse(json);
            // A missing payload, cardList or idm gives a null IDm, not an error. JObject.Parse
            // above throws if the JSON is not an object.
            var idm = (body.SelectToken("payload.cardList") as JArray)?.First?["idm"]?.ToString();
            // An optimist the caller set is sent as is; only an empty one is filled from the
            // container.
            if (string.IsNullOrEmpty(requestHeader.Optimist))
            {
                // The lookup goes by API header and IDm. A null result leaves the body exactly as
                // toJson produced it.
                var optimist = _optimistContainer.GetOptimist(requestHeader, idm);
                // With no header object in the body, the request is sent without the token even if
                // one is held.
                if (optimist != null && body["header"] is JObject header)
                {
                    header["optimist"] = optimist;
                    // The body is re-serialised only when the token was added; otherwise the JSON
                    // from toJson goes out unchanged.
                    json = body.ToString(Formatting.Indented);
                }
            }

            // Trailing slashes on the base are trimmed so exactly one separates it from the ID.
            // For example, a base ending "api//" with ApiID NATEST01 gives "api/NATEST01".
            var url = (baseUrl ?? BaseUrl).TrimEnd('/') + "/" + requestHeader.ApiID;
            using var message = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(json, Encoding.UTF8, "application/json"),
            };
            AddCommonHeaders(message);
            // The token is read at send time, so one from an earlier login or refresh applies.
            // With none, the request goes out without authorization.
            if (!string.IsNullOrEmpty(AccessToken))
            {
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", AccessToken);
            }

            // Logs the full body, including any optimist added above. Nothing is written without a
            // logger.
            OutputLog($"request {url}: {json}");
            // Timeouts, 401, 503 and other non-success statuses throw here, before any parsing or
            // optimist update.
            var content = await SendAsync(message);
            OutputLog($"response {url}: {content}");

            // Parse only reads the body, so any failure in it means the body is not a valid reply.
            TResponse response;
            try
            {
                // Any exception from parse, not just a JSON error, becomes
                // InvalidResponseException.
                response = parse(content);
            }
            catch (Exception ex)
            {
                // The raw body travels in the exception, so it stays available.
                throw new InvalidResponseException("Invalid response.", ex, content);
            }

            var responseHeader = getHeader(response);
            // A reply that parses but has no header is treated the same as one that does not
            // parse.
            if (responseHeader == null)
            {
                throw new InvalidResponseException(content);
            }

            // This runs before the 2xxx check, so a warning reply still updates the stored lock
            // token.
            _optimistContainer.UpdateOptimist(requestHeader, responseHeader, idm);

            // 2xxx: 警告
            if (responseHeader.ResultCode?.StartsWith("2") == true)
            {
                // A null ResultCode passes as a normal result. Because a 2xxx reply always throws,
                // callers never receive one as a response object.
                throw new WebApiWarningException(responseHeader);
            }

            return response;
        }

        /// <summary>
        /// 送信して応答本文を返す。通信の失敗はWebAPIの例外に変える
        /// </summary>
        async Task<string> SendAsync(HttpRequestMessage message)
        {
            HttpResponseMessage response;
            try
            {
                // No cancellation token is passed, so only the HttpClient timeout can end a
                // stalled call.
                response = await _httpClient.SendAsync(message);
            }
            catch (TaskCanceledException ex) when (ex.InnerException is TimeoutException)
            {
                // This filter matches HttpClient's own timeout. Any other cancellation propagates
                // as TaskCanceledException.
                throw new HttpTimeoutException();
            }

            // Disposed on every path, including the exceptions thrown below.
            using (response)
            {
                // Read before the status checks because the 503 path needs the body. It is read
                // for every status.
                var content = await response.Content.ReadAsStringAsync();

                // The 401 and 503 checks must stay ahead of the generic one, which would otherwise
                // turn them into HttpException.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new ApiUnAuthorizedException();
                }

                if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    throw CreateSorryException(response, content);
                }

                if (!response.IsSuccessStatusCode)
                {
                    // Any other non-2xx status ends here. A 2xx body is returned for parsing, even
                    // if it is empty.
                    throw new HttpException(response);
                }

                return content;
            }
        }

        /// <summary>
        /// SORRY応答の例外を生成する。本文に共通応答ヘッダがあればその値を持たせる
        /// </summary>
        static HttpSorryException CreateSorryException(HttpResponseMessage response, string content)
        {
            // Only JsonException is caught, so a 503 whose body is not JSON still ends as
            // HttpSorryException.
            try
            {
                // A JSON body without a header also falls through to the plain exception.
                var header = JObject.Parse(content)["header"]?.ToObject<CommonResponseHeader>();
                if (header != null)
                {
                    return new HttpSorryException(response, header.ResultCode, header.MessageID, header.Message);
                }
            }
            catch (JsonException)
            {
                // A sorry page that is not JSON carries no codes.
            }
            return new HttpSorryException(response);
        }

        /// <summary>
        /// User-Agent と端末識別ヘッダーを付ける
        /// </summary>
        void AddCommonHeaders(HttpRequestMessage message)
        {
            if (!string.IsNullOrEmpty(UserAgent))
            {
                // TryAddWithoutValidation takes the value verbatim and skips the typed User-Agent
                // parsing. Its result is ignored.
                message.Headers.TryAddWithoutValidation("User-Agent", UserAgent);
            }
            // Sent on every request, POST and GET alike, whenever a value has been set.
            if (!string.IsNullOrEmpty(_xSuicaHeader))
            {
                message.Headers.TryAddWithoutValidation(DeviceHeaderName, _xSuicaHeader);
            }
        }

        private void OutputLog(string message)
        {
            // Nothing is logged when no logger was given.
            _logger?.Debug(TAG, message);
        }
    }
}
