/*
 * Shows one unreceived pocket entry and lets the user receive it or cancel. The constructor picks
 * the entry at the receive service's SelectedSuicaPocketInfoIndex and copies its fields into
 * bindable properties. Receiving asks the view to confirm, then in a background task sends the
 * receive request and refreshes card info. It then registers a callback that moves to the
 * charge-complete screen. Cancelling also asks the view to confirm, then picks a destination from
 * the launch parameters and the app state.
 */
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Interfaces;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using System;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10
{
	public class SuicaPocketUnreceivedDetailViewModel : SuicaBaseViewModel
    {
        private IReceiveSuicaPocketService _receiveSuicaPocketService;
		/// <summary>
		/// Supplies the launch parameters used to choose the destination on cancel.
		/// </summary>
		private readonly ILaunchAppService _launchAppService;

		/// <summary>
		/// The view's handler returns true to accept. False leaves the screen unchanged.
		/// </summary>
		public Interaction<Unit, bool> ShowConfirmPopupInteraction { get; } = new Interaction<Unit, bool>();
		/// <summary>
		/// A public field rather than a property. True from the view means the user confirmed the
		/// cancel.
		/// </summary>
		public Interaction<Unit, bool> ChargeCancelInteraction = new Interaction<Unit, bool>();

		public ReactiveCommand<Unit, Unit> ReceiveButton_Click { get; }
		public ReactiveCommand<Unit, Unit> ChargeCancleButton_Click { get; }


		/// <summary>
		/// Each backing field is set only through RaiseAndSetIfChanged, which raises
		/// PropertyChanged only when the new value differs.
		/// </summary>
		private int _suicaPocketID;
		/// <summary>SuicaPocketID</summary>
		public int SuicaPocketID
		{
			get { return _suicaPocketID; }
			set { this.RaiseAndSetIfChanged(ref _suicaPocketID, value); }
		}

		private string _serviceName;
		/// <summary>サービス名</summary>
		public string ServiceName
		{
			get { return _serviceName; }
			set { this.RaiseAndSetIfChanged(ref _serviceName, value); }
		}

		private string _vendorName;
		/// <summary>提供会社</summary>
		public string VendorName
		{
			get { return _vendorName; }
			set { this.RaiseAndSetIfChanged(ref _vendorName, value); }
		}

		private string _suicaPocketRequestId;
		/// <summary>リクエストID</summary>
		public string SuicaPocketRequestId
		{
			get { return _suicaPocketRequestId; }
			set { this.RaiseAndSetIfChanged(ref _suicaPocketRequestId, value); }
		}

		private string _receivedDeadline;
		/// <summary>受取期限</summary>
		public string ReceivedDeadline
		{
			get { return _receivedDeadline; }
			set { this.RaiseAndSetIfChanged(ref _receivedDeadline, value); }
		}

		private string _addInfo;
		/// <summary>付加情報</summary>
		public string AddInfo
		{
			get { return _addInfo; }
			set { this.RaiseAndSetIfChanged(ref _addInfo, value); }
		}

		private decimal _price;
		/// <summary>支払い金額</summary>
		public decimal Price
		{
			get { return _price; }
			set { this.RaiseAndSetIfChanged(ref _price, value); }
		}

		private decimal _transitBalance;
		/// <summary>交通系残高</summary>
		public decimal TransitBalance
		{
			get { return _transitBalance; }
			set { this.RaiseAndSetIfChanged(ref _transitBalance, value); }
		}


		private bool _addInfoVisibility;
		/// <summary>付加情報領域の表示/非表示</summary>
		public bool AddInfoVisibility
		{
			get { return _addInfoVisibility; }
			set { this.RaiseAndSetIfChanged(ref _addInfoVisibility, value); }
		}


		/// <summary>
		/// No logger is injected. The base receives null.
		/// </summary>
		public SuicaPocketUnreceivedDetailViewModel(
			IBackgroundTaskService backgroundTaskService,
			IAppStateService appStateService,
			IReceiveSuicaPocketService receiveSuicaPocketService,
			ILaunchAppService launchAppService) :
			base(
				backgroundTaskService,
				appStateService,
				null)
		{
			// サービス取得
			this._receiveSuicaPocketService = receiveSuicaPocketService;
			this._launchAppService = launchAppService;

			// コマンド生成
			ReceiveButton_Click = CreateMSAsyncCommand(ReceiveButton_ClickImpl);
			ChargeCancleButton_Click = CreateMSAsyncCommand(ChargeCancleButton_ClickImpl);

			// 表示するアイテムの設定
			var item = default(MobileSuicaNGAPI.API.NASPPR.GetSuicaPocketInfoResponse.UnreceivedList);

			// A negative or too-large index leaves item null. For example, with 3 entries an index
			// of 3 gives ID 0, null texts, Price 0 and AddInfo hidden.
			var index = _receiveSuicaPocketService.SelectedSuicaPocketInfoIndex;

			// UnreceivedListItems must not be null, because LINQ's ToList throws on a null source.
			var count = _receiveSuicaPocketService.UnreceivedListItems.ToList().Count();
			if (index >= 0 && index < count)
			{
				item = _receiveSuicaPocketService.UnreceivedListItems[index];
			}

			this.SuicaPocketID = item?.SuicaPocketID ?? 0;
			this.ServiceName = item?.ServiceName;
			this.VendorName = item?.ShopName;
			this.SuicaPocketRequestId = item?.RequestID;
			// Null when the entry or LimitDate is missing. In this custom format the "/" and ":"
			// are the current culture's separators.
			this.ReceivedDeadline = item?.LimitDate?.ToString("yyyy/MM/dd HH:mm");
			this.AddInfo = item?.AddInfo;
			this.Price = item?.Amount ?? 0;
			// Whitespace-only text still counts as visible, since only null and empty hide the
			// area.
			this.AddInfoVisibility = !string.IsNullOrEmpty(item?.AddInfo);
			// Taken from the service even when no entry was found.
			this.TransitBalance = this._receiveSuicaPocketService.TransitBalance;
		}



		/// <summary>
		/// 受け取るボタンの処理
		/// </summary>
		/// <returns></returns>
		private async Task ReceiveButton_ClickImpl()
		{
			// The handler's bool gates all work. Nothing is sent unless the user accepts.
			var isAccept = await ShowConfirmPopupInteraction.Handle(Unit.Default);
			if (isAccept)
			{
				// The base flag wraps only the receive request. No finally block is used, so if
				// the request throws, the flag stays true and the card info refresh is skipped.
				await ExecuteBackGroundTask(async (cancellationToken) =>
				{

					// 進行中データありフラグON
					this._isProgressingWithLinkageData = true;

					// SuicaポケットAPIの「入金リクエストデータ受領」を実施
					await this._receiveSuicaPocketService.RequestSuicaPocketReceiveAsync();

					// 進行中データありフラグOFF
					this._isProgressingWithLinkageData = false;

					// SuicaAPIの「Suica情報取得」を実施
					// Suica情報取得フラグをON
					await this._appStateService.GetSuicaCardInfoAsync(true);


				});
				// コールバックを登録
				RegisterCallBack(ReceiveSuicaPocketCompletedCallback);
			}
		}

		/// <summary>
		/// Suica入金リクエスト判定コールバック
		/// </summary>
		private void ReceiveSuicaPocketCompletedCallback()
		{
			// 遷移先を判定
			this.Transition<SuicaPocketChargeCompleteViewModel>();
		}

		/// <summary>
		/// チャージキャンセルボタンの処理
		/// </summary>
		/// <returns></returns>
		private async Task ChargeCancleButton_ClickImpl()
		{
			// Each branch below runs only after the user confirms.
			var isCharge = await ChargeCancelInteraction.Handle(Unit.Default);
			if (isCharge)
			{
				// QRコードスキャンカメラ生成画面から遷移してきた場合
				if (getScreenID() == eScreenID.ADSCPrimaryBackupQRCodeScanCamera)
				{
					// 初期化
					_launchAppService.ClearLaunchViewParam();
					// Together with ClearLaunchViewParam, this resets the launch state so the
					// splash screen does not replay the QR flow.
					_launchAppService.LunchParameterQuery = @"";

					// アプリ起動直後画面へ遷移する。
					await GoSplash();
				}
				// 前処理によって遷移先が異なる場合があるため
				// ここでは遷移先を指定せず、カード選択画面へ遷移する。
				else if (_appStateService.ScreenTransitionSource)
				{
					// ScreenTransitionSource true leads to management top. Otherwise the main
					// screen is used.
					await GoSuicaManagementTop();
				}
				else
				{
					await GoMainImpl();
				}
			}
		}

		/// <summary>
		/// アプリ起動情報から、現在処理中の画面IDを取得する
		/// </summary>
		/// <returns></returns>
		private eScreenID? getScreenID()
		{
			// When the app was started through login, the screen saved at update-cancel is used
			// instead. For example, StartUpID LoginCalled with ScreenWhenUpdateCancelled
			// ADSCPrimaryBackupQRCodeScanCamera makes cancel go to splash.
			var screenID = _launchAppService.LaunchViewParam.StartUpID;
			if (screenID == eScreenID.LoginCalled)
			{
				screenID = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
			}

			return screenID;
		}
	}
}
