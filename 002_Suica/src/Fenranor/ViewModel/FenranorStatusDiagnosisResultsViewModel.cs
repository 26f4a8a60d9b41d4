using System;
using ReactiveUI;

using Fenranor.Model;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.BusinessEntity.Tickets;
using Fenranor.Model.Services;
using Fenranor.Model.Settings;
using Fenranor.Model.FenranorServices;
using Fenranor.Model.Tickets;
using System.Reactive.Disposables;

namespace Fenranor.ViewModel
{
    /// <summary>
    /// Result screen for the card status check; ScreenId is stored as given by the caller.
    /// </summary>
    public class FenranorStatusDiagnosisResultsViewModel : FenranorBaseViewModel
    {

        public string ScreenId { get; set; }


        public FenranorStatusDiagnosisResultsViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, string screenId) : base(backgroundTaskService, appState, null)
        {
            ScreenId = screenId;
        }

        /// <summary>
        /// async void so it can be bound as a handler; a GoSplash exception cannot be awaited by
        /// the caller.
        /// </summary>
        async public void Cmd_GoSplash()
        {
            await GoSplash();
        }

        public void TransitionLogin()
        {
            Transition<FirstMembershipLoginViewModel>();
        }
    }
}
