/*
 * Builds the two banner lists for the selected card and turns a banner press into the matching
 * procedure. SummarizeDisplayBannersImpl fills both lists from app state under
 * _bannerInfoListLock, once from the constructor and again from Cmd_OnResume after card info is
 * refreshed. A press runs ExecuteBannerTaskImpl, which reads the banner at the bound index and
 * switches on its notice contents to one handler per procedure. Handlers confirm through
 * interactions the view answers, call services inside ExecuteBackGroundTask, and mostly pass the
 * screen transition to RegisterCallBack. CurrentIDm and CurrentCid, mirrored from app state,
 * identify the card in every call.
 */
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.API.NASPSE;
using MobileSuicaNGAPI.Constants;
using Suica.Model;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.EventTicket;
using Suica.Model.NetPayment;
using Suica.Model.Notifications;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using DynamicData;
using ReactiveUI;
using MobileSuicaNGAPI.Exceptions;
using Suica.Debug.Utility;
using MobileSuicaNGAPI.Util;
using System.Net.Http;
using Suica.ViewModel.ADSC_10;
using Suica.ViewModel.ADSC_11;


namespace Suica.ViewModel.ADSC_Main
{
    /// <summary>
    /// バナー一覧画面ベース
    /// </summary>
	public class BannerMessageViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Log tag passed to OutputLog, so entries from this view model can be told apart.
        /// </summary>
        private const string TAG = nameof(BannerMessageViewModel);

        /// <summary>
        /// 交通系ICチップ通信モジュールのProvider
        /// </summary>
        private readonly IFelicaProvider _felicaProvider;
        /// <summary>
        /// トップメニューへ遷移時のセッションプロバイダ
        /// </summary>
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;
        /// <summary>
        /// Suica管理（上）へ遷移時のセッションプロバイダ
        /// </summary>
        private readonly ISuicaManageTopSessionProvider _suicaManageTopSessionProvider;
        /// <summary>
        /// グリーン券表示画面で使用するプロパティ
        /// </summary>
        private readonly IGreenTicketViewParam _greenTicketViewParam;
        /// <summary>
        /// 保存データ管理ライブラリ
        /// </summary>
        private readonly IPreferencesManager _preferencesManager;
        private readonly INoticeDialogManager _noticeDialogManager;
        private readonly IEventTicketService _eventTicketService;
        private readonly IOneShotCreditCardService _oneShotCreditCardService;
        /// <summary>
        /// Set at the end of the constructor and cleared by the first OnResume. That first resume
        /// skips the refresh, because the constructor has just built the lists.
        /// </summary>
        private bool isCreate;

        #region Properties

        /// <summary>
        /// Holds the latest value pushed by the app state's current card Cid subject. It reads as
        /// the type default until that subject first emits.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _currentCid;
        public string CurrentCid =>
            _currentCid.Value;

        /// <summary>
        /// Holds the latest IDm from the app state subject. Each service call here pairs it with
        /// CurrentCid to name one card.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _currentIDm;
        public string CurrentIDm =>
            _currentIDm.Value;

        /// <summary>
        /// Set just before the transition to the personal notice detail screen, so that screen can
        /// read the notice that was pressed.
        /// </summary>
        private PersonalNoticeDetailEntity _selectedPersonalNotice;
        public PersonalNoticeDetailEntity SelectedPersonalNotice
        {
            get => _selectedPersonalNotice;
            set => this.RaiseAndSetIfChanged(ref _selectedPersonalNotice, value);
        }

        /// <summary>
        /// Suica選択エリアのバナーリスト
        /// </summary>
        private ObservableCollection<BannerInfo> _selectedSuicaDisplayBannerInfo;
        /// <summary>
        /// Read-only view over _selectedSuicaDisplayBannerInfo for binding. All changes go through
        /// the backing collection.
        /// </summary>
        public IObservableList<BannerInfo> SelectedSuicaDisplayBannerInfo { get; }

        /// <summary>
        /// Suica全件エリアのバナーリスト
        /// </summary>
        private ObservableCollection<BannerInfo> _allSuicaDisplayBannerInfo;
        /// <summary>
        /// Read-only view for the member-wide banner area. Its backing collection is
        /// _allSuicaDisplayBannerInfo.
        /// </summary>
        public IObservableList<BannerInfo> AllSuicaDisplayBannerInfo { get; }

        /// <summary>
        /// Suica選択エリアのバナーのインデックス
        /// </summary>
        private int _selectedSelectedSuicaIndex;
        /// <summary>
        /// Bound index into _selectedSuicaDisplayBannerInfo. ExecuteBannerTaskImpl indexes the list
        /// with it directly, so at press time it must lie between 0 and Count - 1.
        /// </summary>
        public int SelectedSelectedSuicaIndex
        {
            get => _selectedSelectedSuicaIndex;
            set => this.RaiseAndSetIfChanged(ref _selectedSelectedSuicaIndex, value);
        }
        /// <summary>
        /// Suica全件エリアのバナーのインデックス
        /// </summary>
        private int _selectedAllBannerItemIndex;
        /// <summary>
        /// Bound index into _allSuicaDisplayBannerInfo. It is used the same way when a member-wide
        /// banner is pressed.
        /// </summary>
        public int SelectedAllBannerItemIndex
        {
            get => _selectedAllBannerItemIndex;
            set => this.RaiseAndSetIfChanged(ref _selectedAllBannerItemIndex, value);
        }

        /// <summary>
        /// True when the suica-unit list holds at least one banner. SummarizeDisplayBannersImpl
        /// recomputes it after each rebuild.
        /// </summary>
        private bool _selectedSuicaVisibility = false;
        public bool SelectedSuicaVisibility
        {
            get => _selectedSuicaVisibility;
            set => this.RaiseAndSetIfChanged(ref _selectedSuicaVisibility, value);
        }

        /// <summary>
        /// True when the member-unit list holds at least one banner. It is recomputed in the same
        /// place.
        /// </summary>
        private bool _allSuicaVisibility = false;
        public bool AllSuicaVisibility
        {
            get => _allSuicaVisibility;
            set => this.RaiseAndSetIfChanged(ref _allSuicaVisibility, value);
        }
        /// <summary>
        /// Guards both banner collections. The rebuild on a worker thread and the read of the
        /// pressed banner take it, so a press never reads a list while it is half rebuilt.
        /// </summary>
        private object _bannerInfoListLock = new();

        /// <summary>
        /// Mirrors _eventTicketService.RefundInfo. GetPassRefundInfoCompletedCallback reads its
        /// TransferAccountFlg to pick the next screen.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetEventRefundInfoResponse.RefundInfo>
          _EventTicketRefundInfo;
        public GetEventRefundInfoResponse.RefundInfo EventTicketRefundInfo =>
            _EventTicketRefundInfo.Value;

        /// <summary>
        /// Backed by a mapping of _refundReservationState that is built in the constructor.
        /// </summary>
        private ObservableAsPropertyHelper<bool> _isRefund;
        /// <summary>
        /// 払戻手続中の状態かどうか
        /// </summary>
        private bool IsRefund =>
            _isRefund.Value;

        /// <summary>
        /// Raw refund reservation state of the selected card. It is null when no card matches the
        /// current Cid or the green ticket condition is missing.
        /// </summary>
        private ObservableAsPropertyHelper<GetSuicaCardInfoResponse.eRefundReservationState?> _refundType;
        private GetSuicaCardInfoResponse.eRefundReservationState? RefundType =>
            _refundType.Value;

