using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Fenranor.ViewModel.Services;
using Fenranor.Model.LaunchApplication;
using Fenranor.Model.Services;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.Extensions;
using Fenranor.Model.Utility;
using Fenranor.Model.ApplicationPreferences;
using ReactiveUI;

namespace Fenranor.ViewModel
{
	/// <summary>
	/// Exposes a command that saves the app's preferences.
	/// </summary>
	public class MainActivityViewModel : FenranorBaseViewModel
	{
        private readonly IPreferencesManager _preferencesManager;

        public ReactiveUI.ReactiveCommand<Unit, Unit> SaveAppState      { get; protected set; }

		public MainActivityViewModel(
            IBackgroundTaskService backgroundTaskService, 
            IAppStateService appState,
            IPreferencesManager preferencesManager) : base(backgroundTaskService, appState)
        {
            _preferencesManager = preferencesManager;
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
                Debug.Utility.Logger.Debug("Succeeded to save preferences");
            }
            catch (Exception ex)
            {
                Debug.Utility.Logger.Error(ex, "Failed to save preferences");
            }
        }
    }
}
