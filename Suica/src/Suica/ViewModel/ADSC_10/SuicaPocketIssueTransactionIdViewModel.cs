/*
 * Screen that sends a telegram ID for a reissued transaction ID and then sends the user back to an
 * external page. The constructor takes TelegramId from the launch parameters, while TransactionID
 * and ReturnURL are read-only mirrors of the member store service's observables. The top footer
 * command first posts the telegram ID in a background task. Only on a success code does it build
 * the return URL with the ID appended, ask the view through WebUrlInteraction to open it, and go
 * to the splash screen. The bottom footer command asks the view to confirm a cancel and returns to
 * the main screen when the answer is yes.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Reactive.Disposables;
using ReactiveUI;
using DynamicData;
using DynamicData.Alias;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.Enum;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.LaunchApplication;
using System.Reactive.Linq;
using Suica.Model.MemberStoreService;
using static Suica.Model.Enum.BusinessResultCodeConstants;
using System.Reactive;
using System.Linq.Expressions;
using System.Web;

namespace Suica.ViewModel.ADSC_10
{
    /// <summary>
    /// WebViewの起動は画面基底クラスの仕組みを使用しているので、このクラスから起動はできない。
    /// 起動処理はprimaryWindowにあるのでそちらに依頼してレスポンスを下げないといけない。
    /// Launch画面と同じやり方でWebViewをcoreのVMから起動すると、Launch画面→ポケットトップ画面→再発行トランID入力画面できたときには起動するが、
    /// 再発行トランID入力画面で「続きをId読み込む」ボタンで再発行トランIDを取得しようとしてレスポンスを受けて、再度起動しようとすると
    /// PrimaryWindowの画面をシングルトンで持っていないので、なぜか起動しない。
    /// 他の分散返礼画面で画面に戻ろうとすると戻れない。
    /// Interaction機構をLaunchで使用しているものをこちらでも使用することで解消
    /// </summary>
    public class SuicaPocketIssueTransactionIdViewModel : SuicaBaseViewModel
    {
        private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;
        private readonly ILaunchAppService _launchAppService;
        private readonly IMemberStoreService _memberStoreService;

        /// <summary>
        /// 再発行トランザクションID読み込みボタンコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_FooterTopButton_Click { get; private set; }

        /// <summary>
        /// Webページ戻るボタンコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_FooterBottomButton_Click { get; private set; }

        /// <summary>
        /// 再発行トランザクションID
        /// </summary>
        public string TransactionID => _transactionID.Value;
        /// <summary>
        /// Holds whatever TransactionIDForIssueID last emitted. Until the first emission,
        /// TransactionID has the helper's default value of null.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _transactionID;

        /// <summary>
        /// リダイレクトURL
        /// </summary>
        public string ReturnURL => _returnURL.Value;
        /// <summary>
        /// Mirrors the service's ReturnURL the same way. The top command reads it only after the
        /// telegram ID has been sent successfully.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _returnURL;

        /// <summary>
        /// TELEGRAM_ID
        /// </summary>
        public string TelegramId { get; set; }

        /// <summary>
        /// WebView戻るボタンタップInteraction
        /// </summary>
        public Interaction<Unit, bool> ShowCancelPopoupInteraction = new Interaction<Unit, bool>();

        /// <summary>
        /// RedirectURLに対してWebViewを開くInteraction
        /// </summary>
        public Interaction<string, Unit> WebUrlInteraction = new Interaction<string, Unit>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService"></param>
        /// <param name="appStateService"></param>
        /// <param name="receiveSuicaPocketService"></param>
        /// <param name="launchAppService"></param>
        /// <param name="memberStoreService"></param>
        public SuicaPocketIssueTransactionIdViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IReceiveSuicaPocketService receiveSuicaPocketService,
            ILaunchAppService launchAppService,
            IMemberStoreService memberStoreService
        ) : base(backgroundTaskService, appStateService, null)
        {
            _receiveSuicaPocketService = receiveSuicaPocketService;
            _launchAppService = launchAppService;
            _memberStoreService = memberStoreService;

            // 初期値をバインドするためにコンストラクタで取得
            TelegramId = _launchAppService.LaunchViewParam.ScreenParam;

            // 再発行トランザクションIDのバインド
            _transactionID = _memberStoreService.TransactionIDForIssueID
                                                .ToProperty(this, x => x.TransactionID)
                                                .DisposeWith(_disposeBag);

            // リダイレクトURLのバインド
            _returnURL = _memberStoreService.ReturnURL
                                            .ToProperty(this, vm => vm.ReturnURL)
                                            .DisposeWith(_disposeBag);
            
            Cmd_FooterTopButton_Click = CreateMSAsyncCommand(Cmd_FooterTopButton_ClickImpl);
            Cmd_FooterBottomButton_Click = CreateMSAsyncCommand(Cmd_FooterBottomButton_ClickImpl);
        }

        private async Task Cmd_FooterTopButton_ClickImpl()
        {

            // 再発行ID情報取得電文送信の取得結果を格納
            BusinessResultCode resultCode = await _backgroundTaskService.ExecuteBackGroundTask(async _ =>
            {
                // The background task returns the service's result code. When the code is not a
                // success code, this method does nothing further and the user stays on this
                // screen.
                return await _memberStoreService.SetTelegramIDAsync(TelegramId);
            });

            if (resultCode.IsSuccessCode())
            {
                await RegisterCallBack(async () =>
                {
                    _receiveSuicaPocketService.IsAgreeTermsOfService = true;
                
                    // AppLinkのクリア（次回のAppLink起動で開始画面が変わってしまうため）
                    _launchAppService.ClearLaunchViewParam();
                    // 起動直後にLaunchアプリからブラウザ起動
                    // ポケットが有効なIDとして確定出来たら、ひもづくSUICAポケットは払戻できなくなるので再発行に成功した時点でSUICAポケットに戻ってくることは出来ない
                    // AppLaunch開く
                    _launchAppService.LunchParameterQuery = "";

                    //再発行トラザクションIDをReturnURLに追加して開く
                    string encodedtransID = HttpUtility.UrlEncode(TransactionID);
                    string target = "";
                    // The separator depends on whether the URL already has a query, so the ID
                    // either joins that query with & or starts one with ?. For example, ReturnURL
                    // p?a=1 with ID X gives p?a=1&ID=X, and ReturnURL p gives p?ID=X. The ID is
                    // URL-encoded first so that characters such as & inside it cannot split the
                    // query.
                    if (ReturnURL.Contains("?"))
                    {
                        target = new StringBuilder(ReturnURL).Append("&ID=").Append(encodedtransID).ToString();
                    }
                    else
                    {
                        target = new StringBuilder(ReturnURL).Append("?ID=").Append(encodedtransID).ToString();
                    }

                    // The CUSTOMID pair is appended with & because the ID step has always added a
                    // query by this point. The custom ID is emptied afterwards so it is sent only
                    // once.
                    if (!string.IsNullOrEmpty(_launchAppService.CustomID))
                    {
                        target = new StringBuilder(target).Append("&CUSTOMID=").Append(_launchAppService.CustomID).ToString();
                        _launchAppService.CustomID = "";
                    }
                
                    // The view's handler opens the URL. The splash transition runs only after the
                    // handler supplies its output. ReactiveUI's Handle throws when no handler is
                    // registered, so the view must register one before this command can finish.
                    await WebUrlInteraction.Handle(target);

                    // 画面遷移する
                    await GoSplash();
                   
                });
            }
        }

        /// <summary>
        /// Webページ戻るボタンアクション
        /// </summary>
        private async Task Cmd_FooterBottomButton_ClickImpl()
        {
            // WebView画面だと戻るボタンは表示されていない（強制的にWebView画面に戻されてしまうため）
            // 遷移せずにダイアログを表示する
            var isCancel = await ShowCancelPopoupInteraction.Handle(Unit.Default);
            // Only a true answer from the view leaves the screen. A false answer keeps the user
            // here with the launch parameters untouched.
            if (isCancel)
            {
                 // AppLinkのクリア（次回のAppLink起動で開始画面が変わってしまうため）
                _launchAppService.ClearLaunchViewParam();
                _launchAppService.LunchParameterQuery = "";
                // Navigation to the main screen is deferred through RegisterCallBack, the same
                // route the top command uses for its own transition.
                await RegisterCallBack(async () => await GoMainImpl());
            }
        }

    }
}
