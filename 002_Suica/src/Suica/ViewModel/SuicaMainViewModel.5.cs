using DynamicData;
using DynamicData.Binding;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAVAUR;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Realms;
using Suica.Model;
using Suica.Model.Entities;
using Suica.Model.Infomations;
using Suica.Model.Notifications;
using Suica.Model.Recovery;
using Suica.Model.Utils;
using Suica.ViewModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using static MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse;

namespace Suica.ViewModel
{
    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {
        /// <summary>
        /// 予約定期券の購入確認
        /// </summary>
        private async Task ConfirmReservationCommuterPassAsync()
        {
            if (!await ReservationPassDialogInteraction.Handle(Unit.Default))
                return;

            await ExecuteBackGroundTask(UpdateReservationNewPassAsync, "");

            // Re-reads the reservation state after the background refresh above; GetValueOrDefault
            // waits up to 1500 before using a default.
            if (await _topMenuSessionProvider.GetCommuterPassStateProvider(false).ReservationNewPass.GetValueOrDefault(1500) == eReservationNewPass.Unavailable)
            {
                await ShowUnavailableReservationNewPassDialogInterction.Handle(Unit.Default);
                await GoMainImpl();
                return;
            }

            // Purchase is deferred through a callback only when the reservation is still
            // available.
            RegisterCallBack(() => GoPurchaseReservationCommuterPassAsync(), "GoPurchaseReservationCommuterPassAsync");
        }

        /// <summary>
        /// 予約定期券の区間変更
        /// </summary>
        private async Task ChangeSectionReservationCommuterPassAsync()
        {
            if (!await ShowChangeSectionReservationPassDialogInteraction.Handle(Unit.Default))
                return;

            // Commuter pass conditions are initialised before fare info is fetched, so the route
            // confirmation screen opens with both in place.
            await InitCommuterPassConditionImpl();

            await _topMenuSessionProvider.GetReservationCommuterPassService(false).GetReservationTicketFareInfo(CurrentIDm, CurrentCid, false);

            Transition<ReservationCommuterPassConfirmRouteViewModel>();
        }

        /// <summary>
        /// 利用日更新要求（ロック解除）
        /// </summary>
        private async Task<bool> SendUseDateRenewRequestAsync(CancellationToken cancellationToken)
        {
            var recoveryService = IocUtil.Resolve<IRecoveryService>()!;

            // The response may be null; the null-conditional Header passed to Succeeded lets that
            // case return false instead of throwing.
            var requestUseDateRenewResponse = await recoveryService.RequestUseDateRenewAsync(CurrentIDm, CurrentCid);
            if (!WebApiUtil.Succeeded(requestUseDateRenewResponse?.Header))
                return false;

            // The card entry must match both Cid and IDm of the current card; a list without it is
            // treated as an error, not a soft failure.
            var card = requestUseDateRenewResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
            if (card == null)
                throw new Exception($"Required value RequestUseDateRenewAsync#CardList data is null or empty. (cid:{CurrentCid})");

            int businessID = card.BusinessID;
            string linkageData = card.LinkageData;

            if (string.IsNullOrEmpty(linkageData))
                throw new Exception("Required value RequestUseDateRenewAsync#LinkageData is null or empty.");

            // 装置起動/ 認証
            await _felicaProvider.CardAccess(CurrentCid, linkageData);

            var checkSSSResultProcessResponse = await recoveryService.CheckSSSResultProcessAsync(
                 CurrentIDm,
                 CurrentCid,
                 businessID);

            return WebApiUtil.Succeeded(checkSSSResultProcessResponse.Header);
        }

        /// <summary>
        /// ロック解除完了
        /// </summary>
        private async Task CompleteUnlockAsync(CancellationToken cancellationToken)
        {
            await _appStateService.GetSuicaCardInfoAsync(true);

            await ExecutionCompletedConfirm.Handle("ロック解除が完了しました。");
        }

        private async Task ApplyDeleteRecoveryAsync(bool deletedCardWasRecoverd, bool wasNetPayRecovered, bool netPayOrSuicaPocketWasRecovered)
        {
            // Post-recovery process.
            if (_appSession.SessionPurchase.Mode == SessionPurchase.PurchaseMode.Priority)
            {
                await GetNetPayAndSuicaFullInfo();
                await ExecutionCompletedConfirm.Handle(AppMessages.SuicaRecoveryComplete);
            }
            else if (deletedCardWasRecoverd)
            {
                await ApplyPostpayRecoveryAsync();
            }

            // Only one service message is shown: NetPay takes precedence over Suica Pocket.
            if (wasNetPayRecovered == true)
            {
                await ExecutionCompletedConfirm.Handle(AppMessages.NetPayRecoveryComplete);
            }
            else if (netPayOrSuicaPocketWasRecovered == true)
            {
                await ExecutionCompletedConfirm.Handle(AppMessages.SuicaPocketRecoveryComplete);
            }
        }

        private async Task GetNetPayAndSuicaFullInfo()
        {
            await _appStateService.GetSuicaCardInfoAsync(true);

            // Card access here passes empty linkage data, unlike the recovery and unlock paths.
            await _felicaProvider.CardAccess(CurrentCid, "");
        }

        /// <summary>
        /// 回収処理
        /// </summary>
        /// <returns></returns>
        private async Task RecoveryMoveNext()
        {
            // リカバリ処理
            var recoveryService = IocUtil.Resolve<IRecoveryService>()!;

            var deletedCardWasRecoverd = false;
            var wasNetPayRecovered = false;
            var netPayOrSuicaPocketWasRecovered = false;

            // 回収依頼を行った結果回収処理の結果を伺う必要がある場合はtrueで、そうでない場合はfalse
            async Task<bool> SendRecoveryRequestAsync(CancellationToken cancellationToken)
            {
                // 回収依頼
                var requestRecoveryProcessResponse = await recoveryService.RequestRecoveryProcessAsync(CurrentIDm, CurrentCid);
                // Unlike the unlock path, only a missing header counts as failure here; the
                // header's success code is not checked before the card list is read.
                if (requestRecoveryProcessResponse?.Header == null)
                    return false;

                var card = requestRecoveryProcessResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
                if (card == null)
                    throw new Exception("Required value RequestRecoveryProcessAsync#CardList data is null or empty.");

                // BusinessID is nullable in this response, so it is checked explicitly before
                // .Value is taken below.
                if (card.BusinessID == null)
                {
                    throw new Exception("Required value RequestRecoveryProcessAsync#BusinessID data is Null.");
                }

                if (card.LinkageData == null)
                {
                    throw new Exception("Required value RequestRecoveryProcessAsync#LinkageData data is Null.");
                }

                int businessID = card.BusinessID.Value;
                string linkageData = card.LinkageData;

                if (string.IsNullOrEmpty(linkageData))
                    throw new Exception("Required value RequestRecoveryProcessAsync#LinkageData is null or empty.");

                // 装置起動/ 認証
                await _felicaProvider.CardAccess(CurrentCid, linkageData);

                var checkSSSResultProcessResponse = await recoveryService.CheckSSSResultProcessAsync(
                     CurrentIDm,
                     CurrentCid,
                     businessID);

                if (!WebApiUtil.Succeeded(checkSSSResultProcessResponse.Header))
                    return false;

                var sssResultCard = checkSSSResultProcessResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
                if (sssResultCard == null)
                    throw new Exception("Required value CheckSSSResultProcessResponse#CardList data is null or empty.");

                // A LinkAcquirementResult of 0 is treated as a failed Cid link and aborts the
                // recovery with an exception rather than returning false.
                if (sssResultCard.LinkAcquirementResult == 0)
                    throw new Exception("Cid link is in an error state.");

                // The lambda sets the three captured flags, so they are only meaningful after
                // SendRecoveryRequestAsync has finished; ApplyDeleteRecoveryAsync reads them
                // afterwards.
                _userDataManager.UpdateCardIfNeeded(sssResultCard.Cid, realm =>
                {
                    if (sssResultCard.NetPayRecoveredFlg != null)
                    {
                        if (sssResultCard.NetPayRecoveredFlg.Value == true)
                            wasNetPayRecovered = true;
                    }

                    // The lookup result is dereferenced without a null check, so a card for this
                    // Cid must already be stored.
                    var card = realm.FindByCid<CardDAO>(sssResultCard.Cid);

                    // Only the Backup state moves to Complete; any other NetPayStatus is left as
                    // it is, and IsRecovered is cleared alongside it.
                    switch (card.DeletedDatailInfo.NetPayStatus)
                    {
                        case CardDAO.NetPayStatusBackup:
                            card.DeletedDatailInfo.NetPayStatus = CardDAO.NetPayStatusComplete;
                            card.DeletedDatailInfo.IsRecovered = false;
                            wasNetPayRecovered = true;
                            break;
                    }

                    // Suica Pocket
                    if (sssResultCard.SuicaPocketInfo != null)
                    {
                        switch (sssResultCard.SuicaPocketInfo.SuicaPocketHasDeadlineFlg)
                        {
                            // A flag of 1 restores the backed-up pocket state, and a Closed pocket
                            // also takes the pending deadline from the response; any other value
                            // marks the card as having no Suica Pocket.
                            case 1:
                                switch (card.DeletedDatailInfo.SuicaPocketStatus)
                                {
                                    case CardDAO.SuicaPocketStatusBackupActive:
                                        card.DeletedDatailInfo.SuicaPocketStatus = CardDAO.SuicaPocketStatusActive;
                                        netPayOrSuicaPocketWasRecovered = true;
                                        break;
                                    case CardDAO.SuicaPocketStatusBackupClosed:
                                        card.DeletedDatailInfo.SuicaPocketStatus = CardDAO.SuicaPocketStatusClosed;
                                        card.DeletedDatailInfo.SuicaPocketPendingDeadline = sssResultCard.SuicaPocketInfo.SuicaPocketDeadline;
                                        netPayOrSuicaPocketWasRecovered = true;
                                        break;
                                }
                                break;

                            default:
                                card.DeletedDatailInfo.SuicaPocketStatus = CardDAO.NoSuicaPocket;
                                break;
                        }
                    }

                    switch (sssResultCard.SaibaiDeleteRecoverFlg)
                    {
                        case (int)CheckSSSResultProcessResponse.eSaibaiDeleteRecoverFlg.FatalPostpayToComplete:
                            card.DeletedDatailInfo.PostpayStatus = CardDAO.PostpayStatusComplete;
                            // NotAbleUnRegistPostpayKeepUsageFlg is read with .Value, so the
                            // response must carry it whenever this case applies.
                            card.DeletedDatailInfo.PostpayContinuousUsageDisabled = sssResultCard.NotAbleUnRegistPostpayKeepUsageFlg.Value == 1;
                            deletedCardWasRecoverd = true;
                            break;
                        case (int)CheckSSSResultProcessResponse.eSaibaiDeleteRecoverFlg.PostpayChargeMinInformation:
                            card.DeletedDatailInfo.PostpayStatus = CardDAO.PostpayStatusComplete;
                            card.Privilege.PrepayOrPostpay = (int)PrepayOrPostpayState.PostpayChargeMin;
                            deletedCardWasRecoverd = true;
                            break;
                    }
                });

                // True only when the matching card reports NotAbleRecover; when it is false the
                // "next" branch below makes the result true on its own.
                var IsNotAbleRecoverPostPayCard = checkSSSResultProcessResponse.CardList.Where(c => c.Cid == CurrentCid && c.IDm == CurrentIDm && c.SaibaiDeleteRecoverFlg == (int)CheckSSSResultProcessResponse.eSaibaiDeleteRecoverFlg.NotAbleRecover).Any();

                using (var realm = Realm.GetInstance())
                {
                    // The callback returns true whenever a CardDAO exists for CurrentCid and any
                    // one branch holds, so the final AutoChargeable branch only matters when the
                    // first three are false; since it also requires DeletedDatailInfo non-null,
                    // the third branch already covers it.
                    return realm.FirstOrDefault<CardDAO>(x => x.Cid == CurrentCid) is var cardDao
                        && (
                            // 自動優先
                            _appSession.SessionPurchase.Mode == SessionPurchase.PurchaseMode.Priority
                            // 次へ
                            || (!IsNotAbleRecoverPostPayCard)
                            // AutoChargeTargetDateUpdate
                            || cardDao.DeletedDatailInfo != null
                            // AutoChargeable
                            || (deletedCardWasRecoverd
                                && cardDao.DeletedDatailInfo != null
                                && cardDao.DeletedDatailInfo.PostpayContinuousUsageDisabled.PropertyValue != true
                                && (cardDao.PaymentActivation.PostPayAcitivtationStatus.PropertyValue == (int)PostPayStatus.unactivated
                                    || cardDao.PaymentActivation.PostPayAcitivtationStatus.PropertyValue == (int)PostPayStatus.registering_Subscription
                                    || cardDao.PaymentActivation.PostPayAcitivtationStatus.PropertyValue == (int)PostPayStatus.registered
                                    || cardDao.PaymentActivation.PostPayAcitivtationStatus.PropertyValue == (int)PostPayStatus.deregistering)
                                && (cardDao.PaymentActivation.PostpayMaintenanceStatus.PropertyValue == (int)PostPayMaintenanceStatus.completed
                                    || cardDao.PaymentActivation.PostpayMaintenanceStatus.PropertyValue == (int)PostPayMaintenanceStatus.fatalStatus)
                                && cardDao.Privilege.TicketAutochargeSettingsCount.PropertyValue > 0
                                && cardDao.Privilege.PrepayOrPostpay == (int)PrepayOrPostpayState.Postpay)
                            );
                }
            }

            // 回収依頼送信
            if (!await ExecuteBackGroundTask(SendRecoveryRequestAsync, "SendRecoveryRequest"))
            {
                RegisterCallBack(() => GoMainImpl(), "GoMainImpl");
                return;
            }

            await ApplyDeleteRecoveryAsync(deletedCardWasRecoverd, wasNetPayRecovered, netPayOrSuicaPocketWasRecovered);
        }
    }
}
