/*
 * Screen model for a status-diagnosis results page. It stores the screen identifier passed in by
 * the caller and offers two navigation actions: returning to the splash screen, or moving to the
 * first-membership login screen.
 */
using System;
using ReactiveUI;

using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Services;
using System.Reactive.Disposables;

namespace Suica.ViewModel
{
    public class SuicaStatusDiagnosisResultsViewModel : SuicaBaseViewModel
    {

        public string ScreenId { get; set; }


        public SuicaStatusDiagnosisResultsViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, string screenId) : base(backgroundTaskService, appState, null)
        {
            ScreenId = screenId;
        }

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
