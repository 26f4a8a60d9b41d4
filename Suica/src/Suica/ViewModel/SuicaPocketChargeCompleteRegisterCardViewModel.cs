/*
 * Backs the completion screen shown after a card is registered in the SuicaPocket charge flow. The
 * screen type comes from the service's CompleteInfo: TypeA when there is no return URL, TypeB when
 * CreateTransactionID is NonDisplay, and TypeC otherwise. Both button captions are derived from
 * that type. The top button saves the SuicaPocket ID, clears the launch parameters, opens the
 * return URL with the mirrored transaction ID appended, and then returns to the splash screen. The
 * bottom button either ends at the splash screen, when launched for card registration, or fetches
 * pocket and card info and moves to the receive start screen.
 */
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.LaunchApplication;
using Suica.Model.MemberStoreService;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using System;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Web;
using static MobileSuicaNGAPI.API.NACMSB.CheckSSSResultProcessResponse;

namespace Suica.ViewModel
{
    /// <summary>
    /// モバイルSuica設定の申込完了画面（カード登録）ViewModelクラス
    /// </summary>
    public class SuicaPocketChargeCompleteRegisterCardViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// This tag is the source name passed to OutputLog.
        /// </summary>
        private const string TAG = nameof(SuicaPocketChargeCompleteRegisterCardViewModel);

        /// <summary>
        /// SuicaPocket受取サービス
        /// </summary>
        private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;

        /// <summary>
        /// 起動アプリケーションサービス
        /// </summary>
        private readonly ILaunchAppService _launchAppService;

        /// <summary>
        /// 会員ストアサービス
        /// </summary>
        private readonly IMemberStoreService _memberStoreService;

        /// <summary>
        /// モバイルSuica設定の画面の完了結果取得
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _transactionID;

        /// <summary>
        /// モバイルSuica設定の画面の完了結果取得
        /// </summary>
        private string TransactionID => _transactionID.Value;


        /// <summary>
        /// 上ボタンタップ時のコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterTopButton_Click { get; }

        /// <summary>
        /// 下ボタンタップ時のコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterBottomButtonClickCommand { get; }

