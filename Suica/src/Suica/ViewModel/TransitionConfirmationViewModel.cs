/*
 * Backs a confirmation step that decides where a pass change or reservation flow goes next.
 * Several streams from the injected confirmation service are mirrored into read-only properties.
 * The footer command first pushes a treat flag back into that service. For date selection or
 * student passes it then raises GoNextView. Otherwise it runs a background reservation-info
 * request and registers a callback that picks the next screen from the reservation-change flag and
 * refund info.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_06;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.Serialization.DataContracts;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKHTK;

namespace Suica.ViewModel
{
    public class TransitionConfirmationViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Source of every mirrored value and target of the reservation request; this view model
        /// writes to it only through TransitionTreatFlag.
        /// </summary>
        private readonly ITransitionConfirmationCheckable _transitionConfirmationCheckable;

        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        public Interaction<Unit, Unit> GoNextView { get; } = new();

        private readonly ObservableAsPropertyHelper<bool> _selectDateOperationFlg;

        public bool SelectDateOperationFlag => _selectDateOperationFlg.Value;

        private readonly ObservableAsPropertyHelper<bool> _reservationChangeSectionFlag;

        public bool ReservationChangeSectionFlag => _reservationChangeSectionFlag.Value;

        /// <summary>
        /// Private because only the completion callback reads it, to check the refund pass's
        /// transfer-account flag.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo?> _refundInfo;

        private GetPurchaseRefundPassInfoResponse.RefundInfo? RefundInfo => _refundInfo.Value;

        private readonly ObservableAsPropertyHelper<string> _passIDm;
        public string PassIDm => _passIDm.Value;

        private readonly ObservableAsPropertyHelper<string> _passCid;
        public string PassCid => _passCid.Value;

        private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
        public bool TransitionTreatFlag => _transitionTreatFlag.Value;

        private readonly ObservableAsPropertyHelper<PassType?> _passFareCommuterPass;
        public PassType? PassFareCommuterPass => _passFareCommuterPass.Value;

        public TransitionConfirmationViewModel(
           IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ITransitionConfirmationCheckable transitionConfirmationCheckable) : base(backgroundTaskService, appStateService)
        {
            _transitionConfirmationCheckable = transitionConfirmationCheckable;

            // Each ToProperty mirrors one service stream into a property; its subscription is kept
            // in _disposeBag and ends when the bag is disposed.
            _passIDm = _transitionConfirmationCheckable.PassIDm
            .ToProperty(this, vm => vm.PassIDm)
            .DisposeWith(_disposeBag);

            _passCid = _transitionConfirmationCheckable.PassCid
            .ToProperty(this, vm => vm.PassCid)
            .DisposeWith(_disposeBag);

            _selectDateOperationFlg = _transitionConfirmationCheckable.SelectDateOperationFlag
            .ToProperty(this, vm => vm.SelectDateOperationFlag)
            .DisposeWith(_disposeBag);

            _reservationChangeSectionFlag = _transitionConfirmationCheckable.ReservationChangeSectionFlag
            .ToProperty(this, vm => vm.ReservationChangeSectionFlag)
            .DisposeWith(_disposeBag);

            _refundInfo = _transitionConfirmationCheckable.RefundInfo
            .ToProperty(this, vm => vm.RefundInfo)
            .DisposeWith(_disposeBag);

            _transitionTreatFlag = _transitionConfirmationCheckable.TransitionTreatFlag
                .ToProperty(this, vm => vm.TransitionTreatFlag)
                .DisposeWith(_disposeBag);

            _passFareCommuterPass = _transitionConfirmationCheckable.PassFareCommuterPass
                .ToProperty(this, vm => vm.PassFareCommuterPass)
                .DisposeWith(_disposeBag);

            #region Commands

            // The footer always passes true, so every press publishes true to the service's
            // TransitionTreatFlag.
            FooterButton_Click = CreateMSAsyncCommand(
                execute: () => CheckTransitionConfirmationImpl(true),
                isBusyTask: true);

            #endregion
        }

        /// <summary>
        /// Publishes the flag before any branch, so even the early exits leave it set in the
        /// service. Date selection is checked first, so with SelectDateOperationFlag true
        /// GoNextView is raised whatever the pass type. A null PassFareCommuterPass matches neither
        /// student type and falls through to the request.
        /// </summary>
        private async Task<Unit> CheckTransitionConfirmationImpl(bool transitionTreatFlag)
        {
            _transitionConfirmationCheckable.TransitionTreatFlag.OnNext(transitionTreatFlag);

            if (SelectDateOperationFlag)
            {
                await GoNextView.Handle(Unit.Default);
                return Unit.Default;
            }

            if (PassFareCommuterPass is PassType.StudentPass or PassType.StudentCommuterPass)
            {
                await GoNextView.Handle(Unit.Default);
                return Unit.Default;
            }

            // Runs the request through the base class's background-task helper and awaits it
            // before registering the callback. The lambda ignores its token, and the last three
            // arguments are fixed as false, null, null.
            await ExecuteBackGroundTask(async token =>
            {
                await _transitionConfirmationCheckable.GetReservationTicketInfoAsync(PassIDm, PassCid, ReservationChangeSectionFlag, TransitionTreatFlag, false, null, null);
            }, "");

            // Navigation happens in this callback, registered under this method's name, rather
            // than directly after the request.
            RegisterCallBack(GetReservationTicketInfoCompletedCallback, nameof(CheckTransitionConfirmationImpl));

            return Unit.Default;
        }

        /// <summary>
        /// A reservation change with RefundInfo.Pass.TransferAccountFlg true goes to the
        /// bank-account guide. Any other reservation change goes to the reservation-change confirm
        /// screen, including a null RefundInfo or Pass. Without a reservation change, the flow goes
        /// to the reservation purchase confirm screen.
        /// </summary>
        private void GetReservationTicketInfoCompletedCallback()
        {
            if (ReservationChangeSectionFlag is true)
            {
                if (RefundInfo?.Pass?.TransferAccountFlg == true)
                {
                    Transition<GuideRegisterBankAccountForReservationChangePassSectionViewModel>();
                    return;
                }
                Transition<ReservationChangePassSectinConfimViewModel>();
            }
            else
            {
                Transition<ConfirmPurchaseReservationCommuterPassViewModel>();
            }
        }
    }
}
