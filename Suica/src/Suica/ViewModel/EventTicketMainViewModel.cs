/*
 * Drives the event-ticket start screen. It mirrors the event ticket service's ticket face,
 * purchase conditions and refund info into bindable properties, and exposes two footer commands:
 * one buys again from history, the other refunds. Both commands first ask the FeliCa provider
 * whether the current card is inside a local or bullet-train gate; if so, they only raise a gate
 * popup through an Interaction. Outside the gates, the purchase command loads IC chip and purchase
 * info, then either moves to the purchase confirmation screen or shows a popup for the reason the
 * purchase is disabled. The refund command loads IC chip and refund info, then chooses between the
 * bank-account guide and the refund confirmation screen from the refund info.
 */
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.Constants;
using Suica.Model.Enum;
using Suica.Model.EventTicket;
using Suica.Model.Services;
using System;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using MFCCommonLibrary.Models;
using ReactiveUI;

namespace Suica.ViewModel
{
    /// <summary>
    /// イベントチケット_初期画面
    /// </summary>
    public class EventTicketMainViewModel : SuicaBaseViewModel
    {
        #region Interactions
        /// <summary>
        /// モバイル「Suica」（改札内）を表示する
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGate = new();

        /// <summary>
        /// モバイル「Suica」（ビュースイカ改札内）を表示する
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideBulletGate = new();

		/// <summary>
		/// モバイル「Suica」（改札内）を表示する（払戻時）
		/// </summary>
		public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefund = new();

		/// <summary>
		/// ビュースイカ改札内ポップアップを表示する（払戻時）
		/// </summary>
		public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefund = new();

		/// <summary>
		/// （有効なパスあり）ポップアップを表示する
		/// </summary>
		public Interaction<Unit, Unit> ShowValidPassPopup = new();

        /// <summary>
        /// （対象日以外）ポップアップを表示する
        /// </summary>
        public Interaction<string, Unit> ShowNotTargetDayPopup = new();

        /// <summary>
        /// （販売終了）ポップアップを表示する
        /// </summary>
        public Interaction<Unit, Unit> ShowSaleEndPopup = new();

        /// <summary>
        /// （エラー）ポップアップを表示する
        /// </summary>
        public Interaction<Unit, Unit> ShowErrorPopup = new();
        #endregion

        #region Constructor

