/*
 * Handles two actions for the current card, identified by CurrentIDm and CurrentCid: changing the
 * section of a reservation commuter pass, and unlocking the card. The section change runs only
 * after the user confirms. It then resets commuter-pass conditions, loads reservation fare info
 * and moves to the route confirmation view. Unlocking sends a use-date renew request, accesses the
 * card with the linkage data that the request returns, and then asks the server to check the
 * result. On completion, card info is refreshed before the user is told.
 */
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
        /// 予約定期券の区間変更
        /// </summary>
        private async Task ChangeSectionReservationCommuterPassAsync()
        {
            // A false answer from the dialog interaction ends the method, so nothing is reset or
            // fetched.
            if (!await ShowChangeSectionReservationPassDialogInteraction.Handle(Unit.Default))
                return;

            await InitCommuterPassConditionImpl();

            // The transition below happens only after this fetch completes, and an exception here
            // prevents it.
            await _topMenuSessionProvider.GetReservationCommuterPassService(false).GetReservationTicketFareInfo(CurrentIDm, CurrentCid, false);

            Transition<ReservationCommuterPassConfirmRouteViewModel>();
        }

        /// <summary>
        /// 利用日更新要求（ロック解除）
        /// </summary>
        private async Task<bool> SendUseDateRenewRequestAsync(CancellationToken cancellationToken)
        {
            var recoveryService = IocUtil.Resolve<IRecoveryService>()!;

            var requestUseDateRenewResponse = await recoveryService.RequestUseDateRenewAsync(CurrentIDm, CurrentCid);
            // A missing response or a failed header gives false rather than an exception.
            if (!WebApiUtil.Succeeded(requestUseDateRenewResponse?.Header))
                return false;

            // Only the entry whose Cid and IDm both match the current card counts, and no match
            // throws.
            var card = requestUseDateRenewResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
            if (card == null)
                throw new Exception($"Required value RequestUseDateRenewAsync#CardList data is null or empty. (cid:{CurrentCid})");

            int businessID = card.BusinessID;
            string linkageData = card.LinkageData;

            if (string.IsNullOrEmpty(linkageData))
                throw new Exception("Required value RequestUseDateRenewAsync#LinkageData is null or empty.");

            // 装置起動/ 認証
            await _felicaProvider.CardAccess(CurrentCid, linkageData);

            // The server check runs only after card access succeeds, and its header alone decides
            // the result.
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
            // Card info is refreshed first, so the completion message follows up-to-date state.
            await _appStateService.GetSuicaCardInfoAsync(true);

            await ExecutionCompletedConfirm.Handle("ロック解除が完了しました。");
        }

        /// <summary>
        /// Refreshes card info, then opens card access without the server-issued linkage data used
        /// when unlocking.
        /// </summary>
        private async Task GetNetPayAndSuicaFullInfo()
        {
            await _appStateService.GetSuicaCardInfoAsync(true);

            await _felicaProvider.CardAccess(CurrentCid, "");
        }

    }
}
