/*
 * Drives the main parent screen: it builds ReactiveCommands through the inherited
 * CreateMSAsyncCommand helper for three tab buttons, a card data refresh, a resume reload and an
 * onboarding display. Tab commands only hand off to Interactions that the view handles. Refresh
 * and resume first reset both session providers, then have the shared application state service
 * reload data inside a background task. When that service flags a downloaded card face image, they
 * raise an interaction and clear the flag. Handled communication failures become a timed popup by
 * assigning the message text and then signalling ShowCmnPopupTimeout, while onboarding runs
 * through another interaction guarded against overlapping calls.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.Infomations;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.Model.UseCaseSessionProviders;
using Suica.ViewModel.ADSC_Main;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;
using Suica.Debug.Utility;
using Suica.Model.ApplicationPreferences;
using MFCCommonLibrary.Exceptions;
using MobileSuicaNGAPI.API.NAIQCI;
using System.Net.Http;
using System.Web;
using Suica.Model.AutoLoginSettings;
using System.Reactive.Subjects;
using System.Threading.Channels;

namespace Suica.ViewModel
{
    /// <summary>
    /// Hands the background task service and application state service to the base class;
    /// _appStateService, _backgroundTaskService, Logger, suicaMessageString, ShowCmnPopupTimeout
    /// and CreateMSAsyncCommand are inherited, as this class does not declare them.
    /// </summary>
    public class SuicaMainParentViewModel : SuicaBaseViewModel
    {
        #region メインページ依存性注入参照
        private readonly IMainViewModelParam _mainViewModelParam;
        #endregion
        #region ViewModel依存性注入参照
        private readonly ISearchStationInfoDownloader _searchStationInfoDownloader;
        private readonly ISuicaInfomationProvider _suicaInfomationProvider;
        private readonly ITextResourceProvider _textResourceProvider;
        private readonly INoticeDialogManager _noticeDialogManager;
        private readonly IPreferencesManager _preferencesManager;
        //NGAPI導入（セッション管理）
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;
        private readonly ISuicaManageTopSessionProvider _suicaManageTopSessionProvider;
        private readonly IAutoLoginSettingsManager _autoLoginSettingsManager;
        #endregion
        #region マスターページ対応フィールド
        int _selectedTab = 0;
        /// <summary>
        /// Starts at tab index 0, and RaiseAndSetIfChanged notifies only when the new index
        /// differs, so assigning the current tab again raises no change notification.
        /// </summary>
        public int SelectedTab
        {
            get => _selectedTab;
            set => this.RaiseAndSetIfChanged(ref _selectedTab, value);
        }
        /// <summary>
        /// Exposes the banner list held by the application state service rather than keeping a copy
        /// in this view model.
        /// </summary>
        private ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Banner> BannerList => _appStateService.BannerList;
        #endregion

        /// <summary>
        /// Each tab click command awaits the matching Interaction, so the command completes only
        /// when the view's handler does; with no handler registered, ReactiveUI's Handle throws
        /// UnhandledInteractionException.
        /// </summary>
        public ReactiveUI.Interaction<Unit, Unit> TabButtonLeft_Interaction = new();
        public ReactiveUI.Interaction<Unit, Unit> TabButtonCenter_Interaction = new();
        public ReactiveUI.Interaction<Unit, Unit> TabButtonRight_Interaction = new();
        /// <summary>
        /// The view supplies the image bytes for the given integer request.
        /// </summary>
        public ReactiveUI.Interaction<int, byte[]> SendBitmapToDB { get; } = new();
        /// <summary>
        /// Raised by both refresh and resume after the state service sets
        /// DownloadSuccessCardFaceImg, and awaited before that flag is cleared.
        /// </summary>
        public ReactiveUI.Interaction<Unit, Unit> SuccessDownloadNewSuicaImgInteraction { get; } = new();
        /// <summary>
        /// Handled up to twice per ShowInfomationsImpl call, once for each onboarding condition
        /// that is true.
        /// </summary>
        public ReactiveUI.Interaction<Unit, Unit> OnbordingInteraction { get; } = new();
        public ReactiveUI.Interaction<Unit, Unit> DeviceAuthenticationSettingsPopup { get; } = new();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SuicaMainParentViewModel(ISuicaInfomationProvider suicaInfomationProvider,
                                  ISearchStationInfoDownloader searchStationInfoDownloader,
                                  ITextResourceProvider textResourceProvider,
                                  IBackgroundTaskService backgroundTaskService,
                                  IAppStateService appState,
                                  IMainViewModelParam mainViewModelParam,
                                  INoticeDialogManager noticeDialogManager,
                                  IPreferencesManager preferencesManager,
                                  ITopMenuSessionProvider topMenuSessionProvider,
                                  ISuicaManageTopSessionProvider suicaManageTopSessionProvider,
                                IAutoLoginSettingsManager autoLoginSettingsManager
                                ) : base(backgroundTaskService, appState, null)
        {
            _suicaInfomationProvider = suicaInfomationProvider;
            _searchStationInfoDownloader = searchStationInfoDownloader;
            _textResourceProvider = textResourceProvider;
            _noticeDialogManager = noticeDialogManager;
            _preferencesManager = preferencesManager;
            _topMenuSessionProvider = topMenuSessionProvider;
            _suicaManageTopSessionProvider = suicaManageTopSessionProvider;
            _autoLoginSettingsManager = autoLoginSettingsManager;

            #region 画面処理
            // 「画面に戻る」ボタン押下
            Cmd_OnResumeTopMenu = CreateMSAsyncCommand(Cmd_OnResumeTopMenuImpl, null, null, true, false);

            // オンボーディング表示（再表示コマンドの実行中も動くよう、ビジーにしない）
            Cmd_InitializeNotificationJson = CreateMSAsyncCommand(ShowInfomationsImpl, isBusyTask: false);

            // 左のボタン処理
            TabButtonLeft_Click = CreateMSAsyncCommand(TabButtonLeft_ClickImpl);

            // 中央のボタン処理
            TabButtonCenter_Click = CreateMSAsyncCommand(TabButtonCenter_ClickImpl);

            // 右のボタン処理
            TabButtonRight_Click = CreateMSAsyncCommand(TabButtonRight_ClickImpl);

            // 更新処理
            RefreshCardData = CreateMSAsyncCommand(RefreshCardDataImpl);
            #endregion

            _mainViewModelParam = mainViewModelParam;
        }

        #region コマンド
        /// <summary>
        /// Assigned once in the constructor like the other commands, even though this property
        /// keeps a private setter.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_OnResumeTopMenu { get; private set; }

        public ReactiveCommand<Unit, Unit> Cmd_InitializeNotificationJson { get; }
        public ReactiveCommand<Unit, Unit> TabButtonLeft_Click { get; }
        public ReactiveCommand<Unit, Unit> TabButtonCenter_Click { get; }
        public ReactiveCommand<Unit, Unit> TabButtonRight_Click { get; }
        public ReactiveCommand<Unit, Unit> RefreshCardData { get; }


        #endregion

        #region コマンドインプリメント

        private async Task TabButtonLeft_ClickImpl()
        {
            await TabButtonLeft_Interaction.Handle(Unit.Default);
        }

        private async Task TabButtonCenter_ClickImpl()
        {
            await TabButtonCenter_Interaction.Handle(Unit.Default);
        }

        private async Task TabButtonRight_ClickImpl()
        {
            await TabButtonRight_Interaction.Handle(Unit.Default);
        }

        /// <summary>
        /// カードデータ更新
        /// </summary>
        /// <returns></returns>
        private async Task RefreshCardDataImpl()
        {
            // Only MfiException and the four communication exception types are caught; any other
            // exception leaves the method and the command.
            try
            {
                // The lambda ignores the cancellation token it receives, and the empty string is
                // passed as the helper's second argument.
                await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    //セッション情報の初期化
                    Cmd_InitializeSessionsImpl();

                    // The chip refresh must come first because the card count check right after it
                    // reads SuicaCardInfoList as left by this call.
                    await _appStateService.RefleshChip();
                    // An empty card list after the chip refresh ends the refresh by logging out;
                    // the card info, card face and design-download steps below run only when at
                    // least one card is present.
                    if (_appStateService.SuicaCardInfoList.Count() == 0)
                    {
                        // The return ends only the lambda, so the background task finishes
                        // normally and neither catch block runs on this path.
                        await LogoutImpl();
                        return;
                    }
                    // Card info is fetched before card face info, and the design download message
                    // is sent only after both have finished.
                    await _appStateService.GetSuicaCardInfoAsync();
                    await _appStateService.GetSuicaCardFaceInfoImpl();
                    // This message is sent whether or not a new card face image was downloaded;
                    // listeners cannot rely on it to mean new images exist.
                    MessageBus.Current.SendMessage(new SuicaDesignDownloadEventArgs(true));
                    if (_appStateService.DownloadSuccessCardFaceImg)
                    {
                        await SuccessDownloadNewSuicaImgInteraction.Handle(Unit.Default);
                        // Cleared after the interaction completes so a later refresh or resume
                        // does not raise it again; if the handler throws, the flag stays set.
                        _appStateService.DownloadSuccessCardFaceImg = false;
                    }
                }, "");
            }
            catch (MfiException mfiEx)
            {
                // The exception's own message is shown to the user, unlike the communication
                // errors below, which use a fixed text.
                Logger.Error(mfiEx, mfiEx.Message);
                // メッセージボックス表示
                suicaMessageString = mfiEx.Message;
                // The text is assigned first so that it is already in place when the popup subject
                // is signalled.
                ShowCmnPopupTimeout.OnNext(Unit.Default);
                return;
            }
            catch (Exception ex)
            when (ex is MobileSuicaNGAPI.Exceptions.WebApiException
                || ex is MobileSuicaNGAPI.Exceptions.HttpTimeoutException
                || ex is MobileSuicaNGAPI.Exceptions.InvalidResponseException
                || ex is HttpRequestException)

            {
                // Logged here before the fixed communication error text replaces the exception's
                // message for display.
                Logger.Error(ex, ex.Message);
                suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
                //メッセージボックス表示
                ShowCmnPopupTimeout.OnNext(Unit.Default);
                return;
            }
        }
        #endregion

        #region 初期化

        /// <summary>
        /// 未読通知情報数テキスト
        /// </summary>
        public string NewInfoCountText
        {
            get => _newInfoCountText;
            set => this.RaiseAndSetIfChanged(ref _newInfoCountText, value);
        }

        /// <summary>
        /// 未読通知情報数表示可否
        /// </summary>
        public bool NewInfoCountVisibility
        {
            get => _newInfoCountVisibility;
            set => this.RaiseAndSetIfChanged(ref _newInfoCountVisibility, value);
        }



        /// <summary>
        /// セッション管理用初期化
        /// </summary>
        private void Cmd_InitializeSessionsImpl()
        {
            // Both providers are reset together at the start of refresh and resume, before any
            // data request is made.
            _topMenuSessionProvider.Initialize();
            _suicaManageTopSessionProvider.Initialize();
        }

        /// <summary>
        /// 再表示コマンド
        /// </summary>
        /// <returns></returns>
        private async Task Cmd_OnResumeTopMenuImpl()
        {
            //セッション情報の初期化
            Cmd_InitializeSessionsImpl();

            // The session reset above runs outside this try, so any exception it throws is not
            // turned into the popup.
            try
            {
                // This overload runs without a cancellation token, unlike the refresh command,
                // which goes through the base class helper.
                await _backgroundTaskService.ExecuteBackGroundTask(async () =>
                {
                    // Replaces the chip refresh and card info steps used by the refresh command,
                    // and has no empty-card logout check.
                    await _appStateService.DownloadNewContents();
                    if (_appStateService.DownloadSuccessCardFaceImg)
                    {
                        await SuccessDownloadNewSuicaImgInteraction.Handle(Unit.Default);
                        // Same clear-after-handling order as in the refresh command, so the
                        // interaction is raised once per downloaded image.
                        _appStateService.DownloadSuccessCardFaceImg = false;
                    }
                });
            }
            catch (Exception ex)
                when (ex is MobileSuicaNGAPI.Exceptions.WebApiException
                   || ex is MobileSuicaNGAPI.Exceptions.HttpTimeoutException
                   || ex is MobileSuicaNGAPI.Exceptions.InvalidResponseException
                   || ex is HttpRequestException)

            {
                // Only communication exceptions are handled in this method; an MfiException is not
                // caught here and leaves the command, and nothing is logged on this path.
                suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
                ShowCmnPopupTimeout.OnNext(Unit.Default);
                return;
            }

        }

        #endregion


        /// <summary>
        /// 通知情報データを取得する。
        /// </summary>
        private async Task ShowInfomationsImpl()
        {
            // Guards against the tutorial being triggered again while an earlier call is still
            // awaiting the onboarding interaction; the flag is cleared in finally, so it blocks
            // only overlapping calls, not later ones.
            if (_isShownTutorial)
            {
                return;
            }
            // Set before the first await so that a second call arriving while the interaction is
            // pending sees it and returns at once.
            _isShownTutorial = true;

            try
            {
                Logger.Debug("Start ShowInfomationImpl");

                // Both checks can be true at once, in which case the onboarding interaction is
                // shown twice in a row, once for each flag.
                if (_appStateService.redisplayTutorial)
                {
                    await OnbordingInteraction.Handle(Unit.Default);
                    // Cleared only after the interaction completes, so a handler that throws
                    // leaves the redisplay request in place for the next call.
                    _appStateService.redisplayTutorial = false;
                    _isShowTutorialView = true;
                }

                // チュートリアル表示するか判定値
                if (_preferencesManager.IsFirstEnteringTopView)
                {
                    await OnbordingInteraction.Handle(Unit.Default);
                    // The first-entry preference is cleared only after the onboarding interaction
                    // completes; if the handler throws, the tutorial is shown again on a later
                    // entry.
                    _preferencesManager.IsFirstEnteringTopView = false;

                    _isShowTutorialView = true;
                }
                Logger.Debug("End ShowInfomationImpl");
            }
            finally
            {
                // Reset in finally so that a failing onboarding handler does not block every later
                // call.
                _isShownTutorial = false;
            }
        }




        bool _isShowTutorialView = false;
        string _newInfoCountText;
        /// <summary>
        /// Backing fields for NewInfoCountText and NewInfoCountVisibility; they start as null and
        /// false until something assigns the properties.
        /// </summary>
        bool _newInfoCountVisibility;

        // チュートリアルイベント（複数回発火する可能性があり予防）
        private bool _isShownTutorial = false;
    }
}