        /// <summary>
        /// The order of wiring matters because later steps read earlier properties. The ticket
        /// visibility flag is read immediately to decide whether the start date, amount and status
        /// bindings are created. The event URL is read from TicketFace once, so IsSaleEnd reflects
        /// the face present when the view model is built, not later changes.
        /// </summary>
        public EventTicketMainViewModel(IBackgroundTaskService backgroundTaskService,
			Suica.Model.ApplicationStates.IAppStateService appStateService,
            IFelicaProvider felicaProvider,
            IEventTicketService eventTicketService) : base(backgroundTaskService, appStateService)
        {
            _felicaProvider = felicaProvider;
            _eventTicketService = eventTicketService;

            // Cid and IDm follow the app state's current-card subjects; Cid is the key
            // GetTicketGateStatus uses to look up card properties.
            _cid = appStateService.CurrentSuicaCardCidSubject
                .ToProperty(this, x => x.Cid);

			_idm = appStateService.CurrentSuicaCardIdmSubject
				.ToProperty(this, x => x.IDm);

			_ticketFace = _eventTicketService.TicketFace
                .ToProperty(this, vm => vm.TicketFace)
                .DisposeWith(_disposeBag);

            // Exactly one of the two visibility flags is true at a time, since both come from the
            // same face with opposite null tests.
            _llTicketContainer_Visibility = _eventTicketService.TicketFace
                .Select(x => x != null)
                .ToProperty(this, x => x.llTicketContainer_Visibility)
                .DisposeWith(_disposeBag);

            _llNoTicketContainer_Visibility = _eventTicketService.TicketFace
                .Select(x => x == null)
                .ToProperty(this, x => x.llNoTicketsContainer_Visibility)
                .DisposeWith(_disposeBag);

            // This value is read once, at construction. The block runs only if the helper already
            // holds a non-null face at that moment; otherwise the start date, Expired and Refund
            // helpers are not assigned and the date parts and amount stay null.
            if (llTicketContainer_Visibility)
            {
                // Projects each face pushed by the service to its start date, so StartDate follows
                // the service's face stream.
                _startDate = _eventTicketService.TicketFace?
                    .Select(face => face.StartDate)
                    .ToProperty(this, vm => vm.StartDate)
                    .DisposeWith(_disposeBag);

                // The parts are taken once from the current start date and formatted without
                // padding, so a month of 7 becomes "7", not "07". A null start date leaves all
                // three parts null.
                _startDateYear = StartDate?.Year.ToString();
                _startDateMonth = StartDate?.Month.ToString();
                _startDateDay = StartDate?.Day.ToString();
                // Rx's FirstOrDefault on the observable waits for its first face and yields null
                // if the stream completes empty. The amount is stored as text and is not updated
                // afterwards.
                _amount = _eventTicketService.TicketFace?.FirstOrDefault()?.Amount.ToString();

                // Status "1" marks the ticket as Expired and "2" marks it as Refund; any other
                // status leaves both false.
                _expired = _eventTicketService.TicketFace
                    .Select(x => x.Status.Equals("1"))
                    .ToProperty(this, vm => vm.Expired)
                    .DisposeWith(_disposeBag);

                _refund = _eventTicketService.TicketFace
                    .Select(x => x.Status.Equals("2"))
                    .ToProperty(this, vm => vm.Refund)
                    .DisposeWith(_disposeBag);
            }

            // A missing flag in the condition counts as false, so the matching footer button stays
            // disabled until the condition sets it.
            _canPurchaseFromHistory = _eventTicketService.Condition
                .Select(c => c.HistoryPurchaseFlag.GetValueOrDefault())
                .ToProperty(this, vm => vm.CanPurchaseFromHistory)
                .DisposeWith(_disposeBag);

            _canRefund = _eventTicketService.Condition
                .Select(c => c.RefundFlag.GetValueOrDefault())
                .ToProperty(this, vm => vm.CanRefund)
                .DisposeWith(_disposeBag);

            _refundInfo = _eventTicketService.RefundInfo
                .ToProperty(this, x => x.RefundInfo)
                .DisposeWith(_disposeBag);

            // Taken from the face at construction only; a null face or a face without a URL gives
            // null.
            _eventUrl = TicketFace?.EventUrl;

            // A missing event URL is treated as the end of the sale period.
            _isSaleEnd = _eventUrl == null;

            // The history purchase command can execute only while CanPurchaseFromHistory is true,
            // and re-evaluates whenever that property changes.
            Cmd_FooterTopButton_Click = CreateMSAsyncCommand(FooterTopButton_Click,
                canExecute: this.WhenAnyValue(x => x.CanPurchaseFromHistory));

            // The refund command is enabled by CanRefund in the same way.
            Cmd_FooterBottomButton_Click = CreateMSAsyncCommand(FooterBottomButton_Click,
                    canExecute: this.WhenAnyValue(x => x.CanRefund));
        }

        #endregion

        #region Public Property

        /// <summary>
        /// 履歴から購入ボタンのコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_FooterTopButton_Click { get; private set; }

        /// <summary>
        /// 払戻ボタンのコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_FooterBottomButton_Click { get; private set; }

		/// <summary>
		/// (Suica本体) 顧客番号
		/// </summary>
		public string Cid => _cid.Value;

		/// <summary>
		/// (Suica本体) IDm 
		/// </summary>
		public string IDm => _idm.Value;

        /// <summary>
        /// （チケット情報）券面
        /// </summary>
        public GetEventMenuInfoResponse.TicketFace TicketFace => _ticketFace.Value;

        /// <summary>
        /// 有効期間_開始日
        /// </summary>
        public DateTime? StartDate => _startDate.Value;

        /// <summary>
        /// The start-date parts and Amount are plain settable properties filled once in the
        /// constructor. They are not helpers that track the service.
        /// </summary>
        private string? _startDateYear;
        /// <summary>
        /// 有効期間_開始日_年
        /// </summary>
        public string? StartDateYear
        {
            get => _startDateYear;
            set => this.RaiseAndSetIfChanged(ref _startDateYear, value);
        }

