/*
 * Backs the off-peak agreement step for buying a reserved commuter pass, including the case where
 * the reservation changes the pass section. The constructor mirrors the reservation card's IDm and
 * Cid, the transition-treat and change-section flags and the refund info from the reservation
 * service. Confirming emits true on IsAgreementOffpeak before the background task starts, then
 * requests reservation ticket info with those values. It then registers a callback that picks one
 * of three next screens from the change-section flag and the refund info. Going back emits false
 * instead.
 */
using System;
using System.Threading.Tasks;
using Suica.Model;
using Suica.Model.ApplicationStates;
using MFCCommonLibrary;
using ReactiveUI;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.Reservation;
using System.Reactive;
using Suica.ViewModel.ADSC_06;
using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class OffpeakCommuterPassAgreementForReservationPurchaseViewModel : OffpeakCommuterPassAgreementViewModelBase
    {

        #region Subject
        #endregion Subject


        #region field
        private readonly ObservableAsPropertyHelper<string> _reservationCardIDm;
        private readonly ObservableAsPropertyHelper<string> _reservationCardCid;
        private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
        private readonly ObservableAsPropertyHelper<bool> _reservationChangeSectionFlag;
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo?> _refundInfo;
        #endregion field

        #region Property

        public string ReservationCardIDm => _reservationCardIDm.Value;
        public string ReservationCardCid => _reservationCardCid.Value;

        /// <summary>
        /// The ! after the field only suppresses nullability warnings, since the constructor
        /// assigns the field. Until its observable emits, each of these bool properties reads
        /// false.
        /// </summary>
        public bool TransitionTreatFlag => _transitionTreatFlag!.Value;
        public bool ReservationChangeSectionFlag => _reservationChangeSectionFlag!.Value;
        /// <summary>
        /// Read only by the completion callback, to decide whether bank account registration comes
        /// next.
        /// </summary>
        private GetPurchaseRefundPassInfoResponse.RefundInfo? RefundInfo => _refundInfo.Value;
        #endregion

        #region Contractor

        /// <summary>
        /// Every value is taken from the reservation service. The refund info is mirrored here even
        /// though it is used only after the request completes.
        /// </summary>
        public OffpeakCommuterPassAgreementForReservationPurchaseViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ICommuterPassPurchaseService commuterPassPurchaseService, IContinuePassPurchaseService continuePassPurchaseService, IChangePassSectionService changePassSectionService, IReservationCommuterPassService reservationCommuterPassService, ICommuterPassPurchaseWhenIssueNewSuicaService issueNewSuicaCommuterPassPurchaseService) : base(backgroundTaskService, appStateService, commuterPassPurchaseService, continuePassPurchaseService, changePassSectionService, reservationCommuterPassService, issueNewSuicaCommuterPassPurchaseService)
        {
            _reservationCardIDm = _reservationCommuterPassService
                .PassIDm
                .ToProperty(this, nameof(ReservationCardIDm))
                .DisposeWith(_disposeBag);

            _reservationCardCid = _reservationCommuterPassService
                .PassCid
                .ToProperty(this, nameof(ReservationCardCid))
                .DisposeWith(_disposeBag);

            _transitionTreatFlag = _reservationCommuterPassService
                .TransitionTreatFlag
                .ToProperty(this, nameof(TransitionTreatFlag))
                .DisposeWith(_disposeBag);

            _reservationChangeSectionFlag = _reservationCommuterPassService
                .ReservationChangeSectionFlag
                .ToProperty(this, nameof(ReservationChangeSectionFlag))
                .DisposeWith(_disposeBag);

            _refundInfo = _reservationCommuterPassService
                .RefundInfo
                .ToProperty(this, nameof(RefundInfo))
                .DisposeWith(_disposeBag);
        }
        #endregion
        #region ICommand Methods

        /// <summary>
        /// Records a refusal by emitting false on the reservation service's subject.
        /// </summary>
        public override void HeaderBackButton_ClickImpl() =>
            _reservationCommuterPassService.IsAgreementOffpeak.OnNext(false);

        public override async Task FooterButton_ClickImpl()
        {
            // Unlike the request itself, the flag is emitted synchronously before the background
            // task is awaited, so it is already set when the request runs.
            _reservationCommuterPassService.IsAgreementOffpeak.OnNext(true);

            await this.ExecuteBackGroundTask(async (token) =>
            {
                // The change-section and transition-treat flags are read when the delegate runs.
                // The final argument is the literal true.
                return await _reservationCommuterPassService.GetReservationTicketInfoAsync(
                    ReservationCardIDm,
                    ReservationCardCid,
                    ReservationChangeSectionFlag,
                    TransitionTreatFlag,
                    true);
            });

            // The task's result is not inspected, so the callback is registered whatever the
            // request returned.
            RegisterCallBack(GetReservationTicketInfoCompletedCallback);
        }

        private void GetReservationTicketInfoCompletedCallback()
        {
            // The flags are read when the callback runs, so they reflect whatever the service has
            // emitted by then. If change-section is false, the flow goes to the reserved-pass
            // purchase confirmation. If it is true, it goes to the bank account guide or the
            // section change confirmation.
            if (ReservationChangeSectionFlag)
            {
                // A null RefundInfo, a null Pass, or a false or null TransferAccountFlg never
                // equals true, so each falls to the else branch. For example, when RefundInfo is
                // null, the next screen is ReservationChangePassSectinConfimViewModel.
                if (RefundInfo?.Pass?.TransferAccountFlg == true)
                {
                    Transition<GuideRegisterBankAccountForReservationChangePassSectionViewModel>();
                }
                else
                {
                    Transition<ReservationChangePassSectinConfimViewModel>();
                }
            }
            else
            {
                Transition<ConfirmPurchaseReservationCommuterPassViewModel>();
            }
        }
        #endregion ICommand Methods
    }
}