        /// <summary>
        /// 選択中カードの払戻予約状態
        /// </summary>
        private IObservable<GetSuicaCardInfoResponse.eRefundReservationState?> _refundReservationState =>
            _appStateService.CurrentSuicaCardCidSubject
              .Select(cid => _appStateService.CardList.FirstOrDefault(card => card.Cid == cid))
              .Select(currentCard => currentCard?.GreenTicketInfo?.Condition?.RefundReservationState);
        #endregion // Properties

        #region Interactions
        /// <summary>
        /// イベント券払戻チェック「入場券」ダイアログ案内（イベント券払戻レイアウト案内）
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefundEventTicket
            = new Interaction<Unit, Unit>();

        /// <summary>
        /// イベント券払戻チェック「新幹線」ダイアログ案内（イベント券払戻レイアウト案内）
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefundEventTicket
            = new Interaction<Unit, Unit>();

        /// <summary>
        /// 再配達パスの利用可能ステータスではない為ダイアログ案内
        /// </summary>
        public Interaction<Unit, Unit> ShowUnavailableRedeliveryDialogInterction { get; }
            = new Interaction<Unit, Unit>();
        /// <summary>
        /// 新パスの利用可能ステータスではない為ダイアログ案内
        /// </summary>
		public Interaction<Unit, Unit> ShowUnavailableReservationNewPassDialogInterction { get; }
            = new Interaction<Unit, Unit>();

        // 処理完了ダイアログ
        public Interaction<string, Unit> ExecutionCompletedConfirm { get; }
            = new Interaction<string, Unit>();

        // ロック解除機能実行確認ダイアログ
        public Interaction<SuicaMainViewModel.RecoveryConfirmDialogModel, bool> RecoveryExecutionConfirm { get; }
            = new Interaction<SuicaMainViewModel.RecoveryConfirmDialogModel, bool>();

        // ロック解除機能実行完了案内ダイアログ
        public Interaction<SuicaMainViewModel.RecoveryShowDialogModel, bool> RecoveryExecutionShow { get; }
            = new Interaction<SuicaMainViewModel.RecoveryShowDialogModel, bool>();

        /// <summary>
        /// Every interaction here is awaited through Handle, so the view must register a handler
        /// first. ReactiveUI throws UnhandledInteractionException when no handler answers.
        /// </summary>
        public Interaction<Unit, bool> ShowRefundReservationDialogInteraction { get; }
          = new Interaction<Unit, bool>();

        // 払戻失敗案内ダイアログ
        public Interaction<Unit, Unit> ShowRefundError
          = new Interaction<Unit, Unit>();

        //払戻中パスが存在する旨のダイアログ
        public Interaction<Unit, bool> ShowRefundPassDialogInteraction { get; }
             = new Interaction<Unit, bool>();
        //変更区間の申し込み中パスが存在する旨のダイアログ
        public Interaction<Unit, bool> ShowChangeSectionReservationPassDialogInteraction { get; }
             = new Interaction<Unit, bool>();
        //申し込み中パスが存在する旨のダイアログ
        public Interaction<Unit, bool> ReservationPassDialogInteraction { get; }
             = new Interaction<Unit, bool>();

        //再配達データがあるダイアログ
        public Interaction<Unit, bool> ShowRedeliveryPassDialogInterction { get; }
            = new Interaction<Unit, bool>();
        /// <summary>
        /// 解約手数料設定手続着手前確認ポップアップ
        /// </summary>
        public Interaction<Unit, bool> ConfirmQuitFeeSettingDialogInteraction { get; } = new();
        // イベント券払戻のダイアログ
        public Interaction<Unit, bool> ShowRefundEventTicketDialogInteraction { get; }
            = new Interaction<Unit, bool>();

        // サブメールアドレス未設定登録ダイアログ
        public Interaction<Unit, bool> ConfirmSubMailRegistrationDialog
            = new Interaction<Unit, bool>();
        #endregion //interaction

        /// <summary>
        /// The four ToProperty bindings come first, then the lists, then the commands. The list
        /// collections must exist before the commands can run ExecuteBannerTaskImpl or OnResume.
        /// </summary>
        public BannerMessageViewModel(
          IBackgroundTaskService backgroundTaskService,
          IAppStateService appStateService,
          IFelicaProvider felicaProvider,
          ITopMenuSessionProvider topMenuSessionProvider,
          IGreenTicketViewParam greenTicketViewParam,
          ISuicaManageTopSessionProvider suicaManageTopSessionProvider,
          IPreferencesManager preferencesManager,
          INoticeDialogManager noticeDialogManager,
          IEventTicketService eventTicketService,
          IOneShotCreditCardService oneShotCreditCardService,
          MobileSuicaNGAPI.Interfaces.ILogger logger = null)
          : base(backgroundTaskService, appStateService, logger)
        {
            // The base constructor receives the same two services, and they are assigned again
            // here.
            _backgroundTaskService = backgroundTaskService;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            _topMenuSessionProvider = topMenuSessionProvider;
            _greenTicketViewParam = greenTicketViewParam;
            _suicaManageTopSessionProvider = suicaManageTopSessionProvider;
            _preferencesManager = preferencesManager;
            _noticeDialogManager = noticeDialogManager;
            _eventTicketService = eventTicketService;
            _oneShotCreditCardService = oneShotCreditCardService;

            // DisposeWith ties each subscription to _disposeBag, so the bindings end when the view
            // model is disposed.
            _currentCid =
              _appStateService.CurrentSuicaCardCidSubject
              .ToProperty(this, _ => _.CurrentCid)
              .DisposeWith(_disposeBag);

            _currentIDm =
              _appStateService.CurrentSuicaCardIdmSubject
              .ToProperty(this, _ => _.CurrentIDm)
              .DisposeWith(_disposeBag);
            // A null state means no card is selected or the card has no green ticket condition,
            // and it counts as not refunding. Only a non-null value other than none sets
            // IsRefund.
            _isRefund = _refundReservationState.Select
            (state => state.HasValue && state != GetSuicaCardInfoResponse.eRefundReservationState.none) /*払戻手続中の状態かどうかの判定*/
              .ToProperty(this, _ => _.IsRefund)
              .DisposeWith(_disposeBag);

            // _refundReservationState is an expression-bodied property, so each read builds a new
            // query. _isRefund and _refundType therefore hold separate subscriptions to the Cid
            // subject.
            _refundType =
              _refundReservationState.ToProperty(this, _ => _.RefundType)
              .DisposeWith(_disposeBag);

            // Any later update of the service's RefundInfo shows up here without another call.
            _EventTicketRefundInfo =
              _eventTicketService.RefundInfo
              .ToProperty(this, x => x.EventTicketRefundInfo)
              .DisposeWith(_disposeBag);

            // 各リストの初期化
            SelectedSuicaDisplayBannerInfo = ObservableListExtensions.CreateInstanceWithSource(out _selectedSuicaDisplayBannerInfo);
            // CreateInstanceWithSource hands back the mutable collection through out and returns
            // the observable view that is exposed for binding.
            AllSuicaDisplayBannerInfo = ObservableListExtensions.CreateInstanceWithSource(out _allSuicaDisplayBannerInfo);

            // Each banner area gets its own command, and both funnel into ExecuteBannerTaskImpl
            // with a different notice unit.
            Cmd_SelectedSuicaAdapter_ItemSelected = CreateMSAsyncCommand(ExecuteSelectedSuicaTaskImpl);
            Cmd_AllSuicaAdapter_ItemSelected = CreateMSAsyncCommand(ExecuteAllSuicaTaskImpl);
            Cmd_OnResume = CreateMSAsyncCommand(OnResume);

            // Listens on the shared MessageBus for the event that UnfinishedRecoveryImpl sends.
            // ObserveOn moves the transition onto the main thread. WasNetPayRecovered true opens
            // the net payment completion screen, and false opens the pocket charge completion
            // screen.
            MessageBus.Current.Listen<SuicaMainViewModel.RecoveryCompletedEvent>()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(r =>
                {
                    if (r.WasNetPayRecovered)
                        Transition<NetPaymentPaymentCompleteWhenRecoveredNetPaymentViewModel>();
                    else
                        Transition<SuicaPocketChargeCompleteWhenRecoveredSuicaPocketViewModel>();
                })
                .DisposeWith(_disposeBag);

            // The returned task is not awaited, so the constructor carries on while the lists are
            // filled inside Task.Run.
            SummarizeDisplayBannersImpl();
            // Makes the first OnResume after construction return at once.
            isCreate = true;
            // Both flags are raised on entry. GoGreenTicketRefundAsync and
            // RefundReservedCommuterPassAsync set IsFromSingleBanner back to false just before
            // they leave.
            _appStateService.IsFromBannerManager = true;
            _appStateService.IsFromSingleBanner = true;
        }
        #region Commands