        private string? _startDateMonth;
        /// <summary>
        /// 有効期間_開始日_月
        /// </summary>
        public string? StartDateMonth
        {
            get => _startDateMonth;
            set => this.RaiseAndSetIfChanged(ref _startDateMonth, value);
        }

        private string? _startDateDay;
        /// <summary>
        /// 有効期間_開始日_日
        /// </summary>
        public string? StartDateDay
        {
            get => _startDateDay;
            set => this.RaiseAndSetIfChanged(ref _startDateDay, value);
        }

        private string? _amount;
        /// <summary>
        /// 金額
        /// </summary>
        public string? Amount
        {
            get => _amount;
            set => this.RaiseAndSetIfChanged(ref _amount, value);
        }

		/// <summary>
		/// 履歴から購入ボタンを有効化するか
		/// </summary>
		public bool CanPurchaseFromHistory => _canPurchaseFromHistory.Value;

		/// <summary>
		/// 払戻ボタンを有効化するか
		/// </summary>
		public bool CanRefund => _canRefund.Value;

		/// <summary>
		/// チケット情報の有無
		/// </summary>
		public bool llTicketContainer_Visibility => _llTicketContainer_Visibility.Value;

		/// <summary>
		/// 購入期限切れ
		/// </summary>
		public bool Expired => _expired.Value;

		/// <summary>
		/// 払戻期限切れ
		/// </summary>
		public bool Refund => _refund.Value;

		/// <summary>
		/// チケット情報の有無
		/// </summary>
		public bool llNoTicketsContainer_Visibility => _llNoTicketContainer_Visibility.Value;

		/// <summary>
		/// 払戻情報取得のレスポンスの払戻情報
		/// </summary>
		public GetEventRefundInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;

        /// <summary>
        /// EventUrl and IsSaleEnd are also settable; RaiseAndSetIfChanged notifies the view only
        /// when the new value differs.
        /// </summary>
        private string? _eventUrl;
        /// <summary>
        /// （イベントチケット購入）購入サイトへ移行するURL
        /// </summary>
        public string? EventUrl
        {
            get => _eventUrl;
            set => this.RaiseAndSetIfChanged(ref _eventUrl, value);
        }

        private bool _isSaleEnd;
        /// <summary>
        /// （イベントチケット購入）販売期間終了フラグ
        /// </summary>
        public bool IsSaleEnd
        {
            get => _isSaleEnd;
            set => this.RaiseAndSetIfChanged(ref _isSaleEnd, value);
        }
        #endregion

        #region Private Member

        private readonly IFelicaProvider _felicaProvider;

        private readonly IEventTicketService _eventTicketService;
		
		private readonly ObservableAsPropertyHelper<string> _cid;
		
		private readonly ObservableAsPropertyHelper<string> _idm;

		private readonly ObservableAsPropertyHelper<GetEventMenuInfoResponse.TicketFace> _ticketFace;

        /// <summary>
        /// Assigned only inside the constructor's visibility check, like the _expired and _refund
        /// helpers.
        /// </summary>
        private readonly ObservableAsPropertyHelper<DateTime?> _startDate;

		private readonly ObservableAsPropertyHelper<bool> _canPurchaseFromHistory;

		private readonly ObservableAsPropertyHelper<bool> _canRefund;

		private readonly ObservableAsPropertyHelper<bool> _llTicketContainer_Visibility;

		private readonly ObservableAsPropertyHelper<bool> _expired;

		private readonly ObservableAsPropertyHelper<bool> _refund;

        private readonly ObservableAsPropertyHelper<bool> _llNoTicketContainer_Visibility;

        /// <summary>
        /// Feeds RefundInfo, which the refund completion callback reads to choose the next screen.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetEventRefundInfoResponse.RefundInfo> _refundInfo;

        #endregion

        #region Method

        /// <summary>
        /// Suicaのカード状態の取得処理 
        /// </summary>
        /// <returns>TicketGateStatus</returns>
        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
            // Looks up properties for the current Cid only and keeps the first entry. If none
            // comes back, the null falls through to the discard arm and counts as outside.
            var cardProperty = (await _felicaProvider.GetCardProperties([Cid]))
                .FirstOrDefault();

