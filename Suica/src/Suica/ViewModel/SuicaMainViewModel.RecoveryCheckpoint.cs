/*
 * Shows the outcome of a settled recovery from flags set by the recovery check. A deleted card
 * returns to the splash screen, a net payment or pocket recovery is broadcast, and otherwise the
 * follow-up completion step runs.
 */
using System.Reactive.Linq;
using MobileSuicaNGAPI.API;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model;
using Suica.Model.NetPayment;
using Suica.Model.Recovery;
using Suica.Model.ReceiveSuicaPocket;

namespace Suica.ViewModel;

public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
{
    private async Task OnCheckPointImpl()
    {
        if (!netPayOrSuicaPocketWasRecovered)
        {
            await ExecutionCompletedConfirm.Handle("前回の処理が完了しました。");
        }

        if (deletedCardWasRecoverd)
        {
            await GoSplash();
        }
        else if (netPayOrSuicaPocketWasRecovered)
        {
            MessageBus.Current.SendMessage(new RecoveryCompletedEvent(wasNetPayRecovered));
            // Cleared so a later check point does not resend the event.
            netPayOrSuicaPocketWasRecovered = false;
        }
        else
        {
            await ExecuteBackGroundTask(_ => OnAfterRecovery());
        }
    }
}