        /// <summary>
        /// 上ボタンテキスト
        /// </summary>
        public string TopButtonText
        {
            get
            {
                // Only TypeC gets a caption here; TypeA and TypeB yield an empty string.
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    return "OK";
                }
                return "";
            }
        }

        /// <summary>
        /// 下ボタンテキスト
        /// </summary>
        public string BottomButtonText
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    // In TypeC the bottom button is the opt-out choice and the top one is OK; in
                    // the other types the bottom button carries the only OK.
                    return "設定せずに終了する";
                }
                return "OK";
            }
        }

        /// <summary>
        /// DetailsPageへのNavigateを表すInteraction
        /// </summary>
        public Interaction<String, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンド実行サービス</param>
        /// <param name="appStateService">アプリケーションステートサービス。</param>
        /// <param name="receiveSuicaPocketService">SuicaPocketの受け取りサービス</param>
        /// <param name="launchAppService">起動アプリケーションサービス</param>
        /// <param name="memberStoreService">会員ストアサービス</param>
        public SuicaPocketChargeCompleteRegisterCardViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IReceiveSuicaPocketService receiveSuicaPocketService,
            ILaunchAppService launchAppService,
            IMemberStoreService memberStoreService)
            : base(backgroundTaskService, appStateService)
        {
            // All three services must be set before the TransactionID subscription below and
            // before either command can run.
            _receiveSuicaPocketService = receiveSuicaPocketService;
            _launchAppService = launchAppService;
            _memberStoreService = memberStoreService;

            // 上ボタンタップ時のコマンドを生成
            FooterTopButton_Click = CreateMSAsyncCommand(FooterTopButtonClickCommandoImpl);

            // 下ボタンタップ時のコマンドを生成
            FooterBottomButtonClickCommand = CreateMSAsyncCommand(FooterBottomButtonClickCommandImpl);

            // モバイルSuica設定の画面の完了結果取得
            _transactionID = _memberStoreService.TransactionIDForSuicaPocket
            .ToProperty(this, x => x.TransactionID)
            .DisposeWith(_disposeBag);
        }


        /// <summary>
        /// 上ボタンタップ時のコマンド
        /// </summary>
        private async Task FooterTopButtonClickCommandoImpl()
        {
            // SuicaPocketIDを保存
            var result_ = await _backgroundTaskService.ExecuteBackGroundTask(async token =>
            {
                return await _memberStoreService.SetSuicaPocketIDAsync(
                    _receiveSuicaPocketService.CurrentSuicaPocketIDm,
                    _receiveSuicaPocketService.CurrentSuicaPocketCid,
                    _receiveSuicaPocketService.CompleteInfo.SuicaPocketID.GetValueOrDefault());
            });

            // 成功時
            if (BusinessResultCodeConstants.IsSuccessCode(result_))
            {
                // 起動引数情報を破棄する。
                _launchAppService.ClearLaunchViewParam();
                // Both the parsed view parameters and the raw query string are reset, but only
                // after the SuicaPocket ID was saved with a success code; on failure nothing is
                // cleared and no navigation happens.
                _launchAppService.LunchParameterQuery = "";

                // TransactionIDを取得して、URLエンコードする
                var transactionId = HttpUtility.UrlEncode(TransactionID);

                // HttpUtility.UrlEncode returns null for null input, so this one check covers both
                // a transaction ID that has not arrived yet and an empty one.
                if (string.IsNullOrEmpty(transactionId))
                {
                    // TransactionIDが空の場合
                    await WebUrlInteraction.Handle(_receiveSuicaPocketService.CompleteInfo.ReturnUrl);
                    // Navigation to the splash screen waits until the interaction handler has
                    // finished with the URL.
                    await GoSplash();
                }
                else
                {
                    // DetailsPageのURLを作成
                    string url = "";

                    // The ID is appended with the separator that fits the existing URL. For
                    // example, "path/done" becomes "path/done?ID=a+b" for transaction ID "a b",
                    // while "path/done?x=1" becomes "path/done?x=1&ID=a+b".
                    if (_receiveSuicaPocketService.CompleteInfo.ReturnUrl.Contains("?"))
                    {
                        url = _receiveSuicaPocketService.CompleteInfo.ReturnUrl + "&ID=" + transactionId;
                    }
                    else
                    {
                        url = _receiveSuicaPocketService.CompleteInfo.ReturnUrl + "?ID=" + transactionId;
                    }

                    // DetailsPageのURLを呼び出す
                    await WebUrlInteraction.Handle(url);
                    await GoSplash();
                }
            }
        }


        /// <summary>
        /// 下ボタンタップ時のコマンドの実装
        /// </summary>
        private async Task FooterBottomButtonClickCommandImpl()
        {
            //起動パラメータの画面IDがカード登録の場合
            if (getScreenID() == eScreenID.CardRegister)
            {
                // 起動引数情報を破棄する。
                _launchAppService.ClearLaunchViewParam();
                _launchAppService.LunchParameterQuery = "";

                //TOP画面(スプラッシュ)に遷移する
                await GoSplash();
                return;
            }

            // When not launched for card registration, the steps run in order inside the
            // background wrapper. Pocket info is fetched, then the card info is refreshed with
            // true. The transition happens only after both awaits complete, so an exception in
            // either skips it.
            await ExecuteBackGroundTask(async token =>
            {
                //SuicaPocketの情報を受け取り
                await _receiveSuicaPocketService.GetSuicaPocketInfoAsync();
                // The log line is written only after the fetch has returned without throwing.
                OutputLog(TAG, $"GetSuicaPocketInfoAsync succeeded.", nameof(FooterBottomButtonClickCommandImpl));

                //Suicaカード情報更新
                await _appStateService.GetSuicaCardInfoAsync(true);

                //SuicaPocket受取開始画面へ画面遷移
                Transition(PopStackKeys.StartReceiveSuicaPocket);
            }, "");
        }

        /// <summary>
        /// 画面ステート判定
        /// </summary>
        /// <returns>画面ステート</returns>
        private eDisplayType getDisplayType()
        {
            // Despite its name, this flag is true when the return URL is null or empty. Thanks to
            // the null-conditional chain, it is also true when the service or CompleteInfo is
            // null, so those cases map to TypeA.
            bool isHaveReturnUrl = string.IsNullOrEmpty(_receiveSuicaPocketService?.CompleteInfo?.ReturnUrl);
            if (isHaveReturnUrl)
            {
                return eDisplayType.TypeA;
            }

            // Reaching this point means CompleteInfo and ReturnUrl are present, so the direct
            // member access here is reached only with a non-null CompleteInfo.
            bool isChargeForSF = _receiveSuicaPocketService.CompleteInfo.CreateTransactionID == eCreateTransactionID.NonDisplay;
            if (isChargeForSF)
            {
                return eDisplayType.TypeB;
            }

            // TypeC means a return URL exists and transaction ID creation is not NonDisplay; only
            // this case shows two labelled buttons.
            return eDisplayType.TypeC;
        }

        /// <summary>
        /// 起動パラメータの画面ID取得
        /// </summary>
        /// <returns>画面ID</returns>
        private MobileSuicaNGAPI.Constants.eScreenID? getScreenID()
        {
            // After CertificationComplete, the screen recorded for a cancelled update is used
            // instead of the startup ID. This lets a flow that passed through certification still
            // match CardRegister in the bottom-button check.
            var screenId =  _launchAppService.LaunchViewParam.StartUpID;
            if (screenId == MobileSuicaNGAPI.Constants.eScreenID.CertificationComplete)
            {
                screenId = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
            }

            return screenId;
        }

        /// <summary>
        /// 画面表示状態
        /// </summary>
        private enum eDisplayType
        {
            TypeA = 0,
            TypeB = 1,
            TypeC = 2,
        }
    }
}
