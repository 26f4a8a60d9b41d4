/*
 * Picks the displayed card from the current-card ID stream and the shared card list, then derives
 * the ticket's name, start date parts and amount as read-only properties that follow CurrentCard.
 * All these subscriptions are tied to the dialog's dispose bag, so they end when it is disposed.
 * The menu command fetches the ticket menu in a background task and registers the transition only
 * if the fetch reports success. The close command just signals the dismiss stream.
 */
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.EventTicket;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Suica.ViewModel.ADSC_04;

namespace Suica.ViewModel.ADSC_Main
{
    /// <summary>
    /// Dialog that shows the current card's event ticket and, from its menu button, loads the
    /// ticket menu data before moving to the ticket menu screen.
    /// </summary>
    public class EventTicketDialogViewModel : SuicaDialogBaseViewModel
    {
        /// <summary>
        /// イベントチケットサービス
        /// </summary>
        private IEventTicketService _eventTicketService;

        /// <summary>
        /// カード情報
        /// </summary>
        private ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card> _currentCard;
        /// <summary>
        /// Before the first card that has event ticket info arrives, this is null, so every derived
        /// string below is null too. A later ID whose card lacks ticket info is filtered out, so
        /// the previous card stays shown.
        /// </summary>
        public MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card CurrentCard => _currentCard.Value;

        /// <summary>
        /// イベント名称
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _eventCommodityName;
        public string EventCommodityName => _eventCommodityName.Value;

        /// <summary>
        /// 開催年
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _startDateYear;
        public string StartDateYear => _startDateYear.Value;

        /// <summary>
        /// 開催月
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _startDateMonth;
        public string StartDateMonth => _startDateMonth.Value;

        /// <summary>
        /// 開催日
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _startDateDay;
        public string StartDateDay => _startDateDay.Value;

        /// <summary>
        /// 金額
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _amount;
        public string Amount => _amount.Value;

        /// <summary>
        /// イベントチケットメニューボタン押下
        /// </summary>
        public ReactiveCommand<Unit, Unit> GoEventTicketMenuCommand { get; private set; }

        /// <summary>
        /// ×ボタン押下
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_CloseButton_Click { get; private set; }

        /// <summary>
        /// The card property must be built before the WhenAnyValue chains, because those chains
        /// read CurrentCard, which dereferences _currentCard.
        /// </summary>
        public EventTicketDialogViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IEventTicketService eventTicketService)
            : base(backgroundTaskService, appStateService)
        {
            _eventTicketService = eventTicketService;

            // カード情報
            _currentCard = _appStateService.CurrentSuicaCardCidSubject
                .Select(cid => _appStateService.CardList.FirstOrDefault(card => card.Cid == cid))
                .Where(currentCard => currentCard?.EventTicketInfo != null)
                .ToProperty(this, vm => vm.CurrentCard)
                .DisposeWith(_disposeBag);

            // イベント名称
            _eventCommodityName = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.EventTicketInfo?.TicketFace?.EventCommodityName)
                .ToProperty(this, vm => vm.EventCommodityName)
                .DisposeWith(_disposeBag);
            // 開催年
            _startDateYear = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.EventTicketInfo?.TicketFace?.StartDate?.Year.ToString())
                .ToProperty(this, vm => vm.StartDateYear)
                .DisposeWith(_disposeBag);
            // 開催月
            _startDateMonth = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.EventTicketInfo?.TicketFace?.StartDate?.Month.ToString())
                .ToProperty(this, vm => vm.StartDateMonth)
                .DisposeWith(_disposeBag);
            // 開催日
            _startDateDay = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.EventTicketInfo?.TicketFace?.StartDate?.Day.ToString())
                .ToProperty(this, vm => vm.StartDateDay)
                .DisposeWith(_disposeBag);
            // 金額
            _amount = this.WhenAnyValue(vm => vm.CurrentCard, currentCard => currentCard?.EventTicketInfo?.TicketFace)
                .Select(ticket =>
                {
                    // A missing ticket face and a missing amount both end as null, so the view
                    // sees one empty state for either case.
                    if (ticket == null) return null;
                    return ticket.Amount?.ToString();
                })
                .ToProperty(this, vm => vm.Amount)
                .DisposeWith(_disposeBag);


            // The async command runs the fetch; the close command below is synchronous because it
            // only emits a signal.
            GoEventTicketMenuCommand = CreateMSAsyncCommand(GoEventTicketMenuCommandImpl);
            // Closing does no loading or transition; it only pushes one value into _dismissStream.
            Cmd_CloseButton_Click = CreateMSCommand(() =>
            {
                // ダイアログを閉じる
                _dismissStream.OnNext(Unit.Default);
            });
        }

        /// <summary>
        /// イベントチケット情報取得API実行 + CallBack関数の処理登録
        /// </summary>
        private async Task GoEventTicketMenuCommandImpl()
        {
            // The menu info must be fetched before the callback is registered, so the transition
            // runs only after the background task has been awaited.
            bool success = false;
            // success starts false and is set only inside this lambda, so if the lambda does not
            // finish, the check below stops the transition.
            await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                // The result is returned to the background task and is also kept in the captured
                // local for the check after the await.
                success = await _eventTicketService.GetEventMenuInfo();
                return success;
            });
            // On a failed fetch the dialog stays open and no callback is registered.
            if (!success) return;
            // The transition is handed to RegisterCallBack instead of being called directly, so it
            // runs through that callback mechanism under the given key.
            RegisterCallBack(() =>
            {
                // The string key identifies this callback registration; it matches the method
                // name.
                Transition<EventTicketParentViewModel>();
            }, "GoEventTicketMenuCommandImpl");
        }
    }
}
