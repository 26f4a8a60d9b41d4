using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.Charge;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// Suicaメイン
    /// </summary>
    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {
        #region privateメソッド

        /// <summary>
        /// Asks before registering a sub mail address; if the dialog returns false, nothing else
        /// runs.
        /// </summary>
        private async Task ShowRequestAllBannerDialog()
        {
            if (await ConfirmSubMailRegistrationDialog.Handle(Unit.Default))
            {
                // Gets the membership service with true, which is the same flag every service
                // lookup in this file passes.
                var service = _topMenuSessionProvider.GetChangeMembershipService(true);
                if (await ExecuteBackGroundTask(
                    async (ct) => await service.ExecuteMembershipRegisterAsync(CurrentCid, SettlementTransitionModel.WithHttpClientBehaviorDefinition(), ct)))
                {
                    // Tells the service that registration started from the banner. This is emitted
                    // before the transition is registered, so it is already set when the member
                    // info screen opens.
                    service.RegisterSubMailFromBanner.OnNext(true);

                    // The move to ChangeMemberInfoViewModel is deferred through RegisterCallBack
                    // under this key. It only happens when the background registration reported
                    // success.
                    RegisterCallBack(() =>
                    {
                        this.Transition<ViewModel.ChangeMemberInfoViewModel>();
                    }, "SubMailAddressRegisterAsync");
                }
            }
        }

        #endregion

        #region privateメソッド

        /// <summary>
        /// 未完了可否の問い合わせ
        /// </summary>
        private async Task ShowRecoveryAlertsAndProcess()
        {
            // Recovery only starts if the user confirms this dialog.
            if (await RecoveryExecutionShow.Handle(new RecoveryShowDialogModel("前回の処理が完了していません。\n前回の処理を継続します。", "OK")))
            {
                var service = _topMenuSessionProvider.GetRecoveryService(true);
                // The card selection is published before recovery starts, so the service sees the
                // card currently shown.
                var selection = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
                selection.SelectedSuicaIDm.OnNext(CurrentIDm);
                selection.SelectedSuicaCid.OnNext(CurrentCid);
                // The callbacks set these flags. They stay false for any recovery kind that the
                // service does not report as recovered.
                bool wasNetPayRecovered = false;
                bool netPayOrSuicaPocketWasRecovered = false;
                bool deletedCardWasRecoverd = false;
                if (await ExecuteBackGroundTask(async (ct) =>
                {
                    await service.ExecuteAutoRecoveryNoConfirmAsync(RequestInfo.WithHttpClientBehaviorDefinition(),
                        (recovered, infos) => wasNetPayRecovered = recovered,
                        (recovered,ng, _, _) => netPayOrSuicaPocketWasRecovered = recovered, (recovered, _) => deletedCardWasRecoverd = recovered, ct);
                    // The background task succeeds when at least one of the three recovery kinds
                    // succeeded. Only then is UnfinishedRecoveryImpl registered as a callback.
                    return wasNetPayRecovered || netPayOrSuicaPocketWasRecovered || deletedCardWasRecoverd;
                }))
                {

                    await RegisterCallBack(async () =>
                    {
                    await UnfinishedRecoveryImpl();
                        }, nameof(UnfinishedRecoveryImpl));
                }
                else
                {
                    Logger.Debug("Failed to RequestRecoveryProcess.");
                }
            }
        }

        /// <summary>
        /// ロック解除確認処理
        /// </summary>
        private async Task ExecuteRequestUnlock()
        {
            // The request steps below start only after this dialog has been awaited.
            await ExecutionCompletedConfirm.Handle("サポートセンターで設定した\nロック解除を行います。");
            {
                var service = _topMenuSessionProvider.GetRecoveryService(true);
                // The unlock runs in two steps: the recovery request first, and the recovery
                // itself only if the request succeeded.
                if (await ExecuteBackGroundTask(
                    async (ct) => await service.ExecuteRecoveryRequestAsync(RecoveryType.LockExceed, false, true, RequestInfo.WithHttpClientBehaviorDefinition(), ct)))
                {
                    await ExecuteBackGroundTask(async (ct) => await service.ExecuteRecoveryAsync(RecoveryType.LockExceed, false, RequestInfo.WithHttpClientBehaviorDefinition(), ct));
                }
                else
                {
                    Logger.Debug("Failed to RequestRecoveryProcess.");
                }
            }
        }

        #endregion
    }
}
