/*
 * Abstract view model for the credit card registration confirmation screen. It shows the card
 * number and expiry as replay streams taken straight from the registration service. It mirrors the
 * selected Suica card's IDm and Cid, and the two auto-charge notice flags, as read-only
 * properties. Cancelling, the registration command and the auto-charge notification type are left
 * to subclasses. The base class supplies the back and import navigation and a plain registration
 * path that sends the mirrored IDm and Cid to the registration service.
 */
using MobileSuicaNGAPI.API.NAKAMD;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// クレジットカード登録確認画面ViewModelクラス
    /// </summary>
    public abstract class SuicaControlCreditCardCheckViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// クレジットカード登録情報サービス
        /// </summary>
        private readonly IRegisterCreditCardService _registerCreditCardService;

        /// <summary>
        /// メンバーシップMenu選択Suicaカード情報サービス
        /// </summary>
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;


        /// <summary>
        /// IDm
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _idm;

        /// <summary>
        /// 連番
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _cid;
        /// <summary>
        /// Each value holds whatever the selected-card service last pushed; until it emits,
        /// ObservableAsPropertyHelper returns default, so these read null.
        /// </summary>
        public string IDm => _idm.Value;
        public string Cid => _cid.Value;

        /// <summary>
        /// クレジットカード番号
        /// </summary>
        public ReplaySubject<string> MaskedCardNumber => _registerCreditCardService.InputCreditCardNumber;

        /// <summary>
        /// 有効期限
        /// </summary>
        public ReplaySubject<string> CardExpiredDate => _registerCreditCardService.CardPeriod;

        /// <summary>
        /// 自動チャージ設定通知ダイアログ表示フラグ
        /// </summary>
        private ObservableAsPropertyHelper<bool> _showAutoChargeSettingDialog;

        /// <summary>
        /// オートチャージ再設定通知ダイアログ表示フラグ
        /// </summary>
        private ObservableAsPropertyHelper<bool> _showAutoChargeResettingDialog;

        /// <summary>
        /// 自動チャージ設定通知ダイアログ表示フラグ
        /// </summary>
        public bool ShowAutoChargeSettingDialog => _showAutoChargeSettingDialog.Value;

        /// <summary>
        /// オートチャージ再設定通知ダイアログ表示フラグ
        /// </summary>
        public bool ShowAutoChargeResettingDialog => _showAutoChargeResettingDialog.Value;

        /// <summary>
        /// 戻るボタン処理
        /// </summary>
        public ReactiveCommand<Unit, Unit> BackToSelectRegisterCredit { get; private set; }

        /// <summary>
        /// カードインポートボタン処理
        /// </summary>
        public ReactiveCommand<Unit, Unit> GoSelectImportSuicaCard { get; private set; }

        /// <summary>
        /// クレジットカード登録ボタン処理
        /// </summary>
        public ReactiveCommand<Unit, bool> Register { get; }

        /// <summary>
        /// クレジットカード登録ボタン処理
        /// </summary>
        public ReactiveCommand<Unit, Unit> RegisterCreditCard { get; private set; }

        /// <summary>
        /// クレジットカード登録キャンセル処理
        /// </summary>
        protected abstract void CancelRegistration();

        /// <summary>
        /// クレジットカード登録処理ReactiveCommand取得
        /// </summary>
        internal abstract ReactiveCommand<Unit, bool> CreateReactiveCommandForRegistering();

        /// <summary>
        /// 自動チャージ設定通知の通知タイプ定義
        /// </summary>
        public ReactiveCommand<Unit, AutoChargeNotificationType> NotifyAutoChargeSetting { get; }

        /// <summary>
        /// 自動チャージ設定通知の通知タイプ定義
        /// </summary>
        protected abstract AutoChargeNotificationType NotifyAutoChargeSettingImpl();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンド実行サービス</param>
        /// <param name="appState">アプリケーションステート。</param>
        public SuicaControlCreditCardCheckViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IRegisterCreditCardService registerCreditCardService,
            IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService) : base(backgroundTaskService, appState)
        {
            // Both services must be assigned before anything else, because the command factory
            // call and the ToProperty subscriptions below read them.
            _registerCreditCardService = registerCreditCardService;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;

            // コマンド定義
            // 1つ前のクレジットカード登録画面遷移
            BackToSelectRegisterCredit = CreateMSCommand(() => {
                // Going back has no logic of its own here; the subclass's CancelRegistration
                // decides what cancelling means and where to go.
                CancelRegistration();
            });
            // Suicaカードインポート画面遷移
            GoSelectImportSuicaCard = CreateMSCommand(() => {
                // The target screen is given only as a type argument; the base class's Transition
                // resolves it.
                Transition<SelectImportSuicaCardViewModel>();
            });
            // クレジットカード登録
            RegisterCreditCard = CreateMSAsyncCommand(RegisterCreditCardImpl);
            // オートチャージ設定通知ダイアログ表示
            NotifyAutoChargeSetting = ReactiveCommand.Create<AutoChargeNotificationType>(() =>
            {
                // The subclass's chosen type becomes the command's output, so subscribers to
                // NotifyAutoChargeSetting receive it each time the command runs.
                return NotifyAutoChargeSettingImpl();
            });

            // This calls an abstract member from the base constructor, so the override runs before
            // the subclass constructor body. It may rely only on what this constructor has already
            // set, such as the two services, and not on subclass fields.
            Register = CreateReactiveCommandForRegistering();

            // オートチャージ設定通知フラグ取得
            _showAutoChargeSettingDialog = _registerCreditCardService.AutoChargeSettingNotice
                                            .ToProperty(this, vm => vm.ShowAutoChargeSettingDialog)
                                            .DisposeWith(_disposeBag);
            // オートチャージ再設定通知フラグ取得
            _showAutoChargeResettingDialog = _registerCreditCardService.AutoChargeReSettingNotice
                                                .ToProperty(this, vm => vm.ShowAutoChargeResettingDialog)
                                                .DisposeWith(_disposeBag);

            // IDm取得
            _idm = _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm
            .ToProperty(this, x => x.IDm)
            .DisposeWith(_disposeBag);

            // 連番取得
            _cid = _membershipMenuSelectedSuicaCardService.SelectedSuicaCid
            .ToProperty(this, x => x.Cid)
            .DisposeWith(_disposeBag);
        }

        /// <summary>
        /// クレジットカード登録処理実装
        /// </summary>
        protected async Task RegisterCreditCardImpl()
        {
            // Registration runs inside the base class's background-task wrapper. IDm and Cid are
            // read when the task runs, not when the command is created, so they carry the latest
            // values the card service emitted.
            await ExecuteBackGroundTask(async cancellationToken =>
            {
                // The fixed false and null arguments are always passed here; only the card
                // identifiers vary between calls.
                await _registerCreditCardService.RegisterCreditCardAsync(IDm, Cid, false, null);

            }, "");
        }
    }
}
