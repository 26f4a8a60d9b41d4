/*
 * Handles the terms-of-service screen shown in the linkage-store flow. Like the plain terms
 * screen, it logs the current pocket IDm and CID, fetches pocket info in a background task, and
 * sets the agreement flag on the shared receive service. The difference is that the move to the
 * unreceived-pocket detail screen is not made inline. It is handed to the base class through
 * RegisterCallBack, and AgreeSuicaPocketCallback holds only that transition. The detail screen
 * then reads the fetched list and the selected index from the same service instance.
 */
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Interfaces;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10
{
	public class SuicaPocketTermsOfServiceWhenLinkageStoreViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Logging tag, tied to the class name.
        /// </summary>
        public const string TAG = nameof(SuicaPocketTermsOfServiceWhenLinkageStoreViewModel);

        /// <summary>
        /// Shared with the detail screen. The list fetched here is what that screen reads in its
        /// constructor.
        /// </summary>
        private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;

        public ReactiveCommand<Unit, Unit> AgreeButton_Click { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService">バックグランドタスクサービス</param>
        /// <param name="appStateService">アプリステートサービス</param>
        /// <param name="suicaPocketService">モバイルSuicaポケットサービス</param>
        public SuicaPocketTermsOfServiceWhenLinkageStoreViewModel(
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
            // Read before the fetch, so the log shows the identifiers held before the refresh.
            var cid = this._receiveSuicaPocketService.CurrentSuicaPocketCid;

            // The agreement field is the literal true and always prints "True".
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
                // The supplied cancellation token is not forwarded to the fetch.
                await this._receiveSuicaPocketService.GetSuicaPocketInfoAsync();
            });
            // Logged only when the awaited background task returns normally.
            OutputLog(
						TAG,
						"GetSuicaPocketInfoAsync succeeded.",
						nameof(AgreeButton_ClickImpl));

            // The flag is set before the callback is registered, so it is already true whenever
            // the callback runs.
            this._receiveSuicaPocketService.IsAgreeTermsOfService = true;
            // The transition is deferred to the base class's callback mechanism. When it fires is
            // decided there, not here.
            RegisterCallBack(AgreeSuicaPocketCallback);
        }

        /// <summary>
        /// 審査前のポケット選択の処理遷移
        /// </summary>
        private void AgreeSuicaPocketCallback()
        {
            // 審査画面の場合
			this.Transition<SuicaPocketUnreceivedDetailViewModel>();
        }
    }
}
