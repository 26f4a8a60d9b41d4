/*
 * Runs app start-up from the splash screen. It loads settings, sets up the Web API client and text
 * resources, then reads the launch query. That query selects one route: a one-time-key login, a
 * membership registration session, an auto-logout re-login, or a normal start. A normal start runs
 * the FeliCa version check and the card migration loop, then moves to the screen named by the
 * launch pattern. Dialogs go through ReactiveUI interactions answered by the view, update URLs go
 * out on subject-backed streams, and a few fields carry state between the migration loop, the
 * login helpers and later command runs.
 */
global using MFCCommonLibrary.Exceptions;
global using MobileSuicaNGAPI.API.NACMSB;
global using MobileSuicaNGAPI.API.NAVASP;
global using MobileSuicaNGAPI.Util;
global using TextUtil = Suica.Model.Utils.TextUtil;
global using ReactiveUI;
global using System.Reactive.Linq;
global using Suica.Debug.Utility;
global using Suica.Model.ApplicationStates;
global using Suica.Model.Extensions;
global using Suica.Model.Infomations;
global using Suica.Model.LaunchApplication;
global using Suica.Model.Services;
global using Suica.ViewModel.ADSC_Main;
using Suica.ViewModel.ADSC_04;
using Suica.ViewModel.ADSC_10;
using Suica.ViewModel.ADSC_11;
using Suica.ViewModel.ADSC_12;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Model.AgreementInfo;
using Suica.Model.ApplicationPreferences;
using static Suica.Model.ApplicationStates.AppProperties;
using Suica.Model.AutoLoginSettings;
using Suica.Model.Evdenex;
using Suica.Model.Login;
using Suica.Model.ModelChange;
using Suica.Model.Recovery;
using Suica.Model.RegisterMembership;
using Suica.Model.SearchStation;
using Suica.Model.TextResourceProvider;
using ADSC_Main = Suica.ViewModel.ADSC_Main;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;

namespace Suica.ViewModel
{
    /// <summary>
    /// アプリ起動から、ログイン、メイン画面まで遷移処理を規定するクラス
    /// </summary>
    public partial class SplashViewModel : SuicaBaseViewModel
    {
        #region アプリ更新関連

        /// <summary>
        /// Carries the update URL to whoever opens it. OnNext is called after the user accepts an
        /// optional update, and after a forced one, both here and inside the migration loop.
        /// </summary>
        private Subject<string> _updateExecuteStream = new Subject<string>();
        public IObservable<string> UpdateExecuteStream
        {
            get
            {
                // Each get builds a new published, ref-counted view of the subject. Subscribers
                // that share one returned instance share one upstream subscription. Values pushed
                // while nobody is subscribed are not kept, so the view must subscribe before the
                // start-up command runs.
                return this._updateExecuteStream.AsObservable().Publish().RefCount();
            }
        }

        #endregion


        #region FeliCa関連

        /// <summary>
        /// Same pattern as the update stream, carrying no value. The view subscribes to learn that
        /// the FeliCa environment does not support the app.
        /// </summary>
        private Subject<Unit> _felicaNotSupportedStream = new Subject<Unit>();
        public IObservable<Unit> FelicaNotSupportedStream
        {
            get
            {
                // Like the other stream getters, this hands out a new shared observable on each
                // access rather than one cached instance.
                return this._felicaNotSupportedStream.AsObservable().Publish().RefCount();
            }
        }


        /// <summary>
        /// Signal-only stream, read through the same published, ref-counted wrapper as the other
        /// FeliCa streams.
        /// </summary>
        private Subject<Unit> _mfcNotFoundStream = new Subject<Unit>();
        public IObservable<Unit> MfcNotFoundStream
        {
            get
            {
                return this._mfcNotFoundStream.AsObservable().Publish().RefCount();
            }
        }


        /// <summary>
        /// Signal-only stream exposed like the others. Nothing is buffered for late subscribers.
        /// </summary>
        private Subject<Unit> _mfiNotFoundStream = new Subject<Unit>();
        public IObservable<Unit> MfiNotFoundStream
        {
            get
            {
                return this._mfiNotFoundStream.AsObservable().Publish().RefCount();
            }
        }

        #endregion


        /// <summary>
        /// 規約詳細情報
        /// </summary>
        private AgreementInfo _agreementInfoDetail;

        /// <summary>
        /// 規約詳細情報
        /// </summary>
        public AgreementInfo AgreementInfoDetail
        {
            get
            {
                // Holds the single agreement that ToAgreementList selects when the master list has
                // exactly one entry.
                return this._agreementInfoDetail;
            }
            set
            {
                // Raises property-changed only when a different instance is assigned, so the bound
                // detail view refreshes on real changes.
                this.RaiseAndSetIfChanged(ref _agreementInfoDetail, value);
            }
        }

        #region コマンド
        /// <summary>
        /// Entry point the view executes to start the whole launch sequence in LaunchViewImpl.
        /// </summary>
        public ReactiveCommand<Unit, Unit> LaunchView { get; }
        /// <summary>
        /// Runs the card recovery flow in a background task; its result tells the view whether both
        /// server calls succeeded.
        /// </summary>
        public ReactiveCommand<Unit, Unit> RecoveryCommand { get; }

        /// <summary>
        /// Background command that passes the current card's IDm and Cid to RegisterNegaObservable
        /// and returns its bool.
        /// </summary>
        public ReactiveCommand<Unit, Unit> RegisterNegaCommand { get; }

        /// <summary>
        /// Meant to run after the view model is rebuilt on return from the browser; it acts only
        /// when _isRunEvdenexLogin was set before the browser opened.
        /// </summary>
        public ReactiveCommand<Unit, Unit> EvdenexLoginCancelCheck { get; } // LANNOZA ID ログイン取り消しで購読されるコマンド
        #endregion