            // The arms map the two flags as follows: both true gives insideBoth, only the local
            // flag gives insideLocal, and only the bullet flag gives insideBullet. Both false
            // reaches the discard arm as outside.
            return cardProperty switch
            {
                { IsInStation: true, IsInBulletTrainStation: true } => TicketGateStatus.insideBoth,
                { IsInStation: true, IsInBulletTrainStation: false } => TicketGateStatus.insideLocal,
                { IsInStation: false, IsInBulletTrainStation: true } => TicketGateStatus.insideBullet,
                _ => TicketGateStatus.outside
            };
        }

        /// <summary>
        /// (Suica本体)「○○チケットを購入する」ボタン（履歴タップ時）
        /// </summary>
        /// <returns></returns>
       private async Task FooterTopButton_Click()
        {
            // The gate check runs inside ExecuteBackGroundTask, and its result picks which branch
            // handles the click.
            TicketGateStatus ticketGateStatus = await ExecuteBackGroundTask(async cancellationToken =>
            {
                return await GetTicketGateStatus();
            });
            switch (ticketGateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(InsideLocalCallback);
                    break;
                case TicketGateStatus.insideBullet:
                // Being inside a bullet gate, with or without a local gate, shows the bullet-gate
                // popup, so insideBoth behaves like insideBullet.
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(InsideBulletCallback);
                    break;
                default:
                    // A missing event code becomes 0 before it is sent with the purchase request.
                    var eventCode = TicketFace.EventCode.GetValueOrDefault();
					var condition = await ExecuteBackGroundTask(async token =>
                    {
						// IC chip info is fetched before purchase info. The purchase request uses
						// the History business type, the event code and the face's original date.
						await _eventTicketService.GetEventIcChipInfo();
						return await _eventTicketService.GetEventPurchaseInfo(PurchaseEventTicketInfoBusinessType.History, eventCode, TicketFace.OriginalDate);
                    });

                    // A null condition means nothing blocks the purchase. The event code is pushed
                    // to the service's EventCode subject before the transition to the confirmation
                    // screen is registered.
                    if (condition == null)
                    {
                        _eventTicketService.EventCode.OnNext(eventCode);
                        RegisterCallBack(ConfirmPurchaseEventTicketCallback);
                        return;
                    }
                    else
                    {
                        // Each known disable reason has its own popup; any other reason shows the
                        // generic error popup.
                        switch (condition.DisableReason)
                        {
                            case eEventTicketDisableReason.ValidPassPurchaseAndNotPackage:
                                await RegisterCallBack(ValidPassCallback);
                                break;
                            case eEventTicketDisableReason.NotTargetDay:
                                await RegisterCallBack(NotTargetDayCallback);
                                break;
                            case eEventTicketDisableReason.SaleEnd:
                                await RegisterCallBack(SaleEndCallback);
                                break;
                            default:
                                await RegisterCallBack(ErrorCallback);
                                break;
                        }
                    }
                    break;
            }
        }

		/// <summary>
		/// 「○○チケットのご購入」画面に遷移する
		/// </summary>
		private void ConfirmPurchaseEventTicketCallback()
        {
			// Opens the purchase confirmation screen; it is reached only when the purchase info
			// returned no blocking condition.
			Transition<EventTicketConfirmEventTicketViewModel>();
        }

		/// <summary>
		/// 「有効なパスなのでチケットの購入不可のエラー」ポップアップ (履歴）を表示する
		/// </summary>
		/// <returns></returns>
		private async Task ValidPassCallback()
        {
            // Awaiting Handle waits until the view's registered handler has finished with the
            // popup.
            await ShowValidPassPopup.
 Handle(Unit.Default);
		}

		/// <summary>
		/// 「対象日以外のエラー」ポップアップ (履歴）を表示する
        /// </summary>
        /// <returns></returns>
        private async Task NotTargetDayCallback()
        {
            // Takes the first URL from PurchaseTicketFace and passes it to the popup; a null face
            // passes null.
            var eventUrl = await _eventTicketService.PurchaseTicketFace.Select(face => face?.EventUrl).FirstOrDefaultAsync();
            await ShowNotTargetDayPopup.Handle(eventUrl);
        }

