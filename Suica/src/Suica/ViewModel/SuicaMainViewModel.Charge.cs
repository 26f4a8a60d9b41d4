/*
 * Drives the charge flow of the main view model and a few menu actions. The charge flow asks for
 * confirmation, then builds credit card details in one of two ways depending on whether a one-shot
 * charge has been completed. It shows a progress dialog, runs the charge (with a Google Pay token
 * when that mode applies) and reloads the Suica card list. Only after all of that succeeds does it
 * register the completion callback and send the result. The other methods confirm and start the
 * mail-address and green-ticket flows, and turn card properties into a ticket-gate status.
 */
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHSF;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Models;
using Newtonsoft.Json.Linq;
using Realms;
using ReactiveUI;
using static Suica.Debug.Utility.Logger;
using Suica.Model;
using Suica.Model.Charge;
using Suica.Model.Services;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// SuicaMainViewModel
    /// </summary>
    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {

        private async Task ExecuteChargeConfirmAndExecuteChargeAsync()
        {
            // The one-shot flag is passed to the confirmation dialog and later selects which
            // credit card branch fills the card details.
            bool isCompletedOneShotSfCharge = await _oneShotCreditCardService.IsCompletedOneShotSfCharge.GetValueOrDefault(1500);
            if (!await ExecuteChargeConfirmation.Handle(isCompletedOneShotSfCharge))
            {
                return;
            }

            var chargeService = _chargeSessionProvider.GetChargeService(false);
            _settlementThreeDSecureService.InitCreditCardInfo();
            RequestSFChargeRequest.CreditCard creditCard = null;

            // A credit card payment without a completed one-shot charge first runs the 3-D Secure
            // settlement in the background. A false result aborts before any progress is shown,
            // and the only card field sent is the resulting transaction ID.
            if (await chargeService.SelectSettlementSubject.GetValueOrDefault(1500) == eSettlementInfoMode.creditCard && !isCompletedOneShotSfCharge)
            {
                if (!await ExecuteBackGroundTask<bool>(token => ExecuteChargeSettlementAsync(), ""))
                {
                    return;
                }

                var authenticatedCard = new RequestSFChargeRequest.CreditCard();
                authenticatedCard.TdsrTransID = _settlementThreeDSecureService.TdsrTransID.Value;
                creditCard = authenticatedCard;
            }

            // In the one-shot path, every card field comes from the one-shot service. Each await
            // yields that observable's last value once it completes. For any other payment mode,
            // creditCard stays null.
            if (await chargeService.SelectSettlementSubject.GetValueOrDefault(1500) == eSettlementInfoMode.creditCard && isCompletedOneShotSfCharge)
            {
                var oneShotCard = new RequestSFChargeRequest.CreditCard();
                oneShotCard.BrandType = await _oneShotCreditCardService.CardBrandTypeObservable;
                oneShotCard.TokenVersion = await _oneShotCreditCardService.TokenVersionObservable;
                oneShotCard.CardNumber = await _oneShotCreditCardService.TokenedCardNumbereObservable;
                oneShotCard.CardPeriod = await _oneShotCreditCardService.CardPeriodValueObservable;
                oneShotCard.TdsrTransID = await _oneShotCreditCardService.TdsrTransIDObservable;
                creditCard = oneShotCard;
            }

            // The finally block resets this flag on every exit from the try, including the early
            // return and any exception.
            IsShowChargeProgress = true;
            await ShowChargeProgressDialog.Handle(Unit.Default);

            ChargeResultEntity chargeResult = null;
            try
            {
                // Google Pay is used only when payment tokens are disabled in the app properties
                // and the selected mode is GooglePay.
                bool useGooglePay = !_appProperties.UsePaymentToken
                    && await chargeService.SelectSettlementSubject.GetValueOrDefault(1500) == eSettlementInfoMode.GooglePay;
                if (useGooglePay)
                {
                    var chargeAmountAndType = await chargeService.ChargeAmountAndType.GetValueOrDefault(1500);
                    string paymentToken = await GooglePaymentInteraction.Handle(chargeAmountAndType.Amount.ToString());
                    if (string.IsNullOrEmpty(paymentToken))
                    {
                        // Returning here skips the completion callback and SendChargeResult, but
                        // the finally block still clears the progress state.
                        return;
                    }

                    // The token is pushed into the service as Base64 of its UTF-8 bytes before
                    // ExecuteCharge is called.
                    chargeService.GooglePayTokenSubject.OnNext(Convert.ToBase64String(Encoding.UTF8.GetBytes(paymentToken)));
                }

                // This flag stays set while the charge and the card info reload run, and is
                // cleared only after the reload finishes.
                _isProgressingWithLinkageData = true;
                chargeResult = await chargeService.ExecuteCharge(isCompletedOneShotSfCharge, creditCard);
                // An empty or missing card list after the charge is treated as a failure. The
                // exception leaves the method after the finally block runs.
                if (_appStateService.SuicaCardInfoList == null || !_appStateService.SuicaCardInfoList.Any())
                {
                    throw new InvalidRequestException(0);
                }

                await _appStateService.GetSuicaCardInfoAsync(true);
                _isProgressingWithLinkageData = false;
                CardList.IndexOf(CardList.First(card => IsChargedCard(chargeService, card)));
            }
            finally
            {
                IsShowChargeProgress = false;
                // The dialog is dismissed only while the view is active, but the progress flag is
                // reset either way.
                if (IsActiveated)
                {
                    await DismissChargeProgressDialog.Handle(Unit.Default);
                }
            }

            // Both steps run only after a successful charge and card reload.
            await RegisterCallBack(() => HandleChargeCompleteAsync(), "ExecuteChargeImpl");
            SendChargeResult(chargeResult);
        }

        /// <summary>
        /// Whether the card is the one the charge went to: the card face selected in the charge
        /// service (its replay subject hands the face over at once on subscription).
        /// </summary>
        private static bool IsChargedCard(IChargeService chargeService, GetSuicaCardInfoResponse.Card card)
        {
            string chargedCid = null;
            // Take(1) on a subject that replays at once runs the callback inside Subscribe, so
            // chargedCid is set before Dispose. If nothing is emitted, it stays null, no card
            // matches, and First in the caller throws.
            chargeService.SelectedCardFaceInfoSubject.Take(1).Subscribe(face => chargedCid = face?.Cid).Dispose();
            return chargedCid != null && chargedCid == card.Cid;
        }

        private async Task ConfirmMailAddressAsync()
        {
            if (!await RecoveryExecutionConfirm.Handle(new RecoveryConfirmDialogModel("登録メールアドレスの確認を\r\n実施しますか？", "キャンセル", "実施する")))
            {
                return;
            }

            // The membership service is obtained first, and then the membership info is fetched in
            // the background.
            _topMenuSessionProvider.GetChangeMembershipService(true);
            await ExecuteBackGroundTask(token => GetMenbershipInfoAsync(), "");
        }


        private async Task GoGreenTicketReceiveAsync()
        {
            if (!await RecoveryExecutionConfirm.Handle(new RecoveryConfirmDialogModel("このSuicaでグリーン券の\r\n受取手続きを実施しますか？", "キャンセル", "OK")))
            {
                return;
            }

            // The view type is set and the transition is registered only when initialisation
            // reports success.
            if (await InitGreenTicketConditionAndInfo())
            {
                _greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.PresentList;
                RegisterCallBack(() => Transition<GreenTicketParentViewModel>(), "GoGreenTicketReceiveAsync");
            }
        }


        /// <summary>
        /// The two flags map to four statuses. For example, IsInStation true with
        /// IsInBulletTrainStation false gives insideLocal, and both false gives outside.
        /// </summary>
        private async Task<TicketGateStatus> GetCurrentTicketGateStatus(string cid)
        {
            var cardProperties = await _felicaProvider.GetCardProperties(new List<string>()
            {
            CurrentCid
            }, false);

            var it = cardProperties.FirstOrDefault();
            if (it.IsInStation && it.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBoth;
            }

            if (it.IsInStation && !it.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideLocal;
            }

            if (!it.IsInStation && it.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBullet;
            }

            return TicketGateStatus.outside;
        }
    }
}
