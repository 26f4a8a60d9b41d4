/*
 * Lets the user pick one card from the service's importable list to carry over, or decline and
 * return to the splash screen. The constructor maps that list into display rows. It also sets the
 * title text and the member-mode flag from how many cards have the API-linkage status. Confirming
 * a wallet-linked card only shows a popup with its Cid. Confirming any other card imports it and
 * then refreshes the startup info in background tasks. After a successful import, the move to the
 * completion screen is registered as a callback rather than done directly.
 */
using DynamicData;
using DynamicData.Aggregation;
using DynamicData.Binding;
using MobileSuicaNGAPI.API.NAVAMC;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.Utils;
using System.Linq;
using System.Reactive;
using Suica.Model.ModelChange;
using System.Threading.Tasks;
using Suica.Model.TextResourceProvider;

namespace Suica.ViewModel
{
    /// <summary>
    /// お客さまが引き継ぎたいスイカ＆モバイルSuicaの会員情報を選ぶ
    /// </summary>
    public class ModelChangeSelectImportSuicaCardViewModel : SuicaBaseViewModel
    {
        private IModelChangeService _modelChangeService;

        /// <summary>
        /// Used only after a successful import, for the Firebase token and the startup info that
        /// follows.
        /// </summary>
        private readonly ILaunchAppService _launchAppService;
        private ITextResourceProvider _textResourceProvider;

        // 現在選んでいるSUICAのインデックス
        private int _lastSelectedSuicaIndex;

        /// <summary>
        /// Plain public field with no change notification, so it is only meaningful as set once in
        /// the constructor.
        /// </summary>
        public string tvTitleText;

        public Interaction<string, Unit> WakeUpWalletUpPopup { get; } = new Interaction<string, Unit>();
        public Interaction<Unit, bool> GoSplashConfirm { get; } = new Interaction<Unit, bool>();

        public ModelChangeSelectImportSuicaCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        ILaunchAppService launchAppService,
        IModelChangeService modelChangeService,
        ITextResourceProvider textResourceProvider)
     : base(backgroundTaskService, appState)
        {
            _modelChangeService = modelChangeService;
            _launchAppService = launchAppService;
            _textResourceProvider = textResourceProvider;

            // Each card becomes one row in the same order as the source list, so a row position is
            // also an index into ImportableCardList. When SfBalanceFlg is true, the balance counts
            // as undecided and the row shows "未確定". Otherwise the balance is formatted with
            // thousands separators, for example 12345 becomes "12,345", and a missing value shows
            // "0".
            SuicaList = _modelChangeService.ImportableCardList.ToObservableChangeSet()
            .Transform(suica => new ImportedSuicaInfo
            {
                SuicaCardName = TextUtil.ReplaceBackSlashToYen(suica.UserInfo.Group.SuicaCardName),
                IsBalanceDecided = !(suica?.ModelChangeInfo?.SfBalanceFlg ?? false),
                BalanceText = (suica?.ModelChangeInfo?.SfBalanceFlg ?? false) ? "未確定" : (suica?.ModelChangeInfo?.SfBalance ?? 0).ToString("#,0"),
                WalletLinkStatus = suica.ModelChangeInfo.WalletLinkStatus,
                SuicaType = suica.ModelChangeInfo.SuicaType,
                IDm = suica.IDm,
                Cid = suica.Cid,
            }).AsObservableList();

            FooterLinkButton_Click = CreateMSAsyncCommand(
            () => FooterLinkButton_ClickImpl(),
            isBusyTask: true);

            FooterMainButton_Click = CreateMSAsyncCommand(
            () => FooterMainButton_ClickImpl(),
            isBusyTask: true);

            _flagResultCode3xxxToAppFinish = true;

            DepositCardsButton_Click = CreateMSCommand(
                () => Transition<SuicaStatusDiagnosisResultsViewModel>());
            // M会員の場合は、モバイルSuicaアプリ < スイカ（バーコード決済）で引継ぎ
            var memberCount = _modelChangeService.ImportableCardList.Count(x => x.ModelChangeInfo.WalletLinkStatus == MobileSuicaNGAPI.API.NAVAMC.GetBeforeChgCardInfoResponse.eWalletLinkStatus.apiLinkage);
            // With zero such cards, the member flag is true and the first title is used. With one
            // or more, the flag is false and the second title is used.
            if (memberCount == 0)
            {
                IsLoginModeMSMember = true;
                tvTitleText = _textResourceProvider.GetTextResourceById("ADSC-0301-04", "titleText");
            }
            else
            {
                IsLoginModeMSMember = false;
                tvTitleText = _textResourceProvider.GetTextResourceById("ADSC-0301-04", "titleText2");
            }
        }

