/*
 * Drives the commuter pass main screen, where the user can start a new purchase, continue, change
 * the section of, or refund the pass on the current card. The constructor binds streams from the
 * pass provider and the refund service to read-only properties, each subscription owned by
 * _disposeBag, and builds four footer commands whose can-execute streams are the provider's
 * permission flags. Each footer handler first reads the card's gate state through the FeliCa
 * provider. If the card is inside a gate, the handler passes RegisterCallBack a callback that
 * shows the matching local or bullet gate dialog and goes no further. Otherwise it may reset or
 * query the relevant service, then passes RegisterCallBack a callback that ends in a Transition to
 * the next view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using MFCCommonLibrary.Models;
using MFCCommonLibrary.Interfaces;
using ReactiveUI;

using Suica.Model.CommuterPassPurchase;
using SuicaModel = Suica.Model;

namespace Suica.ViewModel
{
    /// <summary>
    /// 定期券メインViewModel
    /// </summary>
    public class CommuterPassMainViewModel : SuicaBaseViewModel
    {

        /// <summary>
        /// Backs IsFirstEnteringCommuterPassView; this class keeps no copy of that flag and reads
        /// and writes through the manager each time.
        /// </summary>
        readonly SuicaModel.ApplicationPreferences.IPreferencesManager _preferencesManager;
        readonly SuicaModel.CommuterPassPurchase.ICommuterPassPurchaseService _commuterPassPurchaseService;
        /// <summary>
        /// Source of most bound streams: purchase, continue, change and refund flags, the ticket
        /// face, holder name, CID, IDm and expiry state.
        /// </summary>
        readonly SuicaModel.BusinessEntity.Tickets.ICurrentCommuterPassProvider _ticketFaceProvider;
        readonly SuicaModel.RefundCommuterPass.IRefundCommuterPassService _refundCommuterPassService;
        readonly SuicaModel.CommuterPassPurchase.IContinuePassPurchaseService _continuePassPurchaseService;
        /// <summary>
        /// Used only by GetTicketGateStatus, to read the in-station flags of the card whose CID is
        /// the current Cid.
        /// </summary>
        readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// These hide the base class commands with new; each is assigned once in the constructor,
        /// and its can-execute stream is one of the flag properties.
        /// </summary>
        public new ReactiveCommand<Unit, Unit> Cmd_FooterTopButton_Click { get; private set; }
        public new ReactiveCommand<Unit, Unit> Cmd_FooterMiddleButton_Click { get; private set; }
        public new ReactiveCommand<Unit, Unit> Cmd_FooterMiddle2Button_Click { get; private set; }
        public new ReactiveCommand<Unit, Unit> Cmd_FooterBottomButton_Click { get; private set; }

        /// <summary>
        /// The view answers these interactions; the view model awaits Handle, so code after a
        /// Handle call runs only once the view has completed the interaction.
        /// </summary>
        public Interaction<Unit, Unit> ChangePassNoticeDialog { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> RefundPassNoticeDialog { get; } = new Interaction<Unit, Unit>();
        /// <summary>
        /// Gate dialogs come in local and bullet pairs, one pair for each flow: purchase or
        /// continue, section change, and refund. A card inside both kinds of gate gets the bullet
        /// dialog.
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGate = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideBulletGate = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideLocalGateWhenChangeSection = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideBulletGateWhenChangeSection = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefund = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefund = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowOffpeakMessageHistoryPurchase = new Interaction<Unit, Unit>();
        /// <summary>
        /// The only interaction that returns a value; a false answer ends the new-purchase flow
        /// before any fare request is made.
        /// </summary>
        public Interaction<Unit, bool> ShowConfirmPurchaseCommuterPass = new Interaction<Unit, bool>();
        public Interaction<Unit, Unit> ShowUnavailablePurchaseCommuterPass = new Interaction<Unit, Unit>();

        /// <summary>
        /// Each helper in this group is assigned once in the constructor, and Value returns the
        /// latest value its source stream has emitted, or the type's default before the first
        /// emission.
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _cid;
        public string Cid => _cid.Value;

        readonly ObservableAsPropertyHelper<string> _idm;
        public string IDm => _idm.Value;

        readonly ObservableAsPropertyHelper<string> _departureStation;
        public string DepartureStation => _departureStation.Value;

        readonly ObservableAsPropertyHelper<string> _arrivalStation;
        public string ArrivalStation => _arrivalStation.Value;

        readonly ObservableAsPropertyHelper<SuicaModel.CommuterPassPurchase.PassType?> _passType;
        public SuicaModel.CommuterPassPurchase.PassType? PassType => _passType.Value;

        readonly ObservableAsPropertyHelper<string> _name;
        public string Name => _name.Value;

        readonly ObservableAsPropertyHelper<GetPassMenuInfoResponse.CommuterPassInfoTicketFace> _ticketFace;
        public GetPassMenuInfoResponse.CommuterPassInfoTicketFace TicketFace => _ticketFace.Value;

        readonly ObservableAsPropertyHelper<SuicaModel.BusinessEntity.Tickets.TicketExpiryState?> _passExpiryState;
        public SuicaModel.BusinessEntity.Tickets.TicketExpiryState? PassExpiryState => _passExpiryState.Value;

        readonly ObservableAsPropertyHelper<bool> _canPurchaseFromHistory;
        public bool CanPurchaseFromHistory => _canPurchaseFromHistory.Value;

        readonly ObservableAsPropertyHelper<eHistoryPurchase> _historyPurchase;
        public eHistoryPurchase HistoryPurchase => _historyPurchase.Value;

        readonly ObservableAsPropertyHelper<bool> _canContinuePass;
        public bool CanContinuePass => _canContinuePass.Value;

        readonly ObservableAsPropertyHelper<bool> _canChangeSection;
        public bool CanChangeSection => _canChangeSection.Value;

        /// <summary>
        /// Derived from CanContinuePass and CanPurchaseFromHistory, not read from the provider; see
        /// the lambda in the constructor.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _canContinuePassVisibility;
        public bool CanContinuePassVisibility => _canContinuePassVisibility.Value;

        readonly ObservableAsPropertyHelper<bool> _canRefund;
        public bool CanRefund => _canRefund.Value;

        /// <summary>
        /// Delegates both get and set to the preferences manager, so the value is not held in this
        /// view model.
        /// </summary>
        public bool IsFirstEnteringCommuterPassView
        {
            get { return _preferencesManager.IsFirstEnteringCommuterPassView; }
            set { _preferencesManager.IsFirstEnteringCommuterPassView = value; }
        }

        readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
        public GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;

        /// <summary>
        /// This pair comes from one stream: a non-null ticket face shows the ticket container and a
        /// null one shows the no-ticket container, so on each emission exactly one of them is true.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _llTicketContainer_Visibility;
        public bool llTicketContainer_Visibility => _llTicketContainer_Visibility.Value;

        readonly ObservableAsPropertyHelper<bool> _llNoTicketContainer_Visibility;
        public bool llNoTicketsContainer_Visibility => _llNoTicketContainer_Visibility.Value;

        /// <summary>
        /// Set only in the constructor. Both are plain auto-properties, so later changes to
        /// TicketFace do not update them.
        /// </summary>
        public string GraduationDate { get; set; }

        public bool IsShowGraduationDate { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンドタスクサービス</param>
        public CommuterPassMainViewModel(
            SuicaModel.Services.IBackgroundTaskService backgroundTaskService,
            SuicaModel.ApplicationStates.IAppStateService appStateService,
            SuicaModel.CommuterPassPurchase.ICommuterPassPurchaseService commuterPassPurchaseService,
            SuicaModel.CommuterPassPurchase.IContinuePassPurchaseService continuePassPurchaseService,
            SuicaModel.BusinessEntity.Tickets.ICurrentCommuterPassProvider ticketFaceProvider,
            SuicaModel.RefundCommuterPass.IRefundCommuterPassService refundCommuterPassService,
            SuicaModel.ApplicationPreferences.IPreferencesManager preferencesManager,
            IFelicaProvider felicaProvider
            ) : base(
                backgroundTaskService,
                appStateService,
                null)
        {
            _commuterPassPurchaseService = commuterPassPurchaseService;
            _continuePassPurchaseService = continuePassPurchaseService;
            _preferencesManager = preferencesManager;
            _ticketFaceProvider = ticketFaceProvider;
            _refundCommuterPassService = refundCommuterPassService;
            _felicaProvider = felicaProvider;

            // ToProperty turns each provider stream into a property that raises change
            // notification, and DisposeWith hands the subscription to _disposeBag so it ends when
            // the bag is disposed.
            _canPurchaseFromHistory = _ticketFaceProvider.CanPurchaseFromHistory.ToProperty(this, x => x.CanPurchaseFromHistory).DisposeWith(_disposeBag);
            _historyPurchase = _ticketFaceProvider.HistoryPurchase.ToProperty(this, x => x.HistoryPurchase).DisposeWith(_disposeBag);
            _canContinuePass = _ticketFaceProvider.CanContinue.ToProperty(this, x => x.CanContinuePass).DisposeWith(_disposeBag);
            // Traced: continue false with history purchase true gives false (hidden). The other
            // three pairs, such as true and true or false and false, all give true.
            _canContinuePassVisibility = (this.WhenAnyValue(x => x.CanContinuePass, x => x.CanPurchaseFromHistory, (canContinuePass, canPurchaseFromHistory) =>
             {
                 // 「継続購入」か「継続購入可能期間外」なら表示
                 // 「再発行」なら表示しない
                 if (!canContinuePass && canPurchaseFromHistory)
                 {
                     return false;
                 }
                 return true;
             })).ToProperty(this, x => x.CanContinuePassVisibility).DisposeWith(_disposeBag);
            _canChangeSection = _ticketFaceProvider.CanChangeSection.ToProperty(this, x => x.CanChangeSection).DisposeWith(_disposeBag);
            _canRefund = _ticketFaceProvider.CanRefund.ToProperty(this, x => x.CanRefund).DisposeWith(_disposeBag);

            // Can-execute sources: top follows CanPurchaseFromHistory, middle follows
            // CanContinuePass, middle2 follows CanChangeSection, and bottom follows CanRefund.
            Cmd_FooterTopButton_Click = CreateMSAsyncCommand(FooterTopButton_Click, this.WhenAnyValue(x => x.CanPurchaseFromHistory));
            Cmd_FooterMiddleButton_Click = CreateMSAsyncCommand(FooterMiddleButton_Click, this.WhenAnyValue(x => x.CanContinuePass));
            Cmd_FooterMiddle2Button_Click = CreateMSAsyncCommand(FooterMiddle2Button_Click, this.WhenAnyValue(x => x.CanChangeSection));
            Cmd_FooterBottomButton_Click = CreateMSAsyncCommand(FooterBottomButton_Click, this.WhenAnyValue(x => x.CanRefund));
            _ticketFace = _ticketFaceProvider.PassMenuInfoTicketFace.ToProperty(this, vm => vm.TicketFace).DisposeWith(_disposeBag);
            // Pass type is converted from the face's raw PassType with ConvertCommuterPassType; a
            // null face passes null into the conversion.
            _passType = _ticketFaceProvider.PassMenuInfoTicketFace.Select(face => (face?.PassType).ConvertCommuterPassType()).ToProperty(this, vm => vm.PassType).DisposeWith(_disposeBag);
            // Publish().RefCount() shares one subscription to the station-name projection among
            // all subscribers while at least one is subscribed.
            _departureStation = _ticketFaceProvider.PassMenuInfoTicketFace.Select(face => face?.DepartureStationName1NoLine).Publish().RefCount().ToProperty(this, vm => vm.DepartureStation).DisposeWith(_disposeBag);
            _arrivalStation = _ticketFaceProvider.PassMenuInfoTicketFace.Select(face => face?.ArrivalStationName1NoLine).Publish().RefCount().ToProperty(this, vm => vm.ArrivalStation).DisposeWith(_disposeBag);
            _name = _ticketFaceProvider.PassMenuInfoName.ToProperty(this, vm => vm.Name).DisposeWith(_disposeBag);
            // Bound to the refund service's stream, not to the pass provider;
            // GetPassRefundInfoCompletedCallback reads this value.
            _refundInfo = refundCommuterPassService.RefundInfo.ToProperty(this, vm => vm.RefundInfo).DisposeWith(_disposeBag);
            _cid = _ticketFaceProvider.CurrentCommuterPassCid.ToProperty(this, x => x.Cid).DisposeWith(_disposeBag);
            _idm = _ticketFaceProvider.CurrentCommuterPassIDm.ToProperty(this, x => x.IDm).DisposeWith(_disposeBag);
            _llTicketContainer_Visibility = _ticketFaceProvider.PassMenuInfoTicketFace
                .Select(x => x != null)
                .ToProperty(this, x => x.llTicketContainer_Visibility)
                .DisposeWith(_disposeBag);
            _llNoTicketContainer_Visibility = _ticketFaceProvider.PassMenuInfoTicketFace
                .Select(x => x == null)
                .ToProperty(this, x => x.llNoTicketsContainer_Visibility)
                .DisposeWith(_disposeBag);
            _passExpiryState = _ticketFaceProvider.PassMenuInfoExpiryState.ToProperty(this, vm => vm.PassExpiryState).DisposeWith(_disposeBag);

            // Reads TicketFace as it stands right after _ticketFace is bound. If the source has
            // produced no face yet, the value is null and the date stays hidden.
            if (this.TicketFace is not null && this.TicketFace.GraduationYMD is not null)
            {
                this.IsShowGraduationDate = true;
                // Full year, then month and day without leading zeros, joined by the Japanese date
                // markers; the fifth day of month three comes out as "3月5日" after the year.
                this.GraduationDate = this.TicketFace.GraduationYMD.Value.ToString("yyyy年M月d日");
            }
            else
            {
                this.IsShowGraduationDate = false;
            }
        }

        /// <summary>
        /// 現在の定期券の改札状況を取得するメソッド
        /// </summary>
        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
            // Requests properties for a list holding only Cid and uses the first entry returned.
            var cardProperties = await _felicaProvider.GetCardProperties(new List<string> { Cid }, false);
            var ticketCardProperty = cardProperties.FirstOrDefault();

            // Two flags map to four states: both true gives insideBoth, only IsInStation gives
            // insideLocal, only IsInBulletTrainStation gives insideBullet, and neither gives
            // outside.
            if (ticketCardProperty.IsInStation && ticketCardProperty.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBoth;
            }
            else if (ticketCardProperty.IsInStation && !ticketCardProperty.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideLocal;
            }
            else if (!ticketCardProperty.IsInStation && ticketCardProperty.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBullet;
            }
            else
            {
                return TicketGateStatus.outside;
            }
        }

        /// <summary>「新規購入」ボタンを押された時に呼ばれます</summary>
        private async Task FooterTopButton_Click()
        {
            // Unlike the other three handlers, which await GetTicketGateStatus directly, this one
            // runs the gate check through ExecuteBackGroundTask.
            var gateStatus = await this.ExecuteBackGroundTask(async cancellationToken => await GetTicketGateStatus(), "");

            // A card inside a local gate gets the local dialog, and inside a bullet gate or both
            // gets the bullet dialog. Either case returns, so purchase setup runs only for
            // outside.
            switch (gateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(InsideLocalCallback, "FooterTopButton_Click");
                    return;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(InsideBulletCallback, "FooterTopButton_Click");
                    return;
                default:
                    break;
            }

            // The purchase service is reset, then its PurchaseBusinessType subject is told New,
            // before the history-purchase checks and the fare request.
            _commuterPassPurchaseService.Initialize(true);
            _commuterPassPurchaseService.PurchaseBusinessType.OnNext(SuicaModel.CommuterPassPurchase.CommuterPassPurchaseBusinessType.New);

            // Related asks for confirmation and stops on false. NotRelation shows the unavailable
            // dialog and stops. Any other value goes straight to the fare request.
            if (this.HistoryPurchase == eHistoryPurchase.Related)
            {
                var yesOrNo = await this.ShowConfirmPurchaseCommuterPass.Handle(Unit.Default);
                if (yesOrNo == false) return;
            }
            else if (this.HistoryPurchase == eHistoryPurchase.NotRelation)
            {
                await ShowUnavailablePurchaseCommuterPass.Handle(Unit.Default);
                return;
            }

            // The fare request always uses New with no extra argument, matching the
            // business type set above.
            var response = await this.ExecuteBackGroundTask(async token => await _commuterPassPurchaseService.GetPassFareInfo(SuicaModel.CommuterPassPurchase.CommuterPassPurchaseBusinessType.New, null), "");

            // On a failed header nothing more happens in this handler and no transition is queued.
            if (WebApiUtil.Succeeded(response?.Header))
            {
                // Picks the card entry whose Cid matches the current one; if any link in the chain
                // is missing, ticketFace is null.
                var ticketFace = response?.CardList?.FirstOrDefault(x => x.Cid == Cid)?.CommuterPassInfo?.FareInfo?.TicketFace;

                var passType = (ticketFace?.PassType).ConvertCommuterPassType();
                // The off-peak notice is shown for the commuter and off-peak types, single and
                // double section. It is awaited before the transition is queued, so the user
                // sees it first.
                switch (passType)
                {
                    case SuicaModel.CommuterPassPurchase.PassType.CommuterPass:
                    case SuicaModel.CommuterPassPurchase.PassType.OffpeakCommuterPass:
                    case SuicaModel.CommuterPassPurchase.PassType.CommuterPassDoubleSection:
                    case SuicaModel.CommuterPassPurchase.PassType.OffpeakCommuterPassDoubleSection:
                        {
                            await this.ShowOffpeakMessageHistoryPurchase.Handle(Unit.Default);
                            break;
                        }
                }

                // The transition to period selection is handed to RegisterCallBack only after a
                // successful response and any off-peak notice.
                await RegisterCallBack(GetPassFareInfoCompletedCallback, "FooterTopButton_Click");
            }
        }

        private async Task InsideLocalCallback()
        {
            await this.ShowInsideLocalGate.Handle(Unit.Default);
        }

        private async Task InsideBulletCallback()
        {
            await this.ShowInsideBulletGate.Handle(Unit.Default);
        }

        /// <summary>
        /// Synchronous work, so it returns a completed task to fit the Task-returning callback
        /// shape.
        /// </summary>
        private Task GetPassFareInfoCompletedCallback()
        {
            Transition<CommuterPassSelectPeriodViewModel>();
            return Task.CompletedTask;
        }

        /// <summary>「継続購入」ボタンを押された時に呼ばれます</summary>
        private async Task FooterMiddleButton_Click()
        {
            // Same gate check and dialog split as the new-purchase handler, but with this flow's
            // own callback methods.
            var gateStatus = await GetTicketGateStatus();

            switch (gateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(GetTicketGateStatusInsideLocalCallback, "FooterMiddleButton_Click");
                    return;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(GetTicketGateStatusInsideBulletCallback, "FooterMiddleButton_Click");
                    return;
                default:
                    break;
            }

            // The continue-purchase service is reset before the fare request, which sends both IDm
            // and Cid of the current pass.
            _continuePassPurchaseService.Initialize(true);

            var code = await this.ExecuteBackGroundTask(async token =>
            {
                return await _continuePassPurchaseService.GetPassFareInfoWhenContinue(IDm, Cid);
            });

            // The request returns a business result code rather than a response; only a code
            // accepted by IsSuccessCode queues the transition.
            if (SuicaModel.Enum.BusinessResultCodeConstants.IsSuccessCode(code))
            {
                // This RegisterCallBack call is not awaited, so the handler can finish before the
                // call completes.
                RegisterCallBack(GetPassFareInfoWhenContinueCompletedCallback, "FooterMiddleButton_Click");
            }
        }

        private async Task GetTicketGateStatusInsideLocalCallback()
        {
            await this.ShowInsideLocalGate.Handle(Unit.Default);
        }

        private async Task GetTicketGateStatusInsideBulletCallback()
        {
            await this.ShowInsideBulletGate.Handle(Unit.Default);
        }

        /// <summary>
        /// Moves to period selection for a continued pass; any data it needs must already be in the
        /// continue-purchase service from the request above.
        /// </summary>
        private void GetPassFareInfoWhenContinueCompletedCallback()
        {
            Transition<ContinuousCommuterPassSelectPeriodViewModel>();
        }

        /// <summary>「変更」ボタンを押された時に呼ばれます</summary>
        private async Task FooterMiddle2Button_Click()
        {
            // The section-change flow makes no service call here; an outside card goes straight to
            // the notice-and-transition callback.
            var gateStatus = await GetTicketGateStatus();

            switch (gateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(InsideLocalWhenChangeSectionCallback, "FooterMiddle2Button_Click");
                    return;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(InsideBulletWhenChangeSectionCallback, "FooterMiddle2Button_Click");
                    return;
                default:
                    break;
            }

            await RegisterCallBack(GetTicketGateStatusCompleteCallback, "FooterMiddle2Button_Click");
        }

        private async Task InsideLocalWhenChangeSectionCallback()
        {
            await this.ShowInsideLocalGateWhenChangeSection.Handle(Unit.Default);
        }

        private async Task InsideBulletWhenChangeSectionCallback()
        {
            await this.ShowInsideBulletGateWhenChangeSection.Handle(Unit.Default);
        }

        /// <summary>
        /// The notice dialog is awaited first, so the transition to pass type selection happens
        /// only after the view completes that interaction.
        /// </summary>
        private async Task GetTicketGateStatusCompleteCallback()
        {
            // 変更
            await ChangePassNoticeDialog.Handle(Unit.Default);
            Transition<SelectPassTypeWhenChangeSectionViewModel>();
        }

        ///<summary>「定期券払いもどし」を押された時に呼ばれます</summary>
        private async Task FooterBottomButton_Click()
        {
            // Same gate split as the other handlers. The refund notice, service reset and
            // refund-info request all happen in the outside callback rather than here.
            var gateStatus = await GetTicketGateStatus();

            switch (gateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(InsideLocalWhenRefundCallback, "FooterBottomButton_Click");
                    return;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(InsideBulletWhenRefundCallback, "FooterBottomButton_Click");
                    return;
                default:
                    break;
            }

            await RegisterCallBack(GetTicketGateStatusWhenRefundCallback, "FooterBottomButton_Click");
        }

        private async Task InsideLocalWhenRefundCallback()
        {
            await this.ShowInsideLocalGateWhenRefund.Handle(Unit.Default);
        }

        private async Task InsideBulletWhenRefundCallback()
        {
            await this.ShowInsideBulletGateWhenRefund.Handle(Unit.Default);
        }

        private async Task GetTicketGateStatusWhenRefundCallback()
        {
            // 払戻し対象定期バナー情報の取得
            var banner = this._appStateService.CardList.Where(item => item.Cid == Cid && item.IDm == IDm).FirstOrDefault().BannerList;
            // The refund notice is skipped when this card already shows a passRefundReservation banner. It is
            // shown when the card has no banners or no such banner.
            if (banner is null || !banner.Any(item => item.NoticeContents == GetSuicaCardInfoResponse.eNoticeContents.passRefundReservation))
            {
                await RefundPassNoticeDialog.Handle(Unit.Default);
            }

            // The refund service is reset before the request. The request's return value is
            // discarded, and the completed callback reads RefundInfo, the property bound to the
            // service's RefundInfo stream in the constructor.
            _refundCommuterPassService.Initialize();

            await this.ExecuteBackGroundTask(async token => await _refundCommuterPassService.GetPassRefundInfoAsync(IDm, Cid), "");
            // Not awaited, like the call in the continue flow.
            RegisterCallBack(GetPassRefundInfoCompletedCallback, "GetTicketGateStatusWhenRefundCallback");
        }

        /// <summary>
        /// A TransferAccountFlg of true leads to the bank account registration guide. False, or a
        /// null RefundInfo or Pass, leads to the refund confirmation screen.
        /// </summary>
        private void GetPassRefundInfoCompletedCallback()
        {
            if (RefundInfo?.Pass?.TransferAccountFlg == true)
            {
                Transition<GuideRegisterBankAccountForRefundPassViewModel>();
            }
            else
            {
                Transition<ConfirmRefundCommuterPassViewModel>();
            }
        }
    }
}
