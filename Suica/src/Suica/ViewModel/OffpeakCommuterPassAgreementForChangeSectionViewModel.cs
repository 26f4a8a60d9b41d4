/*
 * Mirrors the section-change service's streams into read-only properties: stations, period, fare,
 * start date, refund and bank info, route and card IDs. Each property is disposed with the
 * screen's dispose bag. The confirm handler reads the values those streams last emitted inside a
 * background task. It builds a ticket-face request plus an optional refund account and asks the
 * service for purchase info. When that task returns true, a callback is registered that reads
 * RefundInfo again to choose between the bank-account guide and the change confirmation. The back
 * handler only clears the service's agreement flag.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// Agreement screen for a section change. It sends the changed section and any refund account
    /// to the server, then picks the next screen by refund outcome.
    /// </summary>
    public class OffpeakCommuterPassAgreementForChangeSectionViewModel : OffpeakCommuterPassAgreementViewModelBase
    {
        // 変更後の区間
        private readonly ObservableAsPropertyHelper<string> _departureStation;
        /// <summary>
        /// Read only when building the ticket face, as the first departure station name.
        /// </summary>
        private string DepartureStation => _departureStation.Value;
        private readonly ObservableAsPropertyHelper<string> _arrivalStation;
        /// <summary>
        /// Read only when building the ticket face, as the first arrival station name.
        /// </summary>
        private string ArrivalStation => _arrivalStation.Value;

        // 変更後の区間が乗越精算なし区間
        private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
        /// <summary>
        /// Sent twice in the request: inside the ticket face and again as a separate argument to
        /// GetPurchasePassInfo.
        /// </summary>
        public bool TransitionTreatFlag => _transitionTreatFlag.Value;

        // 定期更新時の払い戻しが発生する時の払い戻し額/振込手数料
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
        /// <summary>
        /// Read at two points: in the confirm task to decide whether an account is sent, and in the
        /// callback to choose the next screen. Each read sees the latest value the stream has
        /// emitted.
        /// </summary>
        public GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;

        // 定期更新時の払い戻しが発生する時の口座登録を行う銀行情報/支店情報
        private readonly ObservableAsPropertyHelper<Model.SearchBank.BankInfo> _decideBankInfo;
        /// <summary>
        /// Only Code is read. A null bank, or a null or empty code, means no refund account is
        /// sent.
        /// </summary>
        public Model.SearchBank.BankInfo DecideBankInfo => _decideBankInfo.Value;
        private readonly ObservableAsPropertyHelper<Model.SearchBank.BankInfo> _decideBranchInfo;
        /// <summary>
        /// Only Code is read; it must be non-empty, together with the bank code, for an account to
        /// be sent.
        /// </summary>
        public Model.SearchBank.BankInfo DecideBranchInfo => _decideBranchInfo.Value;

        // 購入/継続（繰下げ）/変更定期券の経路情報
        private readonly ObservableAsPropertyHelper<string> _passRouteInfo;
        /// <summary>
        /// Each route in SelectedRouteList is mapped to its PassRouteInfo string. At the call it is
        /// wrapped in a one-element list.
        /// </summary>
        private string PassRouteInfo => _passRouteInfo.Value;

        // 所有カードのIDｍ/CID
        private readonly ObservableAsPropertyHelper<string> _currentCardCid;
        public string CurrentCardCid => _currentCardCid.Value;
        private readonly ObservableAsPropertyHelper<string> _currentCardIdm;
        /// <summary>
        /// The IDm and CID are the first two arguments to GetPurchasePassInfo.
        /// </summary>
        public string CurrentCardIdm => _currentCardIdm.Value;

        // 選択した定期券有効期間
        private ObservableAsPropertyHelper<int?> _selectedPeriod;
        /// <summary>
        /// Nullable. Until the service stream emits, the helper yields null, and that null goes
        /// into TermOfValidity unchanged.
        /// </summary>
        public int? SelectedPeriod => _selectedPeriod.Value;

        // 選択した定期券金額
        private ObservableAsPropertyHelper<int?> _selectedFare;
        public int? SelectedFare => _selectedFare.Value;

        // 選択した利用開始日
        private ObservableAsPropertyHelper<DateTime?> _selectedUsingStartDate;
        public DateTime? SelectedUsingStartDate => _selectedUsingStartDate.Value;

        /// <summary>
        /// Every property mirrors a change-section service stream and is disposed with the view
        /// model.
        /// </summary>
        public OffpeakCommuterPassAgreementForChangeSectionViewModel(IBackgroundTaskService backgroundTaskService, Model.ApplicationStates.IAppStateService appStateService, ICommuterPassPurchaseService commuterPassPurchaseService, IContinuePassPurchaseService continuePassPurchaseService, IChangePassSectionService changePassSectionService, Model.Reservation.IReservationCommuterPassService reservationCommuterPassService, Model.NewIssueSuica.ICommuterPassPurchaseWhenIssueNewSuicaService issueNewSuicaCommuterPassPurchaseService) : base(backgroundTaskService, appStateService, commuterPassPurchaseService, continuePassPurchaseService, changePassSectionService, reservationCommuterPassService, issueNewSuicaCommuterPassPurchaseService)
        {
            // 期間情報を取得
            _selectedPeriod = _changePassSectionService.Period.
                ToProperty(this,
                vm => vm.SelectedPeriod).
                DisposeWith(_disposeBag);

            // 金額情報を取得
            _selectedFare = _changePassSectionService.Fare.
                ToProperty(this,
                vm => vm.SelectedFare).
                DisposeWith(_disposeBag);

            // 利用開始日を取得
            _selectedUsingStartDate = _changePassSectionService.UsingStartDate.
                ToProperty(this,
                vm => vm.SelectedUsingStartDate).
                DisposeWith(_disposeBag);

            // 変更後の区間の乗車駅名を取得
            _departureStation = _changePassSectionService.PurchasePassDepartureFormal.
                ToProperty(this, vm => vm.DepartureStation).
                DisposeWith(_disposeBag);

            // 変更後の区間の降車駅名を取得
            _arrivalStation = _changePassSectionService.PurchasePassArrivalFormal.
                ToProperty(this, vm => vm.ArrivalStation).
                DisposeWith(_disposeBag);

            // 変更後の区間が乗越精算なし区間か取得
            _transitionTreatFlag = _changePassSectionService.TransitionTreatFlag.
               ToProperty(this,
               vm => vm.TransitionTreatFlag).
               DisposeWith(_disposeBag);

            // 払い戻し情報を取得
            _refundInfo = _changePassSectionService.RefundInfo.
               ToProperty(this,
               vm => vm.RefundInfo).
               DisposeWith(_disposeBag);

            // 口座登録を行う銀行情報を取得
            _decideBankInfo = _changePassSectionService.DecideBankInfo.
                 ToProperty(this,
                 vm => vm.DecideBankInfo).
                 DisposeWith(_disposeBag);

            // 口座登録を行う支店情報を取得
            _decideBranchInfo = _changePassSectionService.DecideBranchInfo.
                 ToProperty(this,
                 vm => vm.DecideBranchInfo).
                 DisposeWith(_disposeBag);

            // 購入/継続（繰下げ）/変更定期券の経路情報を取得
            _passRouteInfo = _changePassSectionService.SelectedRouteList
                .Select((route) => route.PassRouteInfo)
                .ToProperty(this, vm => vm.PassRouteInfo)
                .DisposeWith(_disposeBag);

            // 所有カードのIDmを取得
            _currentCardIdm = _changePassSectionService.PassIDm.
                ToProperty(this, vm => vm.CurrentCardIdm).
                DisposeWith(_disposeBag);

            // 所有カードのCIDを取得
            _currentCardCid = _changePassSectionService.PassCid.
                ToProperty(this, vm => vm.CurrentCardCid).
                DisposeWith(_disposeBag);
        }

        // 戻るボタン押下処理
        public override void HeaderBackButton_ClickImpl()
        {
            // Going back records that the off-peak terms were not agreed.
            _changePassSectionService.IsAgreementOffpeak.OnNext(false);
        }

        // 確認ボタン押下処理
        public override async Task FooterButton_ClickImpl()
        {
            // The task's bool comes from the lambda's Succeeded check. It decides whether the
            // transition callback is registered.
            var result = await _backgroundTaskService.ExecuteBackGroundTask(async (CancellationToken token) =>
            {
                // Agreement is recorded before the request is built, so it is set even if the
                // request later fails.
                _changePassSectionService.IsAgreementOffpeak.OnNext(true);
                // Every field except PassType comes from the mirrored properties. Nullable period,
                // fare and start date are copied as they stand.
                var purchaseBasicInfo = new GetPurchaseRefundPassInfoRequest.TicketFace
                {
                    DepartureStationName1 = DepartureStation,
                    ArrivalStationName1 = ArrivalStation,
                    PassType = 15,
                    StartDate = SelectedUsingStartDate,
                    TermOfValidity = SelectedPeriod,
                    Fare = SelectedFare,
                    TransitionTreatFlag = TransitionTreatFlag
                };

                // 払い戻し口座情報
                GetPurchaseRefundPassInfoRequest.BankAccount bankAccountInfo = null;
                // Stays null together with bankAccountInfo unless the refund condition below
                // holds, so both are sent as a pair. Example: RefundType BankAccount with a bank
                // code but an empty branch code leaves both null.
                string bankAccoutTitle = null;
                // An account is sent only for an account refund with both bank and branch codes
                // present; otherwise the title and account stay null.
                if (RefundInfo?.Pass?.Contents?.RefundType == eRefundType.BankAccount &&
                    !string.IsNullOrEmpty(DecideBankInfo?.Code) &&
                    !string.IsNullOrEmpty(DecideBranchInfo?.Code))
                {
                    bankAccountInfo = new GetPurchaseRefundPassInfoRequest.BankAccount
                    {
                        BankCode = DecideBankInfo?.Code,
                        BranchCode = DecideBranchInfo?.Code,
                    };
                    // This fixed title string is sent with the account object only when an account
                    // is attached.
                    bankAccoutTitle = "bankAccount";
                }

                // Arguments, in order: card IDm, card CID, ticket face, one-element route list,
                // transition flag, then the account title and account. The last two are both null
                // when no account applies.
                var purchasePassInfoResponse = await _changePassSectionService.GetPurchasePassInfo(
                    CurrentCardIdm,
                    CurrentCardCid,
                    purchaseBasicInfo,
                    new List<string>() { PassRouteInfo },
                    TransitionTreatFlag,
                    bankAccoutTitle,
                    bankAccountInfo
                    );

                // Any null response or header ends up as a failure result here.
                return WebApiUtil.Succeeded(purchasePassInfoResponse?.Header);
            }, true);

            // result is the Succeeded value returned from inside the background lambda.
            if (result)
            {
                // The next screen is registered only when the request succeeded; on failure the
                // user stays on this screen.
                RegisterCallBack(GetPurchasePassInfoCompletedCallback);
            }
        }

        // 変更定期券購入情報取得完了(コールバック)
        private void GetPurchasePassInfoCompletedCallback()
        {
            // 払い戻し判定
            if (RefundInfo?.Pass?.TransferAccountFlg == true && RefundInfo.Pass.Contents?.RefundAmount > 0)
            {
                // Reached only when TransferAccountFlg is exactly true and RefundAmount is above
                // zero. Example: a flag of true and an amount of 500 lead here. With an amount of
                // 0 or null, the lifted comparison is false, so the flow goes to the confirm
                // screen instead.
                Transition<GuideRegisterBankAccountForChangePassSectionViewModel>();
            }
            else
            {
                // Covers a null RefundInfo or Pass, a false or null transfer flag, and any refund
                // amount that is zero, negative or null.
                Transition<ChangePassSectionConfirmViewModel>();
            }
        }
    }
}