        /// <summary>
        /// SUICA選択バナー押下
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_SelectedSuicaAdapter_ItemSelected { get; private set; }
        /// <summary>
        /// SUICA全件バナー押下
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_AllSuicaAdapter_ItemSelected { get; private set; }
        /// <summary>
        /// 画面再表示
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_OnResume { get; private set; }

        /// <summary>
        /// suica unit: the banner is read from the selected-card area.
        /// </summary>
        private async Task ExecuteSelectedSuicaTaskImpl()
        {
            await ExecuteBannerTaskImpl(GetSuicaCardInfoResponse.eNoticeUnit.suica);
        }
        /// <summary>
        /// member unit: the banner is read from the member-wide area.
        /// </summary>
        private async Task ExecuteAllSuicaTaskImpl()
        {
            await ExecuteBannerTaskImpl(GetSuicaCardInfoResponse.eNoticeUnit.member);
        }

        /// <summary>
        /// バナー押下処理
        /// </summary>
		private async Task ExecuteBannerTaskImpl(GetSuicaCardInfoResponse.eNoticeUnit enu)
        {
            // The banner is copied out under the lock and then used outside it, so the awaits
            // below never hold the lock.
            BannerInfo selectedBanner;
            lock(_bannerInfoListLock)
            {
                // Any unit other than suica reads the member list. With index 2 the third banner
                // is taken, and an index past the end throws ArgumentOutOfRangeException.
                if (enu == GetSuicaCardInfoResponse.eNoticeUnit.suica)
                    selectedBanner = _selectedSuicaDisplayBannerInfo[SelectedSelectedSuicaIndex];
                else
                    selectedBanner = _allSuicaDisplayBannerInfo[SelectedAllBannerItemIndex];
            }

            //警告じゃなかったら表示
            if (selectedBanner.BannerButtonType == BannerButtonType.BannerButton)
            {
                // A null Banner, or notice contents with no case below, matches nothing, and the
                // press does nothing.
                switch (selectedBanner.Banner?.NoticeContents)
                {
                    //お知らせ内容.アプリからのお知らせ
                    case GetSuicaCardInfoResponse.eNoticeContents.personalNotice:
                        /* パーソナルメッセージと同様の制御 */
                        if (_preferencesManager.WillShowingPersonalNotice != null &&
                            /* 表示中以下にユーザーIDが存在しない場合 */
                            _preferencesManager.WillShowingPersonalNotice.Find(x =>
                            x.Id == selectedBanner.Banner.PersonalNotice.MessageID) == null)
                        {
                            /* =お知らせIDをパーソナルお知らせチェック＝済みに設定 */
                            var newNotice = new PersonalNotice(selectedBanner.Banner.PersonalNotice.MessageID.Value, false);
                            // Find returning null means this MessageID has not been recorded yet,
                            // so each notice is added at most once. The notice is added with false
                            // and then saved. When WillShowingPersonalNotice is null nothing is
                            // recorded, but the detail screen still opens.
                            _preferencesManager.WillShowingPersonalNotice.Add(newNotice);
                            /* パーソナルメッセージ */
                            await _preferencesManager.SavePreferences();
                        }
                        // MessageID.Value is read above, so a personal notice banner is expected
                        // to carry a MessageID.
                        SelectedPersonalNotice = new PersonalNoticeDetailEntity(selectedBanner.Banner.PersonalNotice);
                        Transition<PersonalNoticeDetailViewModel>();
                        break;

                    //お知らせ内容.未完了の復元処理
                    case GetSuicaCardInfoResponse.eNoticeContents.unfinished:
                        // Resumes the unfinished procedure. The result decides between splash, a
                        // recovery completion screen or main.
                        await UnfinishedRecoveryImpl();
                        break;
                    //お知らせ内容.次の日のSFチャージ伝票の受取処理
                    case GetSuicaCardInfoResponse.eNoticeContents.sfDownload:
                        // Receives the next-day stored value charge through the card access flow.
                        await RequestNextDaySFChargeImpl();
                        break;
                    //お知らせ内容.定期代支払済の有効期間変更予約案内
                    case GetSuicaCardInfoResponse.eNoticeContents.useDateRenew:
                        // Performs the lock release for the paid commuter pass validity change.
                        await UseDateRenewImpl();
                        break;
                    //お知らせ内容.払戻処理中～払戻手続実施中（グリーン券、定期払戻、イベント券払戻、Suicaポケット払戻、ネット決済払戻）
                    case GetSuicaCardInfoResponse.eNoticeContents.passRefundReservation:
                        // passRefundReservation goes into the commuter pass flow, not into a
                        // refund screen.
                        await RefundReservedCommuterPassAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.greenRefundReservation:
                        await GoGreenTicketRefundAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.eventRefundReservation:
                        await GoEventTicketRefundAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.sfRepayment:
                        await GoSFRefundAsync();
                        break;
                    //お知らせ内容.解約手数料設定手続着手前
                    // Revise to API-6B
                    case GetSuicaCardInfoResponse.eNoticeContents.quitFeeSetting:
                        // Asks for confirmation, then checks for open procedures before the quit
                        // fee setting.
                        await StartQuitFeeSettingAsync();
                        break;
                    //お知らせ内容.申込中通勤通学定期の案内
                    //お知らせ内容.変更区間申込中通勤定期の案内
                    case GetSuicaCardInfoResponse.eNoticeContents.passReservation:
                    // Both pass reservation kinds share one handler, which branches on the
                    // reservation state held by the commuter pass provider.
                    case GetSuicaCardInfoResponse.eNoticeContents.studentPassReservation:
                        await GoPurchaseReservationCommuterPassAsync();
                        break;
                    //お知らせ内容.再配達パス案内
                    case GetSuicaCardInfoResponse.eNoticeContents.passReissue:
                        await GoReissueCommuterPassAsync();
                        break;
                    //お知らせ内容.サブメールアドレス登録案内
                    // Revise to API-6B
                    case GetSuicaCardInfoResponse.eNoticeContents.subMailAddressRegist:
                        await SubMailAddressRegisterAsync();
                        break;
                    //お知らせ内容.登録メールアドレス確認実施案内
                    // Revise to API-6B
                    case GetSuicaCardInfoResponse.eNoticeContents.mailAddressConfirm:
                        // Confirms, then loads membership info before the mail address check
                        // screen.
                        await GoConfirmMailaddressAsync();
                        break;
                    //お知らせ内容.払戻完了Suica支払実施案内
                    case GetSuicaCardInfoResponse.eNoticeContents.sfSettlement:
                        await GoSfSettlementAsync();
                        break;
                    //お知らせ内容.未受取Suicaポケット案内
                    case GetSuicaCardInfoResponse.eNoticeContents.suicaPocket:
                        await GoSuicaPocketAsync();
                        break;
                    //お知らせ内容.未受取グリーン券案内
                    case GetSuicaCardInfoResponse.eNoticeContents.greenPresent:
                    //お知らせ内容.未受取普通グリーン券案内
                    case GetSuicaCardInfoResponse.eNoticeContents.pointExchange:
                        // greenPresent and pointExchange both open the green ticket present list.
                        await GoGreenTicketReceiveAsync();
                        break;
                }
            }

        }

