/*
 * Recovers an interrupted operation for the current card. UnfinishedRecoveryImpl reloads card
 * info, then registers a callback that runs the recovery check and, on success, OnCheckPointImpl.
 * The check fetches the card's linkage data, passes it to the FeliCa provider, then queries the
 * result. From that result it sets deletedCardWasRecoverd, wasNetPayRecovered and
 * netPayOrSuicaPocketWasRecovered, which OnCheckPointImpl reads.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAVARI;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model.NetPayment;
using Suica.Model.Recovery;
using Suica.Model.ReceiveSuicaPocket;

namespace Suica.ViewModel;

public partial class SuicaMainViewModel
{
    /// <summary>
    /// 未完了の処理を復旧する
    /// </summary>
    private async Task UnfinishedRecoveryImpl()
    {
        // Reloads card info with the true flag before the recovery callback is registered, so the
        // callback reads CurrentIDm and CurrentCid from that load. A settled recovery then shows
        // its result (OnCheckPointImpl).
        await _appStateService.GetSuicaCardInfoAsync(true);
        await RegisterCallBack(async () =>
        {
            if (await CheckSSSResultProcessAsync(CancellationToken.None))
            {
                await OnCheckPointImpl();
            }
        }, "UnfinishedRecoveryImpl");
    }

    /// <summary>
    /// 未完了の処理を復旧する
    /// </summary>
    private async Task<bool> CheckSSSResultProcessAsync(CancellationToken cancellationToken)
    {
        // Stays true if the method returns early or throws; only the path reaching the end resets
        // it.
        _isProgressingWithLinkageData = true;

        var junwatuResponse = await _recoveryService.RequestRecoveryProcessAsync(CurrentIDm, CurrentCid);
        // A null response or failed header returns false, so the callback skips OnCheckPointImpl.
        if (!WebApiUtil.Succeeded(junwatuResponse?.Header))
        {
            return false;
        }

        // The entry must match both CurrentCid and CurrentIDm; a null list or a list without that
        // pair throws instead of returning false.
        var card = junwatuResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
        if (card is null)
        {
            throw new Exception($"Required value RequestRecoveryProcessAsync#CardList data is null or empty. (cid:{CurrentCid})");
        }

        var businessId = card.BusinessID;
        var linkageData = card.LinkageData;

        if (string.IsNullOrEmpty(linkageData))
        {
            throw new Exception("Required value RequestRecoveryProcessAsync#LinkageData is null or empty.");
        }

        await _felicaProvider.CardAccess(CurrentCid, linkageData);

        var checkSssResultResponse = await _recoveryService.CheckSSSResultProcessAsync(CurrentIDm, CurrentCid, businessId);

        // Unlike the first lookup, a missing card here returns false rather than throwing.
        var resultCard =
            checkSssResultResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
        if (resultCard is null)
        {
            return false;
        }

        // Business ID 109 with neither completion info means no settlement happened, so the card
        // is deleted and OnCheckPointImpl later goes to the splash screen.
        if (card.BusinessID == 109 &&
            resultCard.SfSettlementCompleteInfo is null &&
            resultCard.SuicaPocketCompleteInfo is null)
        {
            // 決済が無かった場合カードIDを削除する
            await _recoveryService.DeleteCard(card.IDm, card.Cid);
            deletedCardWasRecoverd = true;
        }

        // Only one completion info may be present for a recovery kind to be chosen; if both are
        // set, neither branch runs.
        if (resultCard.SfSettlementCompleteInfo != null &&
            resultCard.SuicaPocketCompleteInfo is null)
        {
            var netPayService = _suicaManageTopSessionProvider.GetNetPaymentService(true);
            await netPayService.ReloadTransitBalanceAsync(CurrentCid);
            // The completion info is kept on the session's net payment service, and
            // wasNetPayRecovered tells the completion event which kind was recovered.
            netPayService.SfSettlementCompleteInfoWhenRecovered = resultCard.SfSettlementCompleteInfo;
            wasNetPayRecovered = true;
            netPayOrSuicaPocketWasRecovered = true;
            netPayService = null;
        }

        if (resultCard.SuicaPocketCompleteInfo != null &&
            resultCard.SfSettlementCompleteInfo is null)
        {
            var receiveSuica = _topMenuSessionProvider.GetReceiveSuicaPocketService(true);
            await receiveSuica.InitializeAsync(CurrentIDm, CurrentCid);
            await receiveSuica.GetSuicaPocketInfoAsync();
            receiveSuica.SuicaPocketCompleteInfoWhenRecovered = resultCard.SuicaPocketCompleteInfo;
            // False marks the pocket kind for RecoveryCompletedEvent.
            wasNetPayRecovered = false;
            netPayOrSuicaPocketWasRecovered = true;
            receiveSuica = null;
        }

        _isProgressingWithLinkageData = false;
        return WebApiUtil.Succeeded(checkSssResultResponse.Header);
    }

    private async Task NotifyRecoveryExecutionSuccess()
    {
        await RecoveryExecutionSuccess.Handle(Unit.Default);
    }

    /// <summary>
    /// Runs when no payment or pocket recovery was found: it confirms SF receipt, then reloads card
    /// info in the background.
    /// </summary>
    private async Task OnAfterRecovery()
    {
        var message = "SF（電子マネー）の受け取り手続きが完了しました。";
        await ExecutionCompletedConfirm.Handle(message);

        await ExecuteBackGroundTask(async (CancellationToken cancellationToken) =>
        {
            await _appStateService.GetSuicaCardInfoAsync(true);
        });
    }
}
