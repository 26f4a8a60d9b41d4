/*
 * Backs the screen that returns an issued transaction ID to the calling payment page. The
 * constructor takes the launch screen parameter as the telegram ID and binds TransactionID and
 * ReturnURL to the member store service's streams. The top footer button sends the telegram ID in
 * a background task. Only on a success code does it clear the launch parameters, build the return
 * URL with the encoded ID (plus CUSTOMID when one was passed), open it through WebUrlInteraction
 * and go to the splash page. The bottom button asks for confirmation through
 * ShowCancelPopoupInteraction and, if confirmed, clears the launch parameters and returns to the
 * main screen.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.LaunchApplication;
using Suica.Model.MemberStoreService;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.Services;
using System.Text;
using System.Web;
using Suica.ViewModel.Entities;

namespace Suica.ViewModel.ADSC_10
{
    public class NetPaymentIssueTransactionIdViewModel: SuicaBaseViewModel
    {
        private readonly IMemberStoreService _memberStoreService;
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
        private readonly ILaunchAppService _launchAppService;

        /// <summary>
        /// Holds the latest value of the member store service's TransactionIDForIssueID stream,
        /// which TransactionID exposes when the return URL is built.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _transactionID;
        public ReactiveCommand<Unit,Unit> Cmd_FooterTopButton_Click {get; private set;}
        public ReactiveCommand<Unit, Unit> Cmd_FooterBottomButton_Click { get; private set; }
        private readonly ObservableAsPropertyHelper<string> _returnURL;
        public string TransactionID => _transactionID.Value;
        public string ReturnURL => _returnURL.Value;
        /// <summary>
        /// Set once in the constructor from the launch screen parameter and sent as is by the top
        /// button.
        /// </summary>
        public string TelegramId {get; set;}

        /// <summary>
        /// キャンセル確認ポップアップ表示Interaction
        /// </summary>
        public Interaction<Unit, bool> ShowCancelPopoupInteraction = new();

        /// <summary>
        /// URL遷移Interaction
        /// </summary>
        public Interaction<string,Unit> WebUrlInteraction = new Interaction<string,Unit>();

        public NetPaymentIssueTransactionIdViewModel(
            IBackgroundTaskService backgroundTaskService, 
            IAppStateService appStateService,
            IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService,
            ILaunchAppService launchAppService,
            IMemberStoreService memberStoreService) : 
            base(backgroundTaskService, appStateService, null)
        {
            _memberStoreService = memberStoreService;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;

            _launchAppService = launchAppService;
            TelegramId = _launchAppService.LaunchViewParam.ScreenParam;
            
            // Both helpers are added to _disposeBag so their subscriptions end together with the
            // view model.
            _transactionID = this._memberStoreService.TransactionIDForIssueID.ToProperty(this,vm=>vm.TransactionID).DisposeWith(_disposeBag);
            
            _returnURL = this._memberStoreService.ReturnURL.ToProperty(this,vm=>vm.ReturnURL).DisposeWith(_disposeBag);
            
            Cmd_FooterTopButton_Click = CreateMSAsyncCommand(async () => await Cmd_FooterTopButton_ClickImpl());
            Cmd_FooterBottomButton_Click = CreateMSAsyncCommand(async () => await Cmd_FooterBottomButton_ClickImpl());
            
        }

        private async Task Cmd_FooterTopButton_ClickImpl()
        {
            // テレグラムIDの設定
            var communicationResult = await this._backgroundTaskService.ExecuteBackGroundTask(async (CancellationToken token) => await this._memberStoreService.SetTelegramIDAsync(TelegramId));
            
            // A failed call does nothing more here: the launch parameters stay set and no
            // navigation happens.
            if (communicationResult.IsSuccessCode())
            {
                await this.RegisterCallBack(async () =>
                    {
                        this._launchAppService.ClearLaunchViewParam();
                        this._launchAppService.LunchParameterQuery = "";
                        // The transaction ID is URL-encoded before appending, e.g. "T 1" becomes
                        // "T+1".
                        string encodeId = HttpUtility.UrlEncode(TransactionID);
                        string returnID = "";
                        // Picks the separator. A ReturnURL that already has a query gets "&ID="
                        // and any other gets "?ID=", e.g. "a/b?x=1" with ID "T 1" gives
                        // "a/b?x=1&ID=T+1", while "a/b" gives "a/b?ID=T+1".
                        if(ReturnURL.Contains("?")){
                            returnID = new StringBuilder(ReturnURL).Append("&ID=").Append(encodeId).ToString();
                        }else{
                            returnID = new StringBuilder(ReturnURL).Append("?ID=").Append(encodeId).ToString();
                        }
                        // 加盟店から起動時にCUSTOMIDが渡された場合返却用URLにCUSTOMIDを付与する
                        if(!string.IsNullOrEmpty(this._launchAppService.CustomID)){
                            // Always joined with "&" because the ID parameter is already present,
                            // e.g. CustomID "C9" gives "a/b?ID=T+1&CUSTOMID=C9".
                            returnID = new StringBuilder(returnID).Append("&CUSTOMID=").Append(this._launchAppService.CustomID).ToString();
                            // Emptied after use, so a later press finds no CustomID and skips this
                            // step.
                            this._launchAppService.CustomID = "";
                        }
                        
                        // 決済先本体へ遷移
                        await WebUrlInteraction.Handle(returnID);
                        // アプリのトップページへ遷移
                        await GoSplash();
                    },
                    nameof(Cmd_FooterTopButton_ClickImpl));
            }
        }

        private async Task Cmd_FooterBottomButton_ClickImpl()
        {
            // キャンセル確認ポップアップ表示
            bool isCancelDone = await ShowCancelPopoupInteraction.Handle(Unit.Default);
            // When the popup returns false, the launch parameters are kept and the screen stays as
            // it is.
            if(isCancelDone)
            {
                this._launchAppService.ClearLaunchViewParam();
                this._launchAppService.LunchParameterQuery = "";
                // メイン画面へ遷移
                await this.RegisterCallBack(async () => await GoMainImpl(),
                    nameof(Cmd_FooterBottomButton_ClickImpl));
            }
        }
    }
}