        /// <summary>
        /// 定期代支払済の有効期間変更予約のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task UseDateRenewImpl()
        {
            // The notice is shown before any request is made. The background task starts only
            // after the view completes this Handle.
            await ExecutionCompletedConfirm.Handle("サポートセンターで設定した\nロック解除を行います。");

            // The true argument is passed to every Get…Service call here that prepares a flow. The
            // same argument recurs in the methods below.
            var recoveryService = _topMenuSessionProvider.GetRecoveryService(true);
            var succeed = await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                // The request returns the card list whose LinkageData drives the card access
                // below.
                var response = await recoveryService.RequestUseDateRenewAsync(CurrentIDm, CurrentCid);
                // A missing response or a failed header returns false without throwing. The caller
                // then only logs.
                if (!WebApiUtil.Succeeded(response?.Header))
                    return false;

                // Both Cid and IDm must match. A response lacking this card throws, and no card
                // access is attempted.
                var targetCard = response.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
                if (targetCard == null) throw new Exception("Required value RequestUseDateRenewAsync#CardList data is null or empty. (cid:" + CurrentCid + ")");

                var businessID = targetCard.BusinessID;
                var linkageData = targetCard.LinkageData;
                if (string.IsNullOrEmpty(linkageData))
                    throw new Exception("Required value RequestUseDateRenewAsync#LinkageData is null or empty.");

                // The card is accessed with the linkage data before the result check, because that
                // check asks about this card operation, named by businessID.
                await _felicaProvider.CardAccess(CurrentCid, linkageData);

                // The header of this second response decides success, independent of the first.
                var result = await recoveryService.CheckSSSResultProcessAsync(CurrentIDm, CurrentCid, businessID);
                return WebApiUtil.Succeeded(result.Header);
            });

            // On success a second completion dialog is shown, and the move to main is passed to
            // RegisterCallBack.
            if (succeed)
            {
                await ExecutionCompletedConfirm.Handle("ロック解除が完了しました。");
                await RegisterCallBack(UseDateRenewCallback, nameof(UseDateRenewImpl));
            }
            else
            {
                // The failure path only logs; the user stays on the banner screen.
                Logger.Debug("Failed to RequestRecoveryProcess.");
            }
        }

        /// <summary>
        /// 定期代支払済の有効期間変更予約案内確認処理が完了した時の処理
        /// </summary>
        private async Task UseDateRenewCallback()
        {
            await GoMainImpl();
        }

        /// <summary>
        /// 未処理の復元処理確認処理が成功した時の処理
        /// </summary>
        private async Task UnfinishedRecoveryImpl()
        {
            // A false answer from the dialog ends the method before any card selection or request.
            var isConfirmed = await RecoveryExecutionShow.Handle(
              new SuicaMainViewModel.RecoveryShowDialogModel("前回の処理が完了していません。\n前回の処理を継続します。", "OK"));

            if (!isConfirmed) return;

            // The selected card is pushed into the membership menu service first, so the net
            // payment and pocket screens reached later work on the same card.
            var recoveryService = _topMenuSessionProvider.GetRecoveryService(true);
            var selectedSuicaService = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
            selectedSuicaService.SelectedSuicaIDm.OnNext(CurrentIDm);
            selectedSuicaService.SelectedSuicaCid.OnNext(CurrentCid);

            // These three flags are written inside the background task and read in the registered
            // callback, which picks the follow-up screen.
            var wasNetPayRecovered = false;
            var netPayOrSuicaPocketWasRecovered = false;
            var deletedCardWasRecoverd = false;
            var succeed = await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                // Set while the linkage data flow runs and cleared just before success is
                // returned.
                _isProgressingWithLinkageData = true;
                // The card lookup and the non-empty linkage data check follow the same rules as in
                // UseDateRenewImpl.
                var lockReleaseRequestResponse = await recoveryService.RequestRecoveryProcessAsync(CurrentIDm, CurrentCid);
                if (!WebApiUtil.Succeeded(lockReleaseRequestResponse?.Header))
                    return false;

                var targetCard = lockReleaseRequestResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
                if (targetCard == null) throw new Exception("Required value RequestRecoveryProcessAsync#CardList data is null or empty. (cid:" + CurrentCid + ")");

                var businessID = targetCard.BusinessID;
                var linkageData = targetCard.LinkageData;
                if (string.IsNullOrEmpty(linkageData))
                    throw new Exception("Required value RequestRecoveryProcessAsync#LinkageData is null or empty.");

                // ********** Revise to API-9B Start **********
                await _felicaProvider.CardAccess(CurrentCid, linkageData);
                // ********** Revise to API-9B End **********

                var lockRecoveryStatusResponse = await recoveryService.CheckSSSResultProcessAsync(CurrentIDm, CurrentCid, businessID);
                // The card is found again in the result response by the same Cid and IDm match,
                // and its completion info chooses the branch below.
                var targetCheckSSSResultProcessCard = lockRecoveryStatusResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);

                // Revise to API-6B
                if (targetCard.BusinessID == 109 && targetCheckSSSResultProcessCard.SfSettlementCompleteInfo == null && targetCheckSSSResultProcessCard.SuicaPocketCompleteInfo == null)
                {
                    // For business ID 109 with neither completion info set, the card is deleted.
                    // Example: business ID 109 with both infos null sets deletedCardWasRecoverd,
                    // and the callback then goes to splash.
                    await recoveryService.DeleteCard(targetCard.IDm, targetCard.Cid);
                    deletedCardWasRecoverd = true;
                }

                // Only the settlement info is present. The balance is reloaded and the info is
                // handed to the net payment service for its completion screen.
                if (targetCheckSSSResultProcessCard.SfSettlementCompleteInfo != null && targetCheckSSSResultProcessCard.SuicaPocketCompleteInfo == null)
                {
                    var service = _suicaManageTopSessionProvider.GetNetPaymentService(true);
                    await service.ReloadTransitBalanceAsync(CurrentCid);
                    service.SfSettlementCompleteInfoWhenRecovered = targetCheckSSSResultProcessCard.SfSettlementCompleteInfo;
                    wasNetPayRecovered = true;
                    netPayOrSuicaPocketWasRecovered = true;
                }
                // Only the pocket info is present. The pocket service is initialized and loaded,
                // and the flag selects the pocket completion screen. When both infos are present,
                // neither branch runs.
                if (targetCheckSSSResultProcessCard.SuicaPocketCompleteInfo != null && targetCheckSSSResultProcessCard.SfSettlementCompleteInfo == null)
                {
                    var service = _topMenuSessionProvider.GetReceiveSuicaPocketService(true);
                    await service.InitializeAsync(CurrentIDm, CurrentCid);
                    await service.GetSuicaPocketInfoAsync();
                    service.SuicaPocketCompleteInfoWhenRecovered = targetCheckSSSResultProcessCard.SuicaPocketCompleteInfo;
                    wasNetPayRecovered = false;
                    netPayOrSuicaPocketWasRecovered = true;
                }
                _isProgressingWithLinkageData = false;
                return WebApiUtil.Succeeded(lockRecoveryStatusResponse.Header);
            });

            // With success the follow-up runs through RegisterCallBack, and without it there is
            // only a log line.
            if(succeed)
            {
                // Revise to API-6B
                await RegisterCallBack(async() =>
                {
                    // The generic completion message appears only when no net payment or pocket
                    // completion screen will follow.
                    if (!netPayOrSuicaPocketWasRecovered)
                        await ExecutionCompletedConfirm.Handle("前回の処理が完了しました。");

                    // The splash branch comes first, so a deleted card never sends the recovery
                    // event.
                    if (deletedCardWasRecoverd)
                    {
                        await GoSplash();
                    }
                    else if (netPayOrSuicaPocketWasRecovered)
                    {
                        // The constructor's MessageBus subscription receives this event and opens
                        // the matching completion screen. The flag is reset once it has been sent.
                        MessageBus.Current.SendMessage(new SuicaMainViewModel.RecoveryCompletedEvent(wasNetPayRecovered));
                        netPayOrSuicaPocketWasRecovered = false;
                    }
                    else
                    {
                        await GoMainImpl();
                    }
                }, nameof(UnfinishedRecoveryImpl));
            }
            else
            {
                Logger.Debug("Failed to RequestRecoveryProcess.");
            }
        }

        /// <summary>
        /// 次の日のSFチャージ伝票の受取のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task RequestNextDaySFChargeImpl()
        {
            // A false answer skips the whole procedure without a log entry.
            var isConfirmed = await RecoveryExecutionShow.Handle(
              new SuicaMainViewModel.RecoveryShowDialogModel("SF（電子マネー）の受け取り手続きを開始します。", "OK"));

            if (isConfirmed)
            {
                var recoveryService = _topMenuSessionProvider.GetRecoveryService(true);

                // Same request, card access and check sequence as the other recovery flows, using
                // RequestNextDaySFChargeAsync.
                var succeed = await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    _isProgressingWithLinkageData = true;
                    var response = await recoveryService.RequestNextDaySFChargeAsync(CurrentIDm, CurrentCid);
                    if (WebApiUtil.Succeeded(response?.Header))
                    {
                        var targetCard = response.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
                        if (targetCard == null) throw new Exception("Required value RequestNextDaySFChargeAsync#CardList data is null or empty. (cid:" + CurrentCid + ")");

                        var businessID = targetCard.BusinessID;
                        var linkageData = targetCard.LinkageData;
                        if (string.IsNullOrEmpty(linkageData))
                            throw new Exception("Required value RequestNextDaySFChargeAsync#LinkageData is null or empty.");

                        // ********** Revise to API-9B Start **********
                        await _felicaProvider.CardAccess(CurrentCid, linkageData);
                        // ********** Revise to API-9B End **********

                        var result = await recoveryService.CheckSSSResultProcessAsync(CurrentIDm, CurrentCid, businessID);
                        // The flag is cleared only on this path, once the result check has
                        // returned.
                        _isProgressingWithLinkageData = false;
                        return WebApiUtil.Succeeded(result.Header);
                    }
                    // A failed or missing first response gives false, and the caller then logs.
                    return false;
                });

                if(succeed)
                {
                    // Revise to API-6B
                    await RegisterCallBack(async() =>
                    {
                        await ExecutionCompletedConfirm.Handle("SF（電子マネー）の受け取り手続きが完了しました。");
                        // Card info is fetched again before going to main, so the main screen
                        // shows the balance after the charge.
                        await ExecuteBackGroundTask(_ => _appStateService.GetSuicaCardInfoAsync(true));
                        await GoMainImpl();
                    }, nameof(RequestNextDaySFChargeImpl));
                } else {
                    Logger.Debug("Failed to RequestRecoveryProcess.");
                }
            }
        }

        /// <summary>
        /// （解約手数料無料日当日の案内）のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task StartQuitFeeSettingAsync()
        {
            // The confirm dialog decides whether any lookup happens at all.
            var isConfirmed = await ConfirmQuitFeeSettingDialogInteraction.Handle(Unit.Default);

            if (!isConfirmed)
                return;

            // The selected card is stored for the screens of the quit flow.
            var selectedSuicaService = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
            selectedSuicaService.SelectedSuicaIDm.OnNext(CurrentIDm);
            selectedSuicaService.SelectedSuicaCid.OnNext(CurrentCid);

            // 解約者情報取得API
            var service = _suicaManageTopSessionProvider.GetSuicaDeleteService(true);
            // Returns true when the card has some procedure left to finish.
            var isUserInfoStatusAvailable = await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                var response = await service.CheckQuitRefundUserStatusAsync(CurrentIDm, CurrentCid);
                var cardList = response.CardList;
                var userInfoStatus = cardList.FirstOrDefault(c => c.IDm == CurrentIDm && c.Cid == CurrentCid)
                  ?.UserInfoStatus;
                // A missing card entry or status gives false, which leads to the procedure guide
                // screen, not the unprocessed one.
                if (userInfoStatus == null)
                {
                    Logger.Debug("required value UserInfoStatus is null");
                    return false;
                }

                // Any one of the four flags being true is enough. Example: only HasSuicaPocket
                // true gives true, and the callback opens the unprocessed procedure confirm
                // screen.
                return
                  userInfoStatus.HasGreenTicketExchange == true ||
                  userInfoStatus.HasGreenTicketPresent == true ||
                  userInfoStatus.HasSFSettlementInfo == true ||
                  userInfoStatus.HasSuicaPocket == true;
            });

            // The follow-up depends only on the result computed above.
            RegisterCallBack(() =>
            {
                if (isUserInfoStatusAvailable)
                {
                    // 未処理の手続きがある場合：未処理手続き確認画面へ
                    Transition<SuicaCardUnprocessedProcedureConfirmViewModel>();
                }
                else
                {
                    // 解約手数料の設定手続案内画面へ
                    Transition<SuicaCardDeleteProcedureGuideViewModel>();
                }
            }, nameof(StartQuitFeeSettingAsync));
        }

        /// <summary>
        /// 未受取グリーン券案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoGreenTicketReceiveAsync()
        {
            /* 確認ポップアップ */
            var isConfirmed = await RecoveryExecutionConfirm.Handle(
              new SuicaMainViewModel.RecoveryConfirmDialogModel("このSuicaでグリーン券の\r\n受取手続きを実施しますか？", "キャンセル", "OK"));

            // Cancel ends here. OK loads the green ticket condition before the callback is
            // registered.
            if (isConfirmed)
            {
                /* グリーン券利用可能判定API / グリーン券情報取得API */
                var result = await InitGreenTicketConditionAndInfo();

                if (result)
                {
                    // The callback is registered only when the condition fetch succeeded. A failed
                    // fetch only logs inside InitGreenTicketConditionAndInfo.
                    RegisterCallBack(() =>
                    {
                        // The view type is set before the transition, so the parent screen opens
                        // on the present list.
                        _greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.PresentList;
                        Transition<GreenTicketParentViewModel>();
                    }, nameof(GoGreenTicketReceiveAsync));
                }
            }
        }

        /// <summary>
        /// 未払戻グリーン券案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoGreenTicketRefundAsync()
        {
            // Exceptions from the fetch or the registration go to HandleException and are not
            // passed on to the command.
            try
            {
                /* グリーン券利用可能判定API / グリーン券情報取得API */
                var result = await InitGreenTicketConditionAndInfo();

                if (result)
                {
                    await RegisterCallBack(
                        () =>
                        {
                            // DisplayTicket makes the parent screen open on ticket display, not on
                            // the present list.
                            _greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.DisplayTicket;
                            // Undoes the flag the constructor raised, before leaving for the green
                            // ticket screens.
                            _appStateService.IsFromSingleBanner = false;
                            Transition<GreenTicketParentViewModel>();
                            return Task.CompletedTask;
                        }, nameof(GoGreenTicketRefundAsync));
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// 払戻指図受付履歴情報取得API API-29Bの完了時の処理
        /// </summary>
        private void GreenRefundInfoCompletedCallback()
        {
            // Only the bankAccount state goes to bank account entry. Every other state,
            // including null, goes to the confirmation screen.
            if (RefundType == GetSuicaCardInfoResponse.eRefundReservationState.bankAccount)
            {
                // （グリーン）支払入力案内
                Transition<RefundGreenTicketByBankAccountViewModel>();
            }
            else
            {
                // パラメータなしでグリーン券一覧／払戻手続案内画面へ
                Transition<RefundGreenTicketConfirmViewModel>();
            }
        }

        /// <summary>
        /// グリーン|定期 払戻失敗時
        /// APIのResponseが失敗した時に下記のメッセージを表示
        /// </summary>
        /// <returns></returns>
        private async Task GreenRefundFailuredCallback()
        {
            // Shows the refund failure dialog and waits until it is closed.
            await ShowRefundError.Handle(Unit.Default);
        }

        /// <summary>
        /// 申込中通勤通学定期案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task RefundReservedCommuterPassAsync()
        {
            // The pass menu is loaded first, so the provider values read below are current.
            await InitCommuterPassConditionImpl();
            var commuterPassStateProvider = _topMenuSessionProvider.GetCommuterPassStateProvider();
            // Reads the two provider flags; 1500 is passed to GetValueOrDefault, the same as
            // everywhere else here.
            var existsReservationChangeSectionTicket =
              await commuterPassStateProvider.ExistsReservationChangeSectionTicket.GetValueOrDefault(1500);
            var existsReservationSchoolPassModifiable =
              await commuterPassStateProvider.ExistsReservationSchoolPassModifiable.GetValueOrDefault(1500);
            // The change-section route is taken only when a change-section reservation exists and
            // the school pass is not modifiable. Example: true and false opens the change-section
            // dialog, and any other pair opens the commuter pass main screen.
            if (existsReservationChangeSectionTicket && !existsReservationSchoolPassModifiable)
            {
                // The dialog, the fare fetch and the transition all run inside the registered
                // callback. A false answer stays on this screen.
                await RegisterCallBack(async () =>
                {
                    var isChangeSectionConfirm = await ShowChangeSectionReservationPassDialogInteraction.Handle(Unit.Default);
                    if (!isChangeSectionConfirm) return;
                    // The fare info is fetched before the route confirm screen opens.
                    var fareInfoResponse = await _topMenuSessionProvider.GetReservationCommuterPassService()
                        .GetReservationTicketFareInfo(CurrentIDm, CurrentCid);
                    Transition<ReservationCommuterPassConfirmRouteViewModel>();

                }, nameof(RefundReservedCommuterPassAsync));
            }
            else
            {
                // Fallback route, returning a completed task because the callback is asynchronous.
                await RegisterCallBack(() =>
                {
                    // Cleared before the transition, as in the green ticket refund path.
                    _appStateService.IsFromSingleBanner = false;
                    Transition<CommuterPassMainParentViewModel>();
                    return Task.CompletedTask;
                }, nameof(RefundReservedCommuterPassAsync));
            }
        }

        /// <summary>
        /// 未払戻イベント券案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoEventTicketRefundAsync()
        {
            // Loads the event menu info in the background.
            await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                return await _eventTicketService.GetEventMenuInfo();
            });

            // The transition is registered whatever the fetch returned.
            RegisterCallBack(() =>
            {
                Transition<EventTicketParentViewModel>();
            }, nameof(GoEventTicketRefundAsync));
        }

        /// <summary>
        /// イベント券払戻のゲートに入れているかの判定
        /// </summary>
        /// <returns></returns>
        private async Task GetTicketGateStatusWhenRefundCallback()
        {
            // The order matters: the IC chip info is read first, then the refund info and the
            // refund decision.
            await ExecuteBackGroundTask(async (token) =>
            {
                // ICチップ情報を取得する
                await _eventTicketService.GetEventIcChipInfo();
                // 払戻情報と払戻判定を取得する
                await _eventTicketService.GetRefundEventTicketInfo();
            });

            // Continues with GetPassRefundInfoCompletedCallback, which reads EventTicketRefundInfo
            // as loaded above.
            RegisterCallBack(GetPassRefundInfoCompletedCallback, nameof(GetTicketGateStatusWhenRefundCallback));
        }

        /// <summary>
        /// 払戻種別が決定した時の処理
        /// </summary>
        private void GetPassRefundInfoCompletedCallback()
        {
            // 口座情報の有無を判定
            if (EventTicketRefundInfo?.Event?.TransferAccountFlg == true)
            {
                // Only TransferAccountFlg equal to true leads to bank account registration.
                Transition<GuideRegisterBankAccountForRefundEventTicketViewModel>();
            }
            else
            {
                // False, or a missing RefundInfo, Event or flag, leads to the refund confirm
                // screen.
                Transition<EventTicketConfirmRefundEventTicketViewModel>();
            }
        }

        /// <summary>
        /// 申込中通勤通学定期案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoPurchaseReservationCommuterPassAsync()
        {
            // The pass menu is loaded first, so the provider flags read next are current.
            await InitCommuterPassConditionImpl();

            var commuterPassStateProvider = _topMenuSessionProvider.GetCommuterPassStateProvider();

            //
            // 新規申し込み / 部分更新申し込み中判定
            //
            if (await commuterPassStateProvider.ExistsReservationChangeSectionTicket.GetValueOrDefault(1500))
            {
                // A pending change-section reservation takes priority over a new reservation.
                // Declining the dialog stays on this screen.
                await RegisterCallBack(async () =>
                {
                    var isChangeSectionConfirm = await ShowChangeSectionReservationPassDialogInteraction.Handle(Unit.Default);
                    if (!isChangeSectionConfirm)
                        return;

                    // 部分更新
                    var fareInfoResponse = await _topMenuSessionProvider.GetReservationCommuterPassService(true)
                        .GetReservationTicketFareInfo(CurrentIDm, CurrentCid);
                    Transition<ReservationCommuterPassConfirmRouteViewModel>();

                }, nameof(GoPurchaseReservationCommuterPassAsync));
            }
            else
            {
                // New reservation route: confirm first, then check the reservation state.
                await RegisterCallBack(async () =>
                {
                    // A false answer ends the callback with no transition.
                    var isNewPassConfirm = await ReservationPassDialogInteraction.Handle(Unit.Default);
                    if (!isNewPassConfirm)
                        return;

                    // Read only after the user confirmed, and compared with Unavailable.
                    var reservationNewPass = await commuterPassStateProvider.ReservationNewPass.GetValueOrDefault(1500);

                    // metroSpare＝'3'は利用できないユーザーの為ダイアログ
                    if (reservationNewPass == eReservationNewPass.Unavailable)
                    {
                        // Unavailable shows its own dialog and goes back to main, so no fare info
                        // is requested.
                        await ShowUnavailableReservationNewPassDialogInterction.Handle(Unit.Default);
                        await GoMainImpl();
                    }
                    else
                    {
                        var fareInfoResponse = await _topMenuSessionProvider.GetReservationCommuterPassService(true)
                            .GetReservationTicketFareInfo(CurrentIDm, CurrentCid);
                        Transition<ReservationCommuterPassConfirmRouteViewModel>();
                    }
                }, nameof(GoPurchaseReservationCommuterPassAsync));
            }
        }

        /// <summary>
        /// 再配達パス案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoReissueCommuterPassAsync()
        {
            // Here the dialog and the transition run directly, without RegisterCallBack.
            await InitCommuterPassConditionImpl();

            // The redelivery dialog is shown before the redelivery state is read. Declining skips
            // everything else.
            var isRedeliveryPassConfirm = await ShowRedeliveryPassDialogInterction.Handle(Unit.Default);
            if (!isRedeliveryPassConfirm)
                return;

            var redeliveryCommuterPassStateProvider = _topMenuSessionProvider.GetCommuterPassStateProvider();
            // eRedelivery.invisible means the feature cannot be used, and the user is sent back to
            // main.
            var redelivery = await redeliveryCommuterPassStateProvider.Redelivery.GetValueOrDefault(1500);

            //
            // 再配達機能利用不可判定（▼共通2-37）
            // metroSpare（3 利用できないユーザー）だった場合はエラー
            //
            if (redelivery == eRedelivery.invisible)
            {
                // The dialog is awaited before going back to main, so the user reads it first.
                await ShowUnavailableRedeliveryDialogInterction.Handle(Unit.Default);
                await GoMainImpl();
                return;
            }

            // The redelivery ticket info is loaded before the confirm screen, which depends on it.
            await _topMenuSessionProvider
                .GetRedeliveryCommuterPassService(true)
                .GetRedeliveryTicketInfoAsync();
            Transition<ConfirmRedeliveryCommuterPassViewModel>();
        }

        /// <summary>
        /// Suicaポケット未受取案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoSuicaPocketAsync()
        {
            /* 確認ポップアップ */
            var isConfirmed = await RecoveryExecutionConfirm.Handle(
              new SuicaMainViewModel.RecoveryConfirmDialogModel("このSuicaでSuicaポケットの\r\n受取手続きを実施しますか？", "キャンセル", "OK"));

            // Cancel ends here with no service calls.
            if (isConfirmed)
            {
                // 選択中カードの保持
                var selectedSuicaService = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
                selectedSuicaService.SelectedSuicaIDm.OnNext(CurrentIDm);
                selectedSuicaService.SelectedSuicaCid.OnNext(CurrentCid);

                // The service is initialized inside the background task. Its IsAgreeTermsOfService
                // flag then decides between the terms screen and the pocket tab.
                var receiveSuicaPocketService = _topMenuSessionProvider.GetReceiveSuicaPocketService(true);
                await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    await receiveSuicaPocketService.InitializeAsync(CurrentIDm, CurrentCid);
                    // Called with false before either transition below.
                    _appStateService.SetScreenTranslationSource(false);
                    // ********** Revise to API-6B Start **********
                    if (!receiveSuicaPocketService.IsAgreeTermsOfService)
                    {
                        // Terms not yet agreed: the pocket info is not fetched, and the terms
                        // screen opens instead.
                        Transition<SuicaPocketTermsOfServiceViewModel>();
                    }
                    else
                    {
                        await receiveSuicaPocketService.GetSuicaPocketInfoAsync();
                        OutputLog(TAG, "GetSuicaPocketInfoAsync succeeded.", nameof(GoSuicaPocketAsync));
                        Transition<SuicaPocketTabViewModel>();
                    }
                    // ********** Revise to API-6B End **********
                });
            }
        }

        /// <summary>
        /// Suica支払実施案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoSfSettlementAsync()
        {
            /* 確認ポップアップ */
            var isConfirmed = await RecoveryExecutionConfirm.Handle(
              new SuicaMainViewModel.RecoveryConfirmDialogModel("このSuicaでネット決済の\r\n支払い手続きを実施しますか？", "キャンセル", "OK"));
            // Cancel returns before the card is selected.
            if (!isConfirmed) return;
            // The selected card is stored for the net payment screens.
            var selectedSuicaService = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
            selectedSuicaService.SelectedSuicaIDm.OnNext(CurrentIDm);
            selectedSuicaService.SelectedSuicaCid.OnNext(CurrentCid);
            // ********** Revise to API-7B Start **********
            var netPaymentService = _suicaManageTopSessionProvider.GetNetPaymentService(true);
            // The settlement info is fetched for the card named by CurrentIDm and CurrentCid.
            var getSfSettlementInfoResponse = await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                _appStateService.SetScreenTranslationSource(false);
                var identication = new NetPaymentCard { IDm = CurrentIDm, Cid = CurrentCid };
                return await netPaymentService.GetSfSettlementInfoAsync(identication);
            });
            // A null response or a failed header opens nothing and logs nothing.
            if(WebApiUtil.Succeeded(getSfSettlementInfoResponse?.Header))
            {
                RegisterCallBack(() =>
                {
                    // The tab mode is set before the transition so that the payment screen opens
                    // on the unpaid tab.
                    netPaymentService.DisplayTabMode = DisplayTabMode.Unpaid;
                    Transition<NetPaymentTabViewModel>();
                }, nameof(GoSfSettlementAsync));
            }
            // ********** Revise to API-7B End **********
        }

        /// <summary>
        /// 電子マネー受取案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoSFRefundAsync()
        {
            // The refund manager is obtained before the background task starts.
            var sfRefundManager = _topMenuSessionProvider.GetSFRefundManager(true);
            // t is the boolean result of GetSFRepayObservable, as returned through
            // ExecuteBackGroundTask.
            var t = await ExecuteBackGroundTask(async (_) => await sfRefundManager.GetSFRepayObservable());
            // On false the method only logs, and the screen stays where it is.
            if (!t)
            {
                Logger.Debug("Failed to get repay info");
                return;
            }
            // The transition to the refund screen is registered only after a successful fetch.
            RegisterCallBack(() =>
            {
                Transition<SFRefundViewModel>();
            }, nameof(GoSFRefundAsync));
        }

        /// <summary>
        /// グリーン券情報取得処理
        /// </summary>
        /// <returns></returns>
        private async Task<bool> InitGreenTicketConditionAndInfo()
        {
            // Shared by the green ticket receive and refund flows.
            var favoriteGreenSectionManager = _topMenuSessionProvider.GetFavoriteGreenSectionManager(true);

            //グリーン券判定
            var result = await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                // A null response counts as failure, because the header check is null-conditional.
                var response1 = await favoriteGreenSectionManager.GetGreenTicketConditionObservable();
                if (WebApiUtil.Succeeded(response1?.Header))
                {
                    // The response is kept in _greenTicketViewParam, so the green ticket screens
                    // can use it without fetching again.
                    _greenTicketViewParam.SetCheckGreenConditionResponse(response1);
                    return true;
                }
                Logger.Debug("Failed to get green Info");
                return false;
            });
            return result;
        }

        /// <summary>
        /// 通勤定期券条件取得処理
        /// </summary>
        /// <returns></returns>
        private async Task<bool> InitCommuterPassConditionImpl()
        {
            // The credit card info is set up synchronously before the pass menu request starts.
            var commuterPassStateProvider = _topMenuSessionProvider.GetCommuterPassStateProvider(true);
            /* サポートID連携しているクレカ情報を取得 */
            _oneShotCreditCardService.InitCreditCardInfo();
			// Returns the pass menu load result; the callers await this call before they read the
			// provider's values.
			return await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                return await commuterPassStateProvider.GetPassMenuObservable(CurrentIDm, CurrentCid);
            });
        }
        #endregion
        /// <summary>
        /// 改札のゲート通過判定
        /// </summary>
        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
            // Card properties are read for the current Cid only, and the first entry is used.
            var cardList = await _felicaProvider
              .GetCardProperties(new List<string>() { CurrentCid }, false);
            var card = cardList.FirstOrDefault();
            // Example: IsInStation false with IsInBulletTrainStation true gives insideBullet, and
            // both true gives insideBoth.
            if (!card.IsInStation && card.IsInBulletTrainStation) return TicketGateStatus.insideBullet;
            if (card.IsInStation && card.IsInBulletTrainStation) return TicketGateStatus.insideBoth;
            // Local gate only gives insideLocal. When neither flag is set, the method falls
            // through to outside.
            if (card.IsInStation && !card.IsInBulletTrainStation) return TicketGateStatus.insideLocal;
            return TicketGateStatus.outside;
        }

        /// <summary>
        /// バナーリストを更新する
        /// </summary>
        private async Task SummarizeDisplayBannersImpl()
        {
            // The rebuild runs inside Task.Run under the lock, so a press and a rebuild never
            // overlap.
            await Task.Run(() =>
            {
                // Both lists are cleared first, so a stale banner never stays after the card
                // changes.
                lock (_bannerInfoListLock)
                {
                    /* 初期化 */
                    _selectedSuicaDisplayBannerInfo.Clear();
                    _allSuicaDisplayBannerInfo.Clear();

                    // With no banners at app level, both lists stay empty, and the visibility
                    // flags keep their previous values.
                    if (!_appStateService.BannerList.Any())
                        return;

                    // The card is matched by both IDm and Cid. No match gives null, and the method
                    // returns with empty lists.
                    var ts = _appStateService.CardList.FirstOrDefault(ts => (ts.IDm == CurrentIDm) && (ts.Cid == CurrentCid));
                    // The Select sets the default title on each banner object itself, and OrderBy
                    // then sorts ascending by Order.
                    var displayBanners = ts?.BannerList?.Select(b => {
                        b.SetBannerDefaultTitle();
                        return b;
                    }).OrderBy(s => s.Order);

                    // Null here means no card matched or the card has no BannerList.
                    if (displayBanners == null) return;
                    // The ordered banners go through LimitBannerDisplayByGroup, and only its
                    // result is split into the two areas.
                    var displayBannerWithLimited = displayBanners.LimitBannerDisplayByGroup();

                    /* SUICA選択エリアにバナーを表示 */
                    _selectedSuicaDisplayBannerInfo.AddOrInsertRange(
                            displayBannerWithLimited
                            .Where(banner => banner.NoticeUnit == GetSuicaCardInfoResponse.eNoticeUnit.suica)
                            .Select(banner => new BannerInfo(banner,BannerButtonType.BannerButton)), 0);

                    /* SUICA全件エリアにバナーを表示 */
                    _allSuicaDisplayBannerInfo.AddOrInsertRange(
                            displayBannerWithLimited
                            .Where(banner => banner.NoticeUnit == GetSuicaCardInfoResponse.eNoticeUnit.member)
                            .Select(banner => new BannerInfo(banner, BannerButtonType.BannerButton)), 0);

                    // Example: banners with Order 3 (suica), 1 (member) and 2 (suica) give a
                    // selected list of 2 then 3 and an all list of 1, so both areas become visible
                    // if the limiter keeps them.
                    SelectedSuicaVisibility = _selectedSuicaDisplayBannerInfo?.Count > 0 ? true : false;

                    AllSuicaVisibility = _allSuicaDisplayBannerInfo?.Count > 0 ? true : false;
                }
            });

        }

        private async Task OnResume()
        {
            // The first resume only clears the flag, because the constructor already built the
            // lists.
            if (isCreate)
            {
                isCreate = false;
                return;
            }
            try
            {
                // Card info is refreshed with true before the rebuild, so the banners reflect the
                // server state.
                await _appStateService.GetSuicaCardInfoAsync(true);
            }
            catch (Exception e) when (
                e is WebApiException ||
                e is HttpTimeoutException ||
                e is InvalidResponseException ||
                e is HttpRequestException)
            {
                // Only these four network-related exception types set the message and raise the
                // timeout popup. Any other exception leaves OnResume before the lists are rebuilt.
                suicaMessageString = "通信エラーが発生しました。" +
                  "通信環境をご確認のうえ、再度実行してください。" +
                  "アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
                // Pushes onto ShowCmnPopupTimeout, which the base class provides.
                ShowCmnPopupTimeout.OnNext(Unit.Default);
            }

            // After a caught network error the lists are still rebuilt from the card info already
            // held.
            await SummarizeDisplayBannersImpl();
        }

        /// <summary>
        /// 登録メールアドレス確認案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task GoConfirmMailaddressAsync()
        {
            /* 確認ポップアップ */
            var isConfirmed = await RecoveryExecutionConfirm.Handle(
              new SuicaMainViewModel.RecoveryConfirmDialogModel("登録メールアドレスの確認を\r\n実施しますか？", "キャンセル", "実施する"));

            // The confirm button here reads 実施する, not OK. Cancel does nothing.
            if (isConfirmed)
            {
                var changeMembershipService = _topMenuSessionProvider.GetChangeMembershipService(true);
                // The transition happens inside the background task and only when the membership
                // info loads. Otherwise the method just logs.
                await ExecuteBackGroundTask(async(cancellationToken) =>
                {
                    if (await changeMembershipService.GetMembershipInfoAsync())
                    {
                        Transition<ConfirmMailaddressExistsViewModel>();
                    }
                    else
                    {
                        Logger.Debug("Failed to get MembershipInfo");
                    }
                });
            }
        }

        /// <summary>
        /// サブメールアドレス未設定案内のコールバック
        /// </summary>
        /// <returns></returns>
        private async Task SubMailAddressRegisterAsync()
        {
            /* 確認ポップアップ */
            var isConfirmed = await ConfirmSubMailRegistrationDialog.Handle(Unit.Default);
            // Only a confirmed dialog starts the membership lookup.
            if (isConfirmed)
            {
                // ********** Revise to API-6B Start **********
                var changeMembershipService = _topMenuSessionProvider.GetChangeMembershipService(true);
                // The result is the boolean returned by GetMembershipInfoAsync.
                var result = await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    return await changeMembershipService.GetMembershipInfoAsync();
                });
                if (result)
                {
                    // The callback is registered only when the membership info loaded.
                    RegisterCallBack(() =>
                    {
                        // バナー個別詳細画面から遷移したので会員照会サブメール登録・変更画面のDisplayTypeを変更する
                        changeMembershipService.RegisterSubMailFromBanner.OnNext(true);
                        // RegisterSubMailFromBanner is pushed true first, so the member info
                        // screen opens in its banner display type.
                        Transition<ChangeMemberInfoViewModel>();
                    }, nameof(SubMailAddressRegisterAsync));
                }
                // ********** Revise to API-6B End **********
            }
        }
    }
}
