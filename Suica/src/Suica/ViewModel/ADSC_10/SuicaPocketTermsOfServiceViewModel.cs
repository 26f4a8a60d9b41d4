/*
 * Handles the plain terms-of-service screen for a pocket. Pressing agree logs the current pocket
 * IDm and CID. It then runs the pocket info fetch on the shared receive service inside the base
 * class's background task wrapper. After that it records agreement on the same service and moves
 * to the tab screen. The steps run in that fixed order, so the flag and the transition happen only
 * once the awaited fetch has returned.
 */
using MobileSuicaNGAPI.Interfaces;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10
{
	public class SuicaPocketTermsOfServiceViewModel : SuicaBaseViewModel
	{
		/// <summary>
		/// Logging tag, taken from the class name so a rename keeps the logs correct.
		/// </summary>
		public const string TAG = nameof(SuicaPocketTermsOfServiceViewModel);

		/// <summary>
		/// Shared service that holds the current pocket identifiers and the agreement flag, and
		/// performs the fetch.
		/// </summary>
		private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;

		public ReactiveCommand<Unit, Unit> AgreeButton_Click { get; private set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="backgroundTaskService">バックグランドタスクサービス</param>
		/// <param name="appStateService">アプリステートサービス</param>
		/// <param name="suicaPocketService">モバイルSuicaポケットサービス</param>
		public SuicaPocketTermsOfServiceViewModel(
			IBackgroundTaskService backgroundTaskService,
			IAppStateService appStateService,
			ILogger logger,
			IReceiveSuicaPocketService suicaPocketService) :
			base(backgroundTaskService, appStateService, logger)
		{
			// サービスクラスを取得
			this._receiveSuicaPocketService = suicaPocketService;

			// ボタン押下時の処理を登録
			AgreeButton_Click = CreateMSAsyncCommand(AgreeButton_ClickImpl);
		}

		/// <summary>
		/// 利用規約への同意ボタン押下時の処理
		/// </summary>
		/// <returns></returns>
		private async Task AgreeButton_ClickImpl()
		{
			// 現在のモバイルSuicaポケットの詳細を表示する
			var idm = this._receiveSuicaPocketService.CurrentSuicaPocketIDm;
			// IDm and CID are read before the fetch, so the log shows the values from before any
			// refresh.
			var cid = this._receiveSuicaPocketService.CurrentSuicaPocketCid;

			// The agreeTermsOfService entry is the literal true, so it always logs "True" and
			// never the service's flag.
			OutputLog(
				TAG,
				$"begin. (" +
				$"idm:{idm}, " +
				$"cid:{cid}, " +
				$"agreeTermsOfService:{true})",
				nameof(AgreeButton_ClickImpl));

			// SuicaポケットAPIの「モバイルSuicaポケット情報取得」を実施
			await ExecuteBackGroundTask(async (cancellationToken) =>
			{
				// The cancellation token the wrapper supplies is not passed to the fetch.
				await this._receiveSuicaPocketService.GetSuicaPocketInfoAsync();
			});
			// Reached only when the awaited background task returns without throwing.
			OutputLog(
						TAG,
						"GetSuicaPocketInfoAsync succeeded.",
						nameof(AgreeButton_ClickImpl));

			// 審査画面の場合
			this._receiveSuicaPocketService.IsAgreeTermsOfService = true;
			// Moves straight to the tab screen. The linkage-store variant registers a callback
			// instead.
			this.Transition<SuicaPocketTabViewModel>();


		}
	}
}
