/*
 * Drives the screen where a user picks a charge amount for a newly issued card and pays for it,
 * either with a payment token or with a registered credit card. Amount buttons push a
 * ChargeAmountAndType into the charge service's SelectAmountSubject. That value flows back as
 * SelectedChargeAmount and enables the two payment commands once it is non-null. Each payment path
 * sets the settlement mode, asks the view to confirm through an Interaction, calls the new-issue
 * service inside a background task, and registers a success or failure callback. The success
 * callback makes the issued card current in app state, then leads to the splash or main screen.
 */
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.LaunchApplication;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_Main;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// Builds on the 3-D Secure base view model, whose background-task runner, callback
    /// registration, transitions and ExecuteSettlementThrreDSecure are used throughout.
    /// </summary>
    public class SetChargeAmountViewModel : SettlementThreeDSecureBaseViewModel
    {
        /// <summary>
        /// チャージ金額リスト
        /// </summary>
        public DynamicData.IObservableList<(int amount, bool isEnabled)> ChargeAmountList { get; private set; }

        /// <summary>
        /// The view answers each Interaction; for the bool ones the result is the user's choice,
        /// e.g. CancelConfirmInteraction returning true means leave the issue flow.
        /// </summary>
        public Interaction<Unit, bool> CancelConfirmInteraction = new();
        public Interaction<Unit, bool> ChargeConfirmInteraction = new();
        public Interaction<Unit, Unit> IssueSuccessInteraction = new();
        public Interaction<Unit, Unit> IssueErrorInteraction = new();
        public Interaction<Unit, bool> NotifyKaistsuSettingInteraction = new();
        /// <summary>
        /// The success callback stores this answer in launchedWalletAppFlag, and
        /// RedisplayNewCom11Popup asks it again later.
        /// </summary>
        public Interaction<Unit, bool> NotifyWalletAppSettingInteraction = new();
        /// <summary>
        /// Takes the amount as text, such as "3000", and returns the raw token; a null or empty
        /// result stops the issue.
        /// </summary>
        public Interaction<string, string> GooglePaymentInteraction { get; } = new();
        private readonly IMainViewModelParam _mainViewModelParam;
        
        private readonly INewIssueSuicaService _newIssueSuicaService;
        private readonly INewIssueSuicaChargeService _chargeService;

        /// <summary>
        /// Mirrors CurrentSuicaCardCidSubject, so Cid changes to NewCid once setCurrentNewSuica
        /// runs.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _currentCardCid;
        public string Cid => _currentCardCid.Value;
        private readonly IAppProperties _appProperties;
        private readonly ILaunchAppService _launchAppService;

        /// <summary>
        /// Copied once from IAppProperties in the constructor; when true, GPayButton_ClickImpl
        /// sends PaymentToken as is, skipping both the interaction and the Base64 step.
        /// </summary>
        public bool UsePaymentToken;
        public string PaymentToken;

        // AppStateが変わったとき
        // Wallet連携している場合は
        // スプリッシュに行くため
        // ダイアログを再表示する必要があるか
        private bool launchedWalletAppFlag = false;
        // ダイアログ表示配の場合はなにもしない
        private bool isCom11PopupAlive = false;
        /// <summary>
        /// The selection is reset to null before the properties and commands are wired, so
        /// IsSelectChargeAmount starts false and both payment buttons stay disabled until an amount
        /// button is pressed. Every ToProperty helper is tied to _disposeBag.
        /// </summary>
        public SetChargeAmountViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IMainViewModelParam mainViewModelParam,
            INewIssueSuicaService newIssueSuicaService,
            INewIssueSuicaChargeService chargeService,
            IAppProperties appProperties,
            ISettlementThreeDSecureService settlementThreeDSecureService,
            
            ILaunchAppService launchAppService
            ) :base(backgroundTaskService, appStateService, settlementThreeDSecureService)
        {
            _mainViewModelParam = mainViewModelParam;
            _newIssueSuicaService = newIssueSuicaService;
            // デフォルト非選択状態
            _chargeService = chargeService;
            _chargeService.SelectAmountSubject.OnNext(null);
            _appProperties = appProperties;
            _launchAppService = launchAppService;

            // With deferSubscription and no initial value, SelectedChargeAmount reads null until
            // the first read subscribes to the subject.
            _selectedChargeAmount = _chargeService.SelectAmountSubject.ToProperty(this, vm => vm.SelectedChargeAmount, deferSubscription: true, scheduler: null).DisposeWith(_disposeBag);
            _creditCardInfo = _chargeService.CreditCardInfoSubject.ToProperty(this, vm => vm.CreditCardInfo, initialValue: null).DisposeWith(_disposeBag);

            _registeredCreditCardNumberDisplay = _chargeService.MaskedCreditCardNumberSubject.ToProperty(this, vm => vm.RegisteredCreditCardNumberDisplay, initialValue: null).DisposeWith(_disposeBag);
            _currentCardCid = _appStateService.CurrentSuicaCardCidSubject.ToProperty(this, vm => vm.Cid, initialValue: null).DisposeWith(_disposeBag);
            _newCid = _newIssueSuicaService.IssuedSuicaCardCid.ToProperty(this, vm => vm.NewCid, initialValue: null).DisposeWith(_disposeBag);
            _newIdm = _newIssueSuicaService.IssuedSuicaCardIdm.ToProperty(this, vm => vm.NewIdm, initialValue: null).DisposeWith(_disposeBag);
            this.UsePaymentToken = _appProperties.UsePaymentToken;
            this.PaymentToken = _appProperties.PaymentToken;

            // Takes the first card type the subject yields at construction; later emissions do not
            // update this property.
            RegisteredCreditCardType = _chargeService.CreditCardCardTypeSubject.FirstOrDefault();
            // Decided once from CreditCardInfo at construction; card data arriving later does not
            // change it here.
            this.CanPurchaseByCreditCard = false;
            if (CreditCardInfo != null)
            {
                this.CanPurchaseByCreditCard = true;
            }

            // The fixed-amount buttons only publish a selection; OtherButton_Click instead moves
            // to SetOtherChargeAmountWhenIssueNewSuicaViewModel.
            OneThousandYen_Click = CreateMSCommand(OneThousandYen_ClickImpl);
            TwoThousandYen_Click = CreateMSCommand(TwoThousandYen_ClickImpl);
            ThreeThousandYen_Click = CreateMSCommand(ThreeThousandYen_ClickImpl);
            FiveThousandYen_Click = CreateMSCommand(FiveThousandYen_ClickImpl);
            TenThousandYen_Click = CreateMSCommand(TenThousandYen_ClickImpl);
            OtherButton_Click = CreateMSCommand(Transition<SetOtherChargeAmountWhenIssueNewSuicaViewModel>);
            LinkText_Click = CreateMSAsyncCommand(LinkText_ClickImpl);
            // Passing IsSelectChargeAmount as the can-execute observable keeps both payment
            // commands disabled while SelectedChargeAmount is null.
            GPayButton_Click = CreateMSAsyncCommand(GPayButton_ClickImpl, IsSelectChargeAmount);
            CreditCardButton_Click = CreateMSAsyncCommand(CreditCardButton_ClickImpl, IsSelectChargeAmount);
        }

        private readonly ObservableAsPropertyHelper<ChargeAmountAndType> _selectedChargeAmount;
        public ChargeAmountAndType SelectedChargeAmount => _selectedChargeAmount.Value;

        private readonly ObservableAsPropertyHelper<RegistUserInfoTempProcessRequest.CreditCard> _creditCardInfo;
        public RegistUserInfoTempProcessRequest.CreditCard CreditCardInfo => _creditCardInfo.Value;

        private readonly ObservableAsPropertyHelper<string> _registeredCreditCardNumberDisplay;

        #region  ViewModelパラメータ
        public string RegisteredCreditCardNumberDisplay => _registeredCreditCardNumberDisplay.Value;
        private eCreditCardType? _registeredCreditCardType = null;
        public eCreditCardType? RegisteredCreditCardType
        {
            get => _registeredCreditCardType;
            set => this.RaiseAndSetIfChanged(ref _registeredCreditCardType, value);
        }
        /// <summary>
        /// クレジットカードによる購入を行えるか　nullの場合は　CheckCreditCardInfo 実行してから
        /// </summary>
        private bool? _canPurchaseByCreditCard = null;
        /// <summary>
        /// Every set logs the value, changed or not; a null value logs an empty string.
        /// </summary>
        public bool? CanPurchaseByCreditCard
        {
            get => _canPurchaseByCreditCard;
            set { this.RaiseAndSetIfChanged(ref _canPurchaseByCreditCard, value);
                Logger.Debug(value.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Recomputed on each SelectedChargeAmount change: true for any non-null selection,
        /// whatever its amount.
        /// </summary>
        private IObservable<bool> IsSelectChargeAmount => this.WhenAnyValue(v => v.SelectedChargeAmount).Select(amount => amount != null);
        #region  Button.CommandプロパティにバインディングするMSCommand
        #region コードで使用しているset属性のプロパティ
        private readonly ObservableAsPropertyHelper<string> _newCid;
        public string NewCid => _newCid.Value;

        private readonly ObservableAsPropertyHelper<string> _newIdm;
        public string NewIdm => _newIdm.Value;
        #endregion
        /// <summary>
        /// Read from app state at each access; ExecuteCheckMode sends these default-card values,
        /// not NewCid or NewIdm, to the 3-D Secure check.
        /// </summary>
        public string DefaultSuicaCardCid => this._appStateService.DefaultSuicaCardCid;

        public string DefaultSuicaCardIDm => this._appStateService.DefaultSuicaCardIdm;
        #endregion


        public ReactiveCommand<Unit, Unit> OneThousandYen_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> TwoThousandYen_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ThreeThousandYen_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> FiveThousandYen_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> TenThousandYen_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> OtherButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> GPayButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> CreditCardButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> LinkText_Click { get; private set; }

        private void OneThousandYen_ClickImpl()
        {
            // Amount and type travel together: this pushes (1000, _1000), SelectedChargeAmount
            // becomes non-null, and the payment buttons enable.
            this._chargeService.SelectAmountSubject.OnNext(new ChargeAmountAndType(1000, SelectableChargeType._1000));
        }
        private void TwoThousandYen_ClickImpl()
        {
            this._chargeService.SelectAmountSubject.OnNext(new ChargeAmountAndType(2000, SelectableChargeType._2000));
        }
        private void ThreeThousandYen_ClickImpl()
        {
            this._chargeService.SelectAmountSubject.OnNext(new ChargeAmountAndType(3000, SelectableChargeType._3000));
        }
        private void FiveThousandYen_ClickImpl()
        {
            this._chargeService.SelectAmountSubject.OnNext(new ChargeAmountAndType(5000, SelectableChargeType._5000));
        }
        private void TenThousandYen_ClickImpl()
        {
            this._chargeService.SelectAmountSubject.OnNext(new ChargeAmountAndType(10000, SelectableChargeType._10000));
        }

        /// <summary>
        /// リンクテキストタップ
        /// </summary>
        private async Task<Unit> LinkText_ClickImpl()
        {
            // A false answer leaves the user on this screen with the selection unchanged.
            var result = await CancelConfirmInteraction.Handle(Unit.Default);
            if (result)
            {
                // 中止する場合はアプリ状態を発行してからTopに戻る
                await _appStateService.GetSuicaCardInfoAsync(true);
                Transition(PopStackKeys.CancelNewIssueSuica);
            }
            return Unit.Default;
        }
        /// <summary>
        /// G payエントリー
        /// </summary>
        public async Task<Unit> GPayButton_ClickImpl()
        {
            // The mode is set before confirmation and stays set even if the user declines.
            _chargeService.SelectSettlementSubject.OnNext(RegistUserInfoTempProcessRequest.eSettlementMode.googlePay);
            var result = await ChargeConfirmInteraction.Handle(Unit.Default);
            if (result)
            {
                _settlementThreeDSecureService.InitCreditCardInfo();
                string token = null;
                
                if (this.UsePaymentToken)
                {
                    token = PaymentToken;
                }
                else
                {
                    // The amount goes out as text, e.g. 3000 becomes "3000"; with no selection,
                    // the null-conditional passes null.
                    var b64token = await this.GooglePaymentInteraction.Handle(this.SelectedChargeAmount?.Amount.ToString());
                    if (!string.IsNullOrEmpty(b64token))
                    {
                        // The returned token is Base64-encoded over its UTF-8 bytes, e.g. "ab"
                        // becomes "YWI=". A null or empty token is kept as is and stops the flow
                        // below.
                        token = Convert.ToBase64String(Encoding.UTF8.GetBytes(b64token));
                    }
                    else
                    {
                        token = b64token;
                    }
                }

                // An empty token ends the command without issuing and without registering either
                // callback.
                if (string.IsNullOrEmpty(token))
                {
                    return Unit.Default;
                }
                // CreditCardInfo may be null on this path and is passed through unchanged, with no
                // 3-D Secure transaction ID.
                if (await ExecuteNewIssueSuicaImpl(CreditCardInfo, token))
                {
                    // The callback is registered through the base class rather than run here, and
                    // the method name tags each registration.
                    await RegisterCallBack(this.ExecuteNewIssueSuicaCompletedCallback, nameof(GPayButton_ClickImpl));
                }
                else
                {
                    await this.RegisterCallBack(ExecuteNewIssueSuicaFailuredCallback, nameof(GPayButton_ClickImpl));
                   
                }
            }
            return Unit.Default;
        }
        private async Task ExecuteNewIssueSuicaCompletedCallback()
        {
            // The success dialog is awaited first and its result is discarded.
            _ = await IssueSuccessInteraction.Handle(Unit.Default);
            // This answer picks the route below and is kept so RedisplayNewCom11Popup can ask
            // again.
            this.launchedWalletAppFlag = await NotifyWalletAppSettingInteraction.Handle(Unit.Default);
            // The new card becomes current before any navigation is started or registered.
            setCurrentNewSuica();
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
            if (this.launchedWalletAppFlag)
            {
                await this.GoSplash();
            }
            else
            {
                // If fetching start-up info after issue throws, the error is logged and the route
                // falls back to the splash; only when the fetch succeeds does it go to the main
                // screen.
                try
                {
                    await this.ExecuteBackGroundTask(async (cancellationToken) =>
                    {
                        await _launchAppService.GetAppStartUpInfoAsyncAfterIssueCard();
                    });
                }
                catch (Exception ex)
                {
                    Logger.Debug($"Error GetAppStartInfo:{ex.ToString()}");
                    await this.RegisterCallBack(async () =>
                    {
                        await GoSplash();
                    }, nameof(ExecuteNewIssueSuicaCompletedCallback));
                    // Returning here skips the GoMainImpl registration, so only one navigation
                    // callback is registered per run.
                    return;
                }
                await this.RegisterCallBack(async () =>
                {
                    await GoMainImpl();
                }, nameof(ExecuteNewIssueSuicaCompletedCallback));
            }
        }

        private async Task ExecuteNewIssueSuicaFailuredCallback()
        {
            // Only shows the error; the selection is left set.
            await IssueErrorInteraction.Handle(Unit.Default);
        }
        /// <summary>
        /// クレジットカードによる決済
        /// </summary>
        private async Task<Unit> CreditCardButton_ClickImpl()
        {
            // Without card data the command does nothing, so a tap before CreditCardInfo has a
            // value is ignored.
            if (CreditCardInfo != null)
            {
                _chargeService.SelectSettlementSubject.OnNext(RegistUserInfoTempProcessRequest.eSettlementMode.creditCard);
                var result = await ChargeConfirmInteraction.Handle(Unit.Default);
                if (result)
                {
                    // ExecuteBackGroundTask<bool> takes the CancellationToken overload of
                    // ExecuteCheckMode, the 3-D Secure check; a false result ends the command
                    // before any issue call.
                    if (!await this.ExecuteBackGroundTask<bool>(ExecuteCheckMode))
                    {
                        return Unit.Default;
                    }
                    // TdsrTransID.Value is read only after the check returned true, and it goes
                    // with a null token, which marks the credit card path.
                    if (await this.ExecuteNewIssueSuicaImpl(CreditCardInfo, null, _settlementThreeDSecureService.TdsrTransID.Value))
                    {
                        await RegisterCallBack(this.ExecuteNewIssueSuicaCompletedCallback, nameof(CreditCardButton_ClickImpl));
                    }
                    else
                    {
                        await this.RegisterCallBack(ExecuteNewIssueSuicaFailuredCallback, nameof(CreditCardButton_ClickImpl));
                    }
                }
            }
            return Unit.Default;
        }
        /// <param name="Token">G pay トークン or NULL(クレジットカードの場合)</param>
        private async Task<bool> ExecuteNewIssueSuicaImpl(RegistUserInfoTempProcessRequest.CreditCard creditCard, string token, string? tdsrTransId = null)
        {
            // _isProgressingWithLinkageData, a base-class flag, is set true just for the duration
            // of the issue call inside the background task.
            var res = await this.ExecuteBackGroundTask<bool>(async (cancellationToken) =>
            {
                _isProgressingWithLinkageData = true;
                var result = await _newIssueSuicaService.ExecuteNewIssueSuicaObservable(creditCard, token, tdsrTransId);
                _isProgressingWithLinkageData = false;
                return result;
            });
            // Returns the service's bool: true makes the callers register the success callback,
            // false the error callback.
            return res;
        }
        /// <summary>
        /// 新規発行せずに購入するか確認
        /// </summary>
        private async Task ExecuteCheckMode()
        {
            // Calls IssueSuicaImpl with no token or transaction ID and true as its last argument,
            // and discards any result.
            await this.ExecuteBackGroundTask(async (cancellationTiken) =>
            {
                await _newIssueSuicaService.IssueSuicaImpl(CreditCardInfo, null, null, true);
            });
        }
        /// <summary>
        /// アプリ状態に新規発行Suicaを記録
        /// </summary>
        private void setCurrentNewSuica()
        {
            // Pushes the issued card's IDs into app state; Cid follows because it mirrors
            // CurrentSuicaCardCidSubject.
            _appStateService.CurrentSuicaCardCidSubject.OnNext(NewCid);
            _appStateService.CurrentSuicaCardIdmSubject.OnNext(NewIdm);
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. It acts only after the success callback
        /// has set launchedWalletAppFlag, and isCom11PopupAlive stops a second dialog while one is
        /// open.
        /// </summary>
        public virtual async void RedisplayNewCom11Popup()
        {
            if (launchedWalletAppFlag && !isCom11PopupAlive)
            {
                // Set before awaiting, so a repeat call during the dialog fails the guard.
                isCom11PopupAlive = true;
                var result = await NotifyWalletAppSettingInteraction.Handle(Unit.Default);
                // true キャンセル
                if (result)
                {
                    // launchedWalletAppFlag stays true, so a later call asks again.
                    isCom11PopupAlive = false;
                }
                else
                {
                    // A false answer runs the same steps as the success callback's flag-true
                    // route: Top display, new card made current, then splash.
                    isCom11PopupAlive = false;
                    _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
                    setCurrentNewSuica();
                    await this.GoSplash();
                }
            }
        }

        /// <summary>
        /// クレジットカードの情報チェックをしてから決済
        /// </summary>
        private async Task<bool> ExecuteCheckMode(CancellationToken cancellationToken)
        {
            // Copies four fields of CreditCardInfo into the check request; CreditCardInfo must be
            // non-null, which CreditCardButton_ClickImpl checks before calling.
            CheckCreditCardInfoDataRequest.CreditCard creditCrad 
                = new CheckCreditCardInfoDataRequest.CreditCard()
            {
                BrandType = this.CreditCardInfo.BrandType,
                TokenVersion = this.CreditCardInfo.TokenVersion,
                CardNumber = this.CreditCardInfo.CardNumber,
                CardPeriod = this.CreditCardInfo.CardPeriod
            };
            // amount.Amount is the selected charge, e.g. 5000 after FiveThousandYen_Click, checked
            // against the default card's IDm and Cid with the SF use case and PurchaseGoods type.
            var amount = await _chargeService.SelectAmountSubject.GetValueOrDefault(1500);
            // Hands this method group over as its own callback, along with the cardholder name;
            // the returned bool is what gates issuing in CreditCardButton_ClickImpl.
            return await this.ExecuteSettlementThrreDSecure(
                DefaultSuicaCardIDm,
                DefaultSuicaCardCid,
                creditCrad,
                SettlementTdsUseCase.SF,
                amount.Amount,
                BusinessTypePattern.PurchaseGoods,
                this.ExecuteCheckMode,
                this.CreditCardInfo.CardholderName);
        }
    }
}
