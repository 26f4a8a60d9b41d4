/*
 * Serves as a shared base for screens shown after a commuter pass purchase, built on the 3-D
 * Secure settlement base. It exposes the current card's Cid as a bindable property fed by app
 * state. It also passes a stored preference straight through to the preferences manager. Two
 * bool-returning interactions let the view ask the user and report back the answer.
 */
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MobileSuicaNGAPI.Interfaces;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.SettlementThreeDSecure;

namespace Suica.ViewModel
{
    public abstract class PurchaseCommuterPassAfterCompletionViewModelBase : SettlementThreeDSecureBaseViewModel
    {
        private readonly IPreferencesManager _preferencesManager;

        /// <summary>
        /// Reads and writes go straight to the preferences manager, and no change notification is
        /// raised here.
        /// </summary>
        public bool WillShowingUseSFOnExpiredCommuterPass
        {
            get => _preferencesManager.WillShowingUseSFOnExpiredCommuterPass;
            set => _preferencesManager.WillShowingUseSFOnExpiredCommuterPass = value;
        }

        #region Bindable Read-only Properties (backed by Observable)
        private readonly ObservableAsPropertyHelper<string> _currentCardCid;
        public string Cid => _currentCardCid.Value;

        /// <summary>
        /// The bool is whatever the view's handler supplies, typically the user's choice in a
        /// prompt.
        /// </summary>
        public Interaction<Unit, bool> UseSFOnExpiredCommuterPassNotice { get; } = new Interaction<Unit, bool>();
        public Interaction<Unit, bool> LaunchWalletAppConfirmation { get; } = new Interaction<Unit, bool>();
        #endregion
        protected PurchaseCommuterPassAfterCompletionViewModelBase(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IPreferencesManager preferencesManager,
            ISettlementThreeDSecureService settlementThreeDSecureService,
            ILogger logger = null)
            : base(backgroundTaskService, appStateService, settlementThreeDSecureService)
        {
            _preferencesManager = preferencesManager;
            // Cid follows every value the subject emits and is null until the first emission;
            // adding it to _disposeBag ties the subscription to the base class's disposal.
            _currentCardCid = _appStateService.CurrentSuicaCardCidSubject
                .ToProperty(this, vm => vm.Cid)
                .DisposeWith(_disposeBag);
        }
    }
}
