/*
 * Turns each button of the ticket menu dialog into a command, covering green tickets, commuter
 * passes, event tickets, two interaction-backed buttons and cancel. The navigating commands fetch
 * data through ExecuteBackGroundTask first and call Transition only when that fetch reports
 * success, so on failure the dialog simply stays open. Both green ticket commands share
 * GetGreenTicketConditionAndInfo, which stores the sales condition response in
 * _greenTicketViewParam before any navigation. The card identifiers CurrentCid and CurrentIDm
 * mirror app state subjects and feed the commuter pass request.
 */
using MobileSuicaNGAPI.API.NAKHGR;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using Suica.Model.GreenTicket;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.EventTicket;
using Expression = System.Linq.Expressions.Expression;
using System;
using System.Threading.Tasks;
using static Suica.ViewModel.CommuterPassMainParentViewModel;
using static Suica.ViewModel.GreenTicketParentViewModel;
using System.Reactive;
using System.Reactive.Subjects;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterTicketInfo;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Suica.Model.Extensions;

namespace Suica.ViewModel
{
	public class TicketMenuDialogViewModel : SuicaDialogBaseViewModel
	{

		/// <summary>
		/// Shared parameter object written here before green ticket transitions; since Transition
		/// takes no arguments, the chosen display type and the condition response travel through
		/// it.
		/// </summary>
		private readonly IGreenTicketViewParam _greenTicketViewParam;
		private readonly ITopMenuSessionProvider _topMenuSessionProvider;
		private readonly IEventTicketService _eventTicketService;
		private readonly IOneShotCreditCardService _oneShotCreditCardService;

		private readonly ObservableAsPropertyHelper<string> _currentCid;
		private readonly ObservableAsPropertyHelper<string> _currentIDm;

		/// <summary>
		/// Awaited by the Ekinet and Exic commands, which finish only when a handler registered by
		/// the view answers; ReactiveUI's Handle throws if no handler is registered.
		/// </summary>
		public Interaction<Unit, Unit> Cmd_Ekinet_Interaction = new();
		public Interaction<Unit, Unit> Cmd_Exic_Interaction = new();

		public TicketMenuDialogViewModel(
			IBackgroundTaskService backgroundTaskService,
			IAppStateService appStateService,
			IGreenTicketViewParam greenTicketViewParam,
			ITopMenuSessionProvider topMenuSessionProvider,
			IEventTicketService eventTicketService,
			IOneShotCreditCardService oneShotCreditCardService
			)
			 : base(
				  backgroundTaskService: backgroundTaskService,
				  appStateService: appStateService)
		{
			_greenTicketViewParam = greenTicketViewParam;
			_topMenuSessionProvider = topMenuSessionProvider;
			_eventTicketService = eventTicketService;
			_oneShotCreditCardService = oneShotCreditCardService;

			Cmd_GreenTicketFavoriteSection_Click = CreateMSAsyncCommand(GoGreenTicketFavoriteImpl);
			Cmd_PurchaseNewGreenTicket_Click = CreateMSAsyncCommand(GoPurchaseGreenTicketImpl);
			Cmd_PurchaseCommuterPass_Click = CreateMSAsyncCommand(GoCommuterPassMenuImpl);
			Cmd_EventTicket_Click = CreateMSAsyncCommand(Cmd_EventTicket_ClickImpl);
			Cmd_CancelButton_Click = CreateMSCommand(Cmd_CancelButton_ClickImpl);
			Cmd_Ekinet_Click = CreateMSAsyncCommand(Cmd_Ekinet_ClickImpl);
			Cmd_Exic_Click = CreateMSAsyncCommand(Cmd_Exic_ClickImpl);

			// ToProperty keeps CurrentCid equal to the latest value of the app state subject, and
			// DisposeWith ends that subscription when _disposeBag is disposed.
			_currentCid = this._appStateService.CurrentSuicaCardCidSubject
					.ToProperty(this, x => x.CurrentCid)
					.DisposeWith(this._disposeBag);

			_currentIDm = this._appStateService.CurrentSuicaCardIdmSubject
					.ToProperty(this, x => x.CurrentIDm)
					.DisposeWith(this._disposeBag);
		}

		public string CurrentCid => _currentCid.Value;
		public string CurrentIDm => _currentIDm.Value;


		public ReactiveCommand<Unit, Unit> Cmd_GreenTicketFavoriteSection_Click { get; private set; }
		private async Task GoGreenTicketFavoriteImpl()
		{
			if (!await GetGreenTicketConditionAndInfo()) return;
			// Navigation needs two successes, the condition check above and this info request; a
			// null response fails the Succeeded check through the null-conditional on Header.
			var _favoriteGreenSectionManager = _topMenuSessionProvider.GetFavoriteGreenSectionManager(false);
			GetGreenTicketInfoResponse greenTicketInfoResponse =
				await ExecuteBackGroundTask((async (token) =>
				{
					return await _favoriteGreenSectionManager.GetGreenTicketInfoAsync();
				})
				);

			if (MobileSuicaNGAPI.Util.WebApiUtil.Succeeded(greenTicketInfoResponse?.Header))
			{
				Transition<DisplayFavoriteGreenTicketSectionViewModel>();
			}
		}

