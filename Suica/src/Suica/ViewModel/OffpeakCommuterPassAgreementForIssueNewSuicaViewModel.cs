/*
 * Backs the off-peak agreement step when a commuter pass is bought together with issuing a new
 * Suica. The constructor mirrors the departure and arrival stations, period, fare, start date and
 * the selected route's PassRouteInfo from the new-issue purchase service. Confirming emits true on
 * IsAgreementOffpeak, builds a TicketFace request from those values and calls GetPurchasePassInfo
 * inside a background task. It registers the callback leading to
 * ConfirmPurchaseCommuterPass_WhenIssueNewSuicaViewModel only when WebApiUtil.Succeeded accepts
 * the response header. Going back emits false on the same subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Suica.Model;
using Suica.Model.ApplicationStates;
using MFCCommonLibrary;
using ReactiveUI;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Reservation;
using System.Reactive;
using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using MobileSuicaNGAPI.Util;

namespace Suica.ViewModel
{
    public class OffpeakCommuterPassAgreementForIssueNewSuicaViewModel : OffpeakCommuterPassAgreementViewModelBase
    {
        #region field
        private readonly ObservableAsPropertyHelper<string> _departureStation;
        private readonly ObservableAsPropertyHelper<string> _arrivalStation;
        private readonly ObservableAsPropertyHelper<int?> _selectedPeriod;
        private readonly ObservableAsPropertyHelper<int?> _selectedFare;
        private readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;
        private ObservableAsPropertyHelper<string> _passRouteInfo;
        #endregion

        #region Property

        /// <summary>
        /// These private properties are fed by ToProperty like the public ones. They are read only
        /// when the request is built in FooterButton_ClickImpl.
        /// </summary>
        private string DepartureStation => _departureStation.Value;
        private string ArrivalStation => _arrivalStation.Value;
        public int? SelectedPeriod => _selectedPeriod.Value;
        public int? SelectedFare => _selectedFare.Value;
        public DateTime? UsingStartDate => _usingStartDate.Value;
        private string PassRouteInfo => _passRouteInfo.Value;
        #endregion

        #region ContractorubContractor

        /// <summary>
        /// Every value is taken from the new-issue purchase service alone. Each subscription is
        /// disposed with _disposeBag.
        /// </summary>
        public OffpeakCommuterPassAgreementForIssueNewSuicaViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ICommuterPassPurchaseService commuterPassPurchaseService, IContinuePassPurchaseService continuePassPurchaseService, IChangePassSectionService changePassSectionService, IReservationCommuterPassService reservationCommuterPassService, ICommuterPassPurchaseWhenIssueNewSuicaService issueNewSuicaCommuterPassPurchaseService) : base(backgroundTaskService, appStateService, commuterPassPurchaseService, continuePassPurchaseService, changePassSectionService, reservationCommuterPassService, issueNewSuicaCommuterPassPurchaseService)
        {
            _departureStation = _issueNewSuicaCommuterPassPurchaseService
                .PurchasePassDeparture
                .ToProperty(this, nameof(DepartureStation))
                .DisposeWith(_disposeBag);

            _arrivalStation = _issueNewSuicaCommuterPassPurchaseService
                .PurchasePassArrival
                .ToProperty(this, nameof(ArrivalStation))
                .DisposeWith(_disposeBag);

            _selectedFare = _issueNewSuicaCommuterPassPurchaseService
                .Fare
                .ToProperty(this, nameof(SelectedFare))
                .DisposeWith(_disposeBag);

            _selectedPeriod = _issueNewSuicaCommuterPassPurchaseService
                .Period
                .ToProperty(this, nameof(SelectedPeriod))
                .DisposeWith(_disposeBag);

            _usingStartDate = _issueNewSuicaCommuterPassPurchaseService
                .UsingStartDate
                .ToProperty(this, nameof(UsingStartDate))
                .DisposeWith(_disposeBag);

            // Each emitted route selection is reduced to its PassRouteInfo string, so the property
            // holds the route info of the most recent selection.
            _passRouteInfo = _issueNewSuicaCommuterPassPurchaseService
                .SelectedRouteList
                .Select(route => route.PassRouteInfo)
                .ToProperty(this, nameof(PassRouteInfo))
                .DisposeWith(_disposeBag);
        }
        #endregion

        #region ICommand Methods

        /// <summary>
        /// Records a refusal by emitting false on the new-issue service's subject, with no
        /// navigation here.
        /// </summary>
        public override void HeaderBackButton_ClickImpl() =>
            _issueNewSuicaCommuterPassPurchaseService.IsAgreementOffpeak.OnNext(false);

        public override async Task FooterButton_ClickImpl()
        {
            var result = await _backgroundTaskService.ExecuteBackGroundTask(async (token) =>
            {
                _issueNewSuicaCommuterPassPurchaseService.IsAgreementOffpeak.OnNext(true);
                // Station names, start date, period and fare are copied from the mirrored
                // properties as they stand when the delegate runs. They go in as nullable values
                // without unwrapping. PassType is fixed at 15, and TransitionTreatFlag is set
                // explicitly to null.
                var ticketFace = new GetPurchaseRefundPassInfoRequest.TicketFace
                {
                    DepartureStationName1 = DepartureStation,
                    ArrivalStationName1 = ArrivalStation,
                    PassType = 15,
                    StartDate = UsingStartDate,
                    TermOfValidity = SelectedPeriod,
                    Fare = SelectedFare,
                    TransitionTreatFlag = null,
                };
                // The route info is wrapped in a one-element list. A null response passes a null
                // header to WebApiUtil.Succeeded, and the delegate returns that boolean verdict.
                var response = await _issueNewSuicaCommuterPassPurchaseService.GetPurchasePassInfo(ticketFace, new List<string>{PassRouteInfo});
                return WebApiUtil.Succeeded(response?.Header);
            });


            // When the check fails, no callback is registered, so this method leads to no
            // transition.
            if (result)
            {
                RegisterCallBack(GetIssueNewTicketInfoCompletedCallback);
            }
        }

        private void GetIssueNewTicketInfoCompletedCallback()
        {
            Transition<ConfirmPurchaseCommuterPass_WhenIssueNewSuicaViewModel>();
        }
        #endregion ICommand Methods
    }
}