		/// <summary>
		/// 「販売終了のエラー」ポップアップ (履歴）を表示する
		/// </summary>
        /// <returns></returns>
        private async Task SaleEndCallback()
        {
            // Reached when the purchase info reports SaleEnd as the disable reason.
            await ShowSaleEndPopup.Handle(Unit.Default);
        }

		/// <summary>
		/// 「エラー」ポップアップを表示する
        /// </summary>
        /// <returns></returns>
        private async Task ErrorCallback()
        {
            // Fallback for any disable reason without its own popup.
            await ShowErrorPopup.Handle(Unit.Default);
        }

		/// <summary>
		/// モバイル「Suica」（改札内）を表示する
		/// </summary>
		/// <returns></returns>
		private async Task InsideLocalCallback()
		{
			// Purchase-path popup for a card inside a local gate only.
			await ShowInsideLocalGate.Handle(Unit.Default);
		}

		/// <summary>
		/// モバイル「Suica」（ビュースイカ改札内）を表示する
		/// </summary>
		/// <returns></returns>
		private async Task InsideBulletCallback()
		{
			// Purchase-path popup for a card inside a bullet-train gate, including one also inside
			// a local gate.
			await ShowInsideBulletGate.Handle(Unit.Default);
		}

		/// <summary>
		/// (Suica本体)フッターボタン
		/// </summary>
		/// <returns></returns>
		private async Task FooterBottomButton_Click()
		{
			// This gate check is awaited directly, not through ExecuteBackGroundTask. The branches
			// match the purchase button but use the refund variants of the gate popups.
			var ticketGateStatus = await GetTicketGateStatus();
			switch (ticketGateStatus)
			{
				case TicketGateStatus.insideLocal:
					await RegisterCallBack(InsideLocalWhenRefundCallback);
					break;
				case TicketGateStatus.insideBullet:
				case TicketGateStatus.insideBoth:
					await RegisterCallBack(InsideBulletWhenRefundCallback);
					break;
				default:
					await RegisterCallBack(GetTicketGateStatusWhenRefundCallback);
					break;
			}
		}

        /// <summary>
        /// モバイル「Suica」（改札内）を表示する
        /// </summary>
        /// <returns></returns>
        private async Task InsideLocalWhenRefundCallback()
        {
			// Refund-path counterpart of the local-gate popup.
			await ShowInsideLocalGateWhenRefund.Handle(Unit.Default);
		}

        /// <summary>
        /// ビュースイカ改札内ポップアップを表示する
        /// </summary>
        /// <returns></returns>
        private async Task InsideBulletWhenRefundCallback()
        {
			// Refund-path counterpart of the bullet-gate popup, also used for insideBoth.
			await ShowInsideBulletGateWhenRefund.Handle(Unit.Default);
		}

        /// <summary>
        /// パス払戻画面を表示する
        /// </summary>
        private async Task GetTicketGateStatusWhenRefundCallback()
        {
            // IC chip info is loaded before refund info. The completion callback is registered
            // only after both calls finish.
            await ExecuteBackGroundTask(async token =>
            {
                await _eventTicketService.GetEventIcChipInfo();
                await _eventTicketService.GetRefundEventTicketInfo();
            });
            RegisterCallBack(GetPassRefundInfoCompletedCallback);
        }

        /// <summary>
        /// パス払戻情報取得後の妥当性チェック
        /// </summary>
        private void GetPassRefundInfoCompletedCallback()
        {
            // Null-conditional access sends a missing refund info, a missing event, or a flag that
            // is false or null to the refund confirmation screen. Only an explicit true goes to
            // the bank-account guide.
            if (RefundInfo?.Event?.TransferAccountFlg == true)
            {
                //(旅ナカ)（パス払戻）口座URL
                Transition<GuideRegisterBankAccountForRefundEventTicketViewModel>();
                return;
            }
            //(旅ナカ)（パス払戻）確認 
            Transition<EventTicketConfirmRefundEventTicketViewModel>();
        }
        #endregion
    }
}
