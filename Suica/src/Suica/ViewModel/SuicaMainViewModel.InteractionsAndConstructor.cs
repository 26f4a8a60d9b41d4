/*
 * Sets up the main Suica screen's view model: the constructor stores injected services, turns
 * app-state streams into read-only properties, builds the card, banner and ticket-face lists and
 * the commands, and wires the reactive pipelines. Whenever the selected card position changes or
 * the card-face list signals an update, these pipelines republish the selected card's identifiers,
 * re-summarize banners, and refresh the ticket list, buttons and banner visibility. A freshly
 * created ReactiveUI message bus turns charge-continue events into the charge command and
 * recovery-completed events into a screen transition. The Interactions are how the view model asks
 * the view to show a dialog and then awaits the view's answer; the history and footer-button
 * handlers call some of them.
 */
using DynamicData;

using MFCCommonLibrary.Interfaces;

using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAIQIR;
using MobileSuicaNGAPI.Interfaces;

using ReactiveUI;


using Suica.Model;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Infomations;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;

using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

#nullable restore
namespace Suica.ViewModel
{

    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {

        private readonly Subject<Unit> _chargeFailedSubject = new Subject<Unit>();
        private readonly Subject<Unit> _chargeSuccededSubject = new Subject<Unit>();

        /// <summary>
        /// Signalled after the event-ticket dialog closes when the selected card has no ticket
        /// faces.
        /// </summary>
        private readonly Subject<Unit> _showCommuterTicketObservable = new Subject<Unit>();

        /// <summary>
        /// Signalled after the green-ticket dialog closes when no card faces exist at all.
        /// </summary>
        private readonly Subject<Unit> _showGreenTicketDialogSubject = new Subject<Unit>();
        private readonly Subject<Unit> _showCommuterPassDialogSubject = new Subject<Unit>();

        /// <summary>
        /// ReplaySubject with a buffer of one keeps the last update, so a pipeline that subscribes
        /// later still gets it at once. The CombineLatest pipelines need that, because they emit
        /// nothing until both sources have produced a value.
        /// </summary>
        private readonly ReplaySubject<Unit> _suicaCardFaceInfoUpdatedObservable = new ReplaySubject<Unit>(1);

        /// <summary>
        /// Private readonly object used only as a lock target, so no code outside this class can
        /// take the same lock.
        /// </summary>
        private readonly object _cardListLock = new object();

        private readonly object _ticketFaceListLock = new object();

        /// <summary>
        /// Each Interaction is answered by a handler registered on the view; Handle returns once
        /// that handler sets the output, and ReactiveUI throws if no handler is registered.
        /// </summary>
        public Interaction<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Banner, InfomationInteractionResult> PersonalNoticeConfirmation { get; } = new Interaction<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Banner, InfomationInteractionResult>();

        public Interaction<Model.Infomations.NoticeForView, InfomationInteractionResult> PublicInfomationConfirmation { get; } = new Interaction<Model.Infomations.NoticeForView, InfomationInteractionResult>();

        public Interaction<string, Unit> OpenMessageUrlOnBrowser { get; } = new Interaction<string, Unit>();

        /// <summary>
        /// 不正解析エラー時のデバイス認証の設定画面への遷移を依頼するコマンド
        /// </summary>
        public Interaction<Unit, Unit> DeviceAuthenticationSettingsPopup = new Interaction<Unit, Unit>();

        /// <summary>
        /// 中からSFカード（改札内・一般用）払いの返却を依頼するコマンド
        /// 中からSFカード（定期券用）払い時は、NG理由を示すポップアップを表示後に実行
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefund = new Interaction<Unit, Unit>();

        /// <summary>
        /// 中からSFカード（新幹線の特急券の区間変更用・一般用）払いの返却を依頼するコマンド
        /// 中からSFカード（定期券用）払い時は、NG理由を示すポップアップを表示後に実行
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefund = new Interaction<Unit, Unit>();

        /// <summary>
        /// 中からSFカード（区間内イベント専用定期券）払いの返却を依頼するコマンド
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefundEventTicket = new Interaction<Unit, Unit>();

        /// <summary>
        /// 中からSFカード（新幹線の特急券の区間変更用・区間内イベント専用定期券）払いの返却を依頼するコマンド
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefundEventTicket = new Interaction<Unit, Unit>();

        /// <summary>
        /// 取扱不能な予約済み新幹線定期券取消不可
        /// </summary>
        public Interaction<Unit, Unit> ShowUnavailableReservationNewPassDialogInterction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 取扱不能な携帯SF当日限り再発行券払戻不可
        /// </summary>
        public Interaction<Unit, Unit> ShowUnavailableRedeliveryDialogInterction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// Displaying Infomation Dialog Interactin
        /// </summary>
        public Interaction<string, System.Reactive.Unit> ExecutionCompletedConfirm { get; } = new Interaction<string, Unit>();

        /// <summary>
        /// The bool returned by the view's handler is what this class gets back for the given
        /// recovery dialog model.
        /// </summary>
        public Interaction<RecoveryConfirmDialogModel, bool> RecoveryExecutionConfirm { get; } = new Interaction<RecoveryConfirmDialogModel, bool>();

        public Interaction<Unit, Unit> RecoveryExecutionSuccess { get; } = new Interaction<Unit, Unit>();

        public Interaction<RecoveryShowDialogModel, bool> RecoveryExecutionShow { get; } = new Interaction<RecoveryShowDialogModel, bool>();

        /// <summary>
        /// 払い戻し実行を依頼するダイアログ
        /// </summary>
        public Interaction<Unit, bool> ShowRefundReservationDialogInteraction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// A public field rather than a get-only property like most of its neighbours, so it can be
        /// reassigned.
        /// </summary>
        public Interaction<Unit, Unit> ShowRefundError = new Interaction<Unit, Unit>();

        /// <summary>
        /// 払い戻し実行を依頼するダイアログ
        /// </summary>
        public Interaction<Unit, bool> ShowRefundPassDialogInteraction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// 区間変更実行を依頼するダイアログ
        /// </summary>
        public Interaction<Unit, bool> ShowChangeSectionReservationPassDialogInteraction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// 乗車券再発行実行を依頼するダイアログ
        /// </summary>
        public Interaction<Unit, bool> ReservationPassDialogInteraction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// 再発行実行を依頼するダイアログ
        /// </summary>
        public Interaction<Unit, bool> ShowRedeliveryPassDialogInterction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// 払い戻し手数料設定を依頼するダイアログ
        /// </summary>
        public Interaction<Unit, bool> ConfirmQuitFeeSettingDialogInteraction { get; } = new Interaction<Unit, bool>();

        public Interaction<Unit, bool> ShowRefundEventTicketDialogInteraction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// サブメールアドレス登録確認ダイアログ表示を依頼するダイアログ
        /// </summary>
        public Interaction<Unit, bool> ConfirmSubMailRegistrationDialog = new Interaction<Unit, bool>();

        /// <summary>
        /// Charge success, progress and failure each use a Unit-to-Unit interaction, so they carry
        /// no data in either direction.
        /// </summary>
        public Interaction<Unit, Unit> ChargeSucceededInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowChargeProgressDialog { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> DismissChargeProgressDialog { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> ChargeFailedInteraction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 一度のチャージ上限を超えた場合にチャージを継続するか確認するインタラクション
        /// </summary>
        public Interaction<bool, bool> ExecuteChargeConfirmation { get; } = new Interaction<bool, bool>();
        /// <summary>
        /// Gooole Payment を依頼するコマンド
        /// </summary>
        public Interaction<string, string> GooglePaymentInteraction { get; } = new Interaction<string, string>();


        /// <summary>
        /// ボタン押下で通勤通学者用移動へのページ遷移を依頼するパイプ。
        /// </summary>
        public Interaction<Unit, Unit> ShowGreenTicketDialog { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// ボタン押下で定期券更新ページへのページ遷移を依頼するパイプ。
        /// </summary>
        public Interaction<Unit, Unit> ShowCommuterPassDialog { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// Used by the footer-button handler when the selected card has cards but no ticket faces.
        /// </summary>
        public Interaction<Unit, Unit> ShowEventTicketDialog { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// Receives the whole failed history response, so the view can read the result code from
        /// its header.
        /// </summary>
        public Interaction<MobileSuicaNGAPI.API.NAIQIR.GetSuicaSfHistoryResponse, Unit> SFUseHistoryError { get; } = new Interaction<MobileSuicaNGAPI.API.NAIQIR.GetSuicaSfHistoryResponse, Unit>();

        public Interaction<Unit, Unit> ExecuteChargeCompleteInteraction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> ShowTicketDialogInteraction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// Takes the services the screen needs, passes three of them to the base class, and runs
        /// all subscriptions and first list loads before activation. The order of the steps
        /// matters: the commands exist before the message bus is wired to them, and the lists are
        /// filled once before the pipelines react to later changes.
        /// </summary>
        public SuicaMainViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            ISuicaInfomationProvider suicaInfomationProvider,
            IPreferencesManager preferencesManager,
            IGreenTicketViewParam greenTicketViewParam,
            INoticeDialogManager noticeDialogManager,
            IFelicaProvider felicaProvider,
            MobileSuicaNGAPI.Interfaces.ILogger logger,
            ITopMenuSessionProvider topMenuSessionProvider,
            ISuicaManageTopSessionProvider suicaManageTopSessionProvider,
            IChargeSessionProvider chargeSessionProvider,
            IInfomationDetailViewModelParam infomationDetailViewModelParam,
            IAppProperties appProperties,
            Suica.Model.SettlementThreeDSecure.ISettlementThreeDSecureService settlementThreeDSecureService,
            Suica.Model.OneShotCreditCard.IOneShotCreditCardService oneShotCreditCardService,
            Suica.Model.AutoLoginSettings.IAutoLoginSettingsManager autoLoginSettingsManager
            ) : base(backgroundTaskService, appState, settlementThreeDSecureService)
        {
            // The remaining services are kept in fields for the handlers in this and the other
            // parts of the class.
            _suicaInfomationProvider = suicaInfomationProvider;
            _preferencesManager = preferencesManager;
            _greenTicketViewParam = greenTicketViewParam;
            _noticeDialogManager = noticeDialogManager;
            _felicaProvider = felicaProvider;
            _topMenuSessionProvider = topMenuSessionProvider;
            _suicaManageTopSessionProvider = suicaManageTopSessionProvider;
            _chargeSessionProvider = chargeSessionProvider;
            _infomationDetailViewModelParam = infomationDetailViewModelParam;
            _appProperties = appProperties;
            _oneShotCreditCardService = oneShotCreditCardService;
            _autoLoginSettingsManager = autoLoginSettingsManager;
            //When SelectedSuicaCardFacePosition is changed, the CurrentCid and CurrentIDm are updated by CurrentSuicaCardCidSubject and CurrentSuicaCardIdmSubject.

            _currentCid = _appStateService
                .CurrentSuicaCardCidSubject
                .ToProperty(this, vm => vm.CurrentCid)
                .DisposeWith(_disposeBag);

            // CurrentCid and CurrentIDm only mirror the app-state subjects, so setting them here
            // has no effect; they change through those subjects.
            _currentIDm = _appStateService
                .CurrentSuicaCardIdmSubject
                .ToProperty(this, vm => vm.CurrentIDm)
                .DisposeWith(_disposeBag);

            // Example: a state with no value, or one holding its type's default value, gives
            // false; any other held value gives true.
            _isRefund = _refundReservationState
                .Select(state => state.HasValue && state.Value != default)
                .ToProperty(this, vm => vm.IsRefund)
                .DisposeWith(_disposeBag);

            _refundType = _refundReservationState
                .ToProperty(this, vm => vm.RefundType)
                .DisposeWith(_disposeBag);

            // Each call assigns two members: the returned value to the public list and the out
            // value to its private field.
            SuicaCardFaceInfoList = ObservableListExtensions.CreateInstanceWithSource<Model.BusinessEntity.Tickets.SuicaCardFaceInfo>(out _suicaCardFaceInfoList);

            DisplayBannerInfo = ObservableListExtensions.CreateInstanceWithSource<BannerInfo>(out _displayBannerInfo);

            CurrentCardTicketFaces = ObservableListExtensions.CreateInstanceWithSource<Suica.Model.BusinessEntity.Tickets.TicketFace>(out _currentCardTicketFaces);

            Cmd_BannerAdapter_ItemSelected = CreateMSAsyncCommand(() => ExecuteBannerTaskImpl());

            Cmd_ModelChangeProcedureContainer_Click = CreateMSCommand(() => ModelChangeProcedureContainerTaskImpl());

            Cmd_HistoryButton_Click = CreateMSAsyncCommand(() => StoredFareHistoryImpl());

            Cmd_TicketListAdapter_ItemClick = CreateMSAsyncCommand(() => StartRedemptionProcess());

            Cmd_FooterButton_Click = CreateMSAsyncCommand(() => ShowTicketDialog());

            // The charge command must be created here, before the message bus below is wired to
            // invoke it.
            Cmd_ExecuteCharge = CreateMSAsyncCommand(() => ExecuteChargeConfirmAndExecuteChargeAsync());


            Cmd_ShowNotificationPopUp = CreateMSAsyncCommand(() => ShowNotificationPop());

            // This pipeline, like the two similar ones below, fires on every position change only
            // after the card-face update stream has emitted at least once.
            this.WhenAnyValue(x => x.SelectedSuicaCardFacePosition)
                .CombineLatest(SuicaCardFaceInfoUpdatedObservable, (x, _) => x)
                .Subscribe(position =>
                {
                    // The guard reads the property, not the emitted position. Example: with two
                    // cards, position 2 returns here without publishing anything.
                    if (SelectedSuicaCardFacePosition >= SuicaCardFaceInfoList.Count)
                    {
                        return;
                    }

                    // ElementAt walks the list items up to the given index.
                    var selectedCardInfo = SuicaCardFaceInfoList.Items.ElementAt(position);
                    if (selectedCardInfo is null)
                    {
                        Suica.Debug.Utility.Logger.Debug("selectedCardInfo is null");
                        return;
                    }

                    // Publishing the selected card's Cid and IDm lets every consumer of these
                    // subjects follow the card the user is viewing.
                    CurrentSuicaCardCidSubject.OnNext(selectedCardInfo.Cid);
                    CurrentSuicaCardIdmSubject.OnNext(selectedCardInfo.IDm);

                })
                .DisposeWith(_disposeBag);


            // Replaces the process-wide ReactiveUI bus, so the two Listen calls below attach to
            // this new instance, and events sent on an earlier instance do not reach them.
            MessageBus.Current = new MessageBus();

            // Only recharge events whose result is ContinueCharge get through; a null event is
            // filtered out by the null-conditional check. Each one runs the charge command with no
            // parameter.
            MessageBus
                .Current
                .Listen<RechargeEventArgs>()
                .Where(r => r?.RechargeResult is RechargeResult.ContinueCharge)
                .Select(_ => Unit.Default)
                .InvokeCommand(Cmd_ExecuteCharge);


            //回復処理の成功を受け取る
            MessageBus
                .Current
                .Listen<RecoveryCompletedEvent>()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe((r) =>
                {

                    // The recovery kind picks the completion screen: net payment recovery goes to
                    // the net payment complete view, and every other case goes to the Suica pocket
                    // charge complete view.
                    if (r.WasNetPayRecovered)
                    {
                        Transition<NetPaymentPaymentCompleteWhenRecoveredNetPaymentViewModel>();
                    }
                    else
                    {
                        Transition<SuicaPocketChargeCompleteWhenRecoveredSuicaPocketViewModel>();
                    }

                });

            //ActivateAsync() 呼び出しより前に実行される
            UpdateSuicaCardFaceInfoImpl();
            // Uses whatever position is set at construction time, before any position change has
            // been seen.
            UpdateTicketFaceList(SelectedSuicaCardFacePosition);
            // The banner summary's task is started here without an await, so the constructor goes
            // on before it finishes.
            SummarizeDisplayBannersImpl();

            this.WhenAnyValue(x => x.SelectedSuicaCardFacePosition)
                .CombineLatest(_suicaCardFaceInfoUpdatedObservable, (x, _) => x)
                .Subscribe(async position =>
                {

                    // Banners are re-summarized for every change of position or card-face list.
                    await SummarizeDisplayBannersImpl();

                })
                .DisposeWith(_disposeBag);

            // Each completed card-info fetch rebuilds the card-face list.
            _appStateService.GetSuicaCardInfoCompletedObservable
                .Subscribe(_ =>
                {
                    //限度額やイベント払い戻しを表示するため、カード情報の更新を契機に ObservableCollection の中身を書き換え
                    UpdateSuicaCardFaceInfoImpl();

                })
                .DisposeWith(_disposeBag);


            // Runs on the main thread scheduler because it updates the ticket list and visibility
            // state that the view is bound to.
            this.WhenAnyValue(x => x.SelectedSuicaCardFacePosition)
                .CombineLatest(SuicaCardFaceInfoUpdatedObservable, (x, _) => x)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(position =>
                {

                    UpdateTicketFaceList(position);
                    UpdateButtonVisibility(position);
                    UpdateBannerVisibility(position);

                })
                .DisposeWith(_disposeBag);


            // The flag alone decides whether the model-change container is shown; the early return
            // just skips the assignment that shows it.
            if (_preferencesManager.IsModelChangeAnnounceEntering)
            {
                ModelChangeProcedureContainer_Visibility = false;
                return;
            }

            ModelChangeProcedureContainer_Visibility = true;
        }

        /// <summary>
        /// Fetches the stored-fare history for the current card's IDm and Cid on a background task,
        /// then registers the callback for success or failure. The response is kept in a field
        /// because the failure callback reads it later.
        /// </summary>
        private async Task StoredFareHistoryImpl()
        {
            var service = _topMenuSessionProvider.GetStoredFareHistoryService();

            _response = await ExecuteBackGroundTask(async cancellationToken =>
            {
                return await service.ProcessStoredFareHistory(CurrentIDm, CurrentCid);
            });


            // The constant is on the left, so a null response or header compares as false and
            // takes the failure branch instead of throwing.
            if ("0000".Equals(_response?.Header?.ResultCode))
            {
                // On success the transition callback is registered without awaiting; on failure
                // the registration is awaited.
                RegisterCallBack(ProcessStoredFareHistoryCompletedCallback, nameof(StoredFareHistoryImpl));
            }
            else
            {
                //空のときもエラーなのでここで。
                await RegisterCallBack(ProcessStoredFareHistoryFailuredCallback, nameof(StoredFareHistoryImpl));
            }

        }

        /// <summary>
        /// Success callback: moves to the stored-fare history screen.
        /// </summary>
        private void ProcessStoredFareHistoryCompletedCallback()
        {
            Transition<StoredFareHistoryViewModel>();
        }
        /// <summary>
        /// Failure callback: passes the response stored by the history fetch to the view; it
        /// depends on that fetch having set the field first.
        /// </summary>
        private async Task ProcessStoredFareHistoryFailuredCallback()
        {
            await SFUseHistoryError.Handle(_response);
        }

        /// <summary>
        /// Dedicated lock object for the banner list.
        /// </summary>
        private readonly object _bannerInfoListLock = new object();

        /// <summary>
        /// The order of these checks matters. The empty-list check must come first.
        /// </summary>
        private async Task ShowTicketDialog()
        {
            //定期券および通勤通学者用看板が未登録 → 「定期券を登録しよう」ダイアログを表示
            if (SuicaCardFaceInfoList.Count is 0)
            {
                // Waits until the view's dialog handler finishes, and only then signals the
                // green-ticket subject.
                await ShowGreenTicketDialog.Handle(Unit.Default);
                _showGreenTicketDialogSubject.OnNext(Unit.Default);
                return;
            }

            // Reached only when at least one card face exists, so an empty-ticket dialog is never
            // shown to a user with no card.
            if (CurrentCardTicketFaces.Count is 0)
            {
                //乗車券がない場合、乗車券を登録するダイアログを表示する
                await ShowEventTicketDialog.Handle(Unit.Default);
                // Signals the commuter-ticket subject after the event-ticket dialog closes.
                _showCommuterTicketObservable.OnNext(Unit.Default);
                return;
            }

            //払い戻し申請済みの定期であればエラーダイアログを表示して終了
            if (IsRefund)
            {
                // A card with a pending refund reservation stops here, so the detail dialog is
                // never opened for it.
                await ShowUnavailableReservationNewPassDialogInterction.Handle(Unit.Default);
                return;
            }

            //単券情報が存在するため、単券情報画面を表示する
            await ShowCardDetailDialog();
            // Reached only when cards and ticket faces exist and no refund is pending; the card
            // detail dialog is shown before returning.
            return;

        }

    }

}
#nullable enable