		public ReactiveCommand<Unit, Unit> Cmd_PurchaseNewGreenTicket_Click { get; private set; }
		private async Task GoPurchaseGreenTicketImpl()
		{
			if (!await GetGreenTicketConditionAndInfo()) return;
			// Both outcomes open the same parent view; only the display type differs, with
			// BuyTicket when purchasable and DisplayTicket otherwise.
			if (this._greenTicketViewParam.Purchasable)
			{
				this._greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.BuyTicket;
			}
			else
			{
				this._greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.DisplayTicket;
			}
			Transition<GreenTicketParentViewModel>();
		}

		/// <summary>
		/// グリーン券　発売条件取得
		/// </summary>
		private async Task<bool> GetGreenTicketConditionAndInfo()
		{
			// Uses true here, whereas the favorite info request in GoGreenTicketFavoriteImpl
			// passes false.
			var _favoriteGreenSectionManager = _topMenuSessionProvider.GetFavoriteGreenSectionManager(true);
			return await ExecuteBackGroundTask((async (cancellationToken) =>
			{
				var res = await _favoriteGreenSectionManager.GetGreenTicketConditionObservable();
				// The response is stored only on success, so a failed call leaves any earlier
				// condition response in _greenTicketViewParam unchanged.
				if (MobileSuicaNGAPI.Util.WebApiUtil.Succeeded(res?.Header))
				{
					_greenTicketViewParam.SetCheckGreenConditionResponse(res);
					return true;
				}
				Logger.Debug("Failed to get green Info");
				return false;
			}));
		}

		public ReactiveCommand<Unit, Unit> Cmd_PurchaseCommuterPass_Click { get; private set; }
		private async Task GoCommuterPassMenuImpl()
		{
			// Credit card info is reset before the menu request, so the reset happens even when
			// the request fails.
			var commuterTicketInfoService = _topMenuSessionProvider.GetCommuterPassStateProvider(true);

			// 複数回ワンタイムクレカ発生を防ぐために初期化・・・
			_oneShotCreditCardService.InitCreditCardInfo();

			bool result = await ExecuteBackGroundTask((async (cancellationToken) =>
			{
				// Sends whatever card identifiers the app state held at click time; these may be
				// null if the subjects have not yet produced a value.
				return await commuterTicketInfoService.GetPassMenuObservable(this.CurrentIDm, CurrentCid);
			}));

			// A false result from the pass menu request keeps the dialog open without any further
			// action here.
			if (!result) return;
			Transition<CommuterPassMainParentViewModel>();
		}

		public ReactiveCommand<Unit, Unit> Cmd_EventTicket_Click { get; private set; }
		private async Task Cmd_EventTicket_ClickImpl()
		{
			// EventTicketのメニュー情報を取得する
			bool result = await ExecuteBackGroundTask((async (cancellationToken) =>
			{
				return await _eventTicketService.GetEventMenuInfo();
			}));
			if (!result) return;
			// 背景タスク内でdisposableを扱うとうまくいかないため、callback経由でページ遷移を行う
			RegisterCallBack(() =>
			{
				Transition<EventTicketParentViewModel>();
			}, nameof(Cmd_EventTicket_ClickImpl));
		}

		public ReactiveCommand<Unit, Unit> Cmd_Ekinet_Click { get; private set; }
		private async Task Cmd_Ekinet_ClickImpl()
		{
			await Cmd_Ekinet_Interaction.Handle(Unit.Default);
		}
		public ReactiveCommand<Unit, Unit> Cmd_Exic_Click { get; private set; }
		private async Task Cmd_Exic_ClickImpl()
		{
			await Cmd_Exic_Interaction.Handle(Unit.Default);
		}

		public ReactiveCommand<Unit, Unit> Cmd_CancelButton_Click { get; }
		/// <summary>
		/// ダイアログが起動中に、リーダー側の接続が切れた場合、MainPageViewモデルのDismissストリームに、通知を飛ばしてほしい。
		/// 通知が飛べば、IAppReaderCommonServiceを経由しているPageViewは全て、InDispatcherThreadで非表示状態に移行します。
		/// </summary>
		private void Cmd_CancelButton_ClickImpl()
		{
			// Dismissal is signalled through the base class stream rather than by a transition,
			// and this command runs synchronously with no background task.
			this._dismissStream.OnNext(Unit.Default);
		}
	}
}
