/*
 * Two banner-triggered flows of the main view model, each started by a dialog interaction and
 * continued through ExecuteBackGroundTask. The sub-mail flow asks for confirmation, loads
 * membership info, sets a flag on the change-membership service and registers a callback that
 * moves to the member-info screen. The unlock flow shows a notice, then runs the use-date renewal
 * request and, on success, the unlock completion.
 */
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

        private async Task StartSubMailRegistrationAsync()
        {
            // Nothing further happens unless the confirmation interaction returns true.
            if (await ConfirmSubMailRegistrationDialog.Handle(Unit.Default))
            {
                var service = _topMenuSessionProvider.GetChangeMembershipService(true);
                if (await ExecuteBackGroundTask(
                    async (ct) => await IsMembershipInfoObtainedAsync()))
                {
                    // The flag is pushed only after membership info was obtained; the screen
                    // transition itself runs in the callback registered under the key
                    // "SubMailAddressRegisterAsync".
                    service.RegisterSubMailFromBanner.OnNext(true);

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
        /// ロック解除確認処理
        /// </summary>
        private async Task ExecuteRequestUnlock()
        {
            // The braces below form a plain block rather than a condition, so its steps start as
            // soon as this interaction completes.
            await ExecutionCompletedConfirm.Handle("サポートセンターで設定した\nロック解除を行います。");
            {
                var service = _topMenuSessionProvider.GetRecoveryService(true);
                // The unlock runs in two steps: the use-date renewal request first, and the
                // completion of the unlock only if the request succeeded.
                if (await ExecuteBackGroundTask(
                    SendUseDateRenewRequestAsync))
                {
                    await ExecuteBackGroundTask(CompleteUnlockAsync);
                }
                else
                {
                    // On failure only a debug line is written and CompleteUnlockAsync is not
                    // called.
                    Logger.Debug("Failed to RequestRecoveryProcess.");
                }
            }
        }

        #endregion
    }
}