        /// <summary>
        /// 引き継ぎ可能なSuicaの一覧
        /// </summary>
        public IObservableList<ImportedSuicaInfo> SuicaList { get; }

        /// <summary>
        /// 選択中のSUICAのインデックスへのアクセスラップ
        /// </summary>
        public int LastSelectedSuicaIndex
        {
            get
            {
                return _lastSelectedSuicaIndex;
            }
            set
            {
                // Notifies bound views only when the value actually changes.
                // FooterMainButton_ClickImpl reads this index directly against ImportableCardList.
                this.RaiseAndSetIfChanged(ref _lastSelectedSuicaIndex, value);
            }
        }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterLinkButton_Click { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterMainButton_Click { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> DepositCardsButton_Click { get; private set; }

        /// <summary>
        /// 「モバイルSuica」会員情報を選ばない
        /// </summary>
        /// <returns></returns>
        private async Task FooterLinkButton_ClickImpl()
        {
            // The view answers the confirmation; only true leaves the screen, and false keeps the
            // current selection.
            var ret = await GoSplashConfirm.Handle(Unit.Default);
            if (ret)
            {
                await GoSplash();
            }
        }

        /// <summary>
        /// 「モバイルSuica」会員情報を引き継いで使う
        /// </summary>
        /// <returns></returns>
        private async Task FooterMainButton_ClickImpl()
        {
            // 現在選んでいるSUICAのインデックス
            MobileSuicaNGAPI.API.NAVAMC.GetBeforeChgCardInfoResponse.Card selectedSuica = _modelChangeService.ImportableCardList[_lastSelectedSuicaIndex];
            // 選んだカードがウォレット連携済みの場合は、アプリ起動の案内を表示する
            if (selectedSuica.ModelChangeInfo.WalletLinkStatus == MobileSuicaNGAPI.API.NAVAMC.GetBeforeChgCardInfoResponse.eWalletLinkStatus.walletLinkage)
            {
                // Wallet-linked cards are not imported here; the user gets a guide that is given
                // the card's Cid.
                await WakeUpWalletUpPopup.Handle(selectedSuica.Cid);
            }
            else
            {
                // The result is true only when the import succeeded. The Firebase token is
                // refreshed only then, inside the same background task.
                var ret = await ExecuteBackGroundTask(async _ =>
                {
                    // Set only for the duration of the import call and cleared before the token
                    // update.
                    _isProgressingWithLinkageData = true;
                    var ret = await _modelChangeService.ImportSuicaObservable(selectedSuica);
                    _isProgressingWithLinkageData = false;
                    if (ret)
                    {
                        await _launchAppService.UpdateFirebaseToken();
                    }
                    return ret;
                }, "");
                // Startup info is fetched in a second background task. The completion transition
                // is then registered under this method's name instead of being called at once.
                if (ret)
                {
                    await ExecuteBackGroundTask(async _ =>
                    {
                        await _launchAppService.GetAppStartUpInfoAsyncAfterModelChange();
                    }, "");
                    RegisterCallBack(ImportSuicaCompletedCallback, nameof(FooterMainButton_ClickImpl));
                }
                // 失敗時は画面遷移もせずにもとの画面に戻る
            }
        }

        /// <summary>
        /// Suicaの引き継ぎ完了後に呼ばれる
        /// </summary>
        private void ImportSuicaCompletedCallback() { Transition<ModelChangeCompleteViewModel>(); }

        /// <summary>
        /// M会員のみ=true
        /// </summary>
        public bool IsLoginModeMSMember
        {
            // Also set in the constructor: true only when no importable card has the apiLinkage
            // status.
            get { return _isLoginModeMSMember; }
            set { this.RaiseAndSetIfChanged(ref _isLoginModeMSMember, value); }
        }
        private bool _isLoginModeMSMember;
    }
}
