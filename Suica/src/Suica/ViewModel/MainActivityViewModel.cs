/*
 * Wraps the preferences manager's save in an asynchronous command, built with the base view
 * model's helper, and logs a line before the awaited save and another after it either succeeds or
 * throws.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Suica.Model.LaunchApplication;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.ApplicationPreferences;
using ReactiveUI;

namespace Suica.ViewModel
{
	/// <summary>
	/// Exposes a command that saves the app's preferences.
	/// </summary>
	public class MainActivityViewModel : SuicaBaseViewModel
	{
        private readonly IPreferencesManager _preferencesManager;

        /// <summary>
        /// The protected setter lets a derived view model replace the command after this
        /// constructor assigns it.
        /// </summary>
        public ReactiveUI.ReactiveCommand<Unit, Unit> SaveAppState      { get; protected set; }

		public MainActivityViewModel(
            IBackgroundTaskService backgroundTaskService, 
            IAppStateService appState,
            IPreferencesManager preferencesManager) : base(backgroundTaskService, appState)
        {
            _preferencesManager = preferencesManager;
            // The command is created after the manager is stored, because SaveAppStateImpl reads
            // _preferencesManager each time it runs.
            SaveAppState      = CreateMSAsyncCommand(SaveAppStateImpl);
        }

        /// <summary>
        /// Failures are logged and swallowed, so the command always completes and a failed save
        /// never faults it.
        /// </summary>
        private async Task SaveAppStateImpl()
        {
            Debug.Utility.Logger.Debug("Start save preferences");
            try
            {
                await _preferencesManager.SavePreferences();
                // Reached only when the awaited save returns without throwing; a throw skips this
                // line and goes to the catch.
                Debug.Utility.Logger.Debug("Succeeded to save preferences");
            }
            catch (Exception ex)
            {
                Debug.Utility.Logger.Error(ex, "Failed to save preferences");
            }
        }
    }
}
