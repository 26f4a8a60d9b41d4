/*
 * Binds the auto-charge settings screen to the auto-charge settings service and sends the user's
 * choice back to it. Card identifiers, per-card defaults and the enabled flag arrive as
 * observables from the service and are exposed as read-only properties. The editable amounts and
 * the toggle start from those defaults. When the user turns the toggle on from a default of off,
 * the view is asked to open the consent screen. The footer command then runs either the apply
 * request or the stop request in the background, shows the matching dialog through an interaction,
 * and returns to the management top screen.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.AutoChargeSetting;
using Suica.Model.Services;
using MobileSuicaNGAPI.API.NAKHOC;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using DynamicData.Binding;
using MobileSuicaNGAPI;
using Suica.Model;

namespace Suica.ViewModel.ADSC_10
{
    /// <summary>
    /// オートチャージ設定 
    /// </summary>
    public class AutoChargeSettingViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Single source for card identifiers, amount choices, defaults and the enabled flag; every
        /// request in this class goes through it.
        /// </summary>
        private readonly IAutoChargeSettingService _autoChargeSettingService;

        /// <summary>
        /// 設定対象Cid
        /// </summary>
        private readonly ReactiveUI.ObservableAsPropertyHelper<string> _autoChargeSettingCardCid;
        public string AutoChargeSettingCardCid
        {
            get
            {
                return _autoChargeSettingCardCid.Value;
            }
        }

        /// <summary>
        /// 設定対象IDm
        /// </summary>
        private readonly ReactiveUI.ObservableAsPropertyHelper<string> _autoChargeSettingCardIDm;
        public string AutoChargeSettingCardIDm
        {
            get
            {
                return _autoChargeSettingCardIDm.Value;
            }

        }

        /// <summary>
        /// オートチャージ金額リスト
        /// </summary>
        public IList<int> AutoChargeAmountList
        {
            get
            {
                // Reads the service list on every get, so the screen sees the service's current
                // choices.
                var list = _autoChargeSettingService.AutoChargeAmountList;

                // A missing list yields null rather than an empty list; otherwise ToList returns a
                // fresh copy, so editing it does not change the service's sequence.
                if (list == null) return default;
                return list.ToList();
            }

        }

        /// <summary>
        /// オートチャージ実施基準金額リスト
        /// </summary>
        public IList<int> AutoChargeJudgementList
        {
            get
            {
                // Same pattern as AutoChargeAmountList: null passes through, and any other value
                // is copied on each read.
                var list = _autoChargeSettingService.AutoChargeJudgementList;

                if (list == null) return default;
                return list.ToList();
            }
        }

        private readonly ReactiveUI.ObservableAsPropertyHelper<bool> _isAutoChargeEnabledDefaultValue;
        /// <summary>
        /// 利用状態デフォルト取得
        /// </summary>
        public bool IsAutoChargeEnabledDefaultValue
        {
            get
            {
                return _isAutoChargeEnabledDefaultValue.Value;
            }
        }

        private readonly ReactiveUI.ObservableAsPropertyHelper<int> _judgmentAmountDefaultValue;
        /// <summary>
        /// 基準金額デフォルト取得
        /// </summary>
        public int JudgmentAmountDefaultValue
        {
            get
            {
                return _judgmentAmountDefaultValue.Value;
            }
        }

        private readonly ReactiveUI.ObservableAsPropertyHelper<int> _chargeAmountDefaultValue;
        /// <summary>
        /// チャージ金額デフォルト取得
        /// </summary>
        public int ChargeAmountDefaultValue
        {
            get
            {
                return _chargeAmountDefaultValue.Value;
            }
        }

        private int _settingJudgmentAmount;
        /// <summary>
        /// 設定画面上で指定された基準金額
        /// </summary>
        public int SettingJudgmentAmount
        {
            get { return _settingJudgmentAmount; }
            set { this.RaiseAndSetIfChanged(ref _settingJudgmentAmount, value); }
        }

        private int _settingChargeAmount;
        /// <summary>
        /// 設定画面上で指定されたチャージ金額
        /// </summary>
        public int SettingChargeAmount
        {
            get { return _settingChargeAmount; }
            set { this.RaiseAndSetIfChanged(ref _settingChargeAmount, value); }
        }

        private bool _isAutoChargeEnabled;
        /// <summary>
        /// オートチャージ有効化
        /// </summary>
        public bool IsAutoChargeEnabled
        {
            get
            {
                
                return _isAutoChargeEnabled;
            }
            set
            {
                // The transition check runs only when the value actually changes, so setting
                // true again does not open the consent screen again.
                var changed = _isAutoChargeEnabled != value;
                // The comparison above has to be taken before this call, because once the field is
                // assigned it always equals value and the change would be lost.
                this.RaiseAndSetIfChanged(ref _isAutoChargeEnabled, value);

                // デフォルト値がFalse、入力値がTrueの場合に同意画面に遷移する。
                if (changed && IsAutoChargeEnabledDefaultValue == false && value == true)
                {
                    // Viewに対し、同意画面への遷移をRequestする。
                    Transition<AutoChargeSettingApplicationViewModel>();
                }
            }
        }
        /// <summary>
        /// フッターボタンがクリックされたとき
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        /// <summary>
        /// Both interactions are awaited after a request succeeds, so the view must register a
        /// handler; ReactiveUI's Handle throws if none is registered.
        /// </summary>
        public Interaction<Unit, Unit> ShowAutoChargeOnDialog = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowAutoChargeOffDialog = new Interaction<Unit, Unit>();

        /// <summary>
        ///　コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService"></param>
        /// <param name="appState"></param>
        /// <param name="autoChargeSettingService"></param>
        public AutoChargeSettingViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IAutoChargeSettingService autoChargeSettingService)
            : base(backgroundTaskService, appState)
        {
            _autoChargeSettingService = autoChargeSettingService;

            // ToProperty subscribes at once, so these properties hold whatever the service
            // observables have emitted by the time the constructor continues.
            _autoChargeSettingCardIDm = _autoChargeSettingService.AutoChargeSettingCardIDm.ToProperty(this, x => x.AutoChargeSettingCardIDm)
                .DisposeWith(this._disposeBag);

            _autoChargeSettingCardCid = _autoChargeSettingService.AutoChargeSettingCardCid.ToProperty(this, x => x.AutoChargeSettingCardCid)
                .DisposeWith(this._disposeBag);

            // A stored threshold of 0 falls back to the card's judgement minimum; for example, 0
            // with a minimum of 1000 gives 1000, and a stored 3000 gives 3000. With no card, the
            // lifted comparison null == 0 is false, so the else branch yields 0.
            _judgmentAmountDefaultValue = _autoChargeSettingService.SettingCard.Select(c => c?.AutoChargeInfo?.Setting?.JudgementAmount == 0 ?
                                                                c?.AutoChargeInfo?.Judgement?.MinAmount ?? 0 : c?.AutoChargeInfo?.Setting?.JudgementAmount ?? 0)
                .ToProperty(this, x => x.JudgmentAmountDefaultValue)
                .DisposeWith(this._disposeBag);

            // Same fallback for the charge amount, using the payment minimum when the stored
            // charge amount is 0.
            _chargeAmountDefaultValue = _autoChargeSettingService.SettingCard.Select(c => c?.AutoChargeInfo?.Setting?.ChargeAmount == 0 ?
                                                                c?.AutoChargeInfo?.Payment?.MinAmount ?? 0 : c?.AutoChargeInfo?.Setting?.ChargeAmount ?? 0)
                .ToProperty(this, x => x.ChargeAmountDefaultValue)
                .DisposeWith(this._disposeBag);

            // デフォルト値の取得
            _isAutoChargeEnabledDefaultValue = _autoChargeSettingService.SettingCard.Select(c => c.UserInfo?.Status?.AutoChargeStatus ?? false)
                .ToProperty(this, x => x.IsAutoChargeEnabledDefaultValue)
                .DisposeWith(this._disposeBag);

            // Values from the service go through the property setter, so the off-to-on check that
            // opens the consent screen also runs for them.
            _autoChargeSettingService.IsAutoChargeEnabled.Subscribe(x => IsAutoChargeEnabled = x)
                .DisposeWith(this._disposeBag);

            // Seeds the editable amounts and the toggle from the helper values current at this
            // moment.
            this.SettingJudgmentAmount = JudgmentAmountDefaultValue;
            this.SettingChargeAmount = ChargeAmountDefaultValue;
            // This assignment cannot open the consent screen. If the default is false, the value
            // is false; if the default is true, the setter's check on the default fails.
            this.IsAutoChargeEnabled = IsAutoChargeEnabledDefaultValue;

            // Created through the base helper, which runs FooterButton_ClickImpl as an async
            // command.
            FooterButton_Click = base.CreateMSAsyncCommand(FooterButton_ClickImpl);
        }

        /// <summary>
        /// フッターリンクが押下された時の処理
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            // The toggle's current state decides the request: on sends the apply request with the
            // chosen amounts, off sends the stop request.
            if (IsAutoChargeEnabled)
            {
                await RequestAChargeApplyCommandImpl();
            }
            else
            {
                await RequestAChargeStopCommandImpl();
            }
        }

        /// <summary>
        /// チャージ地等設定決定時の処理
        /// </summary>

        private async Task RequestAChargeApplyCommandImpl()
        {
            // 連携データ処理中フラグを有効化する
            _isProgressingWithLinkageData = true;

            // The flag is set before the background task and cleared after it, so it is true only
            // while the service call is awaited.
            await base.ExecuteBackGroundTask(async cancellationToken =>
           {
               // Sends the amounts as they stand when the button is pressed, not the defaults.
               return await _autoChargeSettingService.RequestAChargeApplyObservable(AutoChargeSettingCardIDm, AutoChargeSettingCardCid, SettingJudgmentAmount, SettingChargeAmount);
           });

            // 連携データ処理中フラグを無効化する
            _isProgressingWithLinkageData = false;

            // The dialog-and-navigate step is handed to the base class's RegisterCallBack only
            // after the flag is cleared.
            await base.RegisterCallBack(ApplyAutoChargeRequestCallBack);
        }


        private async Task ApplyAutoChargeRequestCallBack()
        {
            // RELEASE-B-0101対応 オートチャージ有効化ダイアログ表示
            await ShowAutoChargeOnDialog.Handle(Unit.Default);

            // Navigation waits for the dialog interaction to finish, so the user sees the dialog
            // before leaving the screen.
            await GoSuicaManagementTop();
        }

        /// <summary>
        ///  チャージ地等設定解除時の処理
        /// </summary>
        ///
        public ReactiveCommand<Unit, Unit> RequestAChargeStopCommand { get; private set; }

        private async Task RequestAChargeStopCommandImpl()
        {
            // 連携データ処理中フラグを有効化する
            _isProgressingWithLinkageData = true;

            // Mirrors the apply path, but the stop request sends only the card identifiers and no
            // amounts.
            await base.ExecuteBackGroundTask(async cancellationToken =>
           {
               return await _autoChargeSettingService.RequestAChargeStopObservable(AutoChargeSettingCardIDm, AutoChargeSettingCardCid);
           });

            // 連携データ処理中フラグを無効化する
            _isProgressingWithLinkageData = false;

            await base.RegisterCallBack(StopAutoChargeRequestCallback);
        }

        private async Task StopAutoChargeRequestCallback()
        {
            // RELEASE-B-0101対応 オートチャージ無効化ダイアログ表示
            await ShowAutoChargeOffDialog.Handle(Unit.Default);

            // Like the apply callback, returns to the management top screen once the dialog
            // handler completes.
            await GoSuicaManagementTop();
        }
    }
}
