/*
 * A view model for confirming the purchase of a continued commuter pass, offering a registered
 * credit card, Google Pay, or a one-time card entered on screen. The constructor reads the
 * registered card and the stored Google Pay token. Each payment path first shows a confirmation
 * popup and checks the ticket gate status. If the card is inside a gate, it registers a callback
 * that shows a notice and stops. Otherwise it sends the purchase through PaymentImpl in a
 * background task and registers PurchaseCompletedCallback. The settlement-choice handler does the
 * gate check once, then passes false to the credit and Google Pay handlers so they skip it.
 */
using MFCCommonLibrary.Interfaces;
using static MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse;
using MobileSuicaNGAPI.Constants;
using Suica.Model;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Enum;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.Utils;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class ConfirmPurchaseContinueCommuterPassViewModel : ConfirmPurchaseCommuterPassViewModelBase
    {
        /// <summary>
        /// Kept with its continue-specific type so PaymentImpl can call
        /// RequestPassPurchaseWhenContinue; the same instance is also passed to the base
        /// constructor.
        /// </summary>
        private readonly IContinuePassPurchaseService _commuterPassPurchaseService;
        /// <summary>
        /// Used by the one-time card path: SelectSettlementButton_Click resets and seeds it, and
        /// OneShotSettlementButton_Click reads the entered card fields from it.
        /// </summary>
        private readonly IOneShotCreditCardService _oneShotCreditCardService;

        //constructor
        public ConfirmPurchaseContinueCommuterPassViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IAppProperties appProperties,
            IContinuePassPurchaseService commuterPassPurchaseService,
            IPreferencesManager preferencesManager,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            IFelicaProvider felicaProvider,
            IOneShotCreditCardService oneShotCreditCardService,
            ISettlementThreeDSecureService settlementThreeDSecureService)
            : base(backgroundTaskService, appStateService, commuterPassPurchaseService, preferencesManager, japaneseCharacterConverter, felicaProvider, appProperties, oneShotCreditCardService, settlementThreeDSecureService)
        {
            // DI
            this._commuterPassPurchaseService = commuterPassPurchaseService;
            this._oneShotCreditCardService = oneShotCreditCardService;

            // クレジットカードの登録情報を初期化
            this.CanPurchaseByCreditCard = this._appStateService.CardList.FirstOrDefault(c => c.Cid == this.Cid)?.UserInfo?.Status?.CreditCardRegistered ?? false;
            // The same lookup runs once per value, so the card number and card type can each be
            // null on their own.
            var cardNumber = this._appStateService.CardList.FirstOrDefault(c => c.Cid == this.Cid)?.UserInfo?.CreditCard?.CardNumber;
            var cardType = this._appStateService.CardList.FirstOrDefault(c => c.Cid == this.Cid)?.UserInfo?.CreditCard?.CardType;
            // The masked number and the type are set only when a number exists; for example,
            // cardNumber "1234" gives "**** 1234". With no number, both properties keep whatever
            // value they already had.
            if (!string.IsNullOrEmpty(cardNumber))
            {
                this.RegisteredCreditCardNumberDisplay = "**** " + cardNumber;
                this.RegisteredCreditCardType = cardType;
            }

            // Google Payの登録情報を初期化
            this.CanPurchaseByGPay = !string.IsNullOrEmpty(appProperties.PaymentToken);
        }

        /// <summary>
        /// クレジットカードで支払う
        /// </summary>
        /// <param name="isLachCheck">地域名を入力せずに定期が購入できない場合はtrue </param>
        protected async override Task PayByCreditButton_Click(bool isLachCheck)
        {
            // If the user declines the confirmation popup, nothing else runs: no gate check, no
            // 3-D Secure, no purchase.
            if (await this.PaymentConfirmPopup.Handle(System.Reactive.Unit.Default))
            {
                // 地域入力が必要な場合
                if (isLachCheck)
                {
                    // 改札取得  
                    var ticketGateStatus = await this.ExecuteBackGroundTask(async cancellationToken =>
                    {
                        return await this.GetTicketGateStatus();
                    });

                    // Only the three "inside" statuses stop the purchase. Every other status falls
                    // through to payment.
                    switch (ticketGateStatus)
                    {
                        case TicketGateStatus.insideLocal:
                            await this.RegisterCallBack(this.GetTicketGateStatusInsideLocalCallback, "PayByCreditButton_Click");
                            return;
                        case TicketGateStatus.insideBullet:
                        // Being inside both gates gets the same notice as being inside
                        // a bullet train gate.
                        case TicketGateStatus.insideBoth:
                            await this.RegisterCallBack(this.GetTicketGateStatusInsideBulletCallback, "PayByCreditButton_Click");
                            return;
                        default:
                            break;
                    }
                }

                // 3Dセキュア認証
                var isThreeDSecureSucceeded = await this.ExecuteBackGroundTask(async cancellationToken =>
                {
                    // Runs 3-D Secure for the commuter pass fare before any purchase request is
                    // sent.
                    return await this.ExecuteSettlementThrreDSecure(this.IDm, this.Cid, null, SettlementTdsUseCase.CommuterPass, this.Fare.Value, BusinessTypePattern.PurchaseGoods, null, null);
                }, "");

                // A failed or abandoned 3-D Secure ends the flow silently, with no purchase
                // request.
                if (!isThreeDSecureSucceeded)
                {
                    return;
                }

                // The transaction ID comes from the 3-D Secure run just above, so it must be read
                // after it. If it is null, credit stays null and PaymentImpl sends no card object.
                var tdsrTransID = this._settlementThreeDSecureService.TdsrTransID.Value;
                MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard? credit = null;
                if (tdsrTransID != null)
                {
                    credit = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard() { TdsrTransID = tdsrTransID };
                }

                // 決済
                await this.ExecuteBackGroundTask(async cancellationToken =>
                {
                    // Registered credit card payment sends creditCard mode with no one-shot flag.
                    await this.PaymentImpl(eSettlementInfoMode.creditCard, null, credit);
                }, "");

                await this.RegisterCallBack(this.PurchaseCompletedCallback, "PayByCreditButton_Click");
            }
        }

        #region コールバックメソッド

        /// <summary>
        /// 改札のコールバックメソッド
        /// </summary>
        private async Task GetTicketGateStatusInsideLocalCallback()
        {
            await this.ShowInsideLocalGate.Handle(Unit.Default);
        }

        /// <summary>
        /// 改札のコールバックメソッド
        /// </summary>
        private async Task GetTicketGateStatusInsideBulletCallback()
        {
            await this.ShowInsideBulletGate.Handle(Unit.Default);
        }

        #endregion

        /// <summary>
        /// 購入完了のコールバックメソッド
        /// </summary>
        private async Task PurchaseCompletedCallback()
        {
            await this.ShowPurchaseCompletePopup.Handle(Unit.Default);

            // The popup's boolean picks the destination: true restarts at the splash screen, false
            // returns to the main screen.
            var isGetWalletAppDataAPIWaitRequired = await this.LaunchWalletAppConfirmation.Handle(Unit.Default);
            if (isGetWalletAppDataAPIWaitRequired)
            {
                await this.GoSplash();
            }
            else
            {
                await this.GoMainImpl();
            }
        }

        /// <summary>
        /// Google Payで支払う
        /// </summary>
        /// <param name="isLachCheck">地域名を入力せずに定期が購入できない場合はtrue </param>
        protected async override Task PayByGPayButton_Click(bool isLachCheck)
        {
            if (await this.PaymentConfirmPopup.Handle(System.Reactive.Unit.Default))
            {
                // Clears the 3-D Secure service's card info before the Google Pay path, which does
                // not run 3-D Secure itself.
                this._settlementThreeDSecureService.InitCreditCardInfo();

                // 地域入力が必要な場合
                if (isLachCheck)
                {
                    // 改札取得  
                    var ticketGateStatus = await this.ExecuteBackGroundTask(async cancellationToken =>
                    {
                        return await this.GetTicketGateStatus();
                    });

                    switch (ticketGateStatus)
                    {
                        case TicketGateStatus.insideLocal:
                            await this.RegisterCallBack(this.GetTicketGateStatusInsideLocalCallback, "PayByGPayButton_Click");
                            return;
                        case TicketGateStatus.insideBullet:
                        case TicketGateStatus.insideBoth:
                            await this.RegisterCallBack(this.GetTicketGateStatusInsideBulletCallback, "PayByGPayButton_Click");
                            return;
                        default:
                            break;
                    }
                }

                // Reset first, so a token from an earlier attempt cannot leak into this payment if
                // neither branch below sets one.
                this.Token = null;

                // 保存しているトークンがある場合はスキップ
                if (this.UsePaymentToken)
                {
                    // The saved token is used as stored, without the Base64 step applied to a
                    // freshly obtained token.
                    this.Token = this.PaymentToken;
                }
                else
                {
                    // Asks the Google Pay interaction for an encrypted payment method token for
                    // the fare's text. An empty or null result means no token was obtained.
                    var encryptedPaymentMethodToken = await this.GooglePaymentInteraction.Handle(this.Fare.ToString());
                    if (!string.IsNullOrEmpty(encryptedPaymentMethodToken))
                    {
                        // The token is encoded as UTF-8 bytes and then as Base64; for example,
                        // "ab" becomes "YWI=".
                        this.Token = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(encryptedPaymentMethodToken));
                    }
                    else
                    {
                        // Keeps the null or empty value, so the check below skips payment without
                        // any message.
                        this.Token = encryptedPaymentMethodToken;
                    }
                }

                // 決済
                if (!string.IsNullOrEmpty(this.Token))
                {
                    // Google Pay sends no card object. The token reaches the request through
                    // this.Token inside PaymentImpl.
                    await this.ExecuteBackGroundTask(async cancellationToken =>
                    {
                        await this.PaymentImpl(eSettlementInfoMode.GooglePay);
                    }, "");

                    await this.RegisterCallBack(this.PurchaseCompletedCallback, "PayByGPayButton_Click");
                }
            }
        }

        /// <summary>
        /// 決済処理実装
        /// </summary>
        /// <param name="settlementInfoMode 決済IIFタイプ"></param>
        private async Task<BusinessResultCode> PaymentImpl(eSettlementInfoMode? settlementInfoMode, bool? oneShotFlag = null, MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard? creditCard = null)
        {
            // Marks that a purchase request is in flight; it is set back to false once the request
            // returns.
            this._isProgressingWithLinkageData = true;
            // Sends the continuation purchase with the pass term, start date, fare, off-peak
            // agreement and the current Token. The settlement mode, one-shot flag and card object
            // come from the caller.
            var code = await this._commuterPassPurchaseService.RequestPassPurchaseWhenContinue(
                this.IDm, Cid,
                this.TermOfValidity.Value,
                this.UsingStartDate.Value,
                this.Fare.Value,
                settlementInfoMode,
                this.Token,
                this.IsAgreementOffpeak,
                oneShotFlag,
                creditCard);

            this._isProgressingWithLinkageData = false;
            return code;
        }

        /// <summary>
        /// ワンショット決済
        /// </summary>
        protected async override Task OneShotSettlementButton_Click()
        {
            // 改札取得  
            var ticketGateStatus = await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                return await this.GetTicketGateStatus();
            });

            switch (ticketGateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await this.RegisterCallBack(this.GetTicketGateStatusInsideLocalCallback, "OneShotSettlementButton_Click");
                    break;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await this.RegisterCallBack(this.GetTicketGateStatusInsideBulletCallback, "OneShotSettlementButton_Click");
                    break;
                default:
                    // The confirmation popup appears only when the card is not inside a gate.
                    if (await this.PaymentConfirmPopup.Handle(System.Reactive.Unit.Default))
                    {
                        // 3DS認証に使用するカード情報を作成 
                        var credit = new MobileSuicaNGAPI.API.NAKHTK.RequestPassPurchaseRequest.CreditCard();
                        // The card fields come from the one-time card service, including the 3-D
                        // Secure transaction ID recorded for this card.
                        credit.BrandType = await this._oneShotCreditCardService.CardBrandTypeObservable; // 画面から入力した値を使用
                        credit.TokenVersion = await this._oneShotCreditCardService.TokenVersionObservable;
                        credit.CardNumber = await this._oneShotCreditCardService.TokenedCardNumbereObservable;
                        credit.CardPeriod = await this._oneShotCreditCardService.CardPeriodValueObservable; // 画面から入力した値を使用
                        credit.TdsrTransID = await this._oneShotCreditCardService.TdsrTransIDObservable;

                        await this.ExecuteBackGroundTask(async cancellationToken =>
                        {
                            // The one-time card is sent with creditCard mode, the same as a registered
                            // card, and is told apart only by oneShotFlag = true.
                            await this.PaymentImpl(eSettlementInfoMode.creditCard, true, credit);
                        }, "");

                        await this.RegisterCallBack(this.PurchaseCompletedCallback, "OneShotSettlementButton_Click");
                    }

                    break;
            }
        }

        /// <summary>
        /// 決済方法を選ぶ
        /// </summary>
        protected async override Task SelectSettlementButton_Click()
        {
            // 改札取得 
            var ticketGateStatus = await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                return await this.GetTicketGateStatus();
            });

            switch (ticketGateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await this.RegisterCallBack(this.GetTicketGateStatusInsideLocalCallback, "SelectSettlementButton_Click");
                    break;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await this.RegisterCallBack(this.GetTicketGateStatusInsideBulletCallback, "SelectSettlementButton_Click");
                    break;
                default:
                    // 決済モーダルを表示
                    var settlement = await this.ShowSelectSettlementPopup.Handle(System.Reactive.Unit.Default);
                    // Any settlement value other than the three handled here closes the popup
                    // without doing anything.
                    if (settlement == StudentPassSettlement.RegisteredCredit)
                    {
                        // クレジットカードで支払う
                        await this.PayByCreditButton_Click(false);
                    }
                    else if (settlement == StudentPassSettlement.GPay)
                    {
                        // Google Payで支払う
                        await this.PayByGPayButton_Click(false);
                    }
                    else if (settlement == StudentPassSettlement.OneShot)
                    {
                        // Clears the one-time card data before seeding the next screen, so an
                        // earlier entry does not carry over.
                        _oneShotCreditCardService.InitCreditCardInfo();

                        // Tells the card entry flow that this is a continued pass purchase and
                        // what fare to charge. The later 3-D Secure step and
                        // OneShotSettlementButton_Click rely on this data.
                        _oneShotCreditCardService.OneShotUseCaseSubject.OnNext(OneShotUseCase.ContinuePass);

                        _oneShotCreditCardService.PurchaseGoodsFare.OnNext(this.Fare.Value);

                        // アプリ入力後の挙動を登録 
                        this.RegisterCallBack(() => { this.Transition<InputCreditCardNumberWhenOneShotCreditCardSettlementViewModel>(); }, "SelectSettlementButton_Click");
                    }

                    break;
            }
        }
    }
}
