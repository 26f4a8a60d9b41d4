/*
 * Backs the off-peak commuter pass agreement step when an existing pass is being continued. The
 * constructor mirrors the card's IDm and Cid, the chosen period, the fare and the start date from
 * the continue-purchase service as read-only properties. Confirming emits true on that service's
 * IsAgreementOffpeak subject inside a background task and asks the service for purchase pass info.
 * It then registers a callback that moves on to ConfirmPurchaseContinueCommuterPassViewModel.
 * Going back emits false on the same subject instead.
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
using Suica.Model.Reservation;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using MobileSuicaNGAPI.API.NAKHTK;

namespace Suica.ViewModel
{
    public class OffpeakCommuterPassAgreementForContinuePurchaseViewModel : OffpeakCommuterPassAgreementViewModelBase
    {
        #region Subject
        #endregion

        #region field
        private readonly ObservableAsPropertyHelper<string> _idm;
        private readonly ObservableAsPropertyHelper<string> _cid;
        private ObservableAsPropertyHelper<int?> _selectedPeriod;
        private ObservableAsPropertyHelper<int?> _selectedFare;
        private readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;
        #endregion


        #region Property

        public string IDm => _idm.Value;
        public string Cid => _cid.Value;

        public int? SelectedPeriod => _selectedPeriod.Value;
        public int? SelectedFare => _selectedFare.Value;
        public DateTime? UsingStartDate => _usingStartDate.Value;

        #endregion

        #region Contractor

        /// <summary>
        /// Each ToProperty makes the matching property hold the latest value its service observable
        /// emitted and raise change notification under the given name. Until an observable emits,
        /// the property reads its default, which is null for every property here. DisposeWith ties
        /// each subscription to the base class's _disposeBag.
        /// </summary>
        public OffpeakCommuterPassAgreementForContinuePurchaseViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ICommuterPassPurchaseService commuterPassPurchaseService, IContinuePassPurchaseService continuePassPurchaseService, IChangePassSectionService changePassSectionService, IReservationCommuterPassService reservationCommuterPassService, ICommuterPassPurchaseWhenIssueNewSuicaService issueNewSuicaCommuterPassPurchaseService) : base(backgroundTaskService, appStateService, commuterPassPurchaseService, continuePassPurchaseService, changePassSectionService, reservationCommuterPassService, issueNewSuicaCommuterPassPurchaseService)
        {
            _idm = _continuePassPurchaseService
                .IDm
                .ToProperty(this, nameof(IDm))
                .DisposeWith(_disposeBag);

            _cid = _continuePassPurchaseService
                .Cid
                .ToProperty(this, nameof(Cid))
                .DisposeWith(_disposeBag);

            _selectedFare = _continuePassPurchaseService
                .Fare
                .ToProperty(this, nameof(SelectedFare))
                .DisposeWith(_disposeBag);

            _selectedPeriod = _continuePassPurchaseService
                .Period
                .ToProperty(this, nameof(SelectedPeriod))
                .DisposeWith(_disposeBag);

            _usingStartDate = _continuePassPurchaseService
                .UsingStartDate
                .ToProperty(this, nameof(UsingStartDate))
                .DisposeWith(_disposeBag);
        }
        #endregion
        #region ICommand Methods

        /// <summary>
        /// Records a refusal by emitting false on the shared subject. Nothing here navigates, so
        /// leaving the screen is up to the base class.
        /// </summary>
        public override void HeaderBackButton_ClickImpl() =>
            _continuePassPurchaseService.IsAgreementOffpeak.OnNext(false);

        public override async Task FooterButton_ClickImpl()
        {
            // The agreement flag is emitted inside the task delegate, just before the request that
            // depends on it.
            await _backgroundTaskService.ExecuteBackGroundTask(async (token) =>
            {
                _continuePassPurchaseService.IsAgreementOffpeak.OnNext(true);

                // The ! operators only silence nullability warnings. If period, start date or fare
                // is still null, .Value throws InvalidOperationException, so those observables
                // must have emitted values before the footer button is pressed. The trailing
                // literal true is passed as it stands.
                return await _continuePassPurchaseService.GetPurchasePassInfoWhenContinue(
                    IDm, 
                    Cid, 
                    SelectedPeriod!.Value, 
                    UsingStartDate!.Value, 
                    SelectedFare!.Value, 
                    true);
            });

            // The task's result is not inspected, so the callback is registered whatever the
            // request returned.
            RegisterCallBack(GetPurchasePassInfoWhenContinueCompletedCallback);
        }

        private void GetPurchasePassInfoWhenContinueCompletedCallback()
        {
            Transition<ConfirmPurchaseContinueCommuterPassViewModel>();
        }
        #endregion ICommand Methods
    }
}
