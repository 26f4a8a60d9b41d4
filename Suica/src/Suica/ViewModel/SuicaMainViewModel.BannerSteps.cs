/*
 * Runs the card-related steps behind the main-screen banners: receiving a pending next-day SF
 * charge, starting quit fee settings, and the calls and screen changes for net payment, commuter
 * pass redelivery, membership info, Suica pocket and 3-D Secure charging. The dialog-driven flows
 * first ask the user through an interaction, then run the service calls in ExecuteBackGroundTask
 * and use RegisterCallBack to queue the follow-up screen. The card-specific calls identify the
 * card by CurrentIDm and CurrentCid. Receiving the charge is a three-step exchange: fetch linkage
 * data from the server, write it to the card through the Felica provider, then ask the server to
 * check the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NASPSE;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.Enum;
using Suica.Model.NetPayment;
using Suica.Model.Redelivery;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.SuicaDelete;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_10;
using Suica.Model.ChangeMembership;
using Suica.Model.Charge;
using Suica.Model.ReceiveSuicaPocket;

namespace Suica.ViewModel
{
    /// <summary>
    /// Suica主频道页面视图模型
    /// </summary>
    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {
        /// <summary>
        /// 判断是否完成卡内未处理项目
        /// </summary>
        private async Task<bool> IsCompletedCardProcess()
        {
            // The flag is cleared only after the result check, so the early return and the throws
            // below leave it set.
            _isProgressingWithLinkageData = true;

            // NextDaySFチャージ要求
            var requestNextDaySFChargeResponse = await _recoveryService.RequestNextDaySFChargeAsync(CurrentIDm, CurrentCid);
            // A response whose header is not a success ends the flow with false, and the caller
            // only logs it.
            if (!WebApiUtil.Succeeded(requestNextDaySFChargeResponse?.Header))
            {
                return false;
            }

            // Only the entry for the current Cid is used. A missing list or entry throws rather
            // than returning false, so the failure leaves through the background task instead of
            // the caller's log branch.
            var cardInfo = requestNextDaySFChargeResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid);
            if (cardInfo == null)
            {
                throw new Exception($"Required value {nameof(_recoveryService.RequestNextDaySFChargeAsync)}#CardList data is null or empty. (cid:{CurrentCid})");
            }

            // 请求Felika的业务种类
            var businessId = cardInfo.BusinessID;

            // 获取连キ链接信息
            var linkageData = cardInfo.LinkageData;
            // The card access needs this data, so an empty value stops the flow before the card is
            // touched.
            if (string.IsNullOrEmpty(linkageData))
            {
                throw new Exception($"Required value {nameof(_recoveryService.RequestNextDaySFChargeAsync)}#LinkageData is null or empty.");
            }

            // 卡访问(Felica)
            await _felicaProvider.CardAccess(CurrentCid, linkageData);

            // The business ID taken from the same card entry tells the server which operation's
            // result to check.
            var checkSSSResultProcessResponse = await _recoveryService.CheckSSSResultProcessAsync(CurrentIDm, CurrentCid, businessId);

            _isProgressingWithLinkageData = false;

            // The method reports success only when this final check succeeds. A failure at the
            // earlier request returns false before the card is written.
            return WebApiUtil.Succeeded(checkSSSResultProcessResponse.Header);
        }

        /// <summary>
        /// 翌日SFチャージの受取 (sfDownload banner): the pending charge is written to the card in the
        /// background, then the completion message is shown.
        /// </summary>
        private async Task RequestNextDaySFChargeImpl()
        {
            // If the user declines the start dialog, nothing is sent to the server or the card.
            if (!await RecoveryExecutionShow.Handle(new RecoveryShowDialogModel("SF（電子マネー）の受け取り手続きを開始します。", "OK")))
            {
                return;
            }

            if (await ExecuteBackGroundTask(_ => IsCompletedCardProcess()))
            {
                // OnAfterRecovery is queued only when the whole exchange succeeded, tagged with
                // this method's name.
                await RegisterCallBack(OnAfterRecovery, nameof(RequestNextDaySFChargeImpl));
            }
            else
            {
                Logger.Debug("Failed to RequestNextDaySFCharge.");
            }
        }

        /// <summary>
        /// 退会手数料設定 (quitFeeSetting banner): for the current card, pending items lead to the
        /// unprocessed procedure screen, otherwise to the delete procedure guide.
        /// </summary>
        private async Task StartQuitFeeSettingAsync()
        {
            // Declining the confirmation leaves the selected-card state unchanged.
            if (!await ConfirmQuitFeeSettingDialogInteraction.Handle(Unit.Default))
            {
                return;
            }

            // The current card is pushed into the membership menu's selection, so the screen
            // opened next works on the same IDm and Cid.
            var selectedSuicaService = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
            selectedSuicaService.SelectedSuicaIDm.OnNext(CurrentIDm);
            selectedSuicaService.SelectedSuicaCid.OnNext(CurrentCid);

            // True means the card still has at least one pending item, which must be handled
            // before leaving.
            var hasUnprocessedItem = await ExecuteBackGroundTask(_ => IsCompletedSuicaDeleteAsync());
            RegisterCallBack(hasUnprocessedItem ? PresentUnprocessedProcedureConfirm : PresentDeleteProcedureGuide, nameof(StartQuitFeeSettingAsync));
        }

        /// <summary>
        /// 退会手续判定
        /// </summary>
        private async Task<bool> IsCompletedSuicaDeleteAsync()
        {
            var checkResponse = await _suicaDeleteService.CheckQuitRefundUserStatusAsync(CurrentIDm, CurrentCid);
            // The entry must match both IDm and Cid. Any other entry in the list is ignored.
            var status = checkResponse.CardList.FirstOrDefault(c => c.IDm == CurrentIDm && c.Cid == CurrentCid)?.UserInfoStatus;

            // With no matching status the card counts as having nothing pending, so the user goes
            // to the delete guide.
            if (status == null)
            {
                Logger.Debug("required value UserInfoStatus is null");
                return false;
            }

            // Each flag is nullable and only an explicit true counts. For example, HasSuicaPocket
            // alone being true gives true and leads to the unprocessed procedure screen.
            return (status.HasGreenTicketExchange == true)
                || (status.HasGreenTicketPresent == true)
                || (status.HasSFSettlementInfo == true)
                || (status.HasSuicaPocket == true);
        }

        /// <summary>
        /// 未済処理手続確認画面へ遷移
        /// </summary>
        private void PresentUnprocessedProcedureConfirm()
        {
            Transition<SuicaCardUnprocessedProcedureConfirmViewModel>();
        }

        /// <summary>
        /// 退会手続案内画面へ遷移
        /// </summary>
        private void PresentDeleteProcedureGuide()
        {
            Transition<SuicaCardDeleteProcedureGuideViewModel>();
        }

        /// <summary>
        /// 获取均一运费预付结算信息 (均一運賃プリペイド残額)
        /// </summary>
        private async Task<GetSfSettlementInfoResponse> GetAmountBalanceInfoAsync()
        {
            _appStateService.SetScreenTranslationSource(false);
            // The card sent to the net payment service is built from the current IDm and Cid.
            return await _netPaymentService.GetSfSettlementInfoAsync(new NetPaymentCard() { IDm = CurrentIDm, Cid = CurrentCid });
        }

        /// <summary>
        /// 网络结算画面へ遷移
        /// </summary>
        private void PresentNetPaymentTab()
        {
            Transition<NetPaymentTabViewModel>();
        }

        /// <summary>
        /// 获取定期券再发送信息
        /// </summary>
        private async Task<BusinessResultCode> ReceiveFirstRedeliveryAsync()
        {
            // The service's business result code is passed through unchanged.
            return await _redeliveryCommuterPassService.GetRedeliveryTicketInfoAsync();
        }

        /// <summary>
        /// 获取并保存基本信息
        /// </summary>
        private async Task GetMenbershipInfoAsync()
        {
            // The confirm-mail-address screen opens only when the membership info was fetched.
            // Failure is just logged.
            var isSucceeded = await _changeMembershipService.GetMembershipInfoAsync();
            if (isSucceeded)
            {
                Transition<ConfirmMailaddressExistsViewModel>();
            }
            else
            {
                Logger.Debug("Failed to get MembershipInfo");
            }
        }

        /// <summary>
        /// 获取基本信息
        /// </summary>
        private async Task<bool> IsMembershipInfoObtainedAsync()
        {
            return await _changeMembershipService.GetMembershipInfoAsync();
        }

        /// <summary>
        /// 显示Suicaポケット画面
        /// </summary>
        private async Task OpenSuicaPocketAsync()
        {
            // The terms agreement flag is read after initializing the service for this card.
            await _receiveSuicaPocketService.InitializeAsync(CurrentIDm, CurrentCid);
            _appStateService.SetScreenTranslationSource(false);
            // A user who has already agreed gets the pocket info loaded and the pocket tab. Anyone
            // else sees the terms screen first.
            if (_receiveSuicaPocketService.IsAgreeTermsOfService)
            {
                await _receiveSuicaPocketService.GetSuicaPocketInfoAsync();
                OutputLog(TAG, "GetSuicaPocketInfoAsync succeeded.", "GoSuicaPocketAsync");
                Transition<SuicaPocketTabViewModel>();
            }
            else
            {
                Transition<SuicaPocketTermsOfServiceViewModel>();
            }
        }

        /// <summary>
        /// Raises the charge-success interaction and waits until the view's handler completes.
        /// </summary>
        private async Task ExecuteChargeSucceeded()
        {
            await ChargeSucceededInteraction.Handle(Unit.Default);
        }

        /// <summary>
        /// 以3Dセキュア执行充值结算
        /// </summary>
        private async Task<bool> ExecuteChargeSettlementAsync()
        {
            // Only Amount is used. It is charged as the SF use case with the PurchaseGoods
            // business type.
            Suica.Model.Charge.ChargeAmountAndType amountAndType = await _chargeService.ChargeAmountAndType.GetValueOrDefault(1500); //value will never be null because of the default value
            // Returns the base class settlement result, with ExecuteCheckMode passed along for the
            // check step.
            return await ExecuteSettlementThrreDSecure(
                CurrentIDm,
                CurrentCid,
                null,
                SettlementTdsUseCase.SF,
                amountAndType.Amount,
                BusinessTypePattern.PurchaseGoods,
                ExecuteCheckMode,
                null);
        }

        /// <summary>
        /// Waits for the view's handler of the charge-complete interaction.
        /// </summary>
        private async Task HandleChargeCompleteAsync()
        {
            await ExecuteChargeCompleteInteraction.Handle(Unit.Default);
        }
    }
}
