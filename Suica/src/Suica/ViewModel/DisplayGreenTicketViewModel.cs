/*
 * Displays the green ticket held on the current card and offers three actions on it. The
 * constructor turns `CurrentCard`, and the base class flags `ExistsGreenTicket`, `Punched` and
 * `Expired`, into read-only display properties with `WhenAnyValue` and `ToProperty`. It disposes
 * every subscription through `_disposeBag`. The top button registers or unregisters the shown
 * section as a favorite, the middle button buys the reverse-direction ticket, and the bottom
 * button either starts a refund or buys the same section again. Network work runs through the base
 * class background task. Screen changes go through `RegisterCallBack` followed by `Transition`,
 * and the view reacts to dialogs through the `Interaction` fields.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

using ReactiveUI;

using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Util;

using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Extensions;
using Suica.Model.GreenTicket;
using Suica.Model.Services;
using Suica.Model.Utils;

using Suica.Debug.Utility;

using static Suica.ViewModel.ValueConverters;

namespace Suica.ViewModel
{
    /// <summary>
    /// 申込済 の 表示画面
    /// </summary>
    public class DisplayGreenTicketViewModel : CheckGreenPurchasableViewModelBase
    {
        /// <summary>
        /// Services passed in by the constructor; the favorite manager supplies both the stored
        /// section list and the change stream that `_isFavoriteRegisteredSection` listens to.
        /// </summary>
        private IFavoriteGreenSectionManager _favoriteGreenSectionManager;
        private IRefundGreenTicketService _refundGreenTicketService;
        private IBuyNewGreenTicketService _buyNewGreenTicketService;

        /// <summary>
        /// 往復切符が成立している場合、真になるプロパティ
        /// </summary>
        private ObservableAsPropertyHelper<bool> _isReversible;

        /// <summary>
        /// 登録済みのお気に入り区間である場合、真になるプロパティ
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isFavoriteRegisteredSection;

        /// <summary>
        /// グリーン券が表示されている区間の出発駅
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _departureStation;

        /// <summary>
        /// グリーン券が表示されている区間の到着駅
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _arrivalStation;

        /// <summary>
        /// 有効開始時間 年
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _validPeriodYear;

        /// <summary>
        /// 有効開始時間 月
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _validPeriodMonth;

        /// <summary>
        /// 有効開始時間 日
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _validPeriodDay;

        /// <summary>
        /// 価格
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _price;

        /// <summary>
        /// 種別
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _priceType;

        /// <summary>
        /// 使用済みのグリーン券が存在する場合、真
        /// </summary>
        private ObservableAsPropertyHelper<bool> _existsUsedGreenTicket;

        /// <summary>
        /// 払戻中であるかどうか
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetSuicaCardInfoResponse.eRefundReservationState?> _refundReservationState;

        /// <summary>
        /// Each Interaction is handled by the view; awaiting `Handle` suspends the running command
        /// until the view's handler finishes, so dialogs complete before the next step.
        /// </summary>
        public Interaction<Unit, Unit> ShowFavoriteError=new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowRegisterFavoriteComplete = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowRefundCaution = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowRefundError = new Interaction<Unit, Unit>();

        /// <summary>
        /// 上部のボタンをクリックしたときのイベント
        /// </summary>
        public ReactiveCommand<Unit, Unit> TopButton_Click { get; }

        /// <summary>
        /// 中部のボタンをクリックしたときのイベント
        /// </summary>
        public ReactiveCommand<Unit, Unit> MiddleButton_Click { get; }

        /// <summary>
        /// 下部のボタンをクリックしたときのイベント
        /// </summary>
        public ReactiveCommand<Unit, Unit> BottomButton_Click { get; }

        /// <summary>
        /// 往復切符が成立しているとき、trueを返すプロパティ
        /// </summary>
        private IObservable<bool> IsReversibleSection => this.WhenAnyValue(vm => vm.CurrentCard).Select(currentCard => currentCard?.GreenTicketInfo?.Condition?.IsReversible ?? false);

        /// <summary>
        /// Mirrors `IsReversibleSection`; the same source also gates `MiddleButton_Click`, so the
        /// property and the button's enabled state agree.
        /// </summary>
        public bool IsReversible => _isReversible.Value;

        /// <summary>
        /// 登録済みのお気に入り区間である場合、trueを返すプロパティ
        /// </summary>
        public bool IsFavoriteRegisteredSection => _isFavoriteRegisteredSection.Value;

        /// <summary>
        /// 払い戻しボタンを表示するかどうか
        /// </summary>
        public bool IsShowRefund => IsExistsUnusedValidGreenTicket || !ExistsGreenTicket;

        /// <summary>
        /// Null while the card, ticket info or ticket face is missing; these names are what the
        /// favorite and purchase methods send on.
        /// </summary>
        public string DepartureStation => _departureStation.Value;

        public string ArrivalStation => _arrivalStation.Value;

        /// <summary>
        /// 有効開始時間 年
        /// </summary>
        public string ValidPeriodYear => _validPeriodYear.Value;

        /// <summary>
        /// 有効開始時間 月
        /// </summary>
        public string ValidPeriodMonth => _validPeriodMonth.Value;

        /// <summary>
        /// 有効開始時間 日
        /// </summary>
        public string ValidPeriodDay => _validPeriodDay.Value;

        /// <summary>
        /// 価格
        /// </summary>
        public string Price => _price.Value;

        /// <summary>
        /// 種別
        /// </summary>
        public string PriceType => _priceType.Value;

        /// <summary>
        /// 使用済みのグリーン券が存在する場合、真
        /// </summary>
        public bool ExistsUsedGreenTicket => _existsUsedGreenTicket.Value;

        /// <summary>
        /// 払い戻し予約中かどうか
        /// </summary>
        private GetSuicaCardInfoResponse.eRefundReservationState? RefundReservationState => _refundReservationState.Value;

        public DisplayGreenTicketViewModel(IBackgroundTaskService backgroundTaskService,
                                     IAppStateService appState,
                                     IFavoriteGreenSectionManager favoriteGreenSectionManager,
                                     IRefundGreenTicketService refundGreenTicketService,
                                     IBuyNewGreenTicketService buyNewGreenTicketService,
                                     IGreenTicketViewParam greenTicketViewParam) : base(backgroundTaskService, appState, greenTicketViewParam)
        {
            _favoriteGreenSectionManager = favoriteGreenSectionManager;
            _refundGreenTicketService = refundGreenTicketService;
            _buyNewGreenTicketService = buyNewGreenTicketService;

            // Each `?.` step lets a card without a green ticket produce null instead of throwing.
            _departureStation = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.GreenTicketInfo?.TicketFace?.DepartureStation)
                .ToProperty(this, vm => vm.DepartureStation)
                .DisposeWith(_disposeBag);

            _arrivalStation = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.GreenTicketInfo?.TicketFace?.ArrivalStation)
                .ToProperty(this, vm => vm.ArrivalStation)
                .DisposeWith(_disposeBag);

            // Year, month and day are taken from `PurchaseDate` and printed without padding, so a
            // March date gives "3", not "03"; a missing date yields null.
            _validPeriodYear = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Year.ToString())
                .ToProperty(this, vm => vm.ValidPeriodYear)
                .DisposeWith(_disposeBag);

            _validPeriodMonth = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Month.ToString())
                .ToProperty(this, vm => vm.ValidPeriodMonth)
                .DisposeWith(_disposeBag);

            _validPeriodDay = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Day.ToString())
                .ToProperty(this, vm => vm.ValidPeriodDay)
                .DisposeWith(_disposeBag);

            // Formats `Fare` with grouping and a yen suffix, e.g. 1000 becomes "1,000 円"; a null
            // fare stays null.
            _price = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.GreenTicketInfo?.TicketFace)
                .Select(ticket => ticket?.Fare?.ToString("#,0 円"))
                .ToProperty(this, vm => vm.Price)
                .DisposeWith(_disposeBag);

            // The fare type goes through `PriceTypeConverter` from the statically imported
            // `ValueConverters`.
            _priceType = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.GreenTicketInfo?.TicketFace?.FareType)
                .Select(PriceTypeConverter)
                .ToProperty(this, vm => vm.PriceType)
                .DisposeWith(_disposeBag);

            // Recomputes when either the card or the favorite list changes. `CombineLatest` emits
            // only after both sources have produced a value. A section counts as registered only
            // when both stations match one stored entry exactly. Results are delivered on the main
            // thread scheduler so UI notifications happen there.
            _isFavoriteRegisteredSection = this.WhenAnyValue(vm => vm.CurrentCard)
                .CombineLatest(_favoriteGreenSectionManager.NotifyDataSetChangedStream, (card, _) => favoriteGreenSectionManager.FavoriteSectionLists.Any(section => section.DepartureStation == (card?.GreenTicketInfo?.TicketFace?.DepartureStation) && section.ArrivalStation == (card?.GreenTicketInfo?.TicketFace?.ArrivalStation)))
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.IsFavoriteRegisteredSection)
                .DisposeWith(_disposeBag);

            // Kept private; read by `GreenRefundInfoCompletedCallback` to choose the refund
            // screen.
            _refundReservationState = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.GreenTicketInfo?.Condition?.RefundReservationState)
                .ToProperty(this, vm => vm.RefundReservationState)
                .DisposeWith(_disposeBag);

            // True only for an existing ticket that is punched or expired, e.g. exists=true,
            // punched=false, expired=true gives true, while exists=false always gives false.
            _existsUsedGreenTicket = this.WhenAnyValue(vm=>vm.ExistsGreenTicket,vm=>vm.Punched,vm=>vm.Expired,(bool exists,bool punched,bool expired)=> exists && (punched || expired))
                                         .ToProperty(this,vm=>vm.ExistsUsedGreenTicket)
                                         .DisposeWith(_disposeBag);

            // `IsReversibleSection` builds a new observable on each access, so this property and
            // the middle button hold separate subscriptions to `CurrentCard`.
            _isReversible = IsReversibleSection.ToProperty(this, vm => vm.IsReversible)
                                               .DisposeWith(_disposeBag);

            // Enabled only while a green ticket exists; the current `IsFavoriteRegisteredSection`
            // value decides at click time whether this unregisters or registers.
            TopButton_Click = CreateMSAsyncCommand(() => IsFavoriteRegisteredSection ? UnregisterFavoriteCommandImpl() : RegisterFavoriteCommandImpl(), this.WhenAnyValue(vm => vm.ExistsGreenTicket));
            // Passing false makes `PurchaseCommandImpl` swap the stations, buying the return trip;
            // enabled only while the ticket condition is reversible.
            MiddleButton_Click = CreateMSAsyncCommand(() => PurchaseCommandImpl(false), IsReversibleSection);
            // With an unused valid ticket this starts a refund; otherwise it buys the same section
            // again with `isSameSection` = true.
            BottomButton_Click = CreateMSAsyncCommand(() => IsExistsUnusedValidGreenTicket ? GoRefundImpl() : PurchaseCommandImpl(true), this.WhenAnyValue(vm => vm.ExistsGreenTicket));
        }

        /// <summary>
        /// 払戻情報をわりれる
        /// </summary>
        private async Task GoRefundImpl()
        {
            // When the card's banners include a green refund reservation notice, a caution dialog
            // is shown and awaited before the refund information request is sent.
            if (CurrentCard.BannerList!=null && CurrentCard.BannerList.Any(item => item.NoticeContents == GetSuicaCardInfoResponse.eNoticeContents.greenRefundReservation))
            {
                await ShowRefundCaution.Handle(Unit.Default);
            }

            // ここでbackgroundTaskを実行
            var businessResultCode = await ExecuteBackGroundTask(async cancellationToken => await _refundGreenTicketService.GetGreenRefundInfo());

            // On a success code the transition callback is registered without awaiting; on failure
            // the error callback is registered and awaited.
            if (businessResultCode.IsSuccessCode())
            {
                RegisterCallBack(GreenRefundInfoCompletedCallback); // 払戻処理画面へ
            }else
            {
                await RegisterCallBack(GreenRefundInfoFailuredCallback);
            }
        }

        /// <summary>
        /// USE20　払戻情報取得API完了後のCallback
        /// 払戻情報取得APIを実行した後のCallbackに登録するメソッドです。
        /// </summary>
        private void GreenRefundInfoCompletedCallback()
        {
            // Only the `bankAccount` state leads to the bank account refund screen; every other
            // state, including null, goes to the refund confirmation screen.
            if (RefundReservationState == GetSuicaCardInfoResponse.eRefundReservationState.bankAccount)
            {
                Transition<RefundGreenTicketByBankAccountViewModel>();
            }
            else
            {
                Transition<RefundGreenTicketConfirmViewModel>();
            }
        }

        /// <summary>
        /// USE20　払戻情報取得API失敗時のCallback
        /// 払戻情報取得APIを実行した後のCallbackに登録するメソッドです。
        /// </summary>
        private async Task GreenRefundInfoFailuredCallback()
        {
            // Shows the refund error dialog through the view; nothing else changes on this screen.
            await ShowRefundError.Handle(Unit.Default);
        }

        /// <summary>
        /// お気に入り区間に登録します。
        /// </summary>
        private async Task RegisterFavoriteCommandImpl()
        {
            // 画面の表示名都合上5件以上は登録できない
            if (_favoriteGreenSectionManager.FavoriteSectionLists.Count() >= 5)
            {
                // With 5 or more stored sections, this shows the error and returns before any
                // station is pushed or any request is sent.
                await ShowFavoriteError.Handle(Unit.Default);
                return;
            }

            // ViewModelに保持している、出発駅・到着駅の駅名をお気に入り区間データの登録・削除データ取得管理クラスに渡します。
            _favoriteGreenSectionManager.RegisterFavoriteDeparture.OnNext(DepartureStation);
            // Stations are pushed into the manager's subjects before the registration request is
            // made.
            _favoriteGreenSectionManager.RegisterFavoriteArrival.OnNext(ArrivalStation);

            /// ここでbackgroundTaskを実行
            await ExecuteBackGroundTask(async cancellationToken =>{
                // 登録処理が正常終了したら
                if (WebApiUtil.Succeeded((await _favoriteGreenSectionManager.RegisterFavoriteSectionAsync(DepartureStation, ArrivalStation)).Header))
                {
                    // お気に入り区間を取得し、登録が成功しているか見る
                    if (WebApiUtil.Succeeded((await _favoriteGreenSectionManager.GetGreenTicketInfoAsync())?.Header))
                    {
                        // The completion dialog appears only when both the registration and the
                        // following re-fetch succeed; a failure in either ends the task with no
                        // message from this method.
                        await ShowRegisterFavoriteComplete.Handle(Unit.Default);

                        // After the dialog, the manager is re-initialised and the card info is
                        // fetched again.
                        _favoriteGreenSectionManager.Initialize();
                        await _appStateService.GetSuicaCardInfoAsync(true);                        
                    }
                }
            });
        }

        /// <summary>
        /// お気に入り区間の登録を解除します。
        /// </summary>
        private async Task UnregisterFavoriteCommandImpl()
        {
            await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                // Collects every stored entry matching both stations, carrying
                // `RegisteredDateTime` into the request, so duplicates are all deleted; with no
                // match the list is empty.
                var deleteList = _favoriteGreenSectionManager.FavoriteSectionLists.Where(s => s.ArrivalStation == ArrivalStation && s.DepartureStation == DepartureStation).Select(s => new MobileSuicaNGAPI.API.NAKHGR.DeleteFavoriteSectionRequest.FavoriteSection { DepartureStation = s.DepartureStation, ArrivalStation = s.ArrivalStation, RegisteredDateTime = s.RegisteredDateTime }).ToList();
                // お気に入り区間情報削除処理
                if (await _favoriteGreenSectionManager.DeleteFavoriteSectionAsync(deleteList))
                {
                    // Card info is refreshed only when the delete call reports true.
                    await _appStateService.GetSuicaCardInfoAsync(true);
                }
            });
        }

        /// <summary>
        /// 表示中のグリーン券・新しく発売するグリーン券
        /// に対し、既に購入しているか
        /// </summary>
        private async Task PurchaseCommandImpl(bool isSameSection)
        {
            // Stops here when the base class purchasability check fails.
            if (!await CheckPurchasableAndNoticeIfCant())return;

            // Any notice about an existing unused ticket is awaited before purchase data is set.
            await NoticeIfExistsUnused();

            // 条件を満たしていれば購入に必要な駅情報をセット
            _buyNewGreenTicketService.DecidedDeparture.OnNext(isSameSection ? DepartureStation : ArrivalStation);
            // Example: with A→B displayed, isSameSection=false sets departure B and arrival A;
            // true keeps A→B.
            _buyNewGreenTicketService.DecidedArrival.OnNext(isSameSection ? ArrivalStation : DepartureStation);
            // The purchase method is always set to New from this screen.
            _buyNewGreenTicketService.PurchaseGreenWay.OnNext(PurchaseGreenWay.New);

            // Runs through `_backgroundTaskService` directly. It compares for exactly `Succeeded`,
            // unlike the `IsSuccessCode` check in the refund path.
            var businessResultCode = await _backgroundTaskService.ExecuteBackGroundTask(async token => await _buyNewGreenTicketService.GetGreenFareAsync());
            // Only Succeeded leads to the confirm screen. Any other result code leaves the user on this
            // screen with no message from this method.
            if (businessResultCode == BusinessResultCode.Succeeded)
            {
                RegisterCallBack(GreenFareCompletedCallback);
            }
        }

        /// <summary>
        /// 運賃照会に成功した
        /// </summary>
        private void GreenFareCompletedCallback()
        {
            // Reached only after a successful fare lookup; opens the purchase confirmation screen
            // using the stations and purchase method already pushed to
            // `_buyNewGreenTicketService`.
            Transition<BuyNewGreenTicketConfirmViewModel>();
        }
    }
}
