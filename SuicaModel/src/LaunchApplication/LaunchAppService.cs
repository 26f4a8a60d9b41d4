/*
 * Runs the app's startup exchange with the Suica server and several related session tasks.
 * GetLaunchPatternAsync and its two variants send a NAVASP01 startup-info request that lists the
 * device's cards. They copy the reply into the shared LaunchViewParam and rebuild AgreementListMst
 * from the returned articles. TryGetValidToken sends a stored refresh token and the card IDms to
 * the server for an access token, and IsLogin builds on it. Other methods pass card migration,
 * push-notification handle and agreement updates to the web API. DerCheckAsync publishes a
 * fingerprint comparison's progress through a ReplaySubject, and GetDerCheckResult turns that into
 * a single boolean or error for each subscriber.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MobileSuicaNGAPI.Client;
using Suica.Model.ApplicationStates;
using MobileSuicaNGAPI.API.NAIQCI;
using Suica.Model.ApplicationPreferences;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.API.AACMSI;
using MobileSuicaNGAPI.API.NACMSB;
using Suica.Model.Extensions;
using System.Collections.Generic;
using Suica.Debug.Utility;
using System.Reactive.Subjects;
using Suica.Model.AgreementInfo;
using System.Linq;
using System.Collections.ObjectModel;

namespace Suica.Model.LaunchApplication
{

    /// <summary>
    /// アプリ起動サービス
    /// </summary>
    public class LaunchAppService: ILaunchAppService
    {
        #region Private Field

        /// <summary>
        /// SuicaサーバAPI
        /// </summary>
        private readonly IWebAPI _webAPI;

        /// <summary>
        /// アプリ状態サービス
        /// </summary>
        private readonly IAppStateService _appStateService;

        /// <summary>
        /// Preferencesマネージャ
        /// </summary>
        private readonly IPreferencesManager _preferencesManager;

        /// <summary>
        /// FeliCaプロバイダ
        /// </summary>
        private readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// Holds the refresh token kept between launches; TryGetValidToken reads it, then saves the
        /// web API's new refresh token on success or removes it on failure.
        /// </summary>
        private readonly IRefleshTokenProvider _refleshTokenProvider;
        #endregion

        /// <summary>
        /// アプリ起動画面パラメータ
        /// </summary>
        public LaunchViewParam LaunchViewParam { get; set; }

        /// <summary>
        /// 自動ログインするか否かを取得または設定します
        /// </summary>
        public bool IsAutoLogin { get; set; }

        /// <summary>
        /// メンバーズログインするか否かを取得または設定します
        /// </summary>
        public bool IsMembershipLogin { get; set; }

        /// <summary>
        /// JRE-IDログインするか否かを取得または設定します
        /// </summary>
        public bool IsEvdenexLogin { get; set; }

        /// <summary>
        /// GetAppStartUpInfoで取得した情報を表示するための取得または設定します
        /// </summary>
        public ObservableCollection<AgreementInfo.AgreementInfo> AgreementList { get; set; }

        /// <summary>
        /// GetAppStartUpInfoで取得した情報を保存するための取得または設定します
        /// </summary>
        public ObservableCollection<AgreementInfo.AgreementInfo> AgreementListMst { get; set; }

        /// <summary>
        /// Sent unchanged as SuicaPermit in every DER file request built by DerCheckAsync.
        /// </summary>
        private readonly string SUICA_PERMIT =
    "YOUR_SUICA_PERMIT";

        /// <summary>
        /// 遷移コードで起動時はクエリも取得します
        /// 呼出し元がSuicaへのコードの制御
        /// </summary>
        public string LunchParameterQuery { get; set; } = "";

        /// <summary>
        /// Firebase本体から取得したトークン
        /// </summary>
        public string FirebaseDeviceToken { get; set; } = "";

        /// <summary>
        /// 媒体パーソナライズドID媒体パーソナライズドID
        /// </summary>
        public string CustomID { get; set; } = "";

        /// <summary>
        /// Starts as an unbounded replay subject, and the constructor pushes None into it. A
        /// GetDerCheckResult subscriber that arrives before any DerCheckAsync call therefore sees
        /// None and waits for a later state instead of completing.
        /// </summary>
        private ReplaySubject<eDerCheckResult> derCheckResult = new ReplaySubject<eDerCheckResult>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="webAPI">SuicaサーバAPI</param>
        /// <param name="appStateService">アプリ状態サービス</param>
        /// <param name="preferencesManager">Preferencesマネージャ</param>
        /// <param name="felicaProvider">FeliCaプロバイダ</param>
        /// <param name="refleshTokenProvider">リフレッシュトークン取得</param>
        public LaunchAppService(IWebAPI webAPI,
            IAppStateService appStateService,
            IPreferencesManager preferencesManager,
            IFelicaProvider felicaProvider,
            IRefleshTokenProvider refleshTokenProvider)
        {
            this._webAPI = webAPI;
            this._preferencesManager = preferencesManager;
            this._appStateService = appStateService;
            this._felicaProvider = felicaProvider;
            this._refleshTokenProvider = refleshTokenProvider;
            derCheckResult.OnNext(eDerCheckResult.None);
            // LaunchViewParam is never null after construction; the startup-info methods write
            // into this instance rather than creating a new one.
            LaunchViewParam = new LaunchViewParam();
        }

        /// <summary>
        /// アプリ起動時の動作パターンを取得する
        /// </summary>
        /// <returns>非同期タスク</returns>
        public async Task<LaunchViewParam>  GetLaunchPatternAsync()
        {
            // Null is rejected with ArgumentException before anything else, even when there is no
            // chip data; an empty string passes this check.
            if (LunchParameterQuery == null) throw new ArgumentException("arguments must not be null.");
            // Without chip data the server is not contacted. Only StartUpID is set to
            // NotSuicaCard, and the other LaunchViewParam fields and AgreementListMst keep
            // whatever earlier calls left in them.
            if (!_appStateService.ChipDataExists)
            {
                LaunchViewParam.StartUpID = MobileSuicaNGAPI.Constants.eScreenID.NotSuicaCard;
                return LaunchViewParam;
            }
            // Header shared by all three startup-info calls: API ID NAVASP01 and business type
            // "00".
            var request = new GetAppStartUpInfoRequest();
            request.Header.ApiID = "NAVASP01";
            request.Header.BusinessType = "00";
            if (_appStateService.ChipDataExists)
            {
                foreach (var pass in _appStateService.SuicaCardInfoList)
                {
                    // Only cards that are active or still in process are reported; cards with
                    // other statuses are left out, so the request may carry no cards at all.
                    if (pass.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE || pass.CardInfo.CardStatus == MfCardStatus.STATUS_IN_PROCESS) //1:認証済み 0:認証前
                    {
                        // リクエストにカード情報すべてを設定する
                        request.AddCard(pass.GetIDm(), pass.GetCid());
                    }
                }
            }
            var launchParameter = LaunchParameter.CreateFrom(LunchParameterQuery);
            // Clearing the query consumes it, so a second call without a new query sends no
            // startup parameters.
            LunchParameterQuery = "";
            if (launchParameter != null)
            {
                foreach (var param in launchParameter.KeyValue)
                {
                    // The CUSTOMID key is matched ignoring case, so "customId" also counts. Its
                    // value is kept locally in CustomID and not sent to the server; every other
                    // key/value pair is forwarded as startup info.
                    if (String.Compare(param.Key, "CUSTOMID", true) == 0)
                    {
                        CustomID = param.Value;
                    }
                    else
                    {
                        request.AddStartupInfo(param.Key, param.Value);
                    }
                }
            }
            // The reply's Result is dereferenced directly below, so the mapping assumes the web
            // API returns a populated Result.
            var response = await _webAPI.GetAppStartUpInfoAsync(request).ConfigureAwait(false);
            // Writes into the shared LaunchViewParam instance, which is also what this method
            // returns. A caller holding the returned object sees later startup-info calls
            // overwrite its fields, unless ClearLaunchViewParam has replaced the property in
            // between.
            LaunchViewParam.StartUpID = response.Result.ScreenID;
            LaunchViewParam.DecisionCode = response.Result.DecisionCode;
            LaunchViewParam.UpdateURL = response.Result.Url;
            LaunchViewParam.ScreenWhenUpdateCancelled = response.Result.ScreenWhenUpdateCancelled;
            LaunchViewParam.ScreenParam = response.Result.ScreenParam;
            LaunchViewParam.ArticlesInformation = response.Result.ArticlesInformation;
            // A missing flag from the server is treated as false (0).
            LaunchViewParam.ArticlesDisplayFlag = response.Result.ArticlesDisplayFlag ?? false;
            // A missing link state becomes 0, and a missing card-add flag becomes false.
            LaunchViewParam.EvdeNexLinkState = response.Result.EvdeNexLinkState ?? 0;
            LaunchViewParam.CardAddDeterFlag = response.Result.CardAddDeterFlag ?? false;

            // The agreement master list is replaced rather than appended to, so it reflects only
            // the latest reply; with no articles it ends up empty, not null.
            AgreementListMst = new ObservableCollection<AgreementInfo.AgreementInfo>();
            if (response.Result?.ArticlesInformation != null)
            {
                foreach (var aI in response.Result.ArticlesInformation)
                {
                    var adata = new AgreementInfo.AgreementInfo();
                    adata.Id = aI.ArticlesId;
                    adata.Title = aI.ArticlesTitle;
                    adata.UpdateDate = aI.UpdateDate;
                    adata.Url = aI.ArticlesUrl;
                    // A null checkbox list becomes an empty list, so consumers can enumerate
                    // AddCheckList without a null check.
                    if (aI.ArticlesCheckBoxList != null)
                    {
                        adata.AddCheckList = aI.ArticlesCheckBoxList;
                    }
                    else
                    {
                        adata.AddCheckList = new List<string>();
                    }
                    AgreementListMst.Add(adata);
                }
            }
            return LaunchViewParam;
        }

        /// <summary>
        /// カード発行後の利用規約を取得する
        /// </summary>
        /// <returns></returns>
        public async Task GetAppStartUpInfoAsyncAfterIssueCard()
        {
            // Unlike GetLaunchPatternAsync, this sends only the default card's IDm and CID, sends
            // no launch parameters and does not check for chip data first.
            var request = new GetAppStartUpInfoRequest();
            request.Header.ApiID = "NAVASP01";
            request.Header.BusinessType = "00";
            request.AddCard(_appStateService.DefaultSuicaCardIdm, _appStateService.DefaultSuicaCardCid);
            var response = await _webAPI.GetAppStartUpInfoAsync(request).ConfigureAwait(false);

            // Maps the reply the same way GetLaunchPatternAsync does, overwriting the shared
            // LaunchViewParam. Nothing is returned, so the caller reads the outcome from
            // LaunchViewParam and AgreementListMst.
            LaunchViewParam.StartUpID = response.Result.ScreenID;
            LaunchViewParam.DecisionCode = response.Result.DecisionCode;
            LaunchViewParam.UpdateURL = response.Result.Url;
            LaunchViewParam.ScreenWhenUpdateCancelled = response.Result.ScreenWhenUpdateCancelled;
            LaunchViewParam.ScreenParam = response.Result.ScreenParam;
            LaunchViewParam.ArticlesInformation = response.Result.ArticlesInformation;
            LaunchViewParam.ArticlesDisplayFlag = response.Result.ArticlesDisplayFlag ?? false;
            LaunchViewParam.CardAddDeterFlag = response.Result.CardAddDeterFlag ?? false;
            LaunchViewParam.EvdeNexLinkState = response.Result.EvdeNexLinkState ?? 0;

            AgreementListMst = new ObservableCollection<AgreementInfo.AgreementInfo>();
            if (response.Result?.ArticlesInformation != null)
            {
                foreach (var aI in response.Result.ArticlesInformation)
                {
                    var adata = new AgreementInfo.AgreementInfo();
                    adata.Id = aI.ArticlesId;
                    adata.Title = aI.ArticlesTitle;
                    adata.UpdateDate = aI.UpdateDate;
                    adata.Url = aI.ArticlesUrl;
                    if (aI.ArticlesCheckBoxList != null)
                    {
                        adata.AddCheckList = aI.ArticlesCheckBoxList;
                    }
                    else
                    {
                        adata.AddCheckList = new List<string>();
                    }
                    AgreementListMst.Add(adata);
                }
            }
        }

        /// <summary>
        /// モデルが変化後の利用規約を取得する
        /// </summary>
        /// <returns></returns>
        public async Task GetAppStartUpInfoAsyncAfterModelChange()
        {
            // Reports the same active or in-process cards as GetLaunchPatternAsync but skips
            // launch parameters and the no-chip shortcut; without chip data the request goes out
            // with no cards.
            var request = new GetAppStartUpInfoRequest();
            request.Header.ApiID = "NAVASP01";
            request.Header.BusinessType = "00";
            if (_appStateService.ChipDataExists)
            {
                foreach (var pass in _appStateService.SuicaCardInfoList)
                {
                    if (pass.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE || pass.CardInfo.CardStatus == MfCardStatus.STATUS_IN_PROCESS) //1:認証済み 0:認証前
                    {
                        request.AddCard(pass.GetIDm(), pass.GetCid());
                    }
                }
            }
            var response = await _webAPI.GetAppStartUpInfoAsync(request).ConfigureAwait(false);

            // Same mapping as the other startup-info calls; results are read afterwards from
            // LaunchViewParam and AgreementListMst.
            LaunchViewParam.StartUpID = response.Result.ScreenID;
            LaunchViewParam.DecisionCode = response.Result.DecisionCode;
            LaunchViewParam.UpdateURL = response.Result.Url;
            LaunchViewParam.ScreenWhenUpdateCancelled = response.Result.ScreenWhenUpdateCancelled;
            LaunchViewParam.ScreenParam = response.Result.ScreenParam;
            LaunchViewParam.ArticlesInformation = response.Result.ArticlesInformation;
            LaunchViewParam.ArticlesDisplayFlag = response.Result.ArticlesDisplayFlag ?? false;
            LaunchViewParam.CardAddDeterFlag = response.Result.CardAddDeterFlag ?? false;
            LaunchViewParam.EvdeNexLinkState = response.Result.EvdeNexLinkState ?? 0;

            AgreementListMst = new ObservableCollection<AgreementInfo.AgreementInfo>();
            if (response.Result?.ArticlesInformation != null)
            {
                foreach (var aI in response.Result.ArticlesInformation)
                {
                    var adata = new AgreementInfo.AgreementInfo();
                    adata.Id = aI.ArticlesId;
                    adata.Title = aI.ArticlesTitle;
                    adata.UpdateDate = aI.UpdateDate;
                    adata.Url = aI.ArticlesUrl;
                    if (aI.ArticlesCheckBoxList != null)
                    {
                        adata.AddCheckList = aI.ArticlesCheckBoxList;
                    }
                    else
                    {
                        adata.AddCheckList = new List<string>();
                    }
                    AgreementListMst.Add(adata);
                }
            }
        }

        /// <summary>
        /// アプリ起動画面パラメータを初期化する
        /// </summary>
        public void ClearLaunchViewParam()
        {
            // Replaces the instance instead of resetting its fields. An object returned earlier by
            // GetLaunchPatternAsync keeps its values and is no longer updated by later calls.
            LaunchViewParam = new LaunchViewParam();
        }

        /// <summary>
        /// ログインしているか否かを取得する
        /// </summary>
        /// <returns>ログインしているならtrue</returns>
        public async Task<bool> IsLogin()
        {
            // Without an access token the answer is false at once. Otherwise a full
            // re-authentication runs through TryGetValidToken with isCheckMode false, so the new
            // access token is kept. Any exception it raises, such as for an empty card list,
            // reaches the caller.
            if (String.IsNullOrEmpty(_webAPI.AccessToken)) return false;
            return await TryGetValidToken(false);
        }

        /// <summary>
        /// Suicaサーバにアクセストークンの取得を要求する
        /// ユーザ情報変更後にAccessTokenを取り直したい時はisCheckModeをfalseでTrueF.ACheckをかけなおす
        /// ユーザ切り替え後は	isCheckModeをtrueでTrueF.ACheckをかけなおす
        /// </summary>
        /// <returns></returns>
        public async Task<bool> TryGetValidToken(bool isCheckMode)
        {
            // チップアクセストークンを取得する
            var token = await _refleshTokenProvider.GetTokenAsync();
            // With no stored refresh token the method returns false without reading cards or
            // calling the server.
            if (String.IsNullOrEmpty(token)) return false;

            // FeliCaプロバイダからカードリストを取得する
            var passList = await _felicaProvider.GetCardList(true);

            // 定期券リストから取得済みの整理番号リストを取得し
            // 配列に整型する。
            if (passList == null || passList.Any() == false) throw new InvalidRequestException(1);
            // A null or empty card list has already thrown above, so each card contributes its
            // IDm; for example, two cards give a two-element array sent along with the refresh
            // token.
            var idmArray = passList?.Select(s => s.GetIDm()).ToArray() ?? new[] { "" };

            // チップアクセストークンと取得済みの整理番号を使用して
            // Suicaサーバからアクセストークンを取得する
            var result = await _webAPI.TryGetAccessTokenAsync(token, idmArray);

            // The token saved on success is read from _webAPI.RefreshToken after the call, that
            // is, whatever value the web API holds once TryGetAccessTokenAsync has finished.
            if (!result)
            {
                // 認証チェックまたはアクセストークン取得に失敗したとき
                // PreferencesからチップアクセストークンをRemoveする
                _refleshTokenProvider.RemoveToken();
            }
            else
            {
                // 認証チェックまたはアクセストークン取得に成功したとき
                // Preferencesにチップアクセストークンを保存する
                _refleshTokenProvider.SaveToken(_webAPI.RefreshToken);
            }

            // 認証BにはモデルAから保持していたアクセストークンを使用し
            // モデル変化後にチェックするためチェック終了後に
            // アクセストークンをクリアする
            if(isCheckMode) _webAPI.ClearAccessToken();
            
            // The server result is returned as is, whether or not check mode has cleared the
            // access token. In check mode a true result therefore confirms authentication but
            // leaves no access token for later calls.
            return result;
        }




        /// <summary>
        /// Suicaサーバにモデル変更カードの判定を依頼する
        /// </summary>
        /// <param name="card">旧モデルカード</param>
        /// <returns></returns>
        public async Task<JudgeCardResponse> MigrationJudgeCardAsync(ILocalPartialCardInfo card)
        {
            // Suicaサーバにモデル変更カードの判定を依頼する
            var seInfo = await _felicaProvider.GetSeInfo();
            // Pairs the old card's IDm with SeId, SepId and SeType read from the FeliCa provider;
            // the server's judgement is returned unchanged.
            var request = new JudgeCardRequest();
            request.SetIssueData(card.IDm, seInfo.SeId, seInfo.SepId, seInfo.SeType);
            return await _webAPI.JudgeCardAsync(request);
        }


        /// <summary>
        /// 移行シーケンスを実行する
        /// </summary>
        /// <param name="card">旧モデルカード</param>
        /// <returns></returns>
        public async Task<bool> MigrationSequenceAsync(ILocalPartialCardInfo card)
        {
            // Suicaサーバにモデル変更シーケンスを送信する
            var seInfo = await _felicaProvider.GetSeInfo();
            // Builds the same issue data as MigrationJudgeCardAsync but sends a migrate-card
            // request; its LinkageData and Otp feed the new card issue below.
            var request = new MigrateCardRequest();
            request.SetIssueData(card.IDm, seInfo.SeId, seInfo.SepId, seInfo.SeType);
            var response = await _webAPI.MigrateCardAsync(request);

            // レスポンスしたデータを使用し新モデルPre発行を行う
            await _felicaProvider.IssueNewCard(response.IssueData.LinkageData, response.IssueData.Otp);

            // True is the only return value, so any other outcome can leave this method only as an
            // exception from the awaited calls.
            return true;
        }

        /// <summary>
        /// Firebaseのトークンを更新する
        /// </summary>
        /// <returns></returns>
        public async Task UpdateFirebaseToken()
        {
            Logger.Debug("*** UpdateFirebaseToken - Start");
            try
            {
                // An empty device token skips registration entirely; the start and end log entries
                // are still written.
                if (FirebaseDeviceToken != "")
                {
                    var request = new UpdatePnsIdRequest();
                    request.SetPnsHandle(FirebaseDeviceToken);
                    if (_appStateService.ChipDataExists) //SuicaCardInfoList
                    {
                        foreach (var pass in _appStateService.SuicaCardInfoList)
                        {
                            // Only active cards qualify here, not in-process ones. The IDm comes
                            // from CardList, matched by CID, skipping entries whose condition is
                            // quit.
                            if (pass.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE) //1:認証済み
                            {
                                var idm = _appStateService.CardList.FirstOrDefault(c => c.Cid == pass.CardInfo.Cid && c.CardCondition != GetSuicaCardInfoResponse.eCardCondition.quit)?.IDm;
                                if (idm != null)
                                {
                                    // The first card that yields an IDm is added and one request
                                    // is sent, then the loop stops. At most one card is registered
                                    // per call, and none if no card matches.
                                    request.AddCard(idm);
                                    await _webAPI.UpdatePnsIdAsync(request);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including one from the server call, is logged and swallowed, so
                // callers cannot tell whether registration succeeded.
                Logger.Error(ex, "error UpdatePnsIdAsync");
            }
            Logger.Debug("*** UpdateFirebaseToken - End");
        }

        /// <summary>
        /// 利用規約を更新する
        /// </summary>
        /// <returns></returns>
        public async Task UpdateAgreementToken(int articlesId, string updateDate)
        {
            Logger.Debug("*** UpdateAgreementToken - Start");
            var request = new UpdateAgreementRequest();
            request.SetArticlesInformation(articlesId, updateDate);
            // Uses the first active or in-process card. The method expects such a card to exist,
            // since the lookup result is used on the next line without a null check.
            var idmCardInfo = _appStateService.SuicaCardInfoList.FirstOrDefault(c => c.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE || c.CardInfo.CardStatus == MfCardStatus.STATUS_IN_PROCESS); //1:認証済み,0:認証前
            request.AddCard(idmCardInfo.GetIDm(), idmCardInfo.GetCid());
            // Unlike UpdateFirebaseToken, failures here are not caught and reach the caller.
            await _webAPI.UpdateAgreementAsync(request);
            Logger.Debug("*** UpdateAgreementToken - End");
        }

        /// <summary>
        /// Der差分チェック
        /// </summary>
        /// <param name="fingerprint"></param>
        /// <returns></returns>
        public async Task DerCheckAsync(string fingerprint)
        {
            // The previous subject is replaced with one that replays only the latest state, and
            // keeps receiving its states for callers already waiting on it. A caller arriving
            // mid-check then sees Running, not a stale result.
            var previousResult = derCheckResult;
            derCheckResult = new ReplaySubject<eDerCheckResult>(1);
            // The new subject holds nothing when this subscription is made. The old subject
            // therefore receives only the states pushed from here on, and repeated checks chain
            // subjects this way.
            if (previousResult != null) derCheckResult.Subscribe(previousResult);
            try
            {
                Logger.Debug("**** DerCheckAsync - Start");
                // Running is published before the request, so a GetDerCheckResult subscriber that
                // arrives during the server call waits for the outcome.
                derCheckResult.OnNext(eDerCheckResult.Running);
                GetDerFileRequest request = new GetDerFileRequest();
                request.SuicaPermit = SUICA_PERMIT;
                request.Header.ApiID = "NACMSB19";
                request.Header.BusinessType = "00";
                GetDerFileResponse result = await _webAPI.GetDerFileAsync(request);
                // Only an exact match gives OK. A null response or null fingerprint counts as a
                // mismatch and yields NG, not Error.
                if (result?.Fingerprint?.Equals(fingerprint) == true)
                {
                    derCheckResult.OnNext(eDerCheckResult.OK);
                }
                else
                {
                    derCheckResult.OnNext(eDerCheckResult.NG);
                }                
            }
            catch (Exception ex) 
            { 
                // Exceptions are not rethrown. The failure is reported as Error, and the exception
                // is kept for GetDerCheckResult to deliver.
                derCheckResult.OnNext(eDerCheckResult.Error);
                derCheckException = ex;
            }
            Logger.Debug("**** DerCheckAsync - End");
        }
        /// <summary>
        /// Last exception caught by DerCheckAsync. It is overwritten by the next failure and
        /// cleared only after a waiting GetDerCheckResult subscriber has reported it.
        /// </summary>
        private Exception derCheckException;

        /// <summary>
        /// Der差分チェック結果を取得
        /// </summary>
        /// <returns></returns>
        public IObservable<bool> GetDerCheckResult()
        {
            // Each subscription runs the body below afresh and reads the derCheckResult field at
            // that moment, so it follows whichever check is current when it subscribes.
            IDisposable _awaitResumeDisposable = null;
            return Observable.Create<bool>(async observer =>
            {
                Logger.Debug("**** GetDerCheckResult - start");
                // The current subject replays its latest state; for the initial unbounded subject
                // the first replayed value is None.
                eDerCheckResult result1 = await derCheckResult.FirstOrDefaultAsync();
                Logger.Debug($"**** GetDerCheckResult result1:" + result1.ToString());
                // A finished state answers immediately: OK maps to true and NG to false. Error
                // maps to OnError when an exception is stored, or to false otherwise, and the
                // stored exception is not cleared on this path.
                if (result1 != eDerCheckResult.Running && result1 != eDerCheckResult.None)
                {
                    if (result1 == eDerCheckResult.Error && derCheckException != null)
                    {
                        observer.OnError(derCheckException);
                        observer.OnCompleted();
                        return System.Reactive.Disposables.Disposable.Empty;
                    }
                    observer.OnNext(result1 == eDerCheckResult.OK);
                    observer.OnCompleted();
                    return System.Reactive.Disposables.Disposable.Empty;
                }
                // Running or None means no result yet, so the subscriber waits on the subject. It
                // first gets the replayed current state, ignores None and Running, and completes
                // on the first finished state.
                _awaitResumeDisposable = derCheckResult.Subscribe(x =>
                {
                    Logger.Debug($"**** GetDerCheckResult result2:" + x.ToString());
                    if (x == eDerCheckResult.None) return;
                    if (x != eDerCheckResult.Running)
                    {
                        if (x == eDerCheckResult.Error && derCheckException != null)
                        {
                            observer.OnError(derCheckException);
                            // The exception is cleared after delivery, so a later subscriber that
                            // sees the same Error state receives false instead of an error.
                            derCheckException = null;
                            observer.OnCompleted();
                            return;
                        }
                        observer.OnNext(x == eDerCheckResult.OK);
                        observer.OnCompleted();
                    }
                });
                // The returned disposable is empty, so disposing the outer subscription leaves the
                // inner subscription held in _awaitResumeDisposable attached.
                return System.Reactive.Disposables.Disposable.Empty;
            });
        }

    }
}
