/*
 * Shared base for screens shown after a linking or reissue flow completes. It holds a preferences
 * manager and exposes interactions for the view to answer. AfterCompletion asks the view through
 * UseSFOnExpiredCommuterPassNotice only when a card was registered, and writes the answer to
 * preferences. Subclasses may override it.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    /// <summary>
    /// カード連携 / カード再発行手続き完了画面
    /// </summary>
    public abstract class RegisterMembershipAfterCompletionViewModelBase : SuicaBaseViewModel
    {
        private readonly IPreferencesManager _preferencesManager;

        public Interaction<Unit, bool> UseSFOnExpiredCommuterPassNotice { get; } = new Interaction<Unit, bool>();
        public Interaction<string, bool> LaunchWalletAppConfirmation { get; } = new Interaction<string, bool>();

        protected RegisterMembershipAfterCompletionViewModelBase(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IPreferencesManager preferencesManager)
            : base(backgroundTaskService, appState)
        {
            _preferencesManager = preferencesManager;
        }

        /// <summary>
        /// Suica連携で、Suicaを使用する設定をしていた有効期限切れの定期券がある場合かどうか.
        /// </summary>
        public bool WillShowingUseSFOnExpiredCommuterPass
        {
            get
            {
                // The property keeps no state of its own. Reads and writes go straight to the
                // preferences manager, so every user of the manager sees the same flag.
                return _preferencesManager.WillShowingUseSFOnExpiredCommuterPass;
            }
            set
            {
                _preferencesManager.WillShowingUseSFOnExpiredCommuterPass = value;
            }
        }

        /// <summary>
        /// 連携／再発行の後処理
        /// </summary>
        protected virtual async Task AfterCompletion(bool hasRegistedSuicaCard)
        {
            if (hasRegistedSuicaCard)
            {
                // The view must register a handler, or ReactiveUI throws here. When no card was
                // registered, the stored flag is left as it was.
                bool result = await UseSFOnExpiredCommuterPassNotice.Handle(Unit.Default);
                WillShowingUseSFOnExpiredCommuterPass = result;
            }
        }
    }
}
