/*
 * Off-peak agreement screen for new commuter pass purchases. It mirrors the purchase service's
 * route-info and business-type streams into properties, and both subscriptions are disposed with
 * _disposeBag. Confirming records agreement in the service, fetches purchase pass info using those
 * two values, and then registers a transition to ConfirmPurchaseCommuterPassViewModel. Pressing
 * back only records that agreement was not given.
 */
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class OffpeakCommuterPassAgreementForNewPurchaseViewModel : OffpeakCommuterPassAgreementViewModelBase
    {
        // 購入/継続（繰下げ）/変更定期券の経路情報
        private readonly ObservableAsPropertyHelper<List<string>> _passRouteInfo;
        /// <summary>
        /// Private property that exists so ToProperty has a target, and it holds null until
        /// PurchasePassRouteInfo emits.
        /// </summary>
        private List<string> PassRouteInfo => _passRouteInfo.Value;

        // 定期券の購入種類
        private readonly ObservableAsPropertyHelper<CommuterPassPurchaseBusinessType> _purchaseBusinessType;
        public CommuterPassPurchaseBusinessType PurchaseBusinessType => _purchaseBusinessType.Value;

        public OffpeakCommuterPassAgreementForNewPurchaseViewModel(IBackgroundTaskService backgroundTaskService, Model.ApplicationStates.IAppStateService appStateService, ICommuterPassPurchaseService commuterPassPurchaseService, IContinuePassPurchaseService continuePassPurchaseService, IChangePassSectionService changePassSectionService, Model.Reservation.IReservationCommuterPassService reservationCommuterPassService, Model.NewIssueSuica.ICommuterPassPurchaseWhenIssueNewSuicaService issueNewSuicaCommuterPassPurchaseService) : base(backgroundTaskService, appStateService, commuterPassPurchaseService, continuePassPurchaseService, changePassSectionService, reservationCommuterPassService, issueNewSuicaCommuterPassPurchaseService)
        {
            // 購入/継続（繰下げ）/変更定期券の経路情報を取得
            _passRouteInfo = _commuterPassPurchaseService.PurchasePassRouteInfo.
                ToProperty(this,
                vm => vm.PassRouteInfo).
                DisposeWith(_disposeBag);

            // 定期券の購入種類を取得
            _purchaseBusinessType = _commuterPassPurchaseService.PurchaseBusinessType.
                ToProperty(this,
                x => x.PurchaseBusinessType).
                DisposeWith(_disposeBag);
        }

        // 戻るボタン押下処理
        public override void HeaderBackButton_ClickImpl()
        {
            // Only publishes false to the shared agreement flag, and this override performs no
            // transition itself.
            _commuterPassPurchaseService.IsAgreementOffpeak.OnNext(false);
        }

        // 確認ボタン押下処理
        public override async Task FooterButton_ClickImpl()
        {
            await _backgroundTaskService.ExecuteBackGroundTask(async (CancellationToken token) =>
            {
                // The flag is set before the fetch inside the same background task, so the service
                // already sees agreement as true when GetPurchasePassInfo runs.
                _commuterPassPurchaseService.IsAgreementOffpeak.OnNext(true);

                // Reads the values most recently mirrored from the service's own streams, so if
                // the route stream has not emitted yet, null is passed as the route.
                return await _commuterPassPurchaseService.GetPurchasePassInfo(
                    PurchaseBusinessType,
                    _passRouteInfo.Value,
                    true);
            }, true);

            // Registered only after the background call returns normally, and an exception from
            // that await skips the transition.
            RegisterCallBack(GetPurchasePassInfoCompletedCallback);
        }

        // 定期券購入情報取得完了(コールバック)
        private void GetPurchasePassInfoCompletedCallback()
        {
            Transition<ConfirmPurchaseCommuterPassViewModel>();
        }
    }
}