        #region Interactions
        /// <summary>
        /// Dialogs the view answers. For the bool ones the code treats true as the user's go-ahead;
        /// for example, true from ShowUpdateOptionalInteraction pushes the update URL, and false
        /// defers the update.
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateForceInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, bool> ShowUpdateOptionalInteraction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// The view returns an int. CheckRefreshTokenAsync treats -1 as the error path, 1 as
        /// success, and any other value as cancel.
        /// </summary>
        public Interaction<Unit, int> ShowDeviceAuthentication { get; } = new Interaction<Unit, int>();
        public Interaction<Unit, Unit> ShowDeviceAuthenticationError { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> EvdenexConnectionError { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowEvdenexLoginCancelError { get; } = new Interaction<Unit, Unit>(); // LANNOZA ID ログイン取り消しエラーを表示する用

        /// <summary>
        /// Its answer is awaited but not read, so it only pauses the migration loop until the user
        /// dismisses it.
        /// </summary>
        public Interaction<Unit, bool> MigrationConfirm { get; } = new Interaction<Unit, bool>();

        public Interaction<Unit, bool> MigrationError { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// Receives the MfiException message and is used only when the inner event exception
        /// carries code 242.
        /// </summary>
        public Interaction<string, bool> InsufficientSpaceError { get; } = new Interaction<string, bool>();
        public Interaction<Unit, bool> MigrationDeleteConfirm { get; } = new Interaction<Unit, bool>();
        public Interaction<Unit, bool> MigrationUnfinishedConfirm { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// Shown when GetDerCheckResult returns false; the caller then stops with no transition.
        /// </summary>
        public Interaction<Unit, bool> ShowDerCheckError { get; } = new Interaction<Unit, bool>();
        #endregion



        #region private field

        /// <summary>
        /// Injected collaborators. The constructor stores each one, and none is replaced
        /// afterwards.
        /// </summary>
        private readonly IWebAPI _webAPI;
        private readonly IUserAgentCreator _userAgentCreator;
        private readonly ILaunchAppService _launchAppService;
        private readonly IPreferencesManager _preferencesManager;
        private readonly IAutoLoginSettingsManager _autoLoginSettingsManager;
        private readonly IAppProperties _appProperties;
        private readonly IMainViewModelParam _mainViewModelParam;
        private readonly IInfomationDetailViewModelParam _infomationDetailViewModelParam;
        private readonly ISuicaInfomationProvider _suicaInfomationProvider;
        private readonly ITextResourceProvider _textResourceProvider;
        private readonly ISearchStationInfoDownloader _searchStationInfoDownloader;
        private readonly IRefleshTokenProvider _refleshTokenProvider;
        private readonly IRecoveryService _recoveryService;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IDeviceIDProvider _deviceIDProvider;
        private readonly IModelChangeService _modelChangeService;
        private readonly ILoginService _loginService;
        private readonly IRegisterMembershipService _registerMembershipService;
        private readonly IEvdenexService _evdenexService;

        /// <summary>
        /// Launch parameters kept on this instance for later transitions. It is null after an
        /// unexpected migration result, which LaunchViewImpl turns into the Z003 popup, and it is
        /// set from the launch pattern after a successful migration.
        /// </summary>
        private LaunchViewParam _launchViewParam;
        /// <summary>
        /// Passed to DerCheckAsync when the Der check has not yet been confirmed.
        /// </summary>
        private string _signatureFingerprint;

        /// <summary>
        /// Once true, optional update prompts are skipped and the flow goes straight to
        /// ScreenWhenUpdateCancelled. It is set when the user declines, and on the one-time-key
        /// login path.
        /// </summary>
        private bool _isLaterUpdate;
        /// <summary>
        /// Set after GetDerCheckResult passes, so the check is not started or asked for again on
        /// later loop passes or calls.
        /// </summary>
        private bool _isDerCheckConfirmed;

        /// <summary>
        /// Set just before a browser login tab opens, and cleared by EvdenexLoginCancelCheckImpl
        /// when it shows the cancel error.
        /// </summary>
        private bool _isRunEvdenexLogin;

        /// <summary>
        /// Keys in the launch query string. LaunchViewImpl tests them in a fixed order: otp, then
        /// state, then reason.
        /// </summary>
        const string UP_PARAM_SESSIONID = "state";
        const string UP_PARAM_OTP = "otp";
        const string UP_PARAM_REASON = "reason";
        /// <summary>
        /// The only reason value accepted; any other reason throws ArgumentException.
        /// </summary>
        const string UP_PARAM_REASON_AUTOLOGOUT = "autologout";
        #endregion

        #region constructor
        public SplashViewModel(
            IWebAPI webAPI,
            IDeviceIDProvider deviceIDProvider,
            IUserAgentCreator userAgentCreator,
            IInfomationDetailViewModelParam infomationDetailViewModelParam,
            IMainViewModelParam mainViewModelParam,
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            ILaunchAppService launchAppService,
            IAppProperties appProperties,
            IPreferencesManager preferencesManager,
            IAutoLoginSettingsManager autoLoginSettingsManager,
            IRefleshTokenProvider refleshTokenProvider,
            ISuicaInfomationProvider suicaInfomationProvider,
            ITextResourceProvider textResourceProvider,
            ISearchStationInfoDownloader searchStationInfoDownloader,
            IRecoveryService recoveryService,
            IFelicaProvider felicaProvider,
            IModelChangeService modelChangeService,
            ILoginService loginService,
            IRegisterMembershipService registerMembershipService,
            IEvdenexService evdenexService,
            string signatureFingerprint
            ) : base(backgroundTaskService, appState)
        {
            // Every dependency is assigned before the commands are created, because the command
            // bodies read these fields.
            this._webAPI = webAPI;
            this._deviceIDProvider = deviceIDProvider;
            this._userAgentCreator = userAgentCreator;
            this._mainViewModelParam = mainViewModelParam;
            this._launchAppService = launchAppService;
            this._appProperties = appProperties;
            this._preferencesManager = preferencesManager;
            this._autoLoginSettingsManager = autoLoginSettingsManager;
            this._suicaInfomationProvider = suicaInfomationProvider;
            this._textResourceProvider = textResourceProvider;
            this._searchStationInfoDownloader = searchStationInfoDownloader;
            _refleshTokenProvider = refleshTokenProvider;
            _infomationDetailViewModelParam = infomationDetailViewModelParam;
            _recoveryService = recoveryService;
            _felicaProvider = felicaProvider;
            _signatureFingerprint = signatureFingerprint;
            _modelChangeService = modelChangeService;
            _loginService = loginService;
            _registerMembershipService = registerMembershipService;
            _evdenexService = evdenexService;



            // Each command wraps its Impl method through the base class's async command factory.
            LaunchView = CreateMSAsyncCommand(LaunchViewImpl);
            RecoveryCommand = CreateMSAsyncCommand(RecoveryCommandImpl);
            RegisterNegaCommand = CreateMSAsyncCommand(RegisterNegaCommandImpl);
            EvdenexLoginCancelCheck = CreateMSAsyncCommand(EvdenexLoginCancelCheckImpl);

            // WebAPIのセッション維持フラグをクリア
            this._isProgressingWithLinkageData = false;

            // ChangeActivityの再生成処理で、NAPASP01を再送するかわからないのでここで初期化しておく
            this._appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
        }
        #endregion

        #region コマンド実装
        //遷移開始
        private async Task LaunchViewImpl()
        {
            // 設定情報の読込み
            await this._preferencesManager.LoadPreferences();
            // The three settings stores are loaded before InitializeWebAPIClient, because it reads
            // Environment and UserAgent from _appProperties.
            await this._autoLoginSettingsManager.LoadAsync();
            await this._appProperties.LoadAsync();
            await this.InitializeWebAPIClient();
            // The screens from here on read their texts: the bundled ones, then the served ones.
            await this._textResourceProvider.UpdateTextResourceAsync();

            // 起動引数をセット
            var launchParam = LaunchParameter.CreateFrom(this._launchAppService.LunchParameterQuery);
            // The "== true" comparison turns a null launchParam or KeyValue into false, so a query
            // without any known key falls through to the normal start in the final else.
            if (launchParam?.KeyValue?.ContainsKey(UP_PARAM_OTP) == true)
            {
                // ワンタイムキー付きで起動
                this._launchAppService.LunchParameterQuery = "";
                // The query is cleared first so a later re-run of this method does not replay the
                // same key.
                this._launchAppService.IsEvdenexLogin = true;
                var oneTimeKey = launchParam.KeyValue[UP_PARAM_OTP];

                // A membership login consumes the one-time key through the model-change service,
                // paired with the last generated GUID. Otherwise it is a plain one-time login.
                if (_launchAppService.IsMembershipLogin)
                {
                    // 共通IDログインだった場合
                    _launchAppService.IsMembershipLogin = false;
                    // The card check runs inside the same background task as the model-change
                    // login, so ImportableCardList is filled before it is counted below.
                    await ExecuteBackGroundTask(async (cancellationToken) =>
                    {
                        await _modelChangeService.ModelChangeEvdenexLoginAsync(oneTimeKey, this._evdenexService.LastGenGuid.ToString());

                        // 移行対象カードをチェック
                        await _modelChangeService.GetImportableSuicaObservable();
                    });

                    // 他事業者の対象カードがあるか
                    if (this._modelChangeService.ImportableCardList.Count(x => x.ModelChangeInfo.WalletLinkStatus == GetBeforeChgCardInfoResponse.eWalletLinkStatus.notDisplayed) == 0)
                    {
                        // ない場合
                        RegisterCallBack(() => ToModelChangeSelectImportSuicaCard());
                    }
                    else
                    {
                        // ある場合
                        // SAME_OS_MIGRATION_ERRORへ
                        RegisterCallBack(() => ToSameOSMigrationError());
                    }
                }
                else
                {
                    // 通常ログインの時
                    await ExecuteBackGroundTask(async (cancellationToken) =>
                    {
                        await _loginService.OneTimeLoginAsync(oneTimeKey);
                        await this._appStateService.GetSuicaCardInfoAsync(false);
                        _launchAppService.UpdateFirebaseToken();
                    });
                    // Marks the optional update as deferred on this path, so a later optional
                    // prompt goes straight to ScreenWhenUpdateCancelled.
                    this._isLaterUpdate = true;
                    this._launchViewParam = this._launchAppService.LaunchViewParam;
                    // Reading .Value requires StartUpID to be set; if it is null this throws
                    // InvalidOperationException.
                    await TransitionNextView(this._launchAppService.LaunchViewParam.StartUpID.Value);
                }
            }
            else if (launchParam?.KeyValue?.ContainsKey(UP_PARAM_SESSIONID) == true)
            {
                // 共通ＩＤ会員登録で起動
                this._launchAppService.LunchParameterQuery = "";
                // The session value is kept on the registration service so later registration
                // screens can use it after the member info is fetched.
                this._launchAppService.IsEvdenexLogin = true;
                var state = launchParam.KeyValue[UP_PARAM_SESSIONID];
                this._registerMembershipService.EvdenexSession = state;
                await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    await _registerMembershipService.GetEvdenexMemberInfo(state);
                });



                // ArticlesDisplayFlag chooses between the agreement screens and the member-info
                // entry screen.
                if (this._launchAppService.LaunchViewParam.ArticlesDisplayFlag)
                {
                    // 未同意項目一覧画面
                    RegisterCallBack(() => ToAgreementList());
                }
                else
                {
                    // UserModification画面
                    RegisterCallBack(() => ToRegisterMemberInfoCallback());
                }
            }
            else if (launchParam?.KeyValue?.ContainsKey(UP_PARAM_REASON) == true)
            {
                // Cleared before the switch, so the reason is consumed even when it is unknown and
                // the default case throws.
                this._launchAppService.LunchParameterQuery = "";
                // 自動ログアウトで起動
                var reason = launchParam.KeyValue[UP_PARAM_REASON];

                switch (reason)
                {
                    case UP_PARAM_REASON_AUTOLOGOUT:
                        // The re-login needs a known start screen and a completed link state;
                        // either missing one throws instead of opening the browser.
                        if (this._launchAppService.LaunchViewParam.StartUpID == null)
                            throw new ArgumentException($"LaunchViewParam is null");
                        if (this._launchAppService.LaunchViewParam.EvdeNexLinkState != EvdeNexLinkStateKind.LinkCompleted)
                            throw new ArgumentException($"Unexpected EvdeNexLinkState: {this._launchAppService.LaunchViewParam.EvdeNexLinkState}");

                        // 再起動時に上書きされる前に起動パラメータをコピーしておく
                        _launchViewParam = this._launchAppService.LaunchViewParam;

                        // The first card's IDm is always sent. The full list is sent only for two
                        // or more cards: with one card idmList becomes null; with three cards it
                        // holds all three IDm values.
                        var idm = this._appStateService.SuicaCardInfoList.FirstOrDefault().GetIDm();
                        var idmList = this._appStateService.SuicaCardInfoList.Select(card => card.GetIDm()).ToArray();
                        // ToArray never returns null, so only the length test decides here.
                        if (idmList != null && idmList.Length <= 1)
                        {
                            idmList = null;
                        }

                        var url = this._evdenexService.RequestIdpAuthenticationURL("login", idm, null, idmList);
                        await this.LaunchGoogleCustomTabs.Handle(url);

                        // The login runs in a browser tab, so the result is picked up when the
                        // view model is built again. EvdenexLoginCancelCheck then reads this flag.
                        this._isRunEvdenexLogin = true; // ViewModelが再生成したら起動する
                        break;
                    default:
                        throw new System.ArgumentException($"Unexpected UP_PARAM_REASON: {reason}");
                }
            }
            else
            {
                //遷移チェック
                if (_preferencesManager.IsShowFirstTutorial)
                {
                    // Waits one second before going to WelcomeViewModel and returns, so the
                    // version check and migration do not run on the first-tutorial path.
                    await Task.Delay(1000);
                    Transition<WelcomeViewModel>();
                    return;
                }

                // 起動時はFelicaバージョンチェックを行う
                this._isLaterUpdate = false;
                // Result values not listed in the switch below do nothing, which leaves the splash
                // screen in place.
                var felicaVersionCheckResult = await this.ExecuteBackGroundTask<eFelicaVersionCheckResult>(CheckFelicaVersionAsync);

                switch (felicaVersionCheckResult)
                {
                    case eFelicaVersionCheckResult.MfiOutOfDate:
                    case eFelicaVersionCheckResult.MfcOlderFastUpdateDate:
                        //アプリの利用を終了する
                        RegisterCallBack(() => ToFelicaClientUpdate());
                        break;

                    case eFelicaVersionCheckResult.FelicaOlderHighPerformanceMode:
                    case eFelicaVersionCheckResult.MfcNewerLatestUpdateDate:
                        //アプリの利用を終了する
                        RegisterCallBack(() => ToOsaifuUpdate());
                        break;

                    // The service's StartUpID is changed as well, so later reads of
                    // LaunchViewParam see NotAvailable.
                    case eFelicaVersionCheckResult.FelicaSystemNotFound:
                        _launchAppService.LaunchViewParam.StartUpID = eScreenID.NotAvailable;
                        RegisterCallBack(() => ToNotAvailable());
                        break;
                    case eFelicaVersionCheckResult.Ok:
                        // 移行処理や起動パターン取得などの処理をここで行う
                        if (!(await this.ExecuteBackGroundTask<bool>(PrepareLaunchViewAsync)))
                        {
                            return;
                        }

                        // A null value comes only from the default branch in
                        // PrepareLaunchViewAsync. The user then gets a critical error popup whose
                        // button goes to StoredFareHistoryViewModel through ContinueExpandHandCub.
                        if (this._launchViewParam != null)
                        {
                            //遷移チェック
                            await TransitionNextView((eScreenID)this._launchViewParam.StartUpID);
                        }
                        else
                        {
                            this.suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（Z003）";
                            this.suicaMessageExecute = ReactiveCommand.Create<Unit>(ContinueExpandHandCub);
                            this.ShowCmnPopupCritical.OnNext(Unit.Default);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Maps MigrationResult to this method's bool and to _launchViewParam. NotAvailable sets
        /// StartUpID NotAvailable and returns true. None returns false. Success confirms the Der
        /// check, clears CustomID and loads the launch pattern. Any other value nulls the parameter
        /// but returns true.
        /// </summary>
        private async Task<bool> PrepareLaunchViewAsync(CancellationToken cancellationToken)
        {
            // ServiceID is copied before provisioning and migration, which run against this
            // service.
            this._appStateService.ServiceID = this._appProperties.Environment.ServiceID;

            // プロビジョン処理
            await _felicaProvider.ProvisionServerOperation();
            if (!this._isDerCheckConfirmed)
            {
                // Only started here. Its result is read later through GetDerCheckResult, either in
                // MigrationSequence or in the Success branch below.
                _launchAppService.DerCheckAsync(_signatureFingerprint);
            }
            MigrationResult ret = await MigrationSequence();
            switch (ret)
            {
                case MigrationResult.NotAvailable:
                    // 移行不可能(規約同意不可能など)
                    _launchViewParam = new LaunchViewParam { StartUpID = eScreenID.NotAvailable };
                    _launchAppService.LaunchViewParam.StartUpID = eScreenID.NotAvailable;
                    return true;
                case MigrationResult.None:
                    // 移行では完結せず（移行完了後に何かやる必要がある）
                    return false;
                default:
                    // Returning true with a null parameter makes LaunchViewImpl show the Z003
                    // popup.
                    _launchViewParam = null;
                    return true;
                case MigrationResult.Success:
                    // The migration loop may have returned Success before reaching its own Der
                    // check, so it is checked here if still unconfirmed.
                    if (!this._isDerCheckConfirmed)
                    {
                        if (!await _launchAppService.GetDerCheckResult())
                        {
                            // エラー表示
                            await ShowDerCheckError.Handle(Unit.Default);
                            return false;
                        }
                    }
                    this._isDerCheckConfirmed = true;
                    // 移行完了
                    // アプリが保持する個別番号をクリア
                    this._launchAppService.CustomID = "";
                    // After ConfigureAwait(false) the rest of this method may not run on the
                    // captured context; only a field assignment and return follow.
                    LaunchViewParam launchViewParam = await this._launchAppService.GetLaunchPatternAsync().ConfigureAwait(false);
                    _launchViewParam = launchViewParam;
                    return true;
            }
        }

        /// <summary>
        /// Must run after _appProperties.LoadAsync. It sets the device ID header, then overrides
        /// BaseUrl and DummyServerUrl only when the environment gives non-empty values, and finally
        /// sets the user agent.
        /// </summary>
        private async Task InitializeWebAPIClient()
        {
            // デバイスIDを設定する
            this._webAPI.XSuicaHeader = (await this._deviceIDProvider.GetDeviceIDAsync()).ToString();

            // 環境設定ファイルが読めていればWebAPIのURLを環境設定のものかダミーサーバのものに差し替える
            if (string.IsNullOrEmpty(this._appProperties.Environment.WebAPIBaseURL))
            {
                // An empty or missing WebAPIBaseURL leaves the client's built-in BaseUrl
                // unchanged.
                Logger.Debug($"Property.json's WebAPIBaseURL was not set. WebAPI BaseURL is default value: {this._webAPI.BaseUrl}");
            }
            else
            {
                //環境設定ファイルの中から取得したURLを格納
                this._webAPI.BaseUrl = this._appProperties.Environment.WebAPIBaseURL;

                //WebAPIのURLを表示
                Logger.Debug($"Property.json's WebAPIBaseURL was set. WebAPI BaseURL: {this._webAPI.BaseUrl}");
            }

            if (string.IsNullOrEmpty(this._appProperties.Environment.DummyServerURL))
            {
                Logger.Debug($"Property.json's DummyServerURL was not set. WebAPI DummyServerURL is default value: {this._webAPI.BaseUrl}");
            }
            else
            {
                //環境設定ファイルの中から取得したURLを格納
                this._webAPI.DummyServerUrl = this._appProperties.Environment.DummyServerURL;

                Logger.Debug($"Property.json's DummyServerURL was set. DummyServer BaseURL: {this._webAPI.DummyServerUrl}");
            }
            // A non-empty FullUserAgent is used as is. Otherwise the agent is built from
            // VersionCode, defaulting to "0", and ExtraProduct, defaulting to "". For example, an
            // empty VersionCode and an ExtraProduct of "x" give Create("0", "x").
            if (!string.IsNullOrEmpty(this._appProperties.UserAgent.FullUserAgent))
            {
                this._webAPI.UserAgent = this._appProperties.UserAgent.FullUserAgent;
            }
            else
            {
                // アプリVerの取得
                string versionCode = !string.IsNullOrEmpty(this._appProperties.UserAgent.VersionCode) ? this._appProperties.UserAgent.VersionCode : "0";
                // ビルドバリアントによる追加情報を取得
                string extraFlg = !string.IsNullOrEmpty(this._appProperties.UserAgent.ExtraProduct) ? this._appProperties.UserAgent.ExtraProduct : "";

                // UserAgentの作成
                this._webAPI.UserAgent = this._userAgentCreator.Create(versionCode, extraFlg);
            }
            // UserAgentを表示
            Logger.Debug($" WebAPI.UserAgent was set. UserAgent : {this._webAPI.UserAgent}");
        }

        //アプリバージョンアップ案内：バージョンアップは任意
        private async Task ShowUpdateOptionalDialog()
        {
            // After a deferral, the prompt is skipped and the cancelled-update screen is used
            // directly.
            if (this._isLaterUpdate)
            {
                // 引数が指す画面へ遷移
                await TransitionNextView((eScreenID)this._launchViewParam.ScreenWhenUpdateCancelled);
                return;
            }

            // True pushes UpdateURL and stays on this screen. False records the deferral and then
            // moves on.
            if (await this.ShowUpdateOptionalInteraction.Handle(Unit.Default))
            {
                // URLの読み込み
                this._updateExecuteStream.OnNext(this._launchViewParam.UpdateURL);
            }
            else
            {
                this._isLaterUpdate = true;

                // 引数が指す画面へ遷移
                await TransitionNextView((eScreenID)this._launchViewParam.ScreenWhenUpdateCancelled);
            }
        }

        //アプリバージョンアップ案内：バージョンアップは強制
        private async Task ShowUpdateForceDialog()
        {
            // The forced prompt offers no choice. After it is dismissed the URL is always pushed,
            // and no transition follows.
            await this.ShowUpdateForceInteraction.Handle(Unit.Default);

            // URLの読み込み
            this._updateExecuteStream.OnNext(this._launchViewParam.UpdateURL);
            return;
        }

        /// <summary>
        /// Loops until one branch returns. Each pass re-reads the chip. It returns NotAvailable
        /// with no chip data, and Success when full cards already exist or no local cards need
        /// migrating. Otherwise it asks NAVASP01 what to do, then migrates the first remaining
        /// local card. After a migration, a failure, or deleting a legacy card, the loop starts
        /// over.
        /// </summary>
        private async Task<MigrationResult> MigrationSequence()
        {
            var isContinue = true;
            ISeInfo seInfo = await _felicaProvider.GetSeInfo();
            // Computed once before the loop. It makes PaymentCiUpdate and IdentifyService results
            // end in a critical popup instead of Success.
            bool seTypeIsFaver = (seInfo.SeType == "00");

            while (isContinue)
            {
                // チップ内容が無ければ利用不可
                await this._appStateService.InitializeChip();
                // Chip data is initialised on every pass, so changes from a migration or deletion
                // are seen on the next pass.
                if (this._appStateService.ChipDataExists == false)
                {
                    return MigrationResult.NotAvailable;
                }

                // Any card in the full list ends the loop with Success, so nothing is migrated.
                if ((await this._felicaProvider.GetAllCardList(true)).Count() != 0)
                {
                    return MigrationResult.Success;
                }

                //値補完
                var provisioningID = this._appProperties.Environment.ServiceID;
                var localCards = await _felicaProvider.GetLocalPartialCardInfoList(provisioningID);
                // With no local partial cards, a device whose SeType is not "00" succeeds at once.
                // On "00" devices, IdentifyService decides between Success and the I006 popup.
                if (localCards == null || localCards.Count() == 0)
                {
                    if (!seTypeIsFaver)
                    {
                        return MigrationResult.Success;
                    }

                    var isExist = await _felicaProvider.IdentifyService();
                    if (isExist == eIdentifyServiceResult.MfiUnsupportedMfc
                                 || isExist == eIdentifyServiceResult.Mfc2DevicesError)
                    {
                        Logger.Debug("Faver端末で他事業者カード");
                        // As before most dialogs and popups in this loop, awaitResume is awaited
                        // before the message is shown.
                        await this.awaitResume();
                        suicaMessageString = "他の交通系カードが既に発行されているため、Suicaに関する処理が続行できません。(I006)";
                        this.ShowCmnPopupCritical.OnNext(Unit.Default);
                        // エラー
                        return MigrationResult.None;
                    }
                    return MigrationResult.Success;
                }

                // 他事業者のカードかどうかの照会結果を確認していない場合は確認する
                if (!this._isDerCheckConfirmed)
                {
                    if (!await this._launchAppService.GetDerCheckResult())
                    {
                        await ShowDerCheckError.Handle(Unit.Default);
                        return MigrationResult.None;
                    }
                }
                // Set after a pass, so later loop passes skip the Der check.
                this._isDerCheckConfirmed = true;

                // Lists every local card's IDm and Cid so the server can give a start screen and
                // report cards issued by other businesses.
                var nasp_request = new GetAppStartUpInfoRequest();
                nasp_request.Header.ApiID = "NAVASP01";
                nasp_request.Header.BusinessType = "00";
                foreach (var card in localCards)
                {
                    nasp_request.AddCard(card.IDm, card.Cid);
                }

                var napasp01Ret = await this._webAPI.GetAppStartUpInfoAsync(nasp_request);

                // A null response or result has no ScreenID and falls into the default case.
                switch (napasp01Ret?.Result?.ScreenID)
                {
                    case eScreenID.ModelChange:
                        //稼働中チェック後の遷移先
                        return MigrationResult.NotAvailable;
                    case eScreenID.PaymentCiUpdate:
                        //稼働中チェック後の遷移先
                        if (seTypeIsFaver)
                        {
                            Logger.Debug("Faver端末で他事業者カード");
                            await this.awaitResume();
                            suicaMessageString = "他の交通系カードが既に発行されているため、Suicaに関する処理が続行できません。(I005)";
                            this.ShowCmnPopupCritical.OnNext(Unit.Default);
                            return MigrationResult.None;
                        }
                        else
                        {
                            return MigrationResult.Success;
                        }
                    case eScreenID.InfomationDetailWhenUpdate:
                        // A forced update stops the sequence with None after pushing the server's
                        // URL.
                        if (napasp01Ret.Result.DecisionCode == eDecisionCode.Forced)
                        {
                            //アプリバージョンアップ案内_強制
                            await this.awaitResume();
                            await ShowUpdateForceInteraction.Handle(Unit.Default);
                            this._updateExecuteStream.OnNext(napasp01Ret?.Result?.Url);
                            return MigrationResult.None;
                        }

                        //アプリバージョンアップ案内_任意
                        if (!this._isLaterUpdate)
                        {
                            await this.awaitResume();
                            if (await ShowUpdateOptionalInteraction.Handle(Unit.Default))
                            {
                                this._updateExecuteStream.OnNext(napasp01Ret?.Result?.Url);
                                return MigrationResult.None;
                            }
                        }

                        this._isLaterUpdate = true;
                        // After a deferral, the cancelled-update screen is handled like ScreenID
                        // below. Main, Login and NotAvailable lead on to migration; any other
                        // value throws.
                        switch (napasp01Ret?.Result?.ScreenWhenUpdateCancelled)
                        {
                            case eScreenID.ModelChange:
                                //稼働中チェック後の遷移先
                                return MigrationResult.NotAvailable;
                            case eScreenID.PaymentCiUpdate:

                                if (seTypeIsFaver)
                                {
                                    Logger.Debug("Faver端末で他事業者カード");
                                    await this.awaitResume();
                                    suicaMessageString = "他の交通系カードが既に発行されているため、Suicaに関する処理が続行できません。(I005)";
                                    this.ShowCmnPopupCritical.OnNext(Unit.Default);
                                    return MigrationResult.None;
                                }
                                else
                                {
                                    return MigrationResult.Success;
                                }
                            case eScreenID.Main:
                            case eScreenID.Login:
                            case eScreenID.NotAvailable:
                                // 移行処理へ
                                break;
                            default:
                                throw new System.InvalidOperationException($"Unexpected screenIdWhenUpdateCancelled:{napasp01Ret?.Result?.ScreenWhenUpdateCancelled}");
                        }
                        break;
                    case eScreenID.Main:
                    case eScreenID.Login:
                    case eScreenID.NotAvailable:
                        // 移行処理へ
                        break;
                    default:
                        throw new System.InvalidOperationException($"Unexpected ScreenID:{ napasp01Ret.Result.ScreenID}");
                }

                // 他事業者発行済みのカードは移行対象から除く
                localCards = localCards.FindAll(localCard => napasp01Ret.OtherIssueCardList.Find(otherCard => otherCard.IDm == localCard.IDm && otherCard.Cid == localCard.Cid) == null);
                await this.awaitResume();
                await MigrationConfirm.Handle(Unit.Default);

                try
                {
                    // Only the first remaining card is migrated on each pass. Later cards wait for
                    // the following passes.
                    var targetCard = localCards.FirstOrDefault();
                    var judgeCardResponse = await this._launchAppService.MigrationJudgeCardAsync(targetCard);
                    switch (judgeCardResponse?.IssueData?.JudgeCardResult)
                    {
                        // An unfinished card is confirmed with the user, and then migration goes
                        // ahead as usual.
                        case eJudgeCardResult.unfinishedCard:
                            // 移行未完了
                            await this.awaitResume();
                            await MigrationUnfinishedConfirm.Handle(Unit.Default);
                            break;
                        case eJudgeCardResult.deleteLegacyCard:
                            // 削除してから再度移行処理を行う
                            await this.awaitResume();
                            await MigrationDeleteConfirm.Handle(Unit.Default);
                            // After deletion, continue restarts the loop from chip initialisation,
                            // so the card list and NAVASP01 are read again.
                            await this._felicaProvider.DeleteUnsupportMfiService1Card(judgeCardResponse.IssueData.LinkageData);
                            continue;
                    }

                    // Results not handled above migrate directly. When this returns, the loop runs
                    // again and ends through the card checks at its top.
                    await this._launchAppService.MigrationSequenceAsync(targetCard);
                }
                catch (MfiException ex)
                {
                    Logger.Error(ex, "移行処理失敗 :" + ex.ToString());
                    await this.awaitResume();
                    // Only code 242 on an inner MfiBaseMfiEventException gets the space dialog,
                    // with the exception message. Every other MfiException gets the generic
                    // migration error. Both dialogs then let the loop retry.
                    if (ex.InnerException is MfiBaseMfiEventException eventException && eventException.Code == 242)
                    {
                        // 空き容量不足
                        await InsufficientSpaceError.Handle(ex.Message);
                    }
                    else
                    {
                        await MigrationError.Handle(Unit.Default);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "移行処理失敗 :" + ex.ToString());
                    await this.awaitResume();
                    await MigrationError.Handle(Unit.Default);
                }
            }

            return MigrationResult.NotAvailable;
        }

        #region navigate
        //to ChildView

        private void ToModelChangeSelectImportSuicaCard()
        {
            // The navigation helpers below are passed to RegisterCallBack or called directly. Each
            // one performs one transition.
            Transition<ModelChangeSelectImportSuicaCardViewModel>();
        }

        private void ToSameOSMigrationError()
        {
            Transition<SameOSMigrationErrorViewModel>();
        }

        /// <summary>
        /// Adapts the parameterless check to the cancellation-token signature that
        /// ExecuteBackGroundTask expects. The token is not used.
        /// </summary>
        private async Task<eFelicaVersionCheckResult> CheckFelicaVersionAsync(
            CancellationToken cancellationToken)
        {
            return await this.CheckFelicaVersionAsync();
        }

        private async Task<eFelicaVersionCheckResult> CheckFelicaVersionAsync(
            )
        {
            // Checks FeliCa against the lowest version in the app properties and returns only the
            // result code that LaunchViewImpl switches on.
            return (await _felicaProvider.CheckFelicaVersion(this._appProperties.MfiLowestVersion)).Result;
        }

        private void ToFelicaClientUpdate()
        {
            Transition<FelicaClientUpdateViewModel>();
        }

        private void ToOsaifuUpdate()
        {
            Transition<OsaifuUpdateViewModel>();
        }

        private void ToNotAvailable()
        {
            Transition<NotAvailableViewModel>();
        }

        /// <summary>
        /// Handler for the Z003 critical popup's command. It ignores its argument and opens
        /// StoredFareHistoryViewModel.
        /// </summary>
        private void ContinueExpandHandCub(Unit a)
        {
            Transition<StoredFareHistoryViewModel>();
        }

        private void ToInquiryCodeIssueCallback()
        {
            Transition<ADSC_11.InquiryCodeIssueViewModel>();
        }

        private void ToNetworkPaymentCallback()
        {
            // This helper and the next three all lead to the same card selection screen.
            Transition<ADSC_10.SelectProcessSuicaCardViewModel>();
        }

        private void ToSuicaPocketCallback()
        {
            Transition<ADSC_10.SelectProcessSuicaCardViewModel>();
        }

        private void ToIssuePocketTransactionIDCallback()
        {
            Transition<ADSC_10.SelectProcessSuicaCardViewModel>();
        }

        private void ToIssueSettlementTransactionIDCallback()
        {
            Transition<ADSC_10.SelectProcessSuicaCardViewModel>();
        }

        private void ToLoginCallback()
        {
            Transition<LoginViewModel>();
        }

        private void ToInfoMessageCallback()
        {
            Transition<InfomationDetailWhenNotificationViewModel>();
        }

        private async Task ToMainCallback()
        {
            // Unlike the other helpers, this one is async because GoMainImpl is awaited.
            await GoMainImpl();
        }

        private void ToRegisterMemberInfoCallback()
        {
            Transition<RegisterMemberInfoViewModel>();
        }

        private void ToAgreementList()
        {
            Logger.Debug("ToAgreementList");

            // An empty master list throws instead of opening an empty agreement screen.
            if (this._launchAppService.AgreementListMst.Count == 0)
            {
                throw new System.ArgumentException("AgreementList is Empty");
            }

            // A new collection is built from the master list, so changes the agreement screens
            // make to AgreementList do not reach AgreementListMst.
            this._launchAppService.AgreementList = new System.Collections.ObjectModel.ObservableCollection<AgreementInfo>(this._launchAppService.AgreementListMst);

            // Exactly one agreement opens the detail screen with it preset; for example, one entry
            // leads to AgreementDetailViewModel, and three entries lead to AgreementListViewModel.
            if (this._launchAppService.AgreementList.Count == 1)
            {
                this.AgreementInfoDetail = this._launchAppService.AgreementList[0];
                this.Transition<ADSC_12.AgreementDetailViewModel>();
            }
            else
            {
                this.Transition<ADSC_12.AgreementListViewModel>();
            }
        }

        private void ToFirstLoginCallback()
        {
            this.Transition<FirstLoginViewModel>();
        }
        #endregion

        /// <summary>
        /// Reads the current card's Cid and IDm, asks the server for recovery data, and takes the
        /// matching card's linkage data to the card through CardAccess. It then reports whether the
        /// server confirms the result.
        /// </summary>
        private async Task<bool> RecoveryCommandImpl()
            => await this.ExecuteBackGroundTask<bool>(async cancellationToken =>
            {
                var cid = await _appStateService.CurrentSuicaCardCidSubject;
                var idm = await _appStateService.CurrentSuicaCardIdmSubject;

                RequestRecoveryProcessResponse ret1 = await _recoveryService.RequestRecoveryProcessAsync(idm, cid);
                // A failed or missing header returns false. A missing card or empty linkage data
                // throws instead.
                if (WebApiUtil.Succeeded(ret1?.Header) == false)
                {
                    return false;
                }
                // The card must match both Cid and IDm; matching on only one is not enough.
                var card = ret1.CardList?.FirstOrDefault(c => c.Cid == cid && c.IDm == idm);
                if (card == null)
                    throw new Exception($"Required value RequestRecoveryProcessAsync#CardList data is null or empty. (cid:{cid})");
                var businessID = card.BusinessID;
                var linkageData = card.LinkageData;
                if (string.IsNullOrEmpty(linkageData))
                    throw new Exception($"Required value RequestRecoveryProcessAsync#LinkageData is null or empty.");
                await this._felicaProvider.CardAccess(cid, linkageData);
                // BusinessID from the recovery response is passed back to the server so the result
                // check refers to the same card.
                CheckSSSResultProcessResponse response = await _recoveryService.CheckSSSResultProcessAsync(idm, cid, businessID);
                return WebApiUtil.Succeeded(response.Header);
            });

        /// <summary>
        /// Always returns true. It acts only if a browser login was started on this instance: it
        /// clears the flag so the error shows once, shows the cancel error, and moves to StartUpID.
        /// </summary>
        private async Task<bool> EvdenexLoginCancelCheckImpl()
        {
            if (this._isRunEvdenexLogin)
            {
                this._isRunEvdenexLogin = false;
                await this.ShowEvdenexLoginCancelError.Handle(Unit.Default);
                // .Value throws if StartUpID is null.
                await TransitionNextView((eScreenID)this._launchViewParam.StartUpID.Value);
            }

            return true;
        }
        /// <summary>
        /// The current card's IDm and Cid are read first, and the recovery service's result is
        /// returned unchanged.
        /// </summary>
        private async Task<bool> RegisterNegaCommandImpl()
         => await this.ExecuteBackGroundTask<bool>(async cancellationToken =>
         {
             var idm = await _appStateService.CurrentSuicaCardIdmSubject;
             var cid = await _appStateService.CurrentSuicaCardCidSubject;
             return await _recoveryService.RegisterNegaObservable(idm, cid);
         });

        /// <summary>
        /// Tries logins in order: an existing session, then biometrics with a stored token when
        /// enabled, then the link-state path in EvdenexCheckAndLogin. A cancelled biometric prompt
        /// falls through to that last path.
        /// </summary>
        private async Task<LoginResult> CheckRefreshTokenAsync()
        {
            if (await this._launchAppService.IsLogin())
            {
                this._launchAppService.IsAutoLogin = true;
                return LoginResult.Success;
            }

            // Both flags are cleared before any new attempt, so they only reflect the route that
            // succeeds below.
            this._launchAppService.IsEvdenexLogin = false;
            this._launchAppService.IsAutoLogin = false;

            // TryGetValidToken(true) is used here only as a gate before the biometric prompt.
            // After success, it is called again with false to obtain the token.
            if (this._preferencesManager.IsUseFingerprintLoginEnabled && (await this._launchAppService.TryGetValidToken(true)))
            {
                // ローカルに保存してある生体認証用のリフレッシュトークンを用いて生体で認証する
                var deviceAuthenticationResult = await this.ShowDeviceAuthentication.Handle(Unit.Default);

                switch (deviceAuthenticationResult)
                {
                    case -1:
                        //システムエラー画面へ
                        await this.awaitResume();
                        await ShowDeviceAuthenticationError.Handle(Unit.Default);
                        // Uses _launchViewParam, which must already be set, or this throws.
                        await TransitionNextView((eScreenID)this._launchViewParam.StartUpID);
                        return LoginResult.Failed;

                    case 1:
                        // 認証に成功したためトークンを取得してログイン成功とする
                        await this.ExecuteBackGroundTask(async (cancellationToken) =>
                        {
                            await this._launchAppService.TryGetValidToken(false);
                            await this._appStateService.GetSuicaCardInfoAsync(false);
                            _launchAppService.UpdateFirebaseToken();
                        });

                        return LoginResult.Success;

                    default:
                        // Cancel
                        break;
                }
            }

            // LANNOZA ID ログインを行いログインが成功するかチェック
            return await this.EvdenexCheckAndLogin();
        }

        /// <summary>
        /// LANNOZA ID ログインを行う
        /// </summary>
        /// <returns></returns>
        private async Task<LoginResult> EvdenexCheckAndLogin()
        {
            // Chooses by link state. 2 shows a connection error and re-runs LaunchViewImpl. 3 and
            // 1 open the browser with "retryAuthorization" or "login" and set _isRunEvdenexLogin.
            // 0 returns ToLogin. Any other value throws.
            switch (this._launchAppService.LaunchViewParam.EvdeNexLinkState)
            {
                case 2:
                    // 連携不可
                    // 接続失敗ポップアップを表示
                    await this.EvdenexConnectionError.Handle(Unit.Default);
                    // Re-enters the whole launch sequence from the top, including settings loading
                    // and query parsing.
                    await LaunchViewImpl();
                    return LoginResult.Failed;

                case 3:
                    // リトライ可
                    {
                        // Builds idm and idmList the same way as the auto-logout path. The list is
                        // sent only for two or more cards.
                        var idm = this._appStateService.SuicaCardInfoList.FirstOrDefault().GetIDm();
                        var idmList = this._appStateService.SuicaCardInfoList.Select(card => card.GetIDm()).ToArray();
                        if (idmList != null && idmList.Length <= 1)
                        {
                            idmList = null;
                        }

                        var url = this._evdenexService.RequestIdpAuthenticationURL("retryAuthorization", idm, null, idmList);
                        await this.LaunchGoogleCustomTabs.Handle(url);
                        // The result comes back through a rebuilt view, so the flag lets
                        // EvdenexLoginCancelCheck show the cancel error if the login did not
                        // finish.
                        this._isRunEvdenexLogin = true; // ViewModelが再生成したら起動する状態にしておく
                        return LoginResult.LannozaLoginRetryAuthorization;
                    }

                case 0:
                    // ログインを促す
                    return LoginResult.ToLogin;

                case 1:
                    // 認可画面を起動する
                    {
                        var idm = this._appStateService.SuicaCardInfoList.FirstOrDefault().GetIDm();
                        var idmList = this._appStateService.SuicaCardInfoList.Select(card => card.GetIDm()).ToArray();
                        if (idmList != null && idmList.Length <= 1)
                        {
                            idmList = null;
                        }

                        // Same request as case 3 except for the "login" action, and it returns
                        // EVDENEX instead of the retry result.
                        var url = this._evdenexService.RequestIdpAuthenticationURL("login", idm, null, idmList);
                        await this.LaunchGoogleCustomTabs.Handle(url);
                        this._isRunEvdenexLogin = true; // ViewModelが再生成したら起動する状態にしておく
                        return LoginResult.EVDENEX;
                    }
                default:
                    // An unlisted link state is treated as a caller error and throws.
                    throw new System.ArgumentException();
            }

        }
        /// <summary>
        /// ログイン結果を示す列挙型
        /// </summary>
        private enum LoginResult
        {
            /// <summary>
            /// Outcomes of CheckRefreshTokenAsync and EvdenexCheckAndLogin. Success and Failed are
            /// final, ToLogin asks for a login screen, and the two browser values mean a browser
            /// tab was opened and the result comes later.
            /// </summary>
            Success = 0,

            Failed = 1,

            EVDENEX = 2,

            ToLogin = 3,

            LannozaLoginRetryAuthorization = 4,
        }
        #endregion

    }
}
